using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the activation code entry view
    /// </summary>
    public interface IEnterActivationCodeView : IProlinkView
    {
        /// <summary>
        /// Event fired when the register command is selected.
        /// </summary>
        event EventHandler RegisterApplication;

        /// <summary>
        /// Gets the activation code
        /// </summary>
        string ActivationCode { get; }

        /// <summary>
        /// Gets or sets the application name
        /// </summary>
        string ApplicationName { get; set; }
    }
}
