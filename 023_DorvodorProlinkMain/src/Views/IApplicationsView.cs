using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using System;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for displaying registered and unregistered applications
    /// </summary>
    public interface IApplicationsView : IProlinkView
    {
        /// <summary>
        /// Event fired when a user selects an application
        /// </summary>
        event EventHandler<GenericEventArgs<ICabItem>> ApplicationSelected;

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets whether the search for available applications is being
        /// executed.
        /// </summary>
        bool SearchingAvailableApplications { get; set; }

        /// <summary>
        /// Gets or sets whether a background task is running
        /// </summary>
        bool TaskRunning { get; set; }

        /// <summary>
        /// Displays the available applications
        /// </summary>
        /// <param name="installers">The installers to display</param>
        void ShowAvailableApplications(IEnumerable<ICabItem> installers);

        /// <summary>
        /// Displays the installed applications
        /// </summary>
        /// <param name="installers">The installers to display</param>
        void ShowInstalledApplications(IEnumerable<ICabItem> installers);

        /// <summary>
        /// Update an item in the Unregistered installer list
        /// </summary>
        /// <param name="installer">The installer</param>
        void UpdateAvailableApplication(ICabItem installer);

        /// <summary>
        /// Update an item in the Registered installer list
        /// </summary>
        /// <param name="installer">The installer</param>
        void UpdateInstalledApplication(ICabItem installer);
    }
}
