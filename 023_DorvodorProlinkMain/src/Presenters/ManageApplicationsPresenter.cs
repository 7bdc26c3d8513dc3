using System;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// The application market: opening it searches the storage cards and the server again, clears
    /// the "new guides" flag and keeps the upgrade count on the side list. Leaving it after an
    /// install or uninstall that needs a restart restarts the device.
    /// </summary>
    public class ManageApplicationsPresenter
    {
        IVehicleApplicationService vehicleApplicationService;

        public ManageApplicationsPresenter(IManageApplicationsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        IManageApplicationsView View { get; set; }

        [ServiceDependency]
        IInstallerService InstallerService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ISettings Settings { get; set; }

        [ServiceDependency]
        IUninstallerService UninstallerService { get; set; }

        [ServiceDependency]
        IVehicleApplicationService VehicleApplicationService
        {
            get { return vehicleApplicationService; }
            // The handler is attached when the service is injected and detached in View_Disposed.
            set
            {
                vehicleApplicationService = value;
                vehicleApplicationService.ApplicationsRefreshed += VehicleApplicationService_ApplicationsRefreshed;
            }
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Writes the settings only when the flag actually changes, not on every visit.
            if (Settings.NewApplicationGuidesAvailable)
            {
                Settings.NewApplicationGuidesAvailable = false;
                Settings.Save();
            }

            // Shows the count already known at once. Refresh later updates it through
            // ApplicationsRefreshed.
            View.NumberOfAvailableUpgrades = VehicleApplicationService.AvailableUpgrades.Count;
            VehicleApplicationService.Refresh();
        }

        void View_Disposed(object sender, EventArgs e)
        {
            VehicleApplicationService.ApplicationsRefreshed -= VehicleApplicationService_ApplicationsRefreshed;
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            // A restart needed by either an install or an uninstall takes the place of going back.
            if (InstallerService.RebootRequired || UninstallerService.RebootRequired)
            {
                MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
                PowerManagement.SoftReset();
            }
            else
            {
                ApplicationController.NavigateBack();
            }
        }

        void VehicleApplicationService_ApplicationsRefreshed(object sender, EventArgs e)
        {
            try
            {
                // The update goes through the root work item so that the view's control is set
                // from the thread that owns it.
                RootWorkItem.Invoke((Action)(() => View.NumberOfAvailableUpgrades = VehicleApplicationService.AvailableUpgrades.Count));
            }
            catch (ObjectDisposedException)
            {
                // The view was closed while the lists were being rebuilt.
            }
        }
    }
}
