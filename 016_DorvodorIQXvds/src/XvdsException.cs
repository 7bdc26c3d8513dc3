using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Raised when a server call returns a non-zero XvdsResult.
    /// </summary>
    public class XvdsException : Exception
    {
        public XvdsException(short result)
            : this(result, "xVDS call failed")
        {
        }

        public XvdsException(short result, string message)
            : base(string.Format("{0} ({1})", message, (XvdsResult)result))
        {
        }
    }
}
