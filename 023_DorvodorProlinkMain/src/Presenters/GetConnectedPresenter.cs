using System;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using MIMELOR.Activation;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Shows the device's serial number, product key and a new PIN, which the technician enters in
    /// the web accounts that connect the device.
    /// </summary>
    public class GetConnectedPresenter
    {
        public GetConnectedPresenter(IGetConnectedView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        IGetConnectedView View { get; set; }

        [ServiceDependency]
        IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        /// <summary>
        /// Runs on every activation, so each visit to this screen shows a newly generated PIN.
        /// </summary>
        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The serial number is not a string and is formatted with the current culture here.
            View.SerialNumber = ActivationCodeManagerService.SerialNumber.ToString();
            View.ActivationCode = ActivationCodeManagerService.DeviceProductKey;
            View.PinCode = M1CodeGenerator.GeneratePin();
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
