// Stands in for the Rebex library's Rebex.Net.HttpRequestCreator: registered for http:// and
// https://, it makes WebRequest.Create hand out HttpRequest objects.
using System;
using System.Net;

namespace Rebex.Net
{
    public class HttpRequestCreator : IWebRequestCreate
    {
        public HttpRequestCreator()
        {
            Proxy = new Proxy();
        }

        public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

        public Proxy Proxy { get; private set; }

        internal bool HasValidatingCertificate { get { return ValidatingCertificate != null; } }

        public void Register()
        {
            WebRequest.RegisterPrefix("http://", this);
            WebRequest.RegisterPrefix("https://", this);
        }

        public WebRequest Create(Uri uri)
        {
            return new HttpRequest(uri, this);
        }

        internal void OnValidatingCertificate(SslCertificateValidationEventArgs e)
        {
            var handler = ValidatingCertificate;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    public enum ProxyType
    {
        None,
        HttpConnect
    }

    public class Proxy
    {
        public ICredentials Credentials { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public ProxyType ProxyType { get; set; }
    }
}
