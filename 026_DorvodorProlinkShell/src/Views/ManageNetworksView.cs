/*
 * A navigation menu of five buttons: the back button calls the base view's RaiseNavigateBack, and
 * each of the other four raises its own event for whatever handles this view to act on. The view
 * does not configure any network itself. Its one piece of state, AssociatedSsid, is kept as the
 * sub-text of the Wireless Networks button.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
	public partial class ManageNetworksView : ProlinkView, IManageNetworksView
	{
		public ManageNetworksView()
		{
			InitializeComponent();
		}

		#region IManageNetworksView

		/// <summary>
		/// No field backs this property: reading returns whatever sub-text the Wireless Networks
		/// button currently shows, and writing replaces it on screen at once.
		/// </summary>
		public string AssociatedSsid { get { return this.buttonWirelessNetworks.SubText; } set { this.buttonWirelessNetworks.SubText = value; } }

		#endregion

		#region ButtonEvents

		private void buttonBack_Click(object sender, EventArgs e)
		{
			this.RaiseNavigateBack();
		}

		private void buttonConfigureEthernetAdapter_Click(object sender, EventArgs e)
		{
			// Copying the event to a local first means a handler removed between the null check
			// and the call cannot leave a null delegate to invoke.
			var handler = this.ConfigureEthernetAdapter;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void buttonConfigureProxy_Click(object sender, EventArgs e)
		{
			var handler = this.ConfigureProxy;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void buttonConfigureWirelessAdapter_Click(object sender, EventArgs e)
		{
			var handler = this.ConfigureWirelessAdapter;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void buttonWirelessNetworks_Click(object sender, EventArgs e)
		{
			var handler = this.ManageWirelessNetworks;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void buttonNetworkAdapterStatus_Click(object sender, EventArgs e)
		{
			var handler = this.ViewAdapterStatus;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		/// <summary>
		/// These events are raised only by the click handlers above; a click on a button whose
		/// event has no subscriber does nothing.
		/// </summary>
		public event EventHandler ManageWirelessNetworks;
		public event EventHandler ConfigureWirelessAdapter;
		public event EventHandler ConfigureEthernetAdapter;
		public event EventHandler ConfigureProxy;
		public event EventHandler ViewAdapterStatus;
	}
}
