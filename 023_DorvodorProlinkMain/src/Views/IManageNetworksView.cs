using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view that lists the network tasks: wireless networks, the wireless and ethernet
    /// adapters, the proxy and adapter status, and shows the associated SSID.
    /// </summary>
    public interface IManageNetworksView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the manage wireless networks item is clicked.
        /// </summary>
        event EventHandler ManageWirelessNetworks;

        /// <summary>
        /// Event fired when the configure wireless adapter item is clicked
        /// </summary>
        event EventHandler ConfigureWirelessAdapter;

        /// <summary>
        /// Event fired when the configure ethernet adapter is clicked
        /// </summary>
        event EventHandler ConfigureEthernetAdapter;

        /// <summary>
        /// Event fired when the configure proxy item is clicked
        /// </summary>
        event EventHandler ConfigureProxy;

        /// <summary>
        /// Event fired when the View Adapter Status is clicked
        /// </summary>
        event EventHandler ViewAdapterStatus;

        /// <summary>
        /// Gets or sets the SSID that is associated.
        /// </summary>
        string AssociatedSsid { get; set; }
    }
}
