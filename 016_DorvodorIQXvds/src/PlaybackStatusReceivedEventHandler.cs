/*
 * Signature that handlers of playback status events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void PlaybackStatusReceivedEventHandler(object sender, PlaybackStatusReceivedEventArgs e);
}
