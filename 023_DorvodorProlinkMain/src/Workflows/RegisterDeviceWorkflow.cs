/*
 * Guides registering this device to a user account as a chain of callbacks on the UI thread. Start
 * checks the device status, refreshing it first if needed. An unregistered device leads to the
 * create-account view, then the nickname view, then a yes/no confirmation. The registration call
 * itself runs on a thread-pool thread and reports back through RootWorkItem.Invoke. The
 * createAccountShown and nicknameShown flags record which views were opened so that Exit can
 * navigate back past each one. The success callback given to Start runs only after a successful
 * registration.
 */
using System;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Workflows
{
    public class RegisterDeviceWorkflow
    {
        /// <summary>
        /// Set when the matching view is opened; each flag that is true costs one NavigateBack in
        /// Exit.
        /// </summary>
        private bool createAccountShown;

        private bool nicknameShown;
        private Action OnSuccessAction { get; set; }

        private SO_UserDetails UserDetails { get; set; }

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        public void Start()
        {
            Start(null);
        }

        /// <summary>
        /// The flags are reset on each start so that a reused instance does not pop views opened by
        /// an earlier run.
        /// </summary>
        public void Start(Action onSuccess)
        {
            OnSuccessAction = onSuccess;

            createAccountShown = false;
            nicknameShown = false;

            // A status already fetched successfully is used as is. Otherwise a refresh is
            // requested, and the flow continues in DeviceStatusService_DeviceStatusRefreshed.
            if (DeviceStatusService.RefreshState == RefreshState.Success)
            {
                OnGetDeviceStatusSuccess();
            }
            else
            {
                TaskDialogService.Show(Strings.GettingDeviceStatus);
                // Subscribed before Refresh is called so the refresh-finished event is not missed.
                DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
                DeviceStatusService.Refresh();
            }
        }

        private void EnterDeviceNickname()
        {
            nicknameShown = true;
            var options = new Entities.DeviceNicknameOptions
                              {OnDeviceNicknameEntered = OnDeviceNicknameEntered};
            // The nickname view calls OnDeviceNicknameEntered with the name the user entered.
            ApplicationController.NavigateTo(Names.Views.DeviceNickname, options);
        }

        private void OnDeviceNicknameEntered(string deviceNickname)
        {
            // UserDetails was set by OnCreateUserSuccess before the nickname view opened.
            var result = MessageDialogService.ShowDialog(
                
                string.Format(Strings.PromptRegisterDeviceToUser,
                                                           UserDetails.Username),
                                                           MessageDialogButtons.YesNo);
            if (result == MessageDialogResult.Yes)
            {
                RegisterDevice(UserDetails, deviceNickname);
            }
            else
            {
                // Declining returns through both opened views without registering the device.
                Exit();
            }  
        }

        private void RegisterDevice(SO_UserDetails userDetails, string deviceNickname)
        {
            var info = new RegisterDeviceInformation(userDetails, deviceNickname);
            TaskDialogService.Show(Strings.RegisteringDevice);
            // The server call runs on a pool thread while the task dialog is shown; the details
            // travel in one object because the callback takes a single state argument.
            ThreadPool.QueueUserWorkItem(RegisterDeviceThread, info);
        }

        private void RegisterDeviceComplete(RegistrationResponseCode registrationResponseCode, string username)
        {
            TaskDialogService.Hide();

            // For any code other than Success, the text comes from RegistrationResponseCodeLookup.
            MessageDialogService.ShowDialog(
                (registrationResponseCode == RegistrationResponseCode.Success)
                ? string.Format(Strings.DeviceRegisteredSuccessfully, username)
                : RegistrationResponseCodeLookup.GetMessage(registrationResponseCode));
            
            // Exit runs on success and on failure; the success callback fires only when the
            // response code is Success.
            Exit();

            if (registrationResponseCode == RegistrationResponseCode.Success && OnSuccessAction != null)
            {
                OnSuccessAction();
            }
        }

        private void RegisterDeviceThread(object state)
        {
            // Runs on a pool thread; only the service call happens here, and the result is handed
            // back through RootWorkItem.Invoke.
            var registerDeviceInformation = (RegisterDeviceInformation) state;
            var registrationResponseCode = DeviceStatusService.RegisterDevice(
                
                registerDeviceInformation.UserDetails.OrgReference,
                registerDeviceInformation.UserDetails.Username,
                null,
                registerDeviceInformation.DeviceNickname);

            RootWorkItem.Invoke(new Action(() => RegisterDeviceComplete(registrationResponseCode, registerDeviceInformation.UserDetails.Username)));
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // Unsubscribed first so that a later refresh started elsewhere does not re-enter this
            // workflow.
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;

            RootWorkItem.Invoke(
                new Action(() =>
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

        /// <summary>
        /// Only a message is shown; no view has been opened yet, so there is nothing to navigate
        /// back from.
        /// </summary>
        private void OnGetDeviceStatusFailure()
        {
            MessageDialogService.ShowDialog(Strings.CouldNotConnectToServer);
        }

        private void OnGetDeviceStatusSuccess()
        {
            // A device that is already registered ends the flow with a message naming its owner,
            // and the success callback is not run.
            if (DeviceStatusService.IsRegistered)
            {
                MessageDialogService.ShowDialog(string.Format(Strings.DeviceRegisteredTo,
                                                                DeviceStatusService.OwnerId));
            }
            else
            {
                createAccountShown = true;
                // The create-account view gets OnCreateUserSuccess as its callback, and the flow
                // resumes there.
                ApplicationController.NavigateTo(Names.Views.CreateAccount,
                                                 new Action<SO_UserDetails>(OnCreateUserSuccess));
            }
        }

        private void OnCreateUserSuccess(SO_UserDetails userDetails)
        {
            UserDetails = userDetails;
            EnterDeviceNickname();
        }

        private void Exit()
        {
            // When both views were opened this navigates back twice, leaving the nickname view
            // first and then the create-account view.
            if (nicknameShown)
            {
                ApplicationController.NavigateBack();
            }
            if (createAccountShown)
            {
                ApplicationController.NavigateBack();
            }
        }

        /// <summary>
        /// Carries the user details and nickname to RegisterDeviceThread as its single state
        /// object.
        /// </summary>
        private class RegisterDeviceInformation
        {
            public RegisterDeviceInformation(SO_UserDetails userDetails, string deviceNickname)
            {
                UserDetails = userDetails;
                DeviceNickname = deviceNickname;
            }

            public SO_UserDetails UserDetails { get; set; }

            public string DeviceNickname { get; set; }
        }
    }
}
