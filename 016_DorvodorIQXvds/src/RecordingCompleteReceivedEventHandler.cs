/*
 * Signature that handlers of recording complete events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void RecordingCompleteReceivedEventHandler(object sender, RecordingCompleteReceivedEventArgs e);
}
