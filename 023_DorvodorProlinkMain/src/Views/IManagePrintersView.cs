using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the printers view
    /// </summary>
    public interface IManagePrintersView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event that is fired when the AddPrinter command is selected.
        /// </summary>
        event EventHandler AddPrinter;

        /// <summary>
        /// Event that is fired when the ChangeSettings command is selected.
        /// </summary>
        event EventHandler ChangeSettings;

        /// <summary>
        /// Event that is fired when the user deletes a printer.
        /// </summary>
        event EventHandler DeletePrinter;

        /// <summary>
        /// Event that is fired when the user chooses to print a test page
        /// </summary>
        event EventHandler PrintTestPage;

        /// <summary>
        /// Event that is fired when the SetAsDefault command is selected.
        /// </summary>
        event EventHandler SetAsDefault;

        /// <summary>
        /// Gets or sets a single printer that is selected.
        /// </summary>
        Printer SelectedPrinter { get; set; }

        /// <summary>
        /// Sets the displayed printers
        /// </summary>
        /// <param name="printers">The printers to display</param>
        void SetDisplayedPrinters(IEnumerable<Printer> printers);

        /// <summary>
        /// Update an in-place printer in the list view.
        /// </summary>
        /// <param name="printer">The printer to update</param>
        void UpdatePrinter(Printer printer);
    }
}
