using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for a data input message without a module. A handler sets Result and the text
    /// to send back in ResponseMessage, which the client copies into the server's buffer.
    /// </summary>
    public class GenericDataInputMessageReceivedEventArgs : GenericMessageReceivedEventArgs
    {
        string responseMessage;
        char passwordCharacter;

        public GenericDataInputMessageReceivedEventArgs(string message, int buttons, int icon, int result, string responseMessage, int bufferSize, char passwordCharacter)
            : base(message, buttons, icon, result)
        {
            this.responseMessage = responseMessage ?? string.Empty;
            this.passwordCharacter = passwordCharacter;
        }

        public char PasswordCharacter
        {
            get { return passwordCharacter; }
        }

        public string ResponseMessage
        {
            get { return responseMessage; }
            set { responseMessage = value ?? string.Empty; }
        }
    }
}
