// Stands in for the Rebex library's Rebex.Net.HttpResponse: wraps the framework's HttpWebResponse.
using System;
using System.IO;
using System.Net;

namespace Rebex.Net
{
    public class HttpResponse : WebResponse
    {
        private readonly HttpWebResponse inner;

        internal HttpResponse(HttpWebResponse inner)
        {
            this.inner = inner;
        }

        public override long ContentLength { get { return inner.ContentLength; } set { throw new NotSupportedException(); } }

        public override string ContentType { get { return inner.ContentType; } set { throw new NotSupportedException(); } }

        public override WebHeaderCollection Headers { get { return inner.Headers; } }

        public override Uri ResponseUri { get { return inner.ResponseUri; } }

        public HttpStatusCode StatusCode { get { return inner.StatusCode; } }

        public string StatusDescription { get { return inner.StatusDescription; } }

        public override Stream GetResponseStream()
        {
            return inner.GetResponseStream();
        }

        public override void Close()
        {
            inner.Close();
        }
    }
}
