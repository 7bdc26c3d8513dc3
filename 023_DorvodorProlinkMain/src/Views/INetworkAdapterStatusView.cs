using System.Collections.Generic;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the network adapter status view
    /// </summary>
    public interface INetworkAdapterStatusView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Gets or sets whether the device is connected to the internet or not.
        /// </summary>
        bool ConnectedToInternet { get; set; }

        /// <summary>
        /// Gets or sets the ethernet address type
        /// </summary>
        string EthernetAddressType { get; set; }

        /// <summary>
        /// Gets or sets the ethernet IP address
        /// </summary>
        string EthernetIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the ethernet subnet mask
        /// </summary>
        string EthernetSubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the ethernet default gateway
        /// </summary>
        string EthernetDefaultGateway { get; set; }

        /// <summary>
        /// Gets or sets the ethernet mac address
        /// </summary>
        string EthernetMacAddress { get; set; }

        /// <summary>
        /// Gets or sets the ethernet dns entries
        /// </summary>
        IEnumerable<string> EthernetDns { get; set; }

        /// <summary>
        /// Gets or sets the wireless address type
        /// </summary>
        string WirelessAddressType { get; set; }

        /// <summary>
        /// Gets or sets the wireless IP address
        /// </summary>
        string WirelessIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the wireless subnet mask
        /// </summary>
        string WirelessSubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the wireless default gateway
        /// </summary>
        string WirelessDefaultGateway { get; set; }

        /// <summary>
        /// Gets or sets the wireless mac address
        /// </summary>
        string WirelessMacAddress { get; set; }

        /// <summary>
        /// Gets or sets the wireless dns entries
        /// </summary>
        IEnumerable<string> WirelessDns { get; set; }

        /// <summary>
        /// Gets or sets the associated SSID
        /// </summary>
        string WirelessSsid { get; set; }
    }
    
}
