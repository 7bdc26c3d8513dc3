using System;
using OpenNETCF.IoC;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Shell.Services
{
    /// <summary>
    /// Service for controlling this application
    /// </summary>
    class ApplicationService
    {
        #region Methods

        /// <summary>
        /// Raises the Exit event
        /// </summary>
        public void RaiseExit()
        {
            // Returns without doing anything when no handler is attached.
            if (Exit != null)
            {
                Exit(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Exit event
        /// </summary>
        public event EventHandler Exit;

        #region LaunchProcessOnExit

        /// <summary>
        /// Gets or sets a command line that should be launched upon exit
        /// </summary>
        public string LaunchProcessOnExit { get; set; }

        #endregion

        #endregion
    }
}
