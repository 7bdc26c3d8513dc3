/*
 * Runs the printer management screen over the printer list held by the injected PrinterSettings
 * service. The view raises events for add, edit, delete, set-default, test print and back, and
 * each handler works on that shared list and the view's selected printer. Every handler that
 * changes the list calls PrinterSettings.Save afterwards. Message and task dialogs are used for
 * confirmation and progress. Disposal removes the presenter from RootWorkItem.
 */
using System;
using System.Linq;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class ManagePrintersPresenter
    {
        /// <summary>
        /// The handlers wired here read the injected service properties, so those must be filled
        /// before the view raises any event.
        /// </summary>
        public ManagePrintersPresenter(IManagePrintersView view)
        {
            IManagePrintersView = view;

            IManagePrintersView.Activated += IManagePrintersView_Activated;
            IManagePrintersView.AddPrinter += IManagePrintersView_AddPrinter;
            IManagePrintersView.ChangeSettings += IManagePrintersView_ChangeSettings;
            IManagePrintersView.DeletePrinter += IManagePrintersView_DeletePrinter;
            IManagePrintersView.Disposed += IManagePrintersView_Disposed;
            IManagePrintersView.NavigateBack += IManagePrintersView_NavigateBack;
            IManagePrintersView.PrintTestPage += IManagePrintersView_PrintTestPage;
            IManagePrintersView.SetAsDefault += IManagePrintersView_SetAsDefault;
        }

        private IManagePrintersView IManagePrintersView
        {
            get; set;
        }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService
        {
            get; set;
        }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService
        {
            get; set;
        }

        [ServiceDependency]
        private IPrinterSettings PrinterSettings
        {
            get; set;
        }

        private void IManagePrintersView_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            IManagePrintersView.SetDisplayedPrinters(PrinterSettings.Printers);
        }

        private void IManagePrintersView_AddPrinter(object sender, EventArgs e)
        {
            // A null argument opens the add screen for a new printer; ChangeSettings opens the
            // same screen with the selected printer instead.
            ApplicationController.NavigateTo("AddPrinter", null);
        }

        private void IManagePrintersView_ChangeSettings(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("AddPrinter", IManagePrintersView.SelectedPrinter);
        }

        /// <summary>
        /// wasDefault stays false when the user answers No or no printer matches. The default is
        /// only reassigned after the default printer has really been removed.
        /// </summary>
        private void IManagePrintersView_DeletePrinter(object sender, EventArgs e)
        {
            bool wasDefault = false;

            string message = string.Format(Strings.PromptDeletePrinter, IManagePrintersView.SelectedPrinter.Name);
            if(MessageDialogService.ShowDialog(message, MessageDialogButtons.YesNo) == MessageDialogResult.Yes)
            {
                // Matches by Name rather than by reference. SingleOrDefault throws if two printers
                // share that name.
                Printer printer = PrinterSettings.Printers.SingleOrDefault(p => p.Name == IManagePrintersView.SelectedPrinter.Name);
                if(printer != null)
                {
                    wasDefault = printer.IsDefault;

                    PrinterSettings.Printers.Remove(printer);
                    PrinterSettings.Save();
                }
            }

            // The printer with the Pdf driver becomes the new default. If there is none, no
            // printer is left as default. If there are several, SingleOrDefault throws.
            if(wasDefault)
            {
                //we deleted the deflt printer, so setup a new one...
                var arrowsPrinter = PrinterSettings.Printers.SingleOrDefault(p => p.Driver == (int)PrinterType.Pdf);
                if(arrowsPrinter != null)
                {
                    arrowsPrinter.IsDefault = true;
                    PrinterSettings.Save();
                }
            }

            // Redraws the list whatever the user answered.
            IManagePrintersView.SetDisplayedPrinters(PrinterSettings.Printers);
        }

        private void IManagePrintersView_Disposed(object sender, EventArgs e)
        {
            // Remove presenter from workitem so event handlers don't fire
            RootWorkItem.Items.Remove(this);
        }

        private void IManagePrintersView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Copies the selected printer's stored settings onto a new print controller. Driver and
        /// Port are stored as integers and cast back to their enums. OriginAtMargins is turned on.
        /// </summary>
        private void IManagePrintersView_PrintTestPage(object sender, EventArgs e)
        {
            TaskDialogService.Show(Strings.PrintingTestPage);

            var printer = IManagePrintersView.SelectedPrinter;

            using(PrintCEPrintController controller = new PrintCEPrintController())
            {
                controller.Printer = (PrinterType)printer.Driver;
                controller.Port = (Port)printer.Port;
                controller.Location = printer.Location;
                controller.RequiresAuthentication = printer.RequiresAuthentication;
                controller.Username = printer.Username;
                controller.Password = printer.Password;
                controller.Domain = printer.Domain;
                controller.OriginAtMargins = true;

                TestReport testReport = new TestReport
                                            {
                                                PrintController = controller,
                                                Printer = printer
                                            };
                // StartDocument, Print and EndDocument must run in this order around the report.
                // On a PrintException the task dialog is still hidden before the error message
                // shows. The using block disposes the controller either way.
                try
                {
                    testReport.PrintController.StartDocument();

                    testReport.Print();

                    testReport.PrintController.EndDocument();

                    TaskDialogService.Hide();
                    MessageDialogService.ShowDialog(Strings.TestPageSentToPrinter);
                }
                catch(PrintException)
                {
                    TaskDialogService.Hide();
                    MessageDialogService.ShowDialog(Strings.CouldNotConnectToPrinter);
                }
            }
        }

        /// <summary>
        /// Marks only the printer equal to the selection as default and clears all others. Only
        /// printers whose flag changed are redrawn. For example, if A was default and B is
        /// selected, A and B are updated and the rest are left alone. Settings are saved once after
        /// the loop.
        /// </summary>
        private void IManagePrintersView_SetAsDefault(object sender, EventArgs e)
        {
            Printer defaultPrinter = IManagePrintersView.SelectedPrinter;
            foreach(Printer printer in PrinterSettings.Printers)
            {
                var wasDefault = printer.IsDefault;

                printer.IsDefault = printer == defaultPrinter;

                if(printer.IsDefault != wasDefault)
                {
                    IManagePrintersView.UpdatePrinter(printer);
                }
            }

            PrinterSettings.Save();
        }
    }
}
