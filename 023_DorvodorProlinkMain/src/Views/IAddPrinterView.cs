/*
 * A printer form contract: callers fill the driver and port choices through the two setters, read
 * or write the entered name, port, driver, path and sign-in fields, and react to AddPrinter or
 * UpdatePrinter.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    public interface IAddPrinterView : IProlinkView, ISmartPart
    {
        event EventHandler AddPrinter;
        event EventHandler UpdatePrinter;
        string PrinterName { get; set; }
        Port PrinterPort { get; set; }
        PrinterType PrinterDriver { get; set; }
        string NetworkPath { get; set; }
        bool RequiresAuthentication { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Domain { get; set; }
        void SetSupportedPrinterDrivers(IEnumerable<PrinterDriverItem> drivers);
        void SetSupportedPrinterPorts(IEnumerable<PrinterPortItem> ports);
        /// <summary>
        /// Failures are handed back to the form as plain text rather than through an event.
        /// </summary>
        void ShowErrorMessage(string message);
    }
}
