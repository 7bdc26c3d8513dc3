/*
 * Fills a market list view with the installed applications, sorted by description. The constructor
 * wires the view's Activated, ApplicationSelected and Disposed events. The injected application
 * service's ApplicationsRefreshed event is wired when that service is assigned. On activation the
 * list is shown at once if the service's refresh is already complete; otherwise a busy message
 * stays up until the refreshed event arrives. Disposal of the view unsubscribes from the service
 * and removes the presenter from RootWorkItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.CabSupport;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Main.Presenters
{
   public class InstalledApplicationsPresenter
    {
        private IVehicleApplicationService vehicleApplicationService;
        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledApplicationsPresenter"/> class.
        /// </summary>
        /// <param name="view">The market list view.</param>
        public InstalledApplicationsPresenter(IMarketListView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ApplicationSelected += View_ApplicationSelected;
            View.Disposed += View_Disposed;
        }
        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <value>The view.</value>
        public IMarketListView View
        {
            get;
            private set;
        }

        /// <summary>
        /// The setter, not the constructor, subscribes to ApplicationsRefreshed, so refresh
        /// notifications only start once the container injects the service.
        /// </summary>
        [ServiceDependency]
        private IVehicleApplicationService VehicleApplicationService
        {
            get
            {
                return vehicleApplicationService;
            }
            set
            {
                vehicleApplicationService = value;
                vehicleApplicationService.ApplicationsRefreshed += VehicleApplicationService_ApplicationsRefreshed;
            }
        }

        private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // If data has already been loaded, display data now.
            if(VehicleApplicationService.RefreshState == RefreshState.Complete)
            {
                ShowInstalledApplicationsComplete();
                return;
            }

            // Data is not ready yet, so a busy indicator is shown;
            // ShowInstalledApplicationsComplete clears it when the refresh event arrives.
            View.TaskMessage = Strings.SearchingInstalledApplications;
            View.TaskRunning = true;
        }

        private void View_ApplicationSelected(object sender, GenericEventArgs<ICabItem> e)
        {
            // The selected cab item is passed on, tagged as Installed, so the info screen knows it
            // is viewing an installed application.
            ApplicationController.NavigateTo("ApplicationInfo", new ApplicationInfoOptions(e.Value, ApplicationInfoType.Installed));
        }

        private void View_Disposed(object sender, EventArgs e)
        {
            // Unsubscribe so that we do not recieve further Data Loaded Events
            this.VehicleApplicationService.ApplicationsRefreshed -= VehicleApplicationService_ApplicationsRefreshed;

            // Remove presenter from workitem so event handlers don't fire
            RootWorkItem.Items.Remove(this);
        }

        /// <summary>
        /// The refresh can finish after the view has gone away, so RootWorkItem.Invoke may throw
        /// ObjectDisposedException; that exception is ignored and nothing is shown.
        /// </summary>
        private void VehicleApplicationService_ApplicationsRefreshed(object sender, EventArgs e)
        {
            try
            {
                RootWorkItem.Invoke(
                    (Action) (() =>
                    {
                        ShowInstalledApplicationsComplete();
                    }));
            }
            catch(ObjectDisposedException)
            {  
            }

        }

        /// <summary>
        /// Copies the service's sequence into a list and sorts it with string.CompareTo on
        /// VehicleApplication.Description. Every item therefore needs a VehicleApplication whose
        /// Description is set.
        /// </summary>
        private void ShowInstalledApplicationsComplete()
        {
            // Convert to a list so we can sort.
            List<ICabItem> installedApplications = VehicleApplicationService.InstalledApplications.ToList();
            installedApplications.Sort(
                delegate(ICabItem x, ICabItem y)
                    {
                        return x.VehicleApplication.Description.CompareTo(y.VehicleApplication.Description);
                    });
            View.ShowApplications(installedApplications);

            // Clears the busy indicator that View_Activated set when the data was not yet loaded.
            View.TaskRunning = false;
        }

    }
}
