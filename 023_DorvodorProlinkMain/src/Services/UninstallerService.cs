/*
 * Uninstalls a batch of cab items on a background thread. The begin call marks every item Pending
 * and starts a worker that walks the same collection in order, moving each item to Uninstalling
 * and then to Uninstalled or UninstallError. StatusChanged fires after each change, and
 * UninstallComplete fires once all items are done. Both events are raised on the worker thread.
 */
namespace Dorvodor.Prolink.Main.Services
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using System.Threading;
    using Dorvodor.IQ.CabSupport;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Main.Entities;
    using OpenNETCF.IoC;

    public class UninstallerService : IUninstallerService
    {
        private IEnumerable<ICabItem> installers;
        private Thread thread;
        private bool rebootRequired;

        public void BeginUninstallApplications(IEnumerable<ICabItem> installers)
        {
            // Reset here so a previous run's result does not carry over; reading RebootRequired
            // before UninstallComplete gives a partial answer.
            rebootRequired = false;

            this.installers = installers;
            // The loop casts each element to CabItem, so any other ICabItem implementation throws
            // InvalidCastException here.
            foreach (CabItem installer in installers)
            {
                installer.Status = CabStatus.Pending;
            }

            thread = new Thread(UninstallThread);
            
            thread.Name = "Uninstall Thread";
            thread.Start();
        }

        public event EventHandler UninstallComplete;

        public event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

        public bool RebootRequired
        {
            get { return rebootRequired; }
        }

        private void UninstallThread()
        {
            Uninstall.Result result;
            foreach (CabItem installer in installers)
            {
                SetStatus(installer, CabStatus.Uninstalling);
                result = Uninstall.UninstallApplication(installer.VehicleApplication.Name);
                if (result.Uninstalled)
                {
                    // One success is enough to set this, and later failures do not clear it.
                    rebootRequired = true;
                    SetStatus(installer, CabStatus.Uninstalled);
                }
                else
                {
                    SetStatus(installer, CabStatus.UninstallError, result.Error);
                }
            }
            OnUninstallComplete(EventArgs.Empty);
        }

        private void OnUninstallComplete(EventArgs e)
        {
            if (UninstallComplete != null)
                UninstallComplete(this, e);
        }

        private void OnStatusChanged(CabItem installer)
        {
            if (StatusChanged != null)
                StatusChanged(this, new GenericEventArgs<ICabItem>(installer));
        }

        private void SetStatus(CabItem installer, CabStatus status)
        {
            SetStatus(installer, status, null);
        }

        private void SetStatus(CabItem installer, CabStatus status, Object error)
        {
            // Error is assigned before Status so that StatusChanged handlers see both together;
            // the null passed on success clears any earlier error.
            installer.Error = error;
            installer.Status = status;
            OnStatusChanged(installer);
        }
    }
}
