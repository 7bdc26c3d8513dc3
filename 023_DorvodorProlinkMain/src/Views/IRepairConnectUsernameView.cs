using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the Repair Connect Username view
    /// </summary>
    public interface IRepairConnectUsernameView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the update button is clicked.
        /// </summary>
        event EventHandler Update;

        /// <summary>
        /// Gets or sets the old username.
        /// </summary>
        string OldUsername { get; set; }

        /// <summary>
        /// Gets or sets the old password.
        /// </summary>
        string OldPassword { get; set; }

        /// <summary>
        /// Gets or sets the new username.
        /// </summary>
        string NewUsername { get; set; }

        /// <summary>
        /// Gets or sets the new password.
        /// </summary>
        string NewPassword1 { get; set; }

        /// <summary>
        /// Gets or sets the confirmed new password.
        /// </summary>
        string NewPassword2 { get; set; }

        /// <summary>
        /// Diaplays an error message.
        /// </summary>
        /// <param name="message">The message to display</param>
        void ShowErrorMessage(string message);
    }
    
}
