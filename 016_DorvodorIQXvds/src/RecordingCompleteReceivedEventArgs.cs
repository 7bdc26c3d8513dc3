using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for RecordingCompleteReceivedEventHandler; no recording raises it.
    /// </summary>
    public class RecordingCompleteReceivedEventArgs : EventArgs
    {
    }
}
