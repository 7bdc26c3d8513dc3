using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the install updates view
    /// </summary>
    public interface IInstallUpdatesView : IProlinkView
    {
        /// <summary>
        /// Event that is fired when install is clicked
        /// </summary>
        event EventHandler Install;

        /// <summary>
        /// Gets or sets whether or not the installation is allowed
        /// </summary>
        bool InstallAllowed { get; set; }

        /// <summary>
        /// Gets or sets whether the user is nagging
        /// </summary>
        bool Nag { get; set; }

        /// <summary>
        /// Gets or sets whether a background task is running
        /// </summary>
        bool TaskRunning { get; set; }

        /// <summary>
        /// Displays a list of available installers
        /// </summary>
        /// <param name="installers">The installers to show</param>
        void ShowInstallers(IEnumerable<ICabItem> installers);

        /// <summary>
        /// Updates an installer in the available installers list
        /// </summary>
        /// <param name="installer">The installer to update</param>
        /// <param name="statusText">The status text to show</param>
        void UpdateInstaller(ICabItem installer, string statusText);
    }
}
