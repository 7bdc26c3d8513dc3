namespace Dorvodor.CE.Drawing
{
    /// <summary>
    /// Direction of a gradient fill, from the start colour to the end colour.
    /// </summary>
    public enum FillDirection
    {
        LeftToRight,
        TopToBottom,
        ToTop,
        Horizontal = LeftToRight,
        HorizontalLeftToRight = LeftToRight,
        Right = LeftToRight,
        Vertical = TopToBottom,
        Down = TopToBottom,
    }
}
