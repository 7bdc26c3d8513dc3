using System;
using System.Drawing;
using System.Linq;
using Dorvodor.IQ.CabSupport;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Workflows;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Details of one application from the market lists, with install, upgrade, uninstall and
    /// register. Installs and uninstalls run in their services; their status is shown here, and
    /// the market lists are refreshed once they finish.
    /// </summary>
    public class ApplicationInfoPresenter
    {
        public ApplicationInfoPresenter(IApplicationInfoView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.InstallApplication += View_InstallApplication;
            View.NavigateBack += View_NavigateBack;
            View.RegisterApplication += View_RegisterApplication;
            View.UninstallApplication += View_UninstallApplication;
            View.UpgradeApplication += View_UpgradeApplication;
        }

        IApplicationInfoView View { get; set; }

        /// <summary>
        /// Must be set before the view activates. Without it, or without its CabItem, activation
        /// fills nothing in.
        /// </summary>
        public ApplicationInfoOptions Options { get; set; }

        [ServiceDependency]
        IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        IInstallerService InstallerService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ISoftwareUpdateService SoftwareUpdateService { get; set; }

        [ServiceDependency]
        IUninstallerService UninstallerService { get; set; }

        [ServiceDependency]
        IVehicleApplicationService VehicleApplicationService { get; set; }

        ICabItem CabItem
        {
            get { return Options.CabItem; }
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (Options == null || Options.CabItem == null)
            {
                return;
            }

            ManifestItem manifestItem = CabItem.ManifestItem;
            View.InfoType = Options.InfoType;
            View.HeaderText = manifestItem.Description;
            View.ApplicationName = CabItem.VehicleApplication != null ? CabItem.VehicleApplication.Name : manifestItem.Description;
            View.ApplicationVersion = manifestItem.Version;
            // An empty link gives no guide. RelativeOrAbsolute also accepts relative links.
            View.ApplicationGuideUri = string.IsNullOrEmpty(manifestItem.GuideLink) ? null : new Uri(manifestItem.GuideLink, UriKind.RelativeOrAbsolute);
            // A local logo path is preferred over the manifest link. The logo is scaled to 96 by
            // 96.
            View.Logo = LogoHelper.GetLogo(CabItem.LogoPath ?? manifestItem.LogoLink, new Size(96, 96));
            View.IsRegistered = CabItem.VehicleApplication != null && CabItem.VehicleApplication.IsRegistered;
            View.TrialsRemaining = ActivationCodeManagerService.GetTrialsRemaining(manifestItem.ApplicationId, (byte)manifestItem.Major);
            // An update counts only when a pending update matches both the cab type and the
            // application id.
            View.IsUpdateAvailable = SoftwareUpdateService.Updates.Any(u => u.CabType == manifestItem.CabType && u.ApplicationId == manifestItem.ApplicationId);
            // Upgrades are offered only for installed applications.
            View.IsUpgradeAvailable = Options.InfoType == ApplicationInfoType.Installed && GetUpgrade() != null;
            View.TaskRunning = false;
        }

        ICabItem GetUpgrade()
        {
            // Returns the first available upgrade with the same application id, or null if there
            // is none.
            return VehicleApplicationService.AvailableUpgrades.FirstOrDefault(c => c.ManifestItem.ApplicationId == CabItem.ManifestItem.ApplicationId);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_InstallApplication(object sender, EventArgs e)
        {
            Install(CabItem);
        }

        void View_UpgradeApplication(object sender, EventArgs e)
        {
            // For an installed application this installs the upgrade cab; otherwise it installs
            // the shown item itself.
            Install(Options.InfoType == ApplicationInfoType.Installed ? GetUpgrade() : CabItem);
        }

        void Install(ICabItem cabItem)
        {
            // If there is no upgrade, nothing starts and TaskRunning stays false.
            if (cabItem == null)
            {
                return;
            }

            View.TaskRunning = true;
            // Handlers are attached for each run and removed when that run completes.
            InstallerService.StatusChanged += Service_StatusChanged;
            InstallerService.InstallComplete += InstallerService_InstallComplete;
            InstallerService.BeginInstallCabs(new[] { cabItem });
        }

        void View_UninstallApplication(object sender, EventArgs e)
        {
            View.TaskRunning = true;
            UninstallerService.StatusChanged += Service_StatusChanged;
            UninstallerService.UninstallComplete += UninstallerService_UninstallComplete;
            UninstallerService.BeginUninstallApplications(new[] { CabItem });
        }

        void View_RegisterApplication(object sender, EventArgs e)
        {
            RootWorkItem.Services.GetOrCreate<RegisterSoftwareWorkflow>().Start(CabItem.VehicleApplication, true);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void Service_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
        {
            // Status events may arrive off the UI thread.
            RootWorkItem.Invoke((Action)(() => View.UpdateApplicationStatus(e.Value)));
        }

        void InstallerService_InstallComplete(object sender, EventArgs e)
        {
            // Handlers are detached before marshalling, so the next run starts with single
            // subscriptions.
            InstallerService.StatusChanged -= Service_StatusChanged;
            InstallerService.InstallComplete -= InstallerService_InstallComplete;
            // RebootRequired is read when the lambda runs on the UI thread.
            RootWorkItem.Invoke((Action)(() => TaskComplete(InstallerService.RebootRequired)));
        }

        void UninstallerService_UninstallComplete(object sender, EventArgs e)
        {
            UninstallerService.StatusChanged -= Service_StatusChanged;
            UninstallerService.UninstallComplete -= UninstallerService_UninstallComplete;
            RootWorkItem.Invoke((Action)(() => TaskComplete(UninstallerService.RebootRequired)));
        }

        void TaskComplete(bool rebootRequired)
        {
            View.TaskRunning = false;
            if (rebootRequired)
            {
                MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
                // The device resets once the dialog returns, so the lists are not refreshed.
                PowerManagement.SoftReset();
            }
            else
            {
                // The lists change with what was installed or removed.
                SoftwareUpdateService.RefreshUpdatesOnly();
                VehicleApplicationService.Refresh();
            }
        }
    }
}
