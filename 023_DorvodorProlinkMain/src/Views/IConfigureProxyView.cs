using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// Interface for the Configure Proxy View
    /// </summary>
    public interface IConfigureProxyView : IProlinkView
    {
        /// <summary>
        /// Event fired when the proxy settings are updated
        /// </summary>
        event EventHandler UpdateSettings;

        /// <summary>
        /// Gets or sets whether or not a proxy is used.
        /// </summary>
        bool UseProxy { get; set; }

        /// <summary>
        /// Gets or sets the proxy server.
        /// </summary>
        string Server { get; set; }

        /// <summary>
        /// Gets or sets the proxy server port.
        /// </summary>
        string Port { get; set; }

        /// <summary>
        /// Gets or sets whether or not the proxy requires authentication.
        /// </summary>
        bool RequiresAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        string Domain { get; set; }
        
        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="message">the message to display</param>
        void ShowErrorMessage(string message);
    }
}
