namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// A server playback session of the client. Nothing in the program plays back through the
    /// server (snapshots are played by Dorvodor.IQ.Snapshot), so it holds only its client.
    /// </summary>
    public class XvdsPlaybackSession
    {
        XvdsClient client;

        internal XvdsPlaybackSession(XvdsClient client)
        {
            this.client = client;
        }
    }
}
