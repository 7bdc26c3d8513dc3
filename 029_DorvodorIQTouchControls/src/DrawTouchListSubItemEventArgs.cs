namespace Dorvodor.IQ.TouchControls
{
    using System;
    using System.Drawing;
    using Dorvodor.CE.Windows.Forms;

    public delegate void DrawTouchListSubItemEventHandler(object sender, DrawTouchListSubItemEventArgs e);

    /// <summary>
    /// Owner-draw data for one cell (column 1 and up) of a TouchList row. A handler that sets
    /// DrawDefault has the list draw the cell's text after it.
    /// </summary>
    public class DrawTouchListSubItemEventArgs : EventArgs
    {
        public DrawTouchListSubItemEventArgs(Graphics graphics, Rectangle bounds, int itemIndex, int subItemIndex, int columnIndex, DrawItemState itemState)
        {
            Graphics = graphics;
            Bounds = bounds;
            ItemIndex = itemIndex;
            SubItemIndex = subItemIndex;
            ColumnIndex = columnIndex;
            ItemState = itemState;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int ItemIndex { get; private set; }
        public int SubItemIndex { get; private set; }
        public int ColumnIndex { get; private set; }
        public DrawItemState ItemState { get; private set; }
        public bool DrawDefault { get; set; }

        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                Graphics.FillRectangle(brush, Bounds);
            }
        }
    }
}
