using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for the registration task.
    /// </summary>
    public interface IRegisterSoftwareView : IProlinkView
    {
        /// <summary>
        /// Event fired when actions should be taken if 
        /// the user doesn't have a CD containing the 
        /// registration key.
        /// </summary>
        event EventHandler HandleNoCdCase;

        /// <summary>
        /// Event fired when the user chooses to register
        /// their software.
        /// </summary>
        event EventHandler RegisterSoftware;

        /// <summary>
        /// Gets or sets the activation key
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="message">The message to display</param>
        void ShowErrorMessage(string message);

    }
}
