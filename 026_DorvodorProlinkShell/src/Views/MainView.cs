using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Shell.TabPages;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell.Views
{
	/// <summary>
	/// Main view of the application. Contains the side tab controlling and is the default view for the shell.
	/// </summary>
	internal class MainView : ProlinkView
	{	
		private const int DataInputMsgType_Gui = 1;
		private const int DataInputMsgReason_ClearFaultsTab = 2;

		private IContainer components;
		private SideTabControl sideTabControl;
		private Boolean activated;
		private Boolean shown;

		/// <summary>
		/// Cleans up any resources being used by the view.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				this.RemoveEventHandlers();
				// The selected page gets Deselecting/Deselected before disposal, just as it would
				// on a normal deactivation.
				if (this.activated)
				{
					this.OnDeactivated();
				}
			}

			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
			this.sideTabControl = new Dorvodor.Prolink.Controls.SideTabControl();
			this.sideTabControl.SuspendLayout();
			this.SuspendLayout();
			//
			// sideTabControl
			// 
			resources.ApplyResources(this.sideTabControl, "sideTabControl");
			this.sideTabControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.sideTabControl.Name = "sideTabControl";
			this.sideTabControl.TabSpacing = -40;
			// 
			// this
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.sideTabControl);
			this.Name = "Main";
			this.sideTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		public MainView()
		{
			this.InitializeComponent();

			if (!CustomResourceManager.Instance.IsDefaultCulture)
			{
				CustomResourceManager.Instance.UpdateControls(this);
			}
		}

		#region Properties

		/// <summary>
		/// Gets the XVDS client object. 
		/// </summary>
		[ServiceDependency]
		private XvdsClient XvdsClient { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Adds event handlers to the objects owned by this instance.
		/// </summary>
		private void AddEventHandlers()
		{
			this.XvdsClient.DataInputMessageReceived += this.XvdsClient_DataInputMessageReceived;
		}

		/// <summary>
		/// Removes event handlers from the objects owned by this instance.
		/// </summary>
		private void RemoveEventHandlers()
		{
			this.XvdsClient.DataInputMessageReceived -= this.XvdsClient_DataInputMessageReceived;

		}

		/// <summary>
		/// Configures the view. 
		/// </summary>
		private void ConfigureView()
		{
			this.sideTabControl.TabPages.Add(new FaultPage());

			foreach (Module module in this.XvdsClient.Modules)
			{
				// The break keeps a single event page no matter how many modules have event
				// groups.
				if (module.Registered && module.NeedsGuiSupport && module.EventGroups.Count > 0)
				{
					this.sideTabControl.TabPages.Add(new EventPage());
					break;
				}
			}

			// Tab order is faults, events (if any), one parameter page per qualifying module in
			// module order, then calibration and special tests.
			foreach (Module module in this.XvdsClient.Modules)
			{
				if (module.Registered && module.NeedsGuiSupport)
				{
					//a module on a non-zero channel gets the channel information on its tab title
					String newTabPageTitle = null;
					if (module.Channel == 0)
					{
						newTabPageTitle = module.ApplicationName;
					}
					else
					{
						// For example, a module on channel 2 gets its application name on the
						// first line and the formatted channel text, with 2 inserted, on the
						// second.
						newTabPageTitle = String.Format("{0}{1}{2}", module.ApplicationName, EnvironmentEx.NewLine, String.Format(Strings.Channel, module.Channel));
					}
					ParameterPageView parameterPageView = new ParameterPageView(module) { Text = module.ShortName,Text2 = newTabPageTitle};
					
					this.sideTabControl.TabPages.Add(parameterPageView);
				}
			}
			
			this.sideTabControl.TabPages.Add(new CalibrationPage());

			this.sideTabControl.TabPages.Add(new SpecialTestPage());
		}

		/// <summary>
		/// Removes the fault items.
		/// </summary>
		private void RemoveFaultItems()
		{
			foreach (SideTabPage page in this.sideTabControl.TabPages)
			{
				if (page is FaultPage)
				{
					// This runs once per fault page found. ConfigureView adds only one, so the
					// list is cleared at most once.
					RootWorkItem.SmartParts.Get<FaultListView>("view:FaultList").RemoveFaultItems();
				}
			}
		}

		#endregion

		#region View Members

		/// <summary>
		/// Occurs when the view is deactivated. 
		/// </summary>
		public override void OnDeactivated()
		{
			base.OnDeactivated();
			this.activated = false;

			SideTabPage tabPage = this.sideTabControl.SelectedTab;

			if (tabPage != null)
			{
				SideTabControlCancelEventArgs cancelEventArgs = new SideTabControlCancelEventArgs(tabPage, this.sideTabControl.SelectedIndex, false, SideTabControlAction.Deselecting);
				// The cancel flag is never checked afterwards, so a page cannot veto this
				// deselection.
				tabPage.PerformDeselecting(this, cancelEventArgs);

				SideTabControlEventArgs eventArgs = new SideTabControlEventArgs(tabPage, this.sideTabControl.SelectedIndex, SideTabControlAction.Deselected);
				tabPage.PerformDeselected(this, eventArgs);
			}
		}

		/// <summary>
		/// Occurs when the view is activated. 
		/// </summary>
		public override void OnActivated()
		{
			base.OnActivated();
			this.activated = true;

			// Tabs are built and handlers attached only on the first activation. Later activations
			// instead replay Selecting/Selected on the current tab so it can refresh itself.
			if (this.shown)
			{
				SideTabPage tabPage = this.sideTabControl.SelectedTab;

				if (tabPage != null)
				{
					SideTabControlCancelEventArgs cancelEventArgs = new SideTabControlCancelEventArgs(tabPage, this.sideTabControl.SelectedIndex, false, SideTabControlAction.Selecting);
					tabPage.PerformSelecting(this, cancelEventArgs);

					SideTabControlEventArgs eventArgs = new SideTabControlEventArgs(tabPage, this.sideTabControl.SelectedIndex, SideTabControlAction.Selected);
					tabPage.PerformSelected(this, eventArgs);
				}
			}
			else
			{
				this.ConfigureView();
                this.AddEventHandlers();
			}

			// This is set after the branch, so ConfigureView and AddEventHandlers run exactly once
			// even though OnActivated repeats.
			this.shown = true;
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Handles the DataInputMessageReceived event of the xvdsClient xvdsClient. 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An instance that contains the event data.</param>
		private void XvdsClient_DataInputMessageReceived(object sender, DataInputMessageReceivedEventArgs e)
		{
			try
			{
				// Invoke runs the handler on the view's thread and blocks until it finishes. If
				// the view is disposed before or during the call, the ObjectDisposedException is
				// swallowed and the message gets no response.
				this.Invoke(new Action(() =>
				{
					// Reason is treated as a bit set, so the fault list is also cleared when other
					// reason bits are set alongside the clear-faults bit.
					if (e.Type == DataInputMsgType_Gui && (e.Reason & DataInputMsgReason_ClearFaultsTab) == DataInputMsgReason_ClearFaultsTab)
					{
						this.RemoveFaultItems();
						// The acknowledgement is sent only after the fault list has been cleared,
						// and only for clear-faults requests.
						e.Module.SendMessageResponse(0, "0");
					}
				}));
			}
			catch (ObjectDisposedException)
			{
				return;
			}
		}

		#endregion
	}
}
