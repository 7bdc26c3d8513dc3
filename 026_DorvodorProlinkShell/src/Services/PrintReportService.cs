/*
 * Runs the report printing flow. Start records the report callback and options, clears any earlier
 * printer and destination, and navigates to the printer selection view with two callbacks.
 * Choosing a printer shows a progress dialog and queues the print on a thread-pool thread; a
 * destination is used only if it arrives before that. The worker builds a PDF or printer
 * controller, pulls the report from the callback, prints it, disposes the controller, and passes
 * the outcome back through RootWorkItem.Invoke. Completion hides the progress dialog, shows an
 * error or success message, and navigates back only on success.
 */
using System;
using System.IO;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Common;
using Strings = Dorvodor.Prolink.Common.Strings;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Services
{
    /// <summary>
    /// Service for printing reports.
    /// </summary>
    class PrintReportService : IPrintReportService
    {
        /// <summary>
        /// These fields carry one print run's state from Start through the selection callbacks to
        /// the worker thread.
        /// </summary>
        GetReportHandler getReportCallback;
        Printer printer;
        string destination;
        bool originAtMargins;

        /// <summary>
        /// Builds an IPrintController based on the selected printer.
        /// </summary>
        /// <param name="printer">selected printer</param>
        /// <param name="destination">print destination. Required for PdfPrintController, null otherwise.</param>
        /// <returns>an IPrintController with the selected printer set up appropriately.</returns>
        IPrintController BuildPrintController(Printer printer, string destination)
        {
            // A PDF driver writes to a file. Every other driver value is cast to the reporting
            // library's printer type and port enums and handled by PrintCEPrintController.
            if (printer.Driver == (int)PrinterType.Pdf)
            {
                string pdfDestination = null;

                // With no destination chosen, a generated file name under Paths.Reports is used.
                if (string.IsNullOrEmpty(destination))
                {
                    pdfDestination = Path.Combine(Paths.Reports, PrintCommon.GetFileName());
                }
                else
                {
                    pdfDestination = destination;
                }

                // The extension is forced to pdf whatever was chosen. For example, a destination
                // ending in report.txt becomes report.pdf, and one with no extension gets .pdf
                // appended.
                pdfDestination = Path.ChangeExtension(pdfDestination, "pdf");

                PdfPrintController pdfPrintController = new PdfPrintController()
                {
                    Filename = pdfDestination,
                    MarginBottom = 72,
                    MarginLeft = 72,
                    MarginRight = 72,
                    MarginTop = 72,
                    OriginAtMargins = originAtMargins,
                };

                return pdfPrintController;
            }
            else
            {
                PrintCEPrintController printController = new PrintCEPrintController()
                {
                    Printer = (Dorvodor.IQ.Reporting.PrinterType)printer.Driver,
                    Port = (Dorvodor.IQ.Reporting.Port)printer.Port,
                    Location = printer.Location,
                    RequiresAuthentication = printer.RequiresAuthentication,
                    Username = printer.Username,
                    Password = printer.Password,
                    Domain = printer.Domain,
                    OriginAtMargins = originAtMargins,
                };

                return printController;
            }
        }

        /// <summary>
        /// Called when a print destination is selected.
        /// </summary>
        /// <param name="destination">selected destination</param>
        void OnDestinationSelected(string destination)
        {
            this.destination = destination;
        }

        /// <summary>
        /// Called when a printer is selected.
        /// </summary>
        /// <param name="printer">selected printer</param>
        void OnPrinterSelected(Printer printer)
        {
            this.printer = printer;

            TaskDialogService.Show(Strings.Print_Printing);

            // Printing runs off the UI thread, and the progress dialog stays up until
            // PrintReportComplete hides it.
            ThreadPool.QueueUserWorkItem(new WaitCallback(PrintReportThread));
        }

        void PrintReportThread(object state)
        {
            IPrintController printController = null;
            PrintException exception = null;

            try
            {
                // IOException and PrintException get their own user message; any other exception
                // is reported as a general print failure so PrintReportComplete is still called.
                try
                {
                    printController = BuildPrintController(printer, destination);
                    // The report callback runs here on the thread-pool thread, not on the UI
                    // thread.
                    IReport report = getReportCallback();

                    // A null report prints nothing and raises no error, so the success message is
                    // still shown.
                    if (report != null)
                    {
                        printController.StartDocument();

                        report.PrintController = printController;
                        report.Print();

                        printController.EndDocument();
                    }
                }
                catch (IOException ex)
                {
                    // I/O errors are wrapped with a save-specific message, and the original is
                    // kept as the inner exception.
                    exception = new PrintException("Report could not be saved. Verify the drive is still attached and has available space.", ex);
                }
                catch (PrintException ex)
                {
                    exception = ex;
                }
                catch (Exception ex)
                {
                    exception = new PrintException("Report could not be printed.", ex);
                }
            }
            finally
            {
                // Errors from disposing the controller are swallowed so they cannot replace the
                // print result or stop the completion call.
                try
                {
                    if (printController != null)
                        printController.Dispose();
                }
                catch
                {
                }
            }

            // Completion is passed back through RootWorkItem.Invoke because it hides and shows
            // dialogs and navigates.
            RootWorkItem.Invoke(new Action(
                () => PrintReportComplete(exception)));
        }

        void PrintReportComplete(PrintException ex)
        {
            TaskDialogService.Hide();

            // On failure only the exception message is shown, and the user stays on the current
            // view with no NavigateBack.
            if (ex != null)
            {
                MessageDialogService.ShowDialog(ex.Message);
                return;
            }

            // The success text uses the same driver test that chose the controller type.
            if (printer.Driver == (int)PrinterType.Pdf)
            {
                MessageDialogService.ShowDialog(Strings.ReportSavedSuccessfully);
            }
            else
            {
                MessageDialogService.ShowDialog(Strings.ReportSentToPrinter);
            }

            ApplicationController.NavigateBack();
        }

        #region IPrintReportService Members

        public void Start(GetReportHandler callback)
        {
            // The shorter overloads default both allowPrintToFile and originAtMargins to true and
            // all end in the options overload.
            Start(callback, true, true);
        }

        public void Start(GetReportHandler callback, bool allowPrintToFile)
        {
            Start(callback, allowPrintToFile, true);
        }

        public void Start(GetReportHandler callback, bool allowPrintToFile, bool originAtMargins)
        {
            PrintReportOptions options = new PrintReportOptions
                {
                    AllowPrintToFile = allowPrintToFile,
                    OriginAtMargins = originAtMargins
                };

            Start(callback, options);
        }

        public void Start(GetReportHandler callback, PrintReportOptions options)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            if (options == null)
                throw new ArgumentNullException("options");

            this.getReportCallback = callback;
            this.originAtMargins = options.OriginAtMargins;
            
            // Clearing both fields keeps a destination or printer from a previous run out of this
            // one.
            destination = null;
            printer = null;

            SelectPrinterSettings settings = new SelectPrinterSettings
            {
                AllowPrintToFile = options.AllowPrintToFile,
                DefaultFilename = options.DefaultFilename,
                OnPrinterSelected = OnPrinterSelected,
                OnDestinationSelected = OnDestinationSelected
            };

            // The selection view receives the settings and calls back OnDestinationSelected and
            // OnPrinterSelected; nothing prints until a printer is chosen.
            ApplicationController.NavigateTo("SelectPrinter", settings);
        }

        #endregion

        #region IoC Properties

        /// <summary>
        /// Both dialog services are injected by the IoC container and are used by the selection and
        /// completion steps of the flow.
        /// </summary>
        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        #endregion
    }
}
