namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;

    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

    /// <summary>
    /// Owner-draw data for one item; colours and background follow the state as on the desktop.
    /// </summary>
    public class DrawItemEventArgs : System.Windows.Forms.DrawItemEventArgs
    {
        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, DrawItemState state)
            : base(graphics, font, bounds, index, (System.Windows.Forms.DrawItemState)state)
        {
        }

        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, DrawItemState state, Color foreColor, Color backColor)
            : base(graphics, font, bounds, index, (System.Windows.Forms.DrawItemState)state, foreColor, backColor)
        {
        }

        public new DrawItemState State
        {
            get { return (DrawItemState)base.State; }
        }

        /// <summary>
        /// Fills the item's bounds with the given colour.
        /// </summary>
        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                Graphics.FillRectangle(brush, Bounds);
            }
        }
    }
}
