namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// A module recorded in a playback session, as the server reports it.
    /// </summary>
    internal class PlaybackModule
    {
        public int Handle;
        public int ModuleId;
    }
}
