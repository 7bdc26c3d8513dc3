/*
 * Registers one vehicle application by turning the code the user typed into an ActivationCode and
 * handing it to ActivationCodeManager. The caller must set VehicleApplication before the view is
 * activated; activation fills in the application name, and registration reads the id and version.
 * On success it shows a confirmation and navigates back; on failure it shows an invalid-code
 * message and stays on the screen.
 */
using System;
using System.Text;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class EnterActivationCodePresenter
    {
        public EnterActivationCodePresenter(IEnterActivationCodeView view)
        {
            this.IEnterActivationCodeView = view;

            IEnterActivationCodeView.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(IEnterActivationCodeView_Activated);
            IEnterActivationCodeView.Disposed += new EventHandler(IEnterActivationCodeView_Disposed);
            IEnterActivationCodeView.NavigateBack += new EventHandler(IEnterActivationCodeView_NavigateBack);
            IEnterActivationCodeView.RegisterApplication += new EventHandler(IEnterActivationCodeView_RegisterApplication);
        }

        /// <summary>
        /// Gets or sets the EnterActivationCodeView view associated with this presenter.
        /// </summary>
        private IEnterActivationCodeView IEnterActivationCodeView { get; set; }
        /// <summary>
        /// Must be assigned before the view is activated and before registration is attempted; both
        /// handlers dereference it.
        /// </summary>
        public VehicleApplication VehicleApplication { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        // Event Handlers

        private void IEnterActivationCodeView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Precondition check: with no application set, activating the view throws instead of
            // showing an empty name.
            if (this.VehicleApplication == null)
            {
                throw new InvalidOperationException();
            }

            this.IEnterActivationCodeView.ApplicationName = this.VehicleApplication.Name;
        }

        private void IEnterActivationCodeView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        private void IEnterActivationCodeView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void IEnterActivationCodeView_RegisterApplication(object sender, EventArgs e)
        {
            // ASCII encoding turns each character into one byte and replaces non-ASCII characters
            // with '?'; a null code makes GetBytes throw.
            byte[] passKey = Encoding.ASCII.GetBytes(IEnterActivationCodeView.ActivationCode);
            
            // The device serial number comes from ActivationCodeManager itself; the application id
            // and version come from the selected application.
            var activationCode = new ActivationCode(
                            this.VehicleApplication.ApplicationId,
                            ActivationCodeManager.SerialNumber,
                            passKey,
                            this.VehicleApplication.Version);

            // Navigating back only on success keeps the user on this screen to retry after an
            // invalid code.
            if (ActivationCodeManager.RegisterApplication(activationCode))
            {
                this.MessageDialogService.ShowDialog(Strings.ApplicationRegisteredSuccessfully);
                ApplicationController.NavigateBack();
            }
            else
            {
                this.MessageDialogService.ShowDialog(Strings.ActivationCodeNotValid);
            }
        }
    }
}
