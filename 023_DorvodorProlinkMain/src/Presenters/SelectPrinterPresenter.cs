/*
 * Drives the printer-choice screen. When the view activates, it shows the configured printers,
 * hiding the print-to-file driver unless Settings allows it, and preselects the default one. On
 * Print, a normal printer goes straight to Settings. The print-to-file printer first opens the
 * destination screen, and the printer and destination reach Settings only when a destination comes
 * back through the callback. Settings must be assigned before the view activates, because both
 * paths read it. The presenter removes itself from the root work item when its view is disposed.
 */
namespace Dorvodor.Prolink.Main.Presenters
{
    #region -- Using Directives --

    using System;
    using System.Linq;
    using Dorvodor.IQ.Reporting;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Main.Entities;
    using OpenNETCF.IoC;

    #endregion

    public class SelectPrinterPresenter
    {
        #region -- Constants --

        /// <summary>
        /// A printer whose Driver equals this value is treated as print-to-file.
        /// </summary>
        private const int PrintToFileDriver = (int)PrinterType.Pdf;

        #endregion

        #region -- Ctor --

        public SelectPrinterPresenter(Views.ISelectPrinterView view)
        {
            this.ISelectPrinterView = view;
            this.ISelectPrinterView.Activated += ISelectPrinterView_Activated;
            this.ISelectPrinterView.AddPrinter += ISelectPrinterView_AddPrinter;
            this.ISelectPrinterView.Disposed += ISelectPrinterView_Disposed;
            this.ISelectPrinterView.NavigateBack += ISelectPrinterView_NavigateBack;
            this.ISelectPrinterView.Print += ISelectPrinterView_Print;
        }

        #endregion

        #region -- Properties --

        public SelectPrinterSettings Settings { get; set; }
        public Printer SelectedPrinter { get; private set; }
        private Views.ISelectPrinterView ISelectPrinterView { get; set; }

        #endregion

        #region -- Services --

        /// <summary>
        /// Filled by the IoC container through ServiceDependency. Its Printers list is the source
        /// for everything the view shows.
        /// </summary>
        [ServiceDependency]
        private IPrinterSettings PrinterSettings { get; set; }

        #endregion

        #region -- Navigation --

        private void OnDestinationSelected(string destination)
        {
            // The destination screen is closed first. Settings then receives the destination and
            // then the printer, in that order.
            ApplicationController.NavigateBack();
            this.Settings.OnDestinationSelected(destination);
            this.Settings.OnPrinterSelected(this.SelectedPrinter);
        }

        #endregion

        #region -- IPC Handlers --

        private void ISelectPrinterView_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            var displayedPrinters = PrinterSettings.Printers
                .Where(p => p.Driver != PrintToFileDriver || this.Settings.AllowPrintToFile)
                .ToList();

            this.ISelectPrinterView.SetDisplayedPrinters(displayedPrinters);
            // SingleOrDefault yields null when no shown printer is the default, and throws
            // InvalidOperationException if more than one is flagged default.
            this.ISelectPrinterView.SelectedPrinter = displayedPrinters.SingleOrDefault(p => p.IsDefault);
        }

        private void ISelectPrinterView_AddPrinter(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("AddPrinter");
        }

        private void ISelectPrinterView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        private void ISelectPrinterView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void ISelectPrinterView_Print(object sender, EventArgs e)
        {
            this.SelectedPrinter = ISelectPrinterView.SelectedPrinter;
            // With no printer selected, Print does nothing.
            if (this.SelectedPrinter != null)
            {
                if (this.SelectedPrinter.Driver == PrintToFileDriver)
                {
                    // PromptForFilename and ShowInternalDestination are fixed to true, and the
                    // suggested filename comes from Settings. OnDestinationSelected finishes the
                    // print once a destination is chosen.
                    var options = new SelectDestinationOptions
                    {
                        DefaultFilename = this.Settings.DefaultFilename,
                        OnDestinationSelected = OnDestinationSelected,
                        PromptForFilename = true,
                        ShowInternalDestination = true
                    };
                    ApplicationController.NavigateTo("SelectDestination", options);
                }
                else
                    this.Settings.OnPrinterSelected(this.SelectedPrinter);
            }
        }

        #endregion
    }
}
