/*
 * Shows wireless networks in a list and lets the user connect to, forget, modify or add one.
 * DisplayWirelessNetworks merges each new set of scan results into the existing items and keeps
 * the current selection by Ssid. UpdateView runs after every refresh, on activation and on each
 * selection change. It shows a placeholder item when the list is empty and enables buttons from
 * the selected network's state. The button handlers do no work of their own; they raise events
 * carrying the selected WirelessSettings for another object to handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Views;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using NativeWifi;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;

namespace Dorvodor.Prolink.Shell.Views
{
	public class WirelessNetworksView : ProlinkView, IWirelessNetworksView
	{
		 #region Fields

		 private IContainer components = null;
		 private ProlinkWirelessList prolinkListNetworks;
		 private ProlinkBackButton buttonBack;
		 private ProlinkButton buttonConnect;
		 private ProlinkButton buttonForget;
		 private LinkLabel linkLabelAddWirelessNetwork;
		 private Label labelTitle;
		 private ProlinkButton buttonModify;

		 /// <summary>
		 /// Placeholder shown only while the list is empty; it is disabled and unselectable so it
		 /// can never become the selection.
		 /// </summary>
		 private ProlinkWirelessListItem listItemScanning;
		 #region Events
		 public event EventHandler<GenericEventArgs<WirelessSettings>> ConnectNetwork = delegate { };
		 public event EventHandler<GenericEventArgs<WirelessSettings>> ForgetNetwork = delegate { };
		 public event EventHandler<GenericEventArgs<WirelessSettings>> ModifyNetwork = delegate { };
		 public event EventHandler AddNetwork = delegate { };
		 #endregion
		 #endregion

		 #region Constructor
		 public WirelessNetworksView()
		 {
				ProlinkWirelessListItem scanningItem = new ProlinkWirelessListItem(Strings.Scanning);
				scanningItem.Enabled = false;
				scanningItem.Selectable = false;
				listItemScanning = scanningItem;

				InitializeComponent();
		 }
		 #endregion

		#region Props
		 /// <summary>
		 /// Only the first selected index is used; null comes back when nothing is selected or the
		 /// item's Tag is not a WirelessSettings.
		 /// </summary>
		 private WirelessSettings SelectedWirelessSettings
		 {
				get
				{
					 if (prolinkListNetworks.SelectedIndices.Count > 0)
					 {
						 int selectedIndex = prolinkListNetworks.SelectedIndices[0];
						 ProlinkWirelessListItem selectedItem = prolinkListNetworks.Items[selectedIndex];
						 var returnValue = selectedItem.Tag as WirelessSettings;
						 return returnValue;
					 }					 
					 return null;
				}
		 }
		#endregion

		#region Methods
		 public override void OnActivated()
		 {
				// Refreshes the placeholder and button states before the base activation runs.
				UpdateView();
				base.OnActivated();
		 }

		 public void DisplayWirelessNetworks(IEnumerable<WirelessSettings> wirelessSettings)
		 {
				 // Captured first because removing and reinserting items below drops the list's
				 // selection.
				 var selectedNetwork = SelectedWirelessSettings;
				 prolinkListNetworks.BeginUpdate();
				 // Taken out before the loops, which read every item's Tag as WirelessSettings.
				 if (prolinkListNetworks.Items.Contains(listItemScanning))
				 {
						prolinkListNetworks.Items.Remove(listItemScanning);
				 }
				 // Walks backwards so RemoveAt does not shift the items still to be visited.
				 for (int i = prolinkListNetworks.Items.Count - 1; i >= 0; i--)
				 {
						ProlinkWirelessListItem oldItem = prolinkListNetworks.Items[i];
						var oldSettings = (WirelessSettings)oldItem.Tag;
						// SingleOrDefault throws if wirelessSettings holds two entries with the
						// same Ssid, so Ssids are expected to be unique.
						var newSettings = wirelessSettings.SingleOrDefault(s => s.Ssid == oldSettings.Ssid);
						if (newSettings == null) // remove old settings that aren't in the new list
						{
							 prolinkListNetworks.Items.RemoveAt(i);
						}
				 }
				 // Each entry replaces any item with its Ssid and is inserted at its position, so
				 // the final order follows wirelessSettings: items [B, A] with new [A, C] prune to
				 // [A], then give [A] and finally [A, C].
				 int index = 0;
				 foreach (var newSettings in wirelessSettings)
				 {
						ProlinkWirelessListItem existingItem = prolinkListNetworks.Items.Cast<ProlinkWirelessListItem>().SingleOrDefault(i => (i.Tag as WirelessSettings).Ssid == newSettings.Ssid);
						if (existingItem != null)
						{
						 prolinkListNetworks.Items.Remove(existingItem);
						}
						ProlinkWirelessListItem item = new ProlinkWirelessListItem(newSettings.Ssid)
						{
						 ShowSeparator = true,
						 ShowSubText = true,
						 SignalQuality = newSettings.SignalQuality,
						 SubText = GetConnectionStatusString(newSettings),
						 Tag = newSettings
						};
						prolinkListNetworks.Items.Insert(index, item);
						// The item is a new object, so the old selection is restored by matching
						// Ssid.
						if (selectedNetwork != null && newSettings.Ssid == selectedNetwork.Ssid)
						{
							 item.Selected = true;
						}
						++index;
				 }
				 prolinkListNetworks.EndUpdate();
				 // Runs after EndUpdate so an empty result gets the placeholder and buttons match
				 // the restored selection.
				 UpdateView();
		 }

		 /// <summary>
		 /// Checks in priority order: connected, then in range (security text), then remembered;
		 /// anything else gives null sub-text.
		 /// </summary>
		 private string GetConnectionStatusString(WirelessSettings settings)
		 {
				if (settings == null)
				{
					 return null;
				}
				if (settings.IsConnected)
				{
					 return Strings.Connected;
				}
				if (settings.IsInRange)
				{
					 return GetAuthenticationModeString(settings.Authentication, settings.Encryption);
				}
				if (settings.IsPreferred)
				{
					 return Strings.NotInRangeRemembered;
				}
				return null;
		 }

		 /// <summary>
		 /// Open and SharedKey only show WEP text when the cipher is WEP, otherwise null; WPA and
		 /// RSNA share one string, as do their PSK forms.
		 /// </summary>
		 private string GetAuthenticationModeString(Wlan.Dot11AuthAlgorithm mode, Wlan.Dot11CipherAlgorithm status)
		 {
				switch (mode)
				{
					 case Wlan.Dot11AuthAlgorithm.IEEE80211_Open:
					 case Wlan.Dot11AuthAlgorithm.IEEE80211_SharedKey:
						if (status != Wlan.Dot11CipherAlgorithm.WEP) return null;
							 return Strings.SecuredWithWEP;
					 case Wlan.Dot11AuthAlgorithm.WPA:
					 case Wlan.Dot11AuthAlgorithm.RSNA:
						return Strings.SecuredWithWPA;
					 case Wlan.Dot11AuthAlgorithm.WPA_PSK:
					 case Wlan.Dot11AuthAlgorithm.RSNA_PSK:
						return Strings.SecuredWithWPA_PSK;
					 default:
						return null;
				}
		 }


		 private void UpdateView()
		 {
				// If there are no networks, then add the Scanning text.  Otherwise, make sure the Scanning item is not added
				if (prolinkListNetworks.Items.Count == 0)
				{
					 if (!prolinkListNetworks.Items.Contains(listItemScanning))
					 {
						 prolinkListNetworks.Items.Add(listItemScanning);
					 }
				}
				else
				{
					 if (prolinkListNetworks.Items.Contains(listItemScanning))
					 {
						 prolinkListNetworks.Items.Remove(listItemScanning);
					 }
				}

				// If nothing is selected, then disable all buttons
				if (prolinkListNetworks.SelectedIndices.Count == 0)
				{
					 // With no selection every action button is off, which keeps the handlers
					 // below from raising events with null settings.
					 buttonConnect.Enabled = false;
					 buttonForget.Enabled = false;
					 buttonModify.Enabled = false;
					 return;
				}

				WirelessSettings selectedSettings = SelectedWirelessSettings;
				// Connect stays off for the network already connected; Forget and Modify need a
				// remembered (preferred) network.
				buttonConnect.Enabled = !selectedSettings.IsConnected;
				buttonForget.Enabled = selectedSettings.IsPreferred;
				buttonModify.Enabled = selectedSettings.IsPreferred;
		 }
		 #endregion

		#region Events Handlers
		 private void buttonBack_Click(object sender, EventArgs e)
		 {
				RaiseNavigateBack();
		 }

		 private void buttonConnect_Click(object sender, EventArgs e)
		 {
				// Passes the current selection; the button is only enabled while one exists.
				ConnectNetwork(this, new GenericEventArgs<WirelessSettings>(SelectedWirelessSettings));
		 }

		 private void buttonForget_Click(object sender, EventArgs e)
		 {
				ForgetNetwork(this, new GenericEventArgs<WirelessSettings>(SelectedWirelessSettings));
		 }

		 private void buttonModify_Click(object sender, EventArgs e)
		 {
				ModifyNetwork(this, new GenericEventArgs<WirelessSettings>(SelectedWirelessSettings));
		 }

		 private void linkLabelAddWirelessNetwork_Click(object sender, EventArgs e)
		 {
				AddNetwork(this, EventArgs.Empty);
		 }

		 private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		 {
				// Any selection change re-evaluates which buttons are enabled.
				UpdateView();
		 }
		 #endregion

		 protected override void Dispose(bool disposing)
		 {
				// Disposes the designer container only on explicit disposal, not from a finalizer.
				if (disposing && (components != null))
				{
					 components.Dispose();
				}
				base.Dispose(disposing);
		 }

		 /// <summary>
		 /// Builds the fixed layout; action buttons start disabled until UpdateView enables them,
		 /// and the list's selection event is wired to UpdateView.
		 /// </summary>
		 private void InitializeComponent()
		 {
				this.prolinkListNetworks = new ProlinkWirelessList();
				this.buttonBack = new ProlinkBackButton();
				this.buttonConnect = new ProlinkButton();
				this.buttonForget = new ProlinkButton();
				this.linkLabelAddWirelessNetwork = new LinkLabel();
				this.labelTitle = new Label();
				this.buttonModify = new ProlinkButton();
				this.SuspendLayout();
				// 
				// prolinkListNetworks
				// 
				this.prolinkListNetworks.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
					 | AnchorStyles.Left)
					 | AnchorStyles.Right)));
				this.prolinkListNetworks.BorderStyle = BorderStyle.FixedSingle;
				this.prolinkListNetworks.HeaderStyle = ColumnHeaderStyle.Nonclickable;
				this.prolinkListNetworks.HideSelection = false;
				this.prolinkListNetworks.Location = new Point(60, 100);
				this.prolinkListNetworks.Name = "prolinkListNetworks";
				this.prolinkListNetworks.Size = new Size(720, 300);
				this.prolinkListNetworks.TabIndex = 0;
				this.prolinkListNetworks.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
				// 
				// buttonBack
				// 
				this.buttonBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
				this.buttonBack.Location = new Point(20, 502);
				this.buttonBack.Name = "buttonBack";
				this.buttonBack.Size = new Size(48, 48);
				this.buttonBack.TabIndex = 2;
				this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
				// 
				// buttonConnect
				// 
				this.buttonConnect.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
				this.buttonConnect.Enabled = false;
				this.buttonConnect.Location = new Point(640, 502);
				this.buttonConnect.Name = "buttonConnect";
				this.buttonConnect.Size = new Size(140, 48);
				this.buttonConnect.TabIndex = 5;
				this.buttonConnect.Text = "Connect";
				this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
				// 
				// buttonForget
				// 
				this.buttonForget.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
				this.buttonForget.Enabled = false;
				this.buttonForget.Location = new Point(487, 502);
				this.buttonForget.Name = "buttonForget";
				this.buttonForget.Size = new Size(140, 48);
				this.buttonForget.TabIndex = 3;
				this.buttonForget.Text = "Forget";
				this.buttonForget.Click += new EventHandler(this.buttonForget_Click);
				// 
				// linkLabelAddWirelessNetwork
				// 
				this.linkLabelAddWirelessNetwork.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
					 | AnchorStyles.Right)));
				this.linkLabelAddWirelessNetwork.Location = new Point(60, 427);
				this.linkLabelAddWirelessNetwork.Name = "linkLabelAddWirelessNetwork";
				this.linkLabelAddWirelessNetwork.Size = new Size(720, 20);
				this.linkLabelAddWirelessNetwork.TabIndex = 1;
				this.linkLabelAddWirelessNetwork.Text = "Add Wireless Network";
				this.linkLabelAddWirelessNetwork.Click += new EventHandler(this.linkLabelAddWirelessNetwork_Click);
				// 
				// labelTitle
				// 
				this.labelTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
					 | AnchorStyles.Right)));
				this.labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Regular);
				this.labelTitle.Location = new Point(40, 60);
				this.labelTitle.Name = "labelTitle";
				this.labelTitle.Size = new Size(740, 24);
				this.labelTitle.Text = "Wireless Networks";
				// 
				// buttonModify
				// 
				this.buttonModify.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
				this.buttonModify.Enabled = false;
				this.buttonModify.Location = new Point(334, 502);
				this.buttonModify.Name = "buttonModify";
				this.buttonModify.Size = new Size(140, 48);
				this.buttonModify.TabIndex = 4;
				this.buttonModify.Text = "Modify";
				this.buttonModify.Click += new EventHandler(this.buttonModify_Click);
				// 
				// WirelessNetworksView
				// 
				this.AutoScaleDimensions = new SizeF(96F, 96F);
				this.AutoScaleMode = AutoScaleMode.Dpi;
				this.Controls.Add(this.buttonModify);
				this.Controls.Add(this.buttonForget);
				this.Controls.Add(this.buttonConnect);
				this.Controls.Add(this.buttonBack);
				this.Controls.Add(this.prolinkListNetworks);
				this.Controls.Add(this.labelTitle);
				this.Controls.Add(this.linkLabelAddWirelessNetwork);
				this.Name = "WirelessNetworksView";
				this.ResumeLayout(false);
		 }
	}
}
