using System;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Clears the chosen settings and restarts the device. A registry reset restarts with a clean
    /// registry, which drops every other setting kept there.
    /// </summary>
    public class FactoryResetPresenter
    {
        public FactoryResetPresenter(IFactoryResetView view)
        {
            View = view;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.PerformReset += View_PerformReset;
        }

        IFactoryResetView View { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        IPrinterSettings PrinterSettings { get; set; }

        [ServiceDependency]
        IIqProxyProvider ProxyProvider { get; set; }

        [ServiceDependency]
        IRepairConnectSettings RepairConnectSettings { get; set; }

        void View_Disposed(object sender, EventArgs e)
        {
            // Drops this presenter from the root work item once its view is gone, so nothing there
            // keeps it alive.
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_PerformReset(object sender, EventArgs e)
        {
            if (View.ResetPrinters)
            {
                // Clearing the list alone would be lost; Save writes it before the device restarts
                // below.
                PrinterSettings.Printers.Clear();
                PrinterSettings.Save();
            }

            if (View.ResetProxy)
            {
                // All three proxy fields are cleared on the same proxy object and then written
                // with a single Save.
                IIqProxy proxy = ProxyProvider.GetProxy();
                proxy.Address = null;
                proxy.BypassProxyOnLocal = false;
                proxy.Credentials = null;
                ProxyProvider.Save();
            }

            if (View.ResetRepairConnect)
            {
                RepairConnectSettings.Username = null;
                RepairConnectSettings.Password = null;
                RepairConnectSettings.Save();
            }

            // Every chosen setting has been saved by now, because both resets restart the device.
            MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
            if (View.ResetRegistry)
            {
                PowerManagement.HardReset();
            }
            else
            {
                PowerManagement.SoftReset();
            }
        }
    }
}
