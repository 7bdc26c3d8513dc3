using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for a data input message raised for a module. A handler sets Handled once it
    /// has answered the message.
    /// </summary>
    public class DataInputMessageReceivedEventArgs : EventArgs
    {
        bool handled;

        Module module;
        string message;
        short type;
        int reason;

        public DataInputMessageReceivedEventArgs(Module module, string title, string message, short type, string maximum, string minimum, string data, int reason)
        {
            this.module = module;
            this.message = message;
            this.type = type;
            this.reason = reason;
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }

        public string Message
        {
            get { return message; }
        }

        public Module Module
        {
            get { return module; }
        }

        /// <summary>
        /// Raw int, which may carry a combination of reason bits.
        /// </summary>
        public int Reason
        {
            get { return reason; }
        }

        public short Type
        {
            get { return type; }
        }
    }
}
