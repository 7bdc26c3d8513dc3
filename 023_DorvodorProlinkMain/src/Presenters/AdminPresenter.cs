/*
 * Presents the admin menu: the constructor wires every view event to a handler, and most handlers
 * either navigate by name through ApplicationController or start a workflow taken from
 * RootWorkItem.Services. While the view is active, the presenter listens to the software update
 * service so that the view's UpdatesAvailable flag follows the update list. Account details depend
 * on device status: a status that is already loaded is used at once, and otherwise a refresh runs
 * under a task dialog and the DeviceStatusRefreshed handler continues the flow. When its view is
 * disposed, the presenter removes itself from RootWorkItem.Items.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Workflows;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;


namespace Dorvodor.Prolink.Main.Presenters
{
    public class AdminPresenter
    {
        public AdminPresenter(IAdminView view)
        {
            IAdminView = view;
            IAdminView.Activated += IAdminView_Activated;
            IAdminView.ConfigureDevice += IAdminView_ConfigureDevice;
            IAdminView.Deactivated += IAdminView_Deactivated;
            IAdminView.Disposed += IAdminView_Disposed;
            IAdminView.InstallUpdates += IAdminView_InstallUpdates;
            IAdminView.ManageApplications += IAdminView_ManageApplications;
            IAdminView.ManageReports += IAdminView_ManageReports;
            IAdminView.ViewAccountDetails += IAdminView_ViewAccountDetails;
            IAdminView.AdvancedTools += IAdminView_AdvancedTools;
            IAdminView.ViewSystemDetails += IAdminView_ViewSystemDetails;
            IAdminView.RegisterSoftware += IAdminView_RegisterSoftware;
            IAdminView.NavigateBack += IAdminView_NavigateBack;
            IAdminView.BrowseVideos += IAdminView_BrowseVideos;
        }


        /// <summary>
        /// Held so that handlers can write back to the view, for example the UpdatesAvailable flag.
        /// </summary>
        IAdminView IAdminView { get; set; }


        /// <summary>
        /// The IoC container fills the service dependencies after construction, so they are read
        /// only from event handlers and never from the constructor.
        /// </summary>
        [ServiceDependency]
        IDeviceStatusService DeviceStatusService { get; set; }


        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }


        [ServiceDependency]
        ISoftwareUpdateService SoftwareUpdateService { get; set; }


        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }


        void IAdminView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The presenter subscribes only while the view is active and unsubscribes in
            // Deactivated, so refreshes do not update a hidden view. The direct call then sets the
            // flag from the current list without waiting for the next refresh.
            SoftwareUpdateService.UpdatesRefreshed += SoftwareUpdateService_UpdatesRefreshed;
            SoftwareUpdateService_UpdatesRefreshed(this, EventArgs.Empty);
        }


        void IAdminView_AdvancedTools(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("AdvancedTools");
        }


        void IAdminView_ConfigureDevice(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ConfigureDevice");
        }


        void IAdminView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            SoftwareUpdateService.UpdatesRefreshed -= SoftwareUpdateService_UpdatesRefreshed;
        }


        void IAdminView_Disposed(object sender, EventArgs e)
        {
            // Removes the presenter from the root work item so the item collection no longer holds
            // it once the view is gone.
            RootWorkItem.Items.Remove(this);
        }


        void IAdminView_InstallUpdates(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("InstallUpdates");
        }


        void IAdminView_ManageApplications(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ManageApplications");
        }


        void IAdminView_ManageReports(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ManageReports");
        }


        void IAdminView_ViewAccountDetails(object sender, EventArgs e)
        {
            // A status that is already loaded skips the refresh. Any other state starts a new
            // refresh and waits for DeviceStatusRefreshed to report the outcome.
            if (DeviceStatusService.RefreshState == RefreshState.Loaded)
            {
                OnGetDeviceStatusSuccess();
            }
            else
            {
                TaskDialogService.Show(Strings.GettingDeviceStatus);

                // The handler is subscribed before Refresh is called so that a refresh finishing
                // quickly still reaches it, and the handler removes itself when done.
                DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
                DeviceStatusService.Refresh();
            }
        }


        void IAdminView_BrowseVideos(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("BrowseVideos");
        }



        void OnGetDeviceStatusSuccess()
        {
            // An empty OwnerId means the device has no owner. The user is asked whether to
            // register, and only Yes starts the registration workflow; No leaves the admin view
            // unchanged.
            if (string.IsNullOrEmpty(DeviceStatusService.OwnerId))
            {
                MessageDialogResult result = MessageDialogService.ShowDialog(
                    Strings.DeviceMustBeRegisteredForFeature,
                    MessageDialogButtons.YesNo);

                if (result == MessageDialogResult.Yes)
                {
                    RootWorkItem.Services.GetOrCreate<RegisterDeviceWorkflow>().Start();
                }
            }
            else
            {
                ApplicationController.NavigateTo("AccountDetails");
            }
        }


        void OnGetDeviceStatusFailure()
        {
            MessageDialogService.ShowDialog(Strings.CouldNotConnectToServer);
        }


        void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // Only Loaded and Error end the wait, and any other state leaves the handler
            // subscribed for a later event. Each branch unsubscribes first, then hides the dialog
            // and continues through RootWorkItem.Invoke rather than on the event's thread.
            switch (DeviceStatusService.RefreshState)
            {
                case RefreshState.Loaded:
                    DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
                    RootWorkItem.Invoke((Action)(() =>
                        {
                            TaskDialogService.Hide();
                            OnGetDeviceStatusSuccess();
                        }));
                    break;

                case RefreshState.Error:
                    DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
                    RootWorkItem.Invoke((Action)(() =>
                        {
                            TaskDialogService.Hide();
                            OnGetDeviceStatusFailure();
                        }));
                    break;
            }
        }


        void IAdminView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }


        void IAdminView_ViewSystemDetails(object sender, EventArgs e)
        {
			ApplicationController.NavigateTo("SystemDetails");
        }


        void IAdminView_RegisterSoftware(object sender, EventArgs e)
        {
            RootWorkItem.Services.GetOrCreate<RegisterSoftwareWorkflow>().Start();
        }

        /// <summary>
        /// Raised by the service or called directly from Activated, and either way the view is
        /// updated through RootWorkItem.Invoke. An empty list clears UpdatesAvailable, and one or
        /// more updates set it.
        /// </summary>
        void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
        {
            RootWorkItem.Invoke((Action)(() =>
                {
                    IAdminView.UpdatesAvailable = SoftwareUpdateService.Updates.Count > 0;
                }));
        }
    }
}
