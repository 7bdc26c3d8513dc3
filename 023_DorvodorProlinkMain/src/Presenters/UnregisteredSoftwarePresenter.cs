/*
 * Lists installed vehicle applications that are not yet registered and lets the user register one
 * offline. ShowApplications builds the list when the view activates, and again after a successful
 * registration. A register request shows a busy dialog and runs the offline registration on a
 * thread-pool thread. The result is posted back through RootWorkItem.BeginInvoke to
 * FindActivationCodeComplete, which hides the dialog and either reports success or offers manual
 * activation-code entry. The presenter removes itself from the root work item when its view is
 * disposed.
 */
namespace Dorvodor.Prolink.Main.Presenters
{
    #region -- Using Directives --

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;

    #endregion

    public class UnregisteredSoftwarePresenter
    {
        public UnregisteredSoftwarePresenter(Views.IUnregisteredSoftwareView view)
        {
            this.IUnregisteredSoftwareView = view;
            this.IUnregisteredSoftwareView.Activated += IUnregisteredSoftwareView_Activated;
            this.IUnregisteredSoftwareView.Disposed += IUnregisteredSoftwareView_Disposed;
            this.IUnregisteredSoftwareView.NavigateBack += IUnregisteredSoftwareView_NavigateBack;
            this.IUnregisteredSoftwareView.RegisterApplication += IUnregisteredSoftwareView_RegisterApplication;
        }

        #region -- Properties --

        private Views.IUnregisteredSoftwareView IUnregisteredSoftwareView { get; set; }

        #endregion

        #region -- Services --

        /// <summary>
        /// These three services are injected by the IoC container through ServiceDependency.
        /// </summary>
        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }
        [ServiceDependency]
        private ISoftwareRegistrationService SoftwareRegistrationService { get; set; }
        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        #endregion

        #region -- Functions --

        private void FindActivationCodeComplete(
            VehicleApplication application,
            bool result)
        {
            // The busy dialog shown by the register handler is closed first, whatever the outcome.
            this.TaskDialogService.Hide();
            if (result)
            {
                var message = string.Format(Strings.ApplicationRegistrationSuccess, application.Description);
                this.MessageDialogService.ShowDialog(message);
                // Rebuilding the list re-reads IsRegistered, so the filter in ShowApplications
                // decides whether the just-registered application still appears.
                ShowApplications();
            }
            else
            {
                // Only a Yes answer navigates. The application becomes the navigation argument, so
                // the activation-code screen can read it from ApplicationController.Argument.
                if (this.MessageDialogService.ShowDialog(Strings.ActivationCodeFileNotFound, MessageDialogButtons.YesNo) == MessageDialogResult.Yes)
                    ApplicationController.NavigateTo("EnterActivationCode", application);
            }
        }

        private void FindActivationCodeThread(object state)
        {
            VehicleApplication application = (VehicleApplication)state;
            bool result = this.SoftwareRegistrationService.RegisterOffline(application);
            // RegisterOffline runs on the pool thread, while the dialog handling is posted back
            // through the root work item instead of running on this thread.
            RootWorkItem.BeginInvoke(new Action(() => FindActivationCodeComplete(application, result)));
        }

        private void ShowApplications()
        {
            // Applications with the Service id are left out even when unregistered, and the rest
            // are sorted by VehicleApplicationComparer.
            var vehicleApplications = new List<VehicleApplication>(ActivationCodeManager.GetInstalledApplications()
                .Where(a => !a.IsRegistered && a.ApplicationId != ApplicationId.Service));
            vehicleApplications.Sort(new VehicleApplicationComparer());
            var items = new List<ICabItem>(vehicleApplications.Count);
            foreach (VehicleApplication application in vehicleApplications)
            {
                var cabItem = new Entities.CabItem
                    {
                        LogoPath = string.Format(@"\hard disk\dorvodor\xvds\oem\cc00{0:D4}\", application.ModuleId),
                        VehicleApplication = application
                    };
                items.Add(cabItem);
            }
            this.IUnregisteredSoftwareView.ShowApplications(items);
        }

        #endregion

        #region -- IPC Handlers --

        private void IUnregisteredSoftwareView_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            ShowApplications();
        }

        private void IUnregisteredSoftwareView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        private void IUnregisteredSoftwareView_RegisterApplication(object sender, GenericEventArgs<VehicleApplication> e)
        {
            this.TaskDialogService.Show(Strings.SearchingForActivationCodeFiles);
            // The chosen application travels as the work-item state and is cast back in
            // FindActivationCodeThread.
            ThreadPool.QueueUserWorkItem(FindActivationCodeThread, e.Value);
        }

        private void IUnregisteredSoftwareView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        #endregion
    }
}
