using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The factory reset view
    /// </summary>
    public interface IFactoryResetView : IProlinkView
    {
        /// <summary>
        /// Event that is fired when the reset should be performed.
        /// </summary>
        event EventHandler PerformReset;

        /// <summary>
        /// Gets or sets whether to reset printers.
        /// </summary>
        bool ResetPrinters { get; set; }

        /// <summary>
        /// Gets or sets whether to reset the proxy.
        /// </summary>
        bool ResetProxy { get; set; }

        /// <summary>
        /// Gets or sets whether to reset the registry.
        /// </summary>
        bool ResetRegistry { get; set; }

        /// <summary>
        /// Gets or sets whether to perform a Repair Connect Application Database reset.
        /// </summary>
        bool ResetRepairConnect { get; set; }
    }
    
}
