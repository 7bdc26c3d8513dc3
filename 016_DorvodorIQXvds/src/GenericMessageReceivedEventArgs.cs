using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for a message the server has no dedicated UI for. Buttons and Icon carry the
    /// server's button and icon codes; a handler sets Result to the user's choice.
    /// </summary>
    public class GenericMessageReceivedEventArgs : EventArgs
    {
        string message;
        int buttons;
        int icon;
        int result;

        public GenericMessageReceivedEventArgs(string message, int buttons, int icon, int result)
        {
            this.message = message;
            this.buttons = buttons;
            this.icon = icon;
            this.result = result;
        }

        public int Buttons
        {
            get { return buttons; }
        }

        public int Icon
        {
            get { return icon; }
        }

        public string Message
        {
            get { return message; }
        }

        public int Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
