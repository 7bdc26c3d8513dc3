namespace Dorvodor.IQ.TouchControls
{
    using System;
    using System.Drawing;

    public class DrawTouchListColumnHeaderEventArgs : EventArgs
    {
        public DrawTouchListColumnHeaderEventArgs(Graphics graphics, Rectangle bounds, int columnIndex)
        {
            Graphics = graphics;
            Bounds = bounds;
            ColumnIndex = columnIndex;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Fills the header cell in the control colour with a dividing line at its right and bottom.
        /// </summary>
        public void DrawBackground()
        {
            Graphics.FillRectangle(SystemBrushes.Control, Bounds);
            Graphics.DrawLine(SystemPens.ControlDark, Bounds.Right - 1, Bounds.Top, Bounds.Right - 1, Bounds.Bottom - 1);
            Graphics.DrawLine(SystemPens.ControlDark, Bounds.Left, Bounds.Bottom - 1, Bounds.Right - 1, Bounds.Bottom - 1);
        }
    }
}
