/*
 * Drives a network status view. On activation it fills the view with Ethernet and wireless adapter
 * settings from the adapter service. It also starts a thread-pool loop that keeps checking whether
 * a fixed URL can be fetched and passes each result to the view through RootWorkItem.Invoke. The
 * checkInternet flag is shared between the UI handlers and that loop. Activation sets it and
 * starts a loop only when it was clear, while disposal or back navigation clears it, so the loop
 * stops after its current check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OpenNETCF.Net.NetworkInformation;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class NetworkAdapterStatusPresenter
    {
        /// <summary>
        /// True while polling should run; activation sets it, and disposal or back navigation
        /// clears it. The worker loop reads it on each pass.
        /// </summary>
        private bool checkInternet;

        [ServiceDependency]
        private IAccessPointService AccessPointService { get; set; }

        private INetworkAdapterStatusView INetworkAdapterStatusView { get; set; }

        [ServiceDependency]
        private INetworkAdapterService NetworkAdapterService { get; set; }

        public NetworkAdapterStatusPresenter(INetworkAdapterStatusView view)
        {
            this.INetworkAdapterStatusView = view;

            INetworkAdapterStatusView.Activated += INetworkAdapterStatusView_Activated;
            INetworkAdapterStatusView.Disposed += INetworkAdapterStatusView_Disposed;
            INetworkAdapterStatusView.NavigateBack += INetworkAdapterStatusView_NavigateBack;
        }

        /// <summary>
        /// Runs on a pool thread until checkInternet is cleared. There is no sleep between passes,
        /// so the polling rate depends on how long each fetch attempt takes to return.
        /// </summary>
        private void ConnectedToInternetThread(object state)
        {
            while (checkInternet)
            {
                Action action = null;
                // Blocks this worker for the duration of the fetch attempt; the resulting flag is
                // captured by the lambda below.
                var connected = NetworkAdapterService.CanFetchUrl("http://www.google.com", 10000);

                // The flag is checked again after the blocking fetch, because it may have been
                // cleared meanwhile. In that case the result is dropped instead of being pushed to
                // a view that is closing.
                if (checkInternet)
                {
                    if (null == action)
                    {
                        action = () =>
                                     {
                                         // The view can be disposed between queuing this action
                                         // and running it, so ObjectDisposedException is swallowed
                                         // and that result is lost.
                                         try
                                         {
                                             INetworkAdapterStatusView.ConnectedToInternet = connected;
                                         }
                                         catch (ObjectDisposedException)
                                         {
                                         }
                                     };
                    }

                    // The view update is handed to RootWorkItem.Invoke instead of setting the view
                    // property directly from this pool thread.
                    RootWorkItem.Invoke(action);
                }
            }
        }

        /// <summary>
        /// Polling starts before the adapters are read. A loop is queued only when the flag was
        /// cleared, so an activation while polling is still on reuses the running loop.
        /// </summary>
        private void INetworkAdapterStatusView_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            if (!checkInternet)
            {
                checkInternet = true;
                ThreadPool.QueueUserWorkItem(ConnectedToInternetThread);
            }

            // get adapter status
            var ethernet = NetworkAdapterService.EthernetAdapter;
            // A missing adapter leaves the Ethernet fields untouched, so values from an earlier
            // activation remain.
            if (null != ethernet)
            {
                var properties = ethernet.GetIPProperties();
                // The address type shown is DHCP when IPv4 DHCP is enabled, otherwise Static.
                INetworkAdapterStatusView.EthernetAddressType = properties.GetIPv4Properties().IsDhcpEnabled
                                                                    ? Strings.DHCP : Strings.Static;
                // Only the first gateway is shown. With no gateways the field is set to null, so a
                // stale gateway does not remain.
                if (properties.GatewayAddresses.Count > 0)
                {
                    INetworkAdapterStatusView.EthernetDefaultGateway =
                        properties.GatewayAddresses[0].Address.ToString();
                }
                else
                {
                    INetworkAdapterStatusView.EthernetDefaultGateway = null;
                }
                // DNS addresses are passed as a deferred Select, so they are converted to strings
                // when the view enumerates them.
                INetworkAdapterStatusView.EthernetDns = properties.DnsAddresses.Select(a => a.ToString());
                INetworkAdapterStatusView.EthernetIPAddress = ethernet.CurrentIpAddress.ToString();
                INetworkAdapterStatusView.EthernetMacAddress = ethernet.GetPhysicalAddress().ToString();
                INetworkAdapterStatusView.EthernetSubnetMask = ethernet.CurrentSubnetMask.ToString();
            }

            var wireless = NetworkAdapterService.WirelessAdapter;
            // Same mapping as the Ethernet block, applied to the wireless adapter. A null adapter
            // again leaves its fields as they were.
            if (null != wireless)
            {
                var properties = wireless.GetIPProperties();
                INetworkAdapterStatusView.WirelessAddressType = properties.GetIPv4Properties().IsDhcpEnabled
                                                                    ? Strings.DHCP : Strings.Static;
                if (properties.GatewayAddresses.Count > 0)
                {
                    INetworkAdapterStatusView.WirelessDefaultGateway =
                        properties.GatewayAddresses[0].Address.ToString();
                }
                else
                {
                    INetworkAdapterStatusView.WirelessDefaultGateway = null;
                }
                INetworkAdapterStatusView.WirelessDns = properties.DnsAddresses.Select(a => a.ToString());
                INetworkAdapterStatusView.WirelessIPAddress = wireless.CurrentIpAddress.ToString();
                INetworkAdapterStatusView.WirelessMacAddress = wireless.GetPhysicalAddress().ToString();
                INetworkAdapterStatusView.WirelessSubnetMask = wireless.CurrentSubnetMask.ToString();
            }

            // The SSID is set even when no wireless adapter is present, using whatever network the
            // access point service reports.
            INetworkAdapterStatusView.WirelessSsid = AccessPointService.AssociatedNetwork;
        }

        /// <summary>
        /// Disposal and NavigateBack both clear the flag, which ends the polling loop.
        /// </summary>
        private void INetworkAdapterStatusView_Disposed(object sender,
                                                        EventArgs e)
        {
            checkInternet = false;
            // Removes this presenter from the root work item's items once its view is gone.
            RootWorkItem.Items.Remove(
                this);
        }

        private void INetworkAdapterStatusView_NavigateBack(object sender, EventArgs e)
        {
            // Clearing the flag before navigating ends the polling loop after its current fetch
            // returns.
            checkInternet = false;
            ApplicationController.NavigateBack();
        }
    }
}
