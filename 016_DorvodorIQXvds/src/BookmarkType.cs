/*
 * Tells whether a bookmark was set by the user or by a fault occurrence.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum BookmarkType
    {
        UserInitiated = 0,
        FaultOccurrence,
    }
}
