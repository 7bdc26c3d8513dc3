namespace Dorvodor.CE.Windows.Forms
{
    using System;
    using System.Drawing;

    public delegate void DrawButtonEventHandler(object sender, DrawButtonEventArgs e);

    /// <summary>
    /// Owner-draw data for a button part of a control, such as a drop-down button.
    /// </summary>
    public class DrawButtonEventArgs : EventArgs
    {
        public DrawButtonEventArgs(Graphics graphics, Font font, Rectangle bounds, ButtonState state, Color foreColor, Color backColor)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }
}
