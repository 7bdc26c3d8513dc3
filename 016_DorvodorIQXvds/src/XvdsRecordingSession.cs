namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// A server recording session. Nothing in the program records through the server (snapshots
    /// are recorded by Dorvodor.IQ.Snapshot), so it has no members.
    /// </summary>
    public class XvdsRecordingSession
    {
        internal XvdsRecordingSession()
        {
        }
    }
}
