namespace Dorvodor.IQ.Common
{
    using System;
    using System.Net;

    public class IqProxy : IIqProxy
    {
        public Uri Address { get; set; }

        public bool BypassProxyOnLocal { get; set; }

        public NetworkCredential Credentials { get; set; }

        public IWebProxy GetWebProxy()
        {
            // A new WebProxy is built on each call, so later property changes reach only later
            // calls.
            return new WebProxy(Address, BypassProxyOnLocal) { Credentials = Credentials };
        }
    }
}
