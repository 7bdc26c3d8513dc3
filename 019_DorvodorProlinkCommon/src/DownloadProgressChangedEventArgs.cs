/*
 * Carries a download's byte counts alongside the percentage and user token that the
 * ProgressChangedEventArgs base holds. Values are fixed once built, and WebDownloader creates one
 * for each chunk it writes.
 */
using System;
using Dorvodor.CE.ComponentModel;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Progress args for a download.
    /// </summary>
    public class DownloadProgressChangedEventArgs : ProgressChangedEventArgs
    {
        private long bytesReceived = 0;
        private long totalBytesToReceive = 0;

        /// <summary>
        /// Values are stored as given; nothing checks that progressPercentage agrees with the two
        /// byte counts.
        /// </summary>
        public DownloadProgressChangedEventArgs(
              int progressPercentage,
              object userToken,
              long bytesReceived,
              long totalBytesToReceive)
            : base(progressPercentage, userToken)
        {
            this.bytesReceived = bytesReceived;
            this.totalBytesToReceive = totalBytesToReceive;
        }


        public long BytesReceived
        {
            get { return bytesReceived; }
        }

        public long TotalBytesToReceive
        {
            get { return totalBytesToReceive; }
        }
    }
}
