using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for displaying the end user license agreement (EULA).
    /// </summary>
    public interface IEulaView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the accept button is clicked.
        /// </summary>
        event EventHandler Accept;

        /// <summary>
        /// Event fired when the decline button is clicked.
        /// </summary>
        event EventHandler Decline;


        /// <summary>
        /// Event fired when the save button is clicked.
        /// </summary>
        event EventHandler Save;

        /// <summary>
        /// Gets or sets whether an external storage device is attached.
        /// </summary>
        bool ExternalStorageAttached { get; set; }

        /// <summary>
        /// Gets or sets the end user license agreement.
        /// </summary>
        string EulaRtf { get; set; }
    }
}
