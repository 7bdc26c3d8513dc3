/*
 * Each command is one bit, from 1 << 1 to 1 << 10, and bit 0 is left unset, so commands can be
 * tested with a mask.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum SnapshotCommand
    {
        NoData              = (1 << 1),
        Play                = (1 << 2),
        Pause               = (1 << 3),
        Step                = (1 << 4),
        Rewind              = (1 << 5),
        Stop                = (1 << 6),
        Close               = (1 << 7),
        TotalPlaybackTime   = (1 << 8),
        FirstOccurrence     = (1 << 9),
        LatestOccurrence    = (1 << 10),
    }
}
