/*
 * Kinds of scroll action handed to handlers: small and large steps, thumb moves, jumps to either
 * end, and the end of scrolling.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum ScrollEventType
    {
        SmallDecrement,
        SmallIncrement,
        LargeDecrement,
        LargeIncrement,
        ThumbPosition,
        ThumbTrack,
        First,
        Last,
        EndScroll
    }
}
