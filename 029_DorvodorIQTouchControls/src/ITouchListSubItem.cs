namespace Dorvodor.IQ.TouchControls
{
    /// <summary>
    /// A cell of a TouchList row; the text is what the list draws when it draws the cell itself.
    /// </summary>
    public interface ITouchListSubItem
    {
        string Text { get; set; }
    }
}
