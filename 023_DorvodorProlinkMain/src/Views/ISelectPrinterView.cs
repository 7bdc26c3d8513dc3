using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for selecting a printer
    /// </summary>
    public interface ISelectPrinterView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the add printer command is selected.
        /// </summary>
        event EventHandler AddPrinter;

        /// <summary>
        /// Event fired when the print command is selected.
        /// </summary>
        event EventHandler Print;

        /// <summary>
        /// Gets or sets the selected printer
        /// </summary>
        Printer SelectedPrinter { get; set; }

        /// <summary>
        /// Sets the displayed printers.
        /// </summary>
        /// <param name="printers">the printers to display</param>
        void SetDisplayedPrinters(IEnumerable<Printer> printers);
    }
}
