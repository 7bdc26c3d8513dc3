namespace Dorvodor.CE.Windows.Forms
{
    /// <summary>
    /// Same order as System.Windows.Forms.ImageLayout; ButtonEx casts between the two enums.
    /// </summary>
    public enum ImageLayout
    {
        None,
        Tile,
        Center,
        Stretch,
        Zoom,
    }
}
