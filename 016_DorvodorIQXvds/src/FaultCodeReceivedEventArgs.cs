/*
 * Carries one FaultCode to fault code event handlers. The code is set in the constructor and can
 * only be read after that.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    public class FaultCodeReceivedEventArgs : EventArgs
    {
        FaultCode faultCode;

        public FaultCodeReceivedEventArgs( FaultCode faultCode)
        {
            this.faultCode = faultCode;
        }

        public FaultCode FaultCode
        {
            get { return faultCode; }
        }
    }
}
