using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the Configure Device view
    /// </summary>
    public interface IConfigureDeviceView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the network settings chickable is clicked.
        /// </summary>
        event EventHandler ManageNetworks;

        /// <summary>
        /// Event fired when the manage printer chickable is clicked.
        /// </summary>
        event EventHandler ManagePrinters;

        /// <summary>
        /// Event fired when the set time and date chickable is clicked.
        /// </summary>
        event EventHandler SetDateTime;

        /// <summary>
        /// Event fired when the calibrate touchscreen item is clicked.
        /// </summary>
        event EventHandler CalibrateTouchscreen;

        /// <summary>
        /// Event fired when the register device chickable is clicked.
        /// </summary>
        event EventHandler RegisterDevice;

        /// <summary>
        /// Event fired when the factory-reset chickable is clicked.
        /// </summary>
        event EventHandler PerformFactoryReset;

        /// <summary>
        /// Gets or sets a value indicating whether factory reset is enabled or not.
        /// </summary>
        bool EnableFactoryReset { get; set; }

    }
}
