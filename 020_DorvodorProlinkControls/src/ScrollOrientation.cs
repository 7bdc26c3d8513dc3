/*
 * Says whether a scroll event came from horizontal or vertical scrolling.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum ScrollOrientation
    {
        HorizontalScroll,
        VerticalScroll
    }
}
