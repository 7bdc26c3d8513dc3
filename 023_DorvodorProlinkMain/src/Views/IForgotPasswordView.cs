using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The View which allows a user to reset their password.
    /// </summary>
    public interface IForgotPasswordView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired the the user requests a password reset.
        /// </summary>
        event EventHandler ResetPassword;

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

    }
}
