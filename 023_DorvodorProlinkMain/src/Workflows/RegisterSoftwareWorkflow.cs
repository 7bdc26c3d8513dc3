/*
 * Checks that the device is registered before software registration begins, then opens the
 * matching view or falls back to offline activation. Each Start overload records an optional
 * application and a return-navigation flag, shows a busy dialog and waits for a device status
 * refresh. The refresh handler runs the outcome through RootWorkItem.Invoke. A successful refresh
 * leads to the RegisterSoftware view, possibly through device registration first. A failed refresh
 * either searches for activation code files on a thread-pool thread or opens the
 * UnregisteredSoftware view.
 */
using System;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using System.Threading;

namespace Dorvodor.Prolink.Main.Workflows
{
    public class RegisterSoftwareWorkflow
    {
        /// <summary>
        /// Null when started without an application; on a failed refresh this chooses between
        /// offline registration and the UnregisteredSoftware view.
        /// </summary>
        private VehicleApplication application;
        /// <summary>
        /// Read by NavigateBack: true returns to the previous view, false goes to the Admin view.
        /// </summary>
        private bool navigateBackToOriginalView;

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ISoftwareRegistrationService SoftwareRegistrationService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        public void NavigateBack()
        {
            if (navigateBackToOriginalView)
            {
                ApplicationController.NavigateBack();
            }
            else
            {
                ApplicationController.NavigateTo("Admin");
            }
        }

        public void Start()
        {
            Start(false);
        }

        /// <summary>
        /// Clears any application left from an earlier run, so a failed refresh here always leads
        /// to the UnregisteredSoftware view.
        /// </summary>
        public void Start(bool navigateBackToOriginalView)
        {
            application = null;
            this.navigateBackToOriginalView = navigateBackToOriginalView;

            TaskDialogService.Show(Strings.GettingDeviceStatus);

            // The handler is attached before Refresh so that a refresh event raised during the
            // call is not missed.
            DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
            DeviceStatusService.Refresh();
        }

        public void Start(VehicleApplication application, bool navigateBackToOriginalView)
        {
            this.application = application;
            this.navigateBackToOriginalView = navigateBackToOriginalView;

            TaskDialogService.Show(Strings.GettingDeviceStatus);

            DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
            DeviceStatusService.Refresh();
        }

        void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // Detaching first means each Start gets one callback, and a later Start does not add a
            // second handler.
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;

            // The dialog and navigation steps are queued through RootWorkItem rather than run on
            // the thread that raised the event.
            RootWorkItem.Invoke(new Action(() =>
            {
                TaskDialogService.Hide();

                if (DeviceStatusService.RefreshState == RefreshState.Success)
                {
                    OnGetDeviceStatusSuccess();
                }
                else
                {
                    OnGetDeviceStatusFailure();
                }
            }));
        }

        private void OnGetDeviceStatusFailure()
        {
            // Check for activation code files in storage
            if (application != null)
            {
                TaskDialogService.Show(Strings.SearchingForActivationCodeFiles);
                // The application travels as the work item state, so the background thread does
                // not read the field, which a later Start could change.
                ThreadPool.QueueUserWorkItem(RegisterOfflineThread, application);
            }
            else
            {
                ApplicationController.NavigateTo("UnregisteredSoftware");
            }
        }

        private void OnGetDeviceStatusSuccess()
        {
            if (DeviceStatusService.IsRegistered)
            {
                OnRegisterDeviceSuccess();
            }
            else
            {
                // Answering No closes nothing further and leaves the user on the current view.
                if (MessageDialogService.ShowDialog(Strings.DeviceMustBeRegistered, MessageDialogButtons.YesNo) == MessageDialogResult.Yes)
                {
                    // OnRegisterDeviceSuccess is passed as the callback, so a newly registered
                    // device reaches the same view as one already registered.
                    RootWorkItem.Services.GetOrCreate<RegisterDeviceWorkflow>().Start(OnRegisterDeviceSuccess);
                }
            }
        }

        private void OnRegisterDeviceSuccess()
        {
            ApplicationController.NavigateTo("RegisterSoftware");
        }

        private void RegisterOfflineThread(object state)
        {
            VehicleApplication application = (VehicleApplication)state;

            bool result = SoftwareRegistrationService.RegisterOffline(application);

            // The result is passed back through RootWorkItem so the dialogs in
            // RegisterOfflineComplete do not run on the pool thread.
            RootWorkItem.Invoke(new Action(() => { RegisterOfflineComplete(result, application); }));
        }

        private void RegisterOfflineComplete(bool result, VehicleApplication application)
        {
            TaskDialogService.Hide();

            if (result)
            {
                MessageDialogService.ShowDialog(String.Format(Strings.ApplicationRegistrationSuccess, application.Description));
            }
            else
            {
                MessageDialogResult r = MessageDialogService.ShowDialog(Strings.ActivationCodeFileNotFound, MessageDialogButtons.YesNo);
                if (r == MessageDialogResult.Yes)
                {
                    // The same application is handed to the EnterActivationCode view so the user
                    // can type the code for it by hand.
                    ApplicationController.NavigateTo("EnterActivationCode", application);
                }
            }
        }
    }
}
