/*
 * Shows the applications available from the vehicle application service and opens an info screen
 * for the one the user picks. The presenter subscribes to ApplicationsRefreshed when the container
 * injects the service and unsubscribes when the view is disposed. On activation it shows the list
 * at once if it is already loaded, and otherwise shows a busy message until the refresh event
 * arrives. Both paths end in ShowAvailableApplicationsComplete, which also clears the busy state.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;


namespace Dorvodor.Prolink.Main.Presenters
{
    public class AvailableApplicationsPresenter
    {
        IVehicleApplicationService vehicleApplicationService;


        public AvailableApplicationsPresenter(IMarketListView view)
        {
            View = view;
            ((ISmartPart)View).Activated += View_Activated;
            View.ApplicationSelected += View_ApplicationSelected;
            View.Disposed += View_Disposed;
        }


        public IMarketListView View { get; private set; }


        /// <summary>
        /// The setter hooks ApplicationsRefreshed as soon as the container assigns the service, so
        /// refreshes are heard even before the view is first activated.
        /// </summary>
        [ServiceDependency]
        IVehicleApplicationService VehicleApplicationService
        {
            get { return vehicleApplicationService; }
            set
            {
                vehicleApplicationService = value;
                vehicleApplicationService.ApplicationsRefreshed += VehicleApplicationService_ApplicationsRefreshed;
            }
        }


        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (VehicleApplicationService.RefreshState == RefreshState.Loaded)
            {
                ShowAvailableApplicationsComplete();                
            }
            else
            {
                // No refresh is started here. The busy state stays until ApplicationsRefreshed
                // leads to ShowAvailableApplicationsComplete.
                View.TaskMessage = Strings.SearchingAvailableApplications;
                View.TaskRunning = true;
            }
        }


        /// <summary>
        /// The picked item is passed on marked as Available, so the info screen knows it came from
        /// this list.
        /// </summary>
        void View_ApplicationSelected(object sender, GenericEventArgs<ICabItem> e)
        {
            ApplicationController.NavigateTo("ApplicationInfo",
                new ApplicationInfoOptions(
                    e.Value, ApplicationInfoType.Available));
        }


        void View_Disposed(object sender, EventArgs e)
        {
            VehicleApplicationService.ApplicationsRefreshed -= VehicleApplicationService_ApplicationsRefreshed;
            RootWorkItem.Items.Remove(this);
        }


        void VehicleApplicationService_ApplicationsRefreshed(object sender, EventArgs e)
        {
            try
            {
                RootWorkItem.Invoke((Action)(() => ShowAvailableApplicationsComplete()));
            }
            catch (ObjectDisposedException)
            {
                // The framework seems to not clean up some events very well, so
                // the "Application" instance is null or disposed. This could
                // then throw this exception during a callback. Catch it and
                // ignore it.
            }
        }


        void ShowAvailableApplicationsComplete()
        {
            string errorMessage = null;
            // Only a failed remote refresh sets an error. Otherwise null clears any earlier error
            // text, and the applications the service holds are shown in both cases.
            if (VehicleApplicationService.RemoteRefreshState == RefreshState.Error)
            {
                errorMessage = Strings.CouldNotConnectToServer;
            }
            View.ErrorText = errorMessage;
            View.ShowApplications(VehicleApplicationService.AvailableApplications);
            View.TaskRunning = false;
        }
    }
}
