/*
 * Downloads one HTTP resource to a local file with progress reporting, using Rebex HTTP types. The
 * constructor sends the request at once and keeps the response. ContentLength and Download both
 * read from that response, and Dispose closes it. Failures in the constructor, ContentLength and
 * Download are caught and stored in Error rather than thrown, so callers inspect Error after
 * construction and after Download.
 */
using System;
using System.IO;
using Rebex.Net;
using System.Net;


namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// To download updates.
    /// </summary>
    public class WebDownloader : IDisposable
    {
        /// <summary>
        /// Size of each read from the response stream; a 100,000-byte file therefore takes at least
        /// four reads of 32768 bytes.
        /// </summary>
        private const int BufferSize = 32768;
        private Uri uri;
        private HttpResponse response;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDownloader"/> class.
        /// </summary>
        public WebDownloader(string link)
        {
            try
            {
                this.uri = new Uri(link);
                // The created request is cast to the Rebex HttpRequest type, and automatic
                // decompression is turned off before the response is fetched.
                HttpRequest request = (HttpRequest)HttpWebRequest.Create(this.uri);
                request.AutomaticDecompression = DecompressionMethods.None;
                this.response = (HttpResponse) request.GetResponse();
            }
            catch (Exception e)
            {
                // On failure the response stays null, so ContentLength returns -1 afterwards.
                this.Error = e;
            }
        }

        /// <summary>
        /// Gets the length of the content.
        /// </summary>
        /// <value>
        /// Length of the content.
        /// </value>
        public long ContentLength
        {
            get
            {
                if (this.response != null)
                {
                    try
                    {
                        return this.response.ContentLength;
                    }
                    catch (Exception e)
                    {
                        this.Error = e;
                    }
                }
                // -1 means there is no response or reading the length failed.
                return -1;
            }
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public object Error { get; private set; }

        /// <summary>
        /// Downloads the specified local path.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="progressHandler">The progress handler.</param>
        public void Download(string localPath, DownloadProgressChangedEventHandler progressHandler)
        {
            try
            {
                // A length of zero or less aborts, because the loop below stops on the byte count
                // and needs a positive total.
                if (this.response.ContentLength <= 0)
                {
                    throw new IOException("The content length could not be determined");
                }

                var buffer = new byte[BufferSize];
                int bytes = 0;
                long total = 0;
                using (Stream stream = this.response.GetResponseStream())
                {
                    // Create truncates any existing file before writing.
                    using (FileStream fs = File.Create(localPath))
                    {
                        // Reads until the received total reaches the declared length; a read that
                        // returns 0 before then is treated as a truncated download.
                        while (total < this.response.ContentLength)
                        {
                            bytes = stream.Read(buffer, 0, buffer.Length);
                            if (bytes > 0)
                            {
                                fs.Write(buffer, 0, bytes);
                                total += bytes;

                                if (progressHandler != null)
                                {
                                    // The percentage is computed in double and truncated; for
                                    // example, 16384 of 65536 bytes gives 25.
                                    var eventArgs =
                                        new DownloadProgressChangedEventArgs((int)((double)total / (double)this.response.ContentLength * 100), null,
                                                                             total, this.response.ContentLength);

                                    progressHandler(this, eventArgs);
                                }
                                System.Threading.Thread.Sleep(1);
                            }
                            else
                            {
                                throw new IOException("The download ended before all content was received");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in the block ends up here, including a missing response or a short
                // stream, and the partly written file is removed.
                this.Error = e;
                DeleteFile(localPath);
            }
        }

        /// <summary>
        /// Perform application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Only a response that was created needs closing.
            if (this.response != null)
            {
                this.response.Close();
            }
        }

        /// <summary>
        /// Swallows delete failures so that cleanup cannot replace the error already stored in
        /// Error.
        /// </summary>
        private static void DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch
            {
            }
        }
    }
}
