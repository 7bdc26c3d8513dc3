/*
 * Delegate signature for handlers that receive download progress updates through
 * DownloadProgressChangedEventArgs.
 */
namespace Dorvodor.Prolink.Common
{
    public delegate void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e);
}
