using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the Migrate to URS view which displays information 
    /// about the Free WiFi account and allows the user to create or migrate
    /// an account to the User Reference System
    /// </summary>
    public interface IMigrateToUrsView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the Create a New Account button is clicked.
        /// </summary>
        event EventHandler CreateNewAccount;

        /// <summary>
        /// Event fired when the Remind Me Later button is clicked.
        /// </summary>
        event EventHandler RemindMeLater;
    }
}
