using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for Remote Access login.
    /// </summary>
    public interface ILoginView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when forgot password is clicked.
        /// </summary>
        event EventHandler ForgotPassword;

        /// <summary>
        /// Event fired when login is clicked.
        /// </summary>
        event EventHandler Login;

        /// <summary>
        /// Gets or sets a value indicating whether the device is registered for remote access.
        /// </summary>
        bool DeviceIsRegistered { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Shows an error message.
        /// </summary>
        /// <param name="message">The message to show.</param>
        void ShowErrorMessage(string message);
    }
}
