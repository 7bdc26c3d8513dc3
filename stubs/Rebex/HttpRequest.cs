// Stands in for the Rebex library's Rebex.Net.HttpRequest: a WebRequest that does the real work
// through the framework's HttpWebRequest and hands back HttpResponse objects.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
    public class HttpRequest : WebRequest
    {
        private readonly HttpWebRequest inner;
        private readonly HttpRequestCreator creator;

        internal HttpRequest(Uri uri, HttpRequestCreator creator)
        {
            this.creator = creator;
            inner = WebRequest.CreateDefault(uri) as HttpWebRequest;
            // Only an HTTP CONNECT proxy is applied; Rebex also offers SOCKS proxy types, which
            // this stub's ProxyType lacks.
            if (creator.Proxy.ProxyType == ProxyType.HttpConnect && creator.Proxy.Host != null)
            {
                inner.Proxy = new WebProxy(creator.Proxy.Host, creator.Proxy.Port) { Credentials = creator.Proxy.Credentials };
            }
            inner.ServerCertificateValidationCallback = ValidateCertificate;
        }

        public string Accept { get { return inner.Accept; } set { inner.Accept = value; } }

        public bool AllowAutoRedirect { get { return inner.AllowAutoRedirect; } set { inner.AllowAutoRedirect = value; } }

        public DecompressionMethods AutomaticDecompression { get { return inner.AutomaticDecompression; } set { inner.AutomaticDecompression = value; } }

        public override long ContentLength { get { return inner.ContentLength; } set { inner.ContentLength = value; } }

        public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }

        public override WebHeaderCollection Headers { get { return inner.Headers; } set { inner.Headers = value; } }

        public override string Method { get { return inner.Method; } set { inner.Method = value; } }

        public override string ConnectionGroupName { get { return inner.ConnectionGroupName; } set { inner.ConnectionGroupName = value; } }

        public override ICredentials Credentials { get { return inner.Credentials; } set { inner.Credentials = value; } }

        public override bool PreAuthenticate { get { return inner.PreAuthenticate; } set { inner.PreAuthenticate = value; } }

        public override IWebProxy Proxy { get { return inner.Proxy; } set { inner.Proxy = value; } }

        public override bool UseDefaultCredentials { get { return inner.UseDefaultCredentials; } set { inner.UseDefaultCredentials = value; } }

        public override Uri RequestUri { get { return inner.RequestUri; } }

        public override int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; inner.ReadWriteTimeout = value; } }

        public override Stream GetRequestStream()
        {
            return inner.GetRequestStream();
        }

        public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
        {
            return inner.BeginGetRequestStream(callback, state);
        }

        public override Stream EndGetRequestStream(IAsyncResult asyncResult)
        {
            return inner.EndGetRequestStream(asyncResult);
        }

        public override WebResponse GetResponse()
        {
            try
            {
                return new HttpResponse((HttpWebResponse)inner.GetResponse());
            }
            catch (WebException ex)
            {
                throw Wrap(ex);
            }
        }

        public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            return inner.BeginGetResponse(callback, state);
        }

        public override WebResponse EndGetResponse(IAsyncResult asyncResult)
        {
            try
            {
                return new HttpResponse((HttpWebResponse)inner.EndGetResponse(asyncResult));
            }
            catch (WebException ex)
            {
                throw Wrap(ex);
            }
        }

        public override void Abort()
        {
            inner.Abort();
        }

        // An error status keeps its reply, as an HttpResponse, so callers can read the body.
        private static WebException Wrap(WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            if (response == null)
            {
                return ex;
            }
            return new WebException(ex.Message, ex, ex.Status, new HttpResponse(response));
        }

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (!creator.HasValidatingCertificate)
            {
                return errors == SslPolicyErrors.None;
            }
            // The chain handed to handlers holds only the leaf certificate, whereas Rebex passes
            // the server's whole chain.
            var args = new SslCertificateValidationEventArgs(inner.RequestUri.Host, new CertificateChain(new Certificate(new X509Certificate2(certificate))));
            creator.OnValidatingCertificate(args);
            return args.Accepted;
        }
    }
}
