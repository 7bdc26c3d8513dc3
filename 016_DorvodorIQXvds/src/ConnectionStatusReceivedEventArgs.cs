using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Represents the Connection Status Received arguments for events.
    /// </summary>
    public class ConnectionStatusReceivedEventArgs : EventArgs
    {
        private Module module;
        private ConnectionStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStatusReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="module">Module.</param>
        /// <param name="status">Status.</param>
        public ConnectionStatusReceivedEventArgs(Module module, ConnectionStatus status)
        {
            // Both values are set only here and no member assigns them again, so every handler of
            // one raised event reads the same module and status.
            this.module = module;
            this.status = status;
        }

        /// <summary>
        /// Gets the Connection Status.
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get { return status; }
        }

        /// <summary>
        /// Gets the Module.
        /// </summary>
        public Module Module
        {
            get { return module; }
        }
    }    
}
