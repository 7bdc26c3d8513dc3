using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for PlaybackStatusReceivedEventHandler; no playback raises it.
    /// </summary>
    public class PlaybackStatusReceivedEventArgs : EventArgs
    {
    }
}
