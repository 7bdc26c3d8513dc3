/*
 * A settings screen presenter that turns the view's button events into navigation, logging
 * toggles, a PDF viewer call and a secure gateway activation. When the view is activated, it reads
 * the current logging state back into the view's two flags. Each toggle handler reads the real
 * state, flips it, then stores the inverse of what it read in the view. Secure gateway activation
 * shows a wait dialog and starts an asynchronous call. Its callback, OnDeviceActivated, navigates
 * on success or shows a message on failure, then hides the wait dialog.
 */
using System;
using System.IO;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Main.Services;
using MIMELOR.Authorization;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Presenter for the AdvancedToolsView.
    /// </summary>
    public class AdvancedToolsPresenter
    {
        /// <summary>
        /// Backslash-rooted device path; the scan-vehicle toggle creates this folder on demand and
        /// writes timestamped AutoId logs into it.
        /// </summary>
        private const string ScanVehicleLogsPath = "\\hard disk\\dorvodor\\xvds\\ScanVehicleLogs";

        /// <summary>
        /// Every view event is wired here, so a handler only runs once this presenter has been
        /// built around the view.
        /// </summary>
        public AdvancedToolsPresenter(IAdvancedToolsView view)
        {
            this.View = view;            
            View.Activated += View_Activated;
            View.BusDiagnostics += View_BusDiagnostics;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.RemoteAccess += View_RemoteAccess;
            View.ScanVehicleLogging += View_ScanVehicleLogging;
            View.GuiLogging += View_GuiLogging;
            View.PdfViewer += View_PdfViewer;
            View.SecureGateway += View_SecureGateway;
        }

        /// <summary>
        /// Gets or sets the AdvancedToolsView associated with this presenter.
        /// </summary>
        private IAdvancedToolsView View
        {
            get;
            set;
        }

        /// <summary>
        /// The services marked ServiceDependency are filled in by the IoC container, not by the
        /// constructor, so they are unset until injection has run.
        /// </summary>
        [ServiceDependency]
        private ICheckInternetService CheckInternetService { get; set; }

        [ServiceDependency]
        private ILogService LogService
        {
            get;
            set;
        }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ISecureGatewayService SecureGatewayService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Callback passed to ActivateDeviceAsync in View_SecureGateway; its work is routed through
        /// RootWorkItem.Invoke, and the wait dialog shown before the call is hidden whichever way
        /// the result went.
        /// </summary>
        private void OnDeviceActivated(SecureGatewayResult result)
        {
            RootWorkItem.Invoke(new Action(() =>
                {
                    if (result.Success)
                    {
                        ApplicationController.NavigateTo("GetConnected");
                    }
                    else
                    {
                        MessageDialogService.ShowDialog(Strings.InternetConnectionRequired,
                            MessageDialogButtons.OK);
                    }

                    TaskDialogService.Hide();

                }));
        }

        #region Event Handlers       

        /// <summary>
        /// Re-reads both states each time the view is shown, so its flags follow the logger and log
        /// level even after a failed toggle or a change made elsewhere.
        /// </summary>
        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            View.ScanVehicleLoggingEnabled = IsScanVehicleLoggingEnabled();
            View.GuiLoggingEnabled = IsGuiLoggingEnabled();
        }

        void View_BusDiagnostics(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("BusDiagnostics");
        }

        /// <summary>
        /// Removing the presenter from RootWorkItem.Items lets the presenter go once its view is
        /// gone.
        /// </summary>
        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        /// <summary>
        /// Flips the log level between Debug and Info; IsGuiLoggingEnabled counts anything other
        /// than Debug as enabled, so toggling from Debug sets Info and the view shows enabled.
        /// </summary>
        void View_GuiLogging(object sender, EventArgs e)
        {
            var enabled = IsGuiLoggingEnabled();
            if (enabled)
            {
                // Disable GUI Log
                LogService.CurrentLogLevel = LogLevel.Debug;
            }
            else
            {
                // Enable GUI Log
                LogService.CurrentLogLevel = LogLevel.Info;
            }

            View.GuiLoggingEnabled = !enabled;
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_RemoteAccess(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("RemoteAccess");
        }

        private void View_PdfViewer(object sender, EventArgs e)
        {
            View.ShowPdfViewer();
        }

        void View_ScanVehicleLogging(object sender, EventArgs e)
        {
            // The directory must exist before a start attempt, because the log file name is built
            // inside it.
            if (!Directory.Exists(ScanVehicleLogsPath))
            {
                Directory.CreateDirectory(ScanVehicleLogsPath);
            }

            // The view flag below is set to the inverse of this value even when Stop or Start
            // throws and only the error dialog is shown; the next activation corrects it.
            var enabled = IsScanVehicleLoggingEnabled();
            if (enabled)
            {
                // Disable Scan Vehicle Log
                try
                {
                    XvdsLogger.Stop();
                }
                catch (XvdsException)
                {
                    MessageDialogService.ShowDialog("Error stopping scan vehicle logging.");
                }
            }
            else
            {
                // Enable Scan Vehicle Log
                try
                {
                    var autoIdLoggingFileName = GetAutoIdLoggingFileName(ScanVehicleLogsPath);
                    // Logs only the AutoId author and overwrites a file of the same name; names
                    // have one-second resolution, so two starts within one second reuse the same
                    // file.
                    XvdsLogger.Start(autoIdLoggingFileName, 100000,
                        new[] { LogAuthor.AutoId }, LogFileOptions.OverwriteExisting);
                }
                catch (XvdsException)
                {
                    MessageDialogService.ShowDialog("Error starting scan vehicle logging.");
                }
            }

            // Set after the try/catch, so it runs for both branches.
            View.ScanVehicleLoggingEnabled = !enabled;
        }
        #endregion

        void View_SecureGateway(object sender, EventArgs e)
        {
            // Without a connection, no wait dialog is shown and no activation is started; only the
            // message is shown.
            if (CheckInternetService.InternetConnected)
            {
                TaskDialogService.Show(Strings.PleaseWait);
                SecureGatewayService.ActivateDeviceAsync(OnDeviceActivated);

                return;
            }

            MessageDialogService.ShowDialog(Strings.InternetConnectionRequired,
                MessageDialogButtons.OK);
        }

        /// <summary>
        /// Logging counts as on only when the logger is started and AutoId is among its authors; a
        /// logger started for other authors alone reads as off.
        /// </summary>
        private static bool IsScanVehicleLoggingEnabled()
        {
            return XvdsLogger.LoggingStarted &&
                XvdsLogger.Authors.Contains(LogAuthor.AutoId);
        }

        /// <summary>
        /// Debug is the only level treated as disabled; Info or any other level reads as enabled.
        /// </summary>
        private bool IsGuiLoggingEnabled()
        {
            var enabled = LogService.CurrentLogLevel != LogLevel.Debug;
            return enabled;
        }

        /// <summary>
        /// Produces directory plus "AutoIdLogging_" and a yyyyMMdd_HHmmss local timestamp, with no
        /// file extension added.
        /// </summary>
        private static string GetAutoIdLoggingFileName(string directory)
        {
            return Path.Combine(directory,
                string.Format("AutoIdLogging_{0}",
                    DateTime.Now.ToString("yyyyMMdd_HHmmss")));
        }
    }
}
