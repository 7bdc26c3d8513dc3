/*
 * Keeps the remote access screen in step with the net support service. On activation it subscribes
 * to the service's status events and starts it. It then fills the view with the device name, the
 * gateway and remote-access flags, and the IP and MAC addresses of each network adapter that
 * exists. Deactivation unsubscribes and stops the service. Status events re-read the service
 * properties and push them to the view through RootWorkItem.Invoke.
 */
using System;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC.UI;
using OpenNETCF.IoC;
using Dorvodor.IQ.Platform;
using Dorvodor.Prolink.Common;
using OpenNETCF.Net;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class RemoteAccessPresenter
	{
		private IRemoteAccessView IRemoteAccessView { get; set; }

		[ServiceDependency]
		private INetSupportService NetSupportService { get; set; }

		[ServiceDependency]
		private IMessageDialogService MessageDialogService { get; set; }

		[ServiceDependency]
		private INetworkAdapterService NetworkAdapterService { get; set; }

		public RemoteAccessPresenter(IRemoteAccessView view)
		{
			this.IRemoteAccessView = view;

			this.IRemoteAccessView.Activated += this.IRemoteAccessView_Activated;
			this.IRemoteAccessView.Deactivated += this.IRemoteAccessView_Deactivated;
			this.IRemoteAccessView.DisableRemoteAccess += this.IRemoteAccessView_DisableRemoteAccess;
			this.IRemoteAccessView.Disposed += this.IRemoteAccessView_Disposed;
			this.IRemoteAccessView.EnableRemoteAccess += this.IRemoteAccessView_EnableRemoteAccess;
			this.IRemoteAccessView.NavigateBack += this.IRemoteAccessView_NavigateBack;
		}

		/// <summary>
		/// Handlers are attached before Start, so status changes raised once the service starts
		/// reach the view. The initial values are then read directly from the service.
		/// </summary>
		private void IRemoteAccessView_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			this.NetSupportService.GatewayStatusChanged += this.NetSupportService_GatewayStatusChanged;
			this.NetSupportService.RemoteAccessStatusChanged += this.NetSupportService_RemoteAccessStatusChanged;
			this.NetSupportService.Start();

			this.IRemoteAccessView.DeviceName = IqRegistry.DeviceName;
			this.IRemoteAccessView.GatewayAvailable = this.NetSupportService.GatewayAvailable;
			this.IRemoteAccessView.RemoteAccessEnabled = this.NetSupportService.RemoteAccessEnabled;

			// Address fields are set only for adapters that exist; a missing adapter leaves
			// whatever the view already showed.
			if (this.NetworkAdapterService.EthernetAdapter != null)
			{
				this.IRemoteAccessView.EthernetIpAddress = this.NetworkAdapterService.EthernetAdapter.CurrentIpAddress.ToString();
				this.IRemoteAccessView.EthernetMacAddress = this.NetworkAdapterService.EthernetAdapter.GetPhysicalAddress().ToString();
			}

			if (this.NetworkAdapterService.WirelessAdapter != null)
			{
				this.IRemoteAccessView.WirelessIpAddress = this.NetworkAdapterService.WirelessAdapter.CurrentIpAddress.ToString();
				this.IRemoteAccessView.WirelessMacAddress = this.NetworkAdapterService.WirelessAdapter.GetPhysicalAddress().ToString();
			}
		}

		private void IRemoteAccessView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
		{
			this.NetSupportService.GatewayStatusChanged -= this.NetSupportService_GatewayStatusChanged;
			this.NetSupportService.RemoteAccessStatusChanged -= this.NetSupportService_RemoteAccessStatusChanged;
			// Pairs with Start in the Activated handler, so each activation starts the service
			// again.
			this.NetSupportService.Stop();
		}

		private void IRemoteAccessView_DisableRemoteAccess(object sender, EventArgs e)
		{
			this.NetSupportService.DisableRemoteAccess();
		}

		private void IRemoteAccessView_Disposed(object sender, EventArgs e)
		{
			RootWorkItem.Items.Remove(this);
		}

		private void IRemoteAccessView_EnableRemoteAccess(object sender, EventArgs e)
		{
			// Any exception from enabling is shown in an OK dialog instead of leaving the event
			// handler. The view's flag changes only through RemoteAccessStatusChanged or the next
			// activation.
			try
			{
				this.NetSupportService.EnableRemoteAccess();
			}
			catch (Exception ex)
			{
				this.MessageDialogService.ShowDialog(ex.Message, MessageDialogButtons.Ok);
			}
		}

		private void IRemoteAccessView_NavigateBack(object sender, EventArgs e)
		{
			ApplicationController.NavigateBack();
		}

		private void NetSupportService_RemoteAccessStatusChanged(object sender, EventArgs e)
		{
			// Reads the current value inside the invoked action rather than taking it from the
			// event arguments; GatewayStatusChanged below works the same way.
			RootWorkItem.Invoke((Action)(() =>
				this.IRemoteAccessView.RemoteAccessEnabled = this.NetSupportService.RemoteAccessEnabled));
		}

		private void NetSupportService_GatewayStatusChanged(object sender, EventArgs e)
		{
			RootWorkItem.Invoke((Action)(() =>
				this.IRemoteAccessView.GatewayAvailable = this.NetSupportService.GatewayAvailable));
		}
	}
}
