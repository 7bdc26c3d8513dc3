using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for entering a beta testing code
    /// </summary>
    public interface IEnterBpCodeView : IProlinkView
    {
        /// <summary>
        /// Event that is fired when the code is verified.
        /// </summary>
        event EventHandler VerifyBpCode;

        /// <summary>
        /// Gets or sets the beta testing code.
        /// </summary>
        string BpCode { get; set; }

        /// <summary>
        /// The number of days remaining for the beta code to work.
        /// </summary>
        int DaysRemaining { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the owner of the beta code.
        /// </summary>
        string Owner { get; set; }
    }
}
