/*
 * Presents the list of available upgrades in an IMarketListView and keeps it in step with the
 * vehicle application service. When the view is activated it either shows the finished list at
 * once or shows a searching message with a running task indicator. In the second case, the
 * service's ApplicationsRefreshed event later fills the list through
 * ShowAvailableUpgradesComplete. Selecting an item opens the ApplicationInfo page in upgrade mode.
 * Disposing the view unsubscribes from the service and removes the presenter from
 * RootWorkItem.Items.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class AvailableUpgradesPresenter
    {
        [ServiceDependency]
        IVehicleApplicationService VehicleApplicationService
        {
            get
            {
                return vehicleApplicationService;
            }
            // Subscribing in the setter ties the refresh handler to whichever service instance is
            // injected, and View_Disposed removes that subscription again.
            set
            {
                vehicleApplicationService = value;
                vehicleApplicationService.ApplicationsRefreshed += VehicleApplicationService_ApplicationsRefreshed;
            }
        }

        IVehicleApplicationService vehicleApplicationService;

        public AvailableUpgradesPresenter(IMarketListView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ApplicationSelected += View_ApplicationSelected;
            View.Disposed += View_Disposed;
        }

        public IMarketListView View { get; private set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // If the refresh had already finished before activation, the list is shown now rather
            // than waiting for an ApplicationsRefreshed event.
            if (VehicleApplicationService.RefreshState == RefreshState.Complete)
                ShowAvailableUpgradesComplete();
            else
            {
                View.TaskMessage = Strings.SearchingAvailableUpgrades;
                View.TaskRunning = true;
            }
        }

        void View_ApplicationSelected(object sender, GenericEventArgs<ICabItem> e)
        {
            ApplicationController.NavigateTo("ApplicationInfo", new ApplicationInfoOptions(e.Value, ApplicationInfoType.Upgrade));
        }

        void View_Disposed(object sender, EventArgs e)
        {
            VehicleApplicationService.ApplicationsRefreshed -= VehicleApplicationService_ApplicationsRefreshed;

            RootWorkItem.Items.Remove(this);
        }

        void VehicleApplicationService_ApplicationsRefreshed(object sender, EventArgs e)
        {
            Action action = null;

            try
            {
                if (action == null)
                    action = delegate
                    {
                        ShowAvailableUpgradesComplete();
                    };

                // The display update goes through RootWorkItem.Invoke, and an
                // ObjectDisposedException from it is swallowed so that a refresh arriving after
                // teardown ends quietly.
                RootWorkItem.Invoke(action);
            }
            catch (ObjectDisposedException)
            {
                // Possibly thrown by RootWorkItem.Invoke: don't need to do anything here.
            }
        }

        void ShowAvailableUpgradesComplete()
        {
            string errorText = null;

            if (VehicleApplicationService.RemoteRefreshState == RefreshState.Failed)
                errorText = Strings.CouldNotConnectToServer;

            // A failed remote refresh sets the connection error text, but the current
            // AvailableUpgrades are still shown; otherwise null clears any earlier error.
            View.ErrorText = errorText;
            View.ShowApplications(VehicleApplicationService.AvailableUpgrades);
            View.TaskRunning = false;
        }
    }
}
