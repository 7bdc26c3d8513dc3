using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// Carries only a message; no inner exception or error code.
    /// </summary>
    public class ActivationCodeManagerException : Exception
    {
        public ActivationCodeManagerException(string message)
            : base(message)
        {
        }
    }
}
