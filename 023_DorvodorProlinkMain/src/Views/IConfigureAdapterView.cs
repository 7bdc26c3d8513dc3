using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for configuring an adapter.
    /// </summary>
    public interface IConfigureAdapterView : IProlinkView
    {
        /// <summary>
        /// Event fired when the wlan settings are updated
        /// </summary>
        event EventHandler UpdateSettings;
        /// <summary>
        /// Gets or sets a value indicating the adapter type name for display.
        /// </summary>
        string AdapterType { get; set; }

        /// <summary>
        /// Gets or sets the state of whether the adapter is enabled or not.
        /// </summary>
        bool IsAdapterEnabled { get; set; }

        /// <summary>
        /// Gets or sets the state of whether the adapter uses DHCP.
        /// </summary>
        bool IsDhcpEnabled { get; set; }

        /// <summary>
        /// Gets or sets the IPAddress
        /// </summary>
        string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        string SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the default gateway.
        /// </summary>
        string Gateway { get; set; }

        /// <summary>
        /// Gets or sets the primay dns
        /// </summary>
        string PrimaryDns { get; set; }

        /// <summary>
        /// Gets or sets the secondary dns
        /// </summary>
        string SecondaryDns { get; set; }

        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="message">The message to display</param>
        void ShowErrorMessage(string message);
    }
}
