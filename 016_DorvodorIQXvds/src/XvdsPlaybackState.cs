/*
 * Five playback states numbered 0 to 4, so the default is Loaded.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum XvdsPlaybackState : int
    {
        Loaded,
        Playing,
        Paused,
        Stopped,
        Unloaded
    }
}
