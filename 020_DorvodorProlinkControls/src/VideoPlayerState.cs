namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Stopped is 0, so an unset state reads as Stopped.
    /// </summary>
    public enum VideoPlayerState
    {
        Stopped,
        Paused,
        Running,
        // No medium is open.
        Null,
        Playing = Running
    }
}
