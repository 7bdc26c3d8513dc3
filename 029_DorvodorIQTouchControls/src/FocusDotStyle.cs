namespace Dorvodor.IQ.TouchControls
{
    /// <summary>
    /// Whether a TouchImageViewer marks its zoom focus (the centre of the view, which stays put
    /// when the zoom changes) with a dot while the image is dragged.
    /// </summary>
    public enum FocusDotStyle
    {
        None,
        Abs,
    }
}
