/*
 * Bits 11 and 12 lie above every SnapshotCommand bit, so these never collide with commands.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum SnapshotType
    {
        Capture     = (1 << 11),
        Recording   = (1 << 12),
    }
}
