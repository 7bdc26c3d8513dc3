namespace Dorvodor.IQ.TouchControls
{
    using System;

    public delegate void TouchListSubItemClickedEventHandler(object sender, TouchListSubItemClickedEventArgs e);

    /// <summary>
    /// Holds only the index of the clicked item, not the item or the cell.
    /// </summary>
    public class TouchListSubItemClickedEventArgs : EventArgs
    {
        public TouchListSubItemClickedEventArgs(int itemIndex)
        {
            ItemIndex = itemIndex;
        }

        public int ItemIndex { get; private set; }
    }
}
