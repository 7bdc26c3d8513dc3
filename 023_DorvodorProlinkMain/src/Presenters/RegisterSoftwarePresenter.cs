using System;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Workflows;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Registers an application online with the product key from its package: the server names
    /// the application and returns its activation code, which the activation code manager must
    /// accept. Both calls run off the UI thread.
    /// </summary>
    public class RegisterSoftwarePresenter
    {
        public RegisterSoftwarePresenter(IRegisterSoftwareView view)
        {
            View = view;
            View.Disposed += View_Disposed;
            View.HandleNoCdCase += View_HandleNoCdCase;
            View.NavigateBack += View_NavigateBack;
            View.RegisterSoftware += View_RegisterSoftware;
        }

        IRegisterSoftwareView View { get; set; }

        [ServiceDependency]
        IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        IDeviceServiceWrapper DeviceServiceWrapper { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_HandleNoCdCase(object sender, EventArgs e)
        {
            // Without a product key, the applications are registered with activation codes.
            ApplicationController.NavigateTo("UnregisteredSoftware");
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            RootWorkItem.Services.GetOrCreate<RegisterSoftwareWorkflow>().NavigateBack();
        }

        void View_RegisterSoftware(object sender, EventArgs e)
        {
            // Clears the error left by an earlier attempt.
            View.ShowErrorMessage(string.Empty);
            TaskDialogService.Show(Strings.RegisteringApplication);
            // The key is read here on the UI thread and passed as state, so the worker never
            // touches the view.
            ThreadPool.QueueUserWorkItem(RegisterThread, View.Key);
        }

        void RegisterThread(object state)
        {
            string productKey = (string)state;
            // Stays null on every failure. RegisterComplete reads it only when error is null.
            VehicleApplication application = null;
            string error = null;

            SO_DeviceAppIdentifyResp identified;
            DeviceResponseCode code = DeviceServiceWrapper.IdentifyApplication(productKey, out identified);
            // Each step runs only if the previous one succeeded: identify the key, find the
            // installed application, register with the server, then have the manager accept the
            // code.
            if (code != DeviceResponseCode.Success)
            {
                error = DeviceResponseCodeLookup.GetMessage(code);
            }
            else if ((application = ActivationCodeManagerService.GetInstalledApplication(identified.AppId)) == null)
            {
                // The server knows the key, but that application is not on this device, so nothing
                // is registered.
                error = Strings.ApplicationNotInstalled;
            }
            else
            {
                string activationCode;
                SO_DeviceAppRegisterReq request = new SO_DeviceAppRegisterReq
                {
                    ProductId = (int)ActivationCodeManagerService.ProductId,
                    ProductIdSpecified = true,
                    ProductKey = productKey,
                    SerialNumber = ActivationCodeManagerService.SerialNumber,
                    SerialNumberSpecified = true
                };
                // The serial number and product id identify this device to the server along with
                // the application's key.
                RegistrationResponseCode registration = DeviceServiceWrapper.RegisterApplication(request, out activationCode);
                if (registration != RegistrationResponseCode.Success)
                {
                    error = RegistrationResponseCodeLookup.GetMessage(registration);
                }
                else if (activationCode == null || !ActivationCodeManagerService.RegisterApplication(new ActivationCode(
                    application.ApplicationId, ActivationCodeManagerService.SerialNumber, Encoding.ASCII.GetBytes(activationCode), application.Version)))
                {
                    // A successful reply without a code, or a code the manager rejects, is
                    // reported the same way.
                    error = Strings.ActivationCodeNotValid;
                }
            }

            // Result and error go back to the UI thread for the dialogs and the view.
            RootWorkItem.Invoke((Action)(() => RegisterComplete(application, error)));
        }

        void RegisterComplete(VehicleApplication application, string error)
        {
            // The progress dialog is hidden for both outcomes.
            TaskDialogService.Hide();
            if (error != null)
            {
                View.ShowErrorMessage(error);
                return;
            }

            MessageDialogService.ShowDialog(string.Format(Strings.ApplicationRegistrationSuccess, application.Description));
            // On success the workflow leaves the screen, the same as pressing back.
            RootWorkItem.Services.GetOrCreate<RegisterSoftwareWorkflow>().NavigateBack();
        }
    }
}
