using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the Repair Connect Login view
    /// </summary>
    public interface IRepairConnectLoginView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the login button is clicked.
        /// </summary>
        event EventHandler Login;

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Displays an error message.
        /// </summary>
        /// <param name="message">The message to display.</param>
        void ShowErrorMessage(string message);
    }
}
