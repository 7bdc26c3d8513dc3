/*
 * Event data for a general message from a module. The title, message, number, choices and reason
 * are fixed at construction, while Handled is the one value a handler can change.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    public class GeneralMessageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as false. The raiser holds the same args object, so a handler that sets this
        /// makes the change visible to it.
        /// </summary>
        bool handled;

        Module module;
        string title;
        string message;
        short number;
        string choices;
        /// <summary>
        /// Kept as a plain int, so any value is stored without a check against a defined set.
        /// </summary>
        int reason;

        public GeneralMessageReceivedEventArgs( Module module, string title, string message, short number, string choices, int reason)
        {
            this.module = module;
            this.title = title;
            this.message = message;
            this.number = number;
            this.choices = choices;
            this.reason = reason;
        }

        public string Choices
        {
            get { return choices; }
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

        public short Number
        {
            get { return number; }
        }

        public int Reason
        {
            get { return reason; }
        }

        public string Title
        {
            get { return title; }
        }
    }
}
