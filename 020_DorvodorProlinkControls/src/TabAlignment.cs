/*
 * Which edge of the control the tabs sit on: top, bottom, left or right.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum TabAlignment
    {
        // Fields
        Top,
        Bottom,
        Left,
        Right
    }
}
