using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for enabling or disabling remote access
    /// </summary>
    public interface IRemoteAccessView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when disabling remote access.
        /// </summary>
        event EventHandler DisableRemoteAccess;

        /// <summary>
        /// Event fired when enabling remote access.
        /// </summary>
        event EventHandler EnableRemoteAccess;

        /// <summary>
        /// Gets or sets the device name.
        /// </summary>
        string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the ethernet ip address
        /// </summary>
        string EthernetIpAddress { get; set; }

        /// <summary>
        /// Gets ot sets the ethernet mac address
        /// </summary>
        string EthernetMacAddress { get; set; }

        /// <summary>
        /// Gets or sets the wireless ip address
        /// </summary>
        string WirelessIpAddress { get; set; }

        /// <summary>
        /// Gets or sets the wireless mac address
        /// </summary>
        string WirelessMacAddress { get; set; }

        /// <summary>
        /// Gets or sets whether remote access is enabled.
        /// </summary>
        bool RemoteAccessEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the gateway is available
        /// </summary>
        bool GatewayAvailable { get; set; }
    }
}
