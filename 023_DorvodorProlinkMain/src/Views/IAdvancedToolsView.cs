using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// Interface for the Advanced Tools view. The Advanced Tools view
    /// shows icons for items which offer advanced features for system
    /// operation or vehicle management.
    /// </summary>
    public interface IAdvancedToolsView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// The event which is fired when either the bus 
        /// diagnostics icon is clicked.
        /// </summary>
        event EventHandler BusDiagnostics;

        /// <summary>
        /// The event which is fired when the remote access icon is clicked.
        /// </summary>
        event EventHandler RemoteAccess;

        /// <summary>
        /// The event which is fired when either the pdf viewer icon is clicked.
        /// </summary>
        event EventHandler PdfViewer;
        /// <summary>
        /// Gets or sets a value indicating whether or not the Scan Vehicle Logging
        /// option should be enabled.
        /// </summary>
        bool ScanVehicleLoggingEnabled { get; set; }

        /// <summary>
        /// The event which is fired when the Scan Vehicle Logging option is clicked
        /// </summary>
        event EventHandler ScanVehicleLogging;

        /// <summary>
        /// Gets or sets a value indicating whether or not the GUI Logging
        /// option should be enabled.
        /// </summary>
        bool GuiLoggingEnabled { get; set; }

        /// <summary>
        /// The event which is fired when the gui logging option is clicked
        /// </summary>
        event EventHandler GuiLogging;

        /// <summary>
        /// Display the Pdf Viewer
        /// </summary>
        void ShowPdfViewer();

        /// <summary>
        /// Event that is fired when the secure gateway icon is clicked.
        /// </summary>
        event EventHandler SecureGateway;
    }
}
