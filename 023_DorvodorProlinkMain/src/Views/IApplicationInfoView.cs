using System;
using OpenNETCF.IoC.UI;
using System.Drawing;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for displaying applications that are not registered or not installed
    /// </summary>
    public interface IApplicationInfoView : IProlinkView
    {
        /// <summary>
        /// Event fired when the user selects the install application command
        /// </summary>
        event EventHandler InstallApplication;

        /// <summary>
        /// Event fired when the user selects the regsiter command
        /// </summary>
        event EventHandler RegisterApplication;

        /// <summary>
        /// Event fired when the user selects the uninstall command
        /// </summary>
        event EventHandler UninstallApplication;

        /// <summary>
        /// Event fired when the user selects the upgrade command
        /// </summary>
        event EventHandler UpgradeApplication;

        /// <summary>
        /// Gets or sets the ApplicationInfoType
        /// </summary>
        ApplicationInfoType InfoType { get; set; }
        /// <summary>
        /// Gets or sets the Uri of the application guide
        /// </summary>
        Uri ApplicationGuideUri { get; set; }

        /// <summary>
        /// Gets or sets the application name
        /// </summary>
        string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the application version
        /// </summary>
        Version ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the header text
        /// </summary>
        string HeaderText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if an application should be displayed as registered or not.
        /// </summary>
        bool IsRegistered { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if an application has an update available
        /// </summary>
        bool IsUpdateAvailable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if an application has an upgrade available
        /// </summary>
        bool IsUpgradeAvailable { get; set; }

        /// <summary>
        /// Gets or sets the application logo
        /// </summary>
        Image Logo { get; set; }

        /// <summary>
        /// Gets or sets whether a background task is running
        /// </summary>
        bool TaskRunning { get; set; }

        /// <summary>
        /// Get or sets the remaining trials an application has
        /// </summary>
        int TrialsRemaining { get; set; }

        /// <summary>
        /// Updates the current application status, where appropriate.
        /// </summary>
        /// <param name="item">The item whose status is shown</param>
        void UpdateApplicationStatus(ICabItem item);

    }
}
