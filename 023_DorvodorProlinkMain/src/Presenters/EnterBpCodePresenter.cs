/*
 * Verifies a business-partner code for a loaner device. Activation shows the loaner's days
 * remaining, clears the error and shows the owner's name when one is known. Verifying builds an
 * SO_DeviceLoaner from the parsed code and the activation code manager's product key, product id
 * and serial number, then starts an asynchronous call with OnVerifyLoaner as its callback. The
 * callback ends the call and, back through RootWorkItem.Invoke, hides the busy dialog. It then
 * either renews the loaner timeout and navigates back, or shows the looked-up error.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.Urs;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Urs.DeviceService;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class EnterBpCodePresenter
    {
        public EnterBpCodePresenter(IEnterBpCodeView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.VerifyBpCode += View_VerifyBpCode;
        }

        public event EventHandler BpCodeVerified;

        public IEnterBpCodeView View { get; private set; }

        [ServiceDependency]
        internal IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        internal IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        internal IDeviceServiceWrapper DeviceServiceWrapper { get; set; }

        [ServiceDependency]
        internal ILoanerService LoanerService { get; set; }

        [ServiceDependency]
        internal IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        internal ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Any exception from EndVerifyLoaner becomes the code int.MinValue. That code is not
        /// Success, so it takes the error branch, and its message comes from
        /// DeviceResponseCodeLookup.
        /// </summary>
        internal void OnVerifyLoaner(IAsyncResult asyncResult)
        {
            DeviceResponseCode responseCode;
            try
            {
                responseCode = DeviceServiceWrapper.EndVerifyLoaner(asyncResult);
            }
            catch (Exception)
            {
                responseCode = (DeviceResponseCode)int.MinValue;
            }

            RootWorkItem.Invoke(new Action(() =>
            {
                TaskDialogService.Hide();
                if (responseCode == DeviceResponseCode.Success)
                {
                    LoanerService.RenewTimeoutPeriod();
                    MessageDialogService.ShowDialog(Strings.BpCodeVerified);
                    ApplicationController.NavigateBack();
                }
                else
                    View.ErrorMessage = DeviceResponseCodeLookup.GetMessage(responseCode);
                // Raised after either outcome, so listeners learn that verification finished, not
                // that it succeeded.
                if (BpCodeVerified != null)
                    BpCodeVerified(this, EventArgs.Empty);
            }));
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            View.DaysRemaining = LoanerService.DaysRemaining;
            View.ErrorMessage = null;

            if (DeviceStatusService.Owner != null)
                View.Owner = DeviceStatusService.Owner.FullName;
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_VerifyBpCode(object sender, EventArgs e)
        {
            TaskDialogService.Show(Strings.VerifyingBpCode);
            int bpCode;
            ParseHelper.TryParse(View.BpCode, out bpCode);
            var loanerInput = new SO_DeviceLoaner
            {
                BusinessPartnerId = bpCode,
                BusinessPartnerIdSpecified = true,
                ProductId = (int)ActivationCodeManagerService.ProductId,
                ProductIdSpecified = true,
                ProductKey = ActivationCodeManagerService.DeviceProductKey,
                SerialNumber = ActivationCodeManagerService.SerialNumber,
                SerialNumberSpecified = true
            };
            // The busy dialog shown above stays up until OnVerifyLoaner hides it. The null state
            // argument is not read by that callback.
            DeviceServiceWrapper.BeginVerifyLoaner(loanerInput, OnVerifyLoaner, null);
        }
    }
}
