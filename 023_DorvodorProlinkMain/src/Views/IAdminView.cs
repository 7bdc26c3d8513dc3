using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The main view which shows the tasks for software registration, updates, support, and service.
    /// </summary>
    public interface IAdminView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the register software item is clicked
        /// </summary>
        event EventHandler RegisterSoftware;

        /// <summary>
        /// Event fired when the install software updates item is clicked
        /// </summary>
        event EventHandler InstallUpdates;
        /// <summary>
        /// Event fired when the manage application item is clicked
        /// </summary>
        event EventHandler ManageApplications;
        /// <summary>
        /// Event fired when the view system details item is clicked
        /// </summary>
        event EventHandler ViewSystemDetails;
        /// <summary>
        /// Event fired when the configure device item is clicked.
        /// </summary>
        event EventHandler ConfigureDevice;
        /// <summary>
        /// Event fired when the advanced ools is clicked
        /// </summary>
        event EventHandler AdvancedTools;
        /// <summary>
        /// Event fired when the manage reports is clicked
        /// </summary>
        event EventHandler ManageReports;
        /// <summary>
        /// Event fired when the view account details is clicked.
        /// </summary>
        event EventHandler ViewAccountDetails;
        /// <summary>
        /// Gets or sets a value indicating whether or not updates to the software are avaialble.
        /// </summary>
        bool UpdatesAvailable { get; set; }

        /// <summary>
        /// Event fired when the user chooses to browsel vidoes
        /// </summary>
        event EventHandler BrowseVideos;
    }
}
