namespace Dorvodor.IQ.Common
{
    using System;
    using System.Net;

    /// <summary>
    /// The HTTP proxy the device uses; a null Address means no proxy.
    /// </summary>
    public interface IIqProxy
    {
        Uri Address { get; set; }

        bool BypassProxyOnLocal { get; set; }

        NetworkCredential Credentials { get; set; }

        IWebProxy GetWebProxy();
    }
}
