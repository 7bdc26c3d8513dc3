/*
 * Drives the wireless network list by merging scanned and saved networks into one ordered list for
 * the view, and runs connect and forget actions on thread-pool threads while a progress dialog is
 * shown. Access point service events are subscribed only between view activation and deactivation,
 * and these same events also start and stop the service. The pendingNetwork field links a
 * background request to later connection manager notifications, so only notifications naming that
 * SSID update the dialog text, hide the dialog or rerun the internet check. Dialog work started
 * from other threads is passed to RootWorkItem.Invoke.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.CE.Net;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using NativeWifi;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class WirelessNetworksPresenter
    {
        public WirelessNetworksPresenter(IWirelessNetworksView view)
        {
            IWirelessNetworksView = view;
            IWirelessNetworksView.Activated += IWirelessNetworksView_Activated;
            IWirelessNetworksView.AddNetwork += IWirelessNetworksView_AddNetwork;
            IWirelessNetworksView.ConnectNetwork += IWirelessNetworksView_ConnectNetwork;
            IWirelessNetworksView.Deactivated += IWirelessNetworksView_Deactivated;
            IWirelessNetworksView.Disposed += IWirelessNetworksView_Disposed;
            IWirelessNetworksView.ForgetNetwork += IWirelessNetworksView_ForgetNetwork;
            IWirelessNetworksView.ModifyNetwork += IWirelessNetworksView_ModifyNetwork;
            IWirelessNetworksView.NavigateBack += IWirelessNetworksView_NavigateBack;
        }

        IWirelessNetworksView IWirelessNetworksView { get; set; }

        [ServiceDependency]
        IAccessPointService AccessPointService { get; set; }

        [ServiceDependency]
        ICheckInternetService CheckInternetService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        INetworkAdapterService NetworkAdapterService { get; set; }

        [ServiceDependency]
        ISignalStrengthService SignalStrengthService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Maps connection manager progress states to dialog text, with only the connecting text
        /// including the connection name; any other state leaves the text as it is.
        /// </summary>
        void UpdateTaskDialogText(CM.CM_NOTIFICATION.StateUpdateClass stateUpdate)
        {
            switch (stateUpdate.State)
            {
                case CM.CM_CONNECTION_STATE.CONNECTING:
                    TaskDialogService.Show(string.Format(Strings.CmcsConnecting, stateUpdate.szConnection));
                    break;

                case CM.CM_CONNECTION_STATE.ASSOCIATING:
                    TaskDialogService.Show(Strings.CmcsConnectingAssociating);
                    break;

                case CM.CM_CONNECTION_STATE.AUTHENTICATING:
                    TaskDialogService.Show(Strings.CmcsConnectingAuthenticating);
                    break;

                case CM.CM_CONNECTION_STATE.WAIT_FOR_IP:
                    TaskDialogService.Show(Strings.CmcsConnectingWaitingForIp);
                    break;
            }
        }

        void UpdateDisplayedAccessPoints()
        {
            var networks = new System.Collections.Generic.List<WirelessSettings>();

            var availableNetworks = AccessPointService.AvailableNetworks;
            var preferredNetworks = AccessPointService.PreferredNetworks;

            if (availableNetworks != null)
            {
                foreach (var availableNetwork in availableNetworks)
                {
                    // Only the first SSIDLength bytes of the SSID buffer hold the name, which is
                    // decoded as ASCII.
                    string profileName = Encoding.ASCII.GetString(availableNetwork.dot11Ssid.SSID, 0, (int)availableNetwork.dot11Ssid.SSIDLength);

                    // IsConnected and IsPreferred each test a single bit of the scan flags, so a
                    // scanned network with a saved profile counts as preferred; the raw signal
                    // quality is converted by SignalStrengthService.
                    var network = new WirelessSettings(profileName, null, availableNetwork.dot11DefaultAuthAlgorithm, availableNetwork.dot11DefaultCipherAlgorithm)
                    {
                        IsConnected = (availableNetwork.flags & Wlan.WlanAvailableNetworkFlags.Connected) == Wlan.WlanAvailableNetworkFlags.Connected,
                        IsInRange = availableNetwork.networkConnectable,
                        IsPreferred = (availableNetwork.flags & Wlan.WlanAvailableNetworkFlags.HasProfile) == Wlan.WlanAvailableNetworkFlags.HasProfile,
                        SignalQuality = SignalStrengthService.GetSignalQuality(availableNetwork.wlanSignalQuality)
                    };

                    networks.Add(network);
                }
            }

            if (preferredNetworks != null)
            {
                foreach (var preferredNetwork in preferredNetworks)
                {
                    // Saved profiles are forced to IsPreferred = true, and because they are added
                    // after the scan results, the deduplication below drops them whenever the same
                    // SSID was also scanned.
                    var network = new WirelessSettings(preferredNetwork)
                    {
                        IsPreferred = true
                    };

                    networks.Add(network);
                }
            }

            // GroupBy keeps groups in first-seen order and First takes the earliest entry. As a
            // result, a scanned entry carrying connection, range and signal data wins over a saved
            // entry with the same SSID.
            networks = networks.GroupBy(x => x.Ssid).Select(y => y.First()).ToList();

            // The comparer sorts from least to most relevant and Reverse below flips the result,
            // giving these tiers: connected, preferred and in range, in range only, preferred but
            // out of range, then the rest. For example, take A connected, B preferred and in
            // range, C in range, D preferred but out of range, and E neither. These sort as E, D,
            // C, B, A and display as A, B, C, D, E.
            networks.Sort((x, y) =>
            {
                if (x == null && y == null)
                    return 0;
                else if (x == null)
                    return -1;
                else if (y == null)
                    return 1;

                bool xPreferredInRange = x.IsInRange && x.IsPreferred;
                bool yPreferredInRange = y.IsInRange && y.IsPreferred;

                // Each tier test decides as soon as either side qualifies, and when both sides
                // qualify the SSIDs decide. After Reverse, names within a tier appear in
                // descending order, so Zeta comes before Alpha.
                if (x.IsConnected || y.IsConnected)
                    return x.IsConnected && y.IsConnected ? x.Ssid.CompareTo(y.Ssid) : x.IsConnected ? 1 : -1;

                if (xPreferredInRange || yPreferredInRange)
                    return xPreferredInRange && yPreferredInRange ? x.Ssid.CompareTo(y.Ssid) : xPreferredInRange ? 1 : -1;

                if (x.IsInRange || y.IsInRange)
                    return x.IsInRange && y.IsInRange ? x.Ssid.CompareTo(y.Ssid) : x.IsInRange ? 1 : -1;

                if (x.IsPreferred != y.IsPreferred)
                    return x.IsPreferred ? 1 : -1;

                return x.Ssid.CompareTo(y.Ssid);
            });

            networks.Reverse();

            IWirelessNetworksView.DisplayWirelessNetworks(networks);
        }

        void AccessPointService_AccessPointsRefreshed(object sender, EventArgs e)
        {
            // The scan refresh is handed to RootWorkItem.Invoke before the list is rebuilt, and an
            // ObjectDisposedException raised inside is ignored, so a refresh arriving during view
            // disposal does nothing.
            RootWorkItem.Invoke(new Action(() =>
                {
                    try
                    {
                        UpdateDisplayedAccessPoints();
                    }
                    catch (ObjectDisposedException)
                    {
                        // May be thrown if the view is disposed: can safely ignore.
                    }
                }));
        }

        /// <summary>
        /// Holds the SSID of the network that a background connect or forget is working on, or null
        /// when there is none. The worker threads write it, and the notification handler clears it
        /// when a connection completes or fails.
        /// </summary>
        string pendingNetwork;

        void AccessPointService_ConnectionManagerNotification(CM.CM_NOTIFICATION notification)
        {
            switch (notification.Type)
            {
                case CM.CM_NOTIFICATION_TYPE.STATE_UPDATE:
                    // Progress updates for other connections are ignored, so the dialog only
                    // tracks the request this presenter started.
                    if (pendingNetwork == notification.StateUpdate.szConnection)
                    {
                        Action action = null;

                        if (action == null)
                            action = () => UpdateTaskDialogText(notification.StateUpdate);

                        RootWorkItem.Invoke(action);
                    }
                    break;

                case CM.CM_NOTIFICATION_TYPE.CONNECTION_COMPLETE:
                    // A completed connection ends the pending request, resets and reruns the
                    // internet check, and closes the progress dialog opened by
                    // IWirelessNetworksView_ConnectNetwork.
                    if (pendingNetwork == notification.StateUpdate.szConnection)
                    {
                        pendingNetwork = null;
                        CheckInternetService.Clear();
                        CheckInternetService.Refresh();

                        Action action = null;

                        if (action == null)
                            action = () => TaskDialogService.Hide();

                        RootWorkItem.Invoke(action);
                    }
                    break;

                case CM.CM_NOTIFICATION_TYPE.CONNECTION_FAILED:
                    // Failure and disconnect notifications read the connection name from
                    // ConfigUpdate rather than StateUpdate, and a failure only closes the dialog,
                    // with no error message shown here.
                    if (pendingNetwork == notification.ConfigUpdate.szConnection)
                    {
                        pendingNetwork = null;

                        Action action = null;

                        if (action == null)
                            action = () => TaskDialogService.Hide();

                        RootWorkItem.Invoke(action);
                    }
                    break;

                case CM.CM_NOTIFICATION_TYPE.CONNECTION_DISCONNECT:
                    // A disconnect of the pending network reruns the internet check but leaves
                    // pendingNetwork set.
                    if (pendingNetwork == notification.ConfigUpdate.szConnection)
                    {
                        CheckInternetService.Clear();
                        CheckInternetService.Refresh();
                    }
                    break;
            }
        }

        void IWirelessNetworksView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The list is filled from the service's current data before subscribing, so the view
            // shows something before the next scan event arrives.
            UpdateDisplayedAccessPoints();

            AccessPointService.AccessPointsRefreshed += AccessPointService_AccessPointsRefreshed;
            AccessPointService.ConnectionManagerNotification += AccessPointService_ConnectionManagerNotification;

            // Start is paired with Stop in IWirelessNetworksView_Deactivated, which also removes
            // both handlers so that service events stop reaching the view.
            AccessPointService.Start();
        }

        void IWirelessNetworksView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            AccessPointService.AccessPointsRefreshed -= AccessPointService_AccessPointsRefreshed;
            AccessPointService.ConnectionManagerNotification -= AccessPointService_ConnectionManagerNotification;

            AccessPointService.Stop();
        }

        void IWirelessNetworksView_Disposed(object sender, EventArgs e)
        {
            // Disposal only removes the presenter from RootWorkItem.Items, because the service
            // handlers are already removed on deactivation.
            RootWorkItem.Items.Remove(this);
        }

        void IWirelessNetworksView_AddNetwork(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("AddWirelessNetwork");
        }

        void IWirelessNetworksView_ConnectNetwork(object sender, GenericEventArgs<WirelessSettings> e)
        {
            // Only networks with a saved profile connect directly: the progress dialog is shown on
            // the calling thread and the connect runs on the thread pool. Other networks open the
            // AddWirelessNetwork page with the selected settings.
            if (e.Value.IsPreferred)
            {
                TaskDialogService.Show(string.Format(Strings.CmcsConnecting, e.Value.Ssid));
                ThreadPool.QueueUserWorkItem(ConnectNetworkThread, e.Value);
            }
            else
            {
                ApplicationController.NavigateTo("AddWirelessNetwork", e.Value);
            }
        }

        void IWirelessNetworksView_ForgetNetwork(object sender, GenericEventArgs<WirelessSettings> e)
        {
            TaskDialogService.Show(Strings.Disconnecting);
            // ForgetNetworkThread hides this dialog itself only when forgetting fails.
            ThreadPool.QueueUserWorkItem(ForgetNetworkThread, e.Value);
        }

        void IWirelessNetworksView_ModifyNetwork(object sender, GenericEventArgs<WirelessSettings> e)
        {
            ApplicationController.NavigateTo("AddWirelessNetwork", e.Value);
        }

        void IWirelessNetworksView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void ConnectNetworkThread(object state)
        {
            var network = (WirelessSettings)state;

            // pendingNetwork is set before acquiring the network so that notifications raised
            // during the connect attempt already match this SSID. With a null or empty SSID, no
            // connect is tried and no dialog call is made.
            pendingNetwork = network.Ssid;

            if (!string.IsNullOrEmpty(pendingNetwork))
            {
                var connectionDetails = AccessPointService.GetConnectionDetails(pendingNetwork);

                // Connects only when the stored details are a Wi-Fi entry whose name matches
                // exactly; otherwise the progress dialog closes and an error is shown.
                if (connectionDetails != null && connectionDetails.Type == CM.CM_CSP_WIFI_TYPE && connectionDetails.szName == pendingNetwork)
                {
                    // On success the dialog stays open, and the CONNECTION_COMPLETE or
                    // CONNECTION_FAILED notification for this SSID hides it later.
                    var success = AccessPointService.AcquireNetwork(pendingNetwork);

                    if (!success)
                    {
                        // Clearing pendingNetwork stops any later notification for this SSID from
                        // touching the dialog.
                        pendingNetwork = null;

                        Action action = null;

                        if (action == null)
                            action = () =>
                                {
                                    TaskDialogService.Hide();
                                    MessageDialogService.ShowDialog(Strings.ErrorConnectingNetwork);
                                };

                        RootWorkItem.Invoke(action);
                    }
                }
                else
                {
                    pendingNetwork = null;

                    RootWorkItem.Invoke(new Action(() =>
                        {
                            TaskDialogService.Hide();
                            MessageDialogService.ShowDialog(Strings.ErrorConnectingNetwork);
                        }));
                }
            }
        }

        void ForgetNetworkThread(object state)
        {
            var network = (WirelessSettings)state;

            // Setting pendingNetwork lets a CONNECTION_DISCONNECT for this SSID rerun the internet
            // check.
            pendingNetwork = network.Ssid;

            var success = AccessPointService.ForgetNetwork(network.Ssid);

            // Only failure is handled here: the dialog is hidden and an error is shown through
            // RootWorkItem.Invoke, since this code runs on a pool thread.
            if (!success)
            {
                pendingNetwork = null;

                Action action = null;

                if (action == null)
                    action = () =>
                        {
                            TaskDialogService.Hide();
                            MessageDialogService.ShowDialog(Strings.ErrorForgettingNetwork);
                        };

                RootWorkItem.Invoke(action);
            }
        }
    }
}
