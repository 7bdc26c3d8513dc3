namespace Dorvodor.CE.Net
{
    using System;

    public delegate void CmNotificationHandler(CM.CM_NOTIFICATION notification);

    /// <summary>
    /// A connection manager request failed.
    /// </summary>
    public class CmException : Exception
    {
        public CmException(string message)
            : base(message)
        {
        }
    }
}
