/*
 * Presents the list of available software updates and installs them on request. The constructor
 * wires the view's events: activation either shows the already known updates at once (when Nag is
 * set) or starts a refresh behind a busy dialog and waits for UpdatesRefreshed. ShowUpdates turns
 * SoftwareUpdateService.Updates into the shared installers list, which View_Install later hands to
 * InstallerService. Install progress and completion arrive as service events, and their UI work is
 * passed through RootWorkItem.Invoke. On completion the device either soft-resets or the
 * registration and update services are refreshed.
 */
namespace Dorvodor.Prolink.Main.Presenters
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Main.Entities;
    using Dorvodor.Prolink.Main.Services;
    using Dorvodor.Prolink.Main.Views;
    using Dorvodor.IQ.Platform;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using Dorvodor.Prolink.Common;
    using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;
    public class InstallUpdatesPresenter
    {
        #region Fields

        /// <summary>
        /// Set only when View_Activated starts a refresh, and cleared after each UpdatesRefreshed
        /// event, so refreshes started elsewhere are ignored.
        /// </summary>
        private bool refreshing;

        /// <summary>
        /// Rebuilt by ShowUpdates on each display; View_Install passes this same list to
        /// BeginInstallCabs, so it installs exactly what was last shown.
        /// </summary>
        private List<ICabItem> installers = new List<ICabItem>();

        #endregion

        #region Constructors

        /// <summary>
        /// The ServiceDependency properties are not set here; only the event handlers wired below
        /// use them.
        /// </summary>
        public InstallUpdatesPresenter(IInstallUpdatesView view)
        {
            this.View = view;

            this.View.Activated += this.View_Activated;
            this.View.Deactivated += this.View_Deactivated;
            this.View.Disposed += this.View_Disposed;
            this.View.Install += this.View_Install;
            this.View.NavigateBack += this.View_NavigateBack;
        }

        #endregion

        #region Properties

        private IInstallUpdatesView View
        {
            get;
            set;
        }

        [ServiceDependency]
        private IInstallerService InstallerService
        {
            get;
            set;
        }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService
        {
            get;
            set;
        }

        [ServiceDependency]
        private ISoftwareRegistrationService SoftwareRegistrationService
        {
            get;
            set;
        }

        [ServiceDependency]
        private ISoftwareUpdateService SoftwareUpdateService
        {
            get;
            set;
        }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService
        {
            get;
            set;
        }

        /// <summary>
        /// Passes straight through to the view, so View_Activated's View.Nag = Nag writes the
        /// view's own value back to it.
        /// </summary>
        public bool Nag
        {
            get { return View.Nag; }
            set { View.Nag = value; }
        }

        #endregion

        #region Methods

        private void OnMessageDialogResponse(MessageDialogResult result)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Every update becomes a NotInstalled cab item; with zero updates the Install command
        /// stays disabled.
        /// </summary>
        private void ShowUpdates()
        {
            installers.Clear();

            foreach (ManifestItem item in SoftwareUpdateService.Updates)
            {
                installers.Add(new CabItem(item, Dorvodor.IQ.CabSupport.CabStatus.NotInstalled));
            }

            View.ShowInstallers(installers);
            View.InstallAllowed = installers.Count > 0;
        }

        #endregion

        #region Event Handling - Services

        /// <summary>
        /// View_Install subscribes on every install, so both handlers are removed first to keep a
        /// later install from running them twice.
        /// </summary>
        private void InstallerService_InstallComplete(object sender, EventArgs e)
        {
            InstallerService.InstallComplete -= this.InstallerService_InstallComplete;
            InstallerService.StatusChanged -= this.InstallerService_StatusChanged;


            RootWorkItem.Invoke(new Action(() =>
            {
                ITitlebarView titlebar = RootWorkItem.SmartParts.Get<ITitlebarView>("view:Titlebar");
                titlebar.Enabled = true;
                View.TaskRunning = false;
                // If a reboot is needed, the restart notice is shown before the soft reset;
                // otherwise the services are refreshed.
                if (InstallerService.RebootRequired)
                {
                    MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
                    PowerManagement.SoftReset();
                }
                else
                {
                    // refreshing is false at this point, so this presenter ignores the
                    // UpdatesRefreshed raised by the refresh and does not rebuild its list.
                    SoftwareRegistrationService.Refresh();
                    SoftwareUpdateService.Refresh();
                }
            }));
        }

        private void InstallerService_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
        {
            // The description is built on the thread that raised the event, and only the view
            // update goes through Invoke.
            string statusText = CabItemStatusHelper.GetStatusDescription(e.Value);

            RootWorkItem.Invoke(new Action(() => View.UpdateInstaller(e.Value, statusText)));
        }
        #endregion

        #region Event Handling - View

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Kept disabled until ShowUpdates decides whether anything can be installed.
            View.InstallAllowed = false;
            View.Nag = Nag;

            // Subscribed on activation and removed on deactivation, so refresh results are handled
            // only while this screen is active.
            SoftwareUpdateService.UpdatesRefreshed += this.SoftwareUpdateService_UpdatesRefreshed;

            if (Nag)
            {
                ShowUpdates();
            }
            else
            {
                refreshing = true;

                TaskDialogService.Show(Strings.SearchingForAvailableUpdates);
                SoftwareUpdateService.Refresh();
            }
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            SoftwareUpdateService.UpdatesRefreshed -= this.SoftwareUpdateService_UpdatesRefreshed;
        }

        private void View_Disposed(object sender, EventArgs e)
        {
            // Drops this presenter from the root work item once its view is gone.
            RootWorkItem.Items.Remove(this);
        }

        private void View_Install(object sender, EventArgs e)
        {
            // SingleOrDefault throws if Updates holds more than one CompleteBundle item.
            ManifestItem SW = SoftwareUpdateService.Updates.SingleOrDefault(o => o.CabType == InstallHelper.CabType.CompleteBundle);
            if (SW != null)
            {
                var sysBundleVer = ActivationCodeManager.SystemBundleInformation.Version;
                // Only major numbers are compared. For example, a bundle with major 3 on a system
                // with major 2 gets the major-update prompt, while 2 on 2 gets the minor one. Any
                // answer other than Yes returns before the UI is locked.
                if (SW.Major > sysBundleVer.Major)
                {
                    if (MessageDialogService.ShowDialog(Strings.MajorSystemBundleUpdate, MessageDialogButtons.YesNo) != MessageDialogResult.Yes)
                    {
                        return;
                    }

                }
                else if (MessageDialogService.ShowDialog(Strings.MinorSystemBundleUpdate, MessageDialogButtons.YesNo) != MessageDialogResult.Yes)
                {
                    return;
                }
            }
            // The title bar stays disabled for the whole install and is re-enabled in
            // InstallerService_InstallComplete.
            ITitlebarView titlebar = RootWorkItem.SmartParts.Get<ITitlebarView>("view:Titlebar");
            titlebar.Enabled = false;

            View.InstallAllowed = false;
            View.TaskRunning = true;
            InstallerService.InstallComplete += this.InstallerService_InstallComplete;
            InstallerService.StatusChanged += this.InstallerService_StatusChanged;
            InstallerService.BeginInstallCabs(installers);
        }

        private void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
        #endregion

        #region Event Handling - Software Update Service

        private void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
        {
            // Ignores refreshes this presenter did not request.
            if (refreshing == false)
            {
                return;
            }

            RootWorkItem.Invoke(new Action(() =>
            {
                TaskDialogService.Hide();

                // New shows the updates, or reports that the device is up to date and goes back if
                // there are none. Failed reports the connection error, then still shows any
                // updates already known, otherwise goes back. Refreshing and Idle do nothing, and
                // any other state shows the updates.
                switch (SoftwareUpdateService.RemoteUpdatesRefreshState)
                {
                    case RefreshState.New :
                        if (SoftwareUpdateService.Updates.Count > 0)
                        {
                            ShowUpdates();
                        }
                        else
                        {
                            MessageDialogService.ShowDialog(Strings.DeviceUpToDate);
                            ApplicationController.NavigateBack();
                        }
                        break;
                    case RefreshState.Failed :
                        MessageDialogService.ShowDialog(Strings.CouldNotConnectToServer);

                        if (SoftwareUpdateService.Updates.Count > 0)
                        {
                            ShowUpdates();
                        }
                        else
                        {
                            ApplicationController.NavigateBack();
                        }

                        break;
                        default:
                        ShowUpdates();
                        break;
                    case RefreshState.Refreshing:
                    case RefreshState.Idle:
                        break;

                }
            }));
            // Cleared right after the UI work is queued, so any later refresh, such as the one
            // after an install, is ignored.
            refreshing = false;
        }

        #endregion
    }
}
