namespace Dorvodor.IQ.AlphaControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Paints a control through a back buffer: its Draw handler draws the whole client area into
    /// the buffer, which is then copied to the screen in one go.
    /// </summary>
    public class AlphaContainer
    {
        private readonly Control owner;
        private Bitmap buffer;

        public AlphaContainer(Control owner)
        {
            this.owner = owner;
        }

        public event PaintEventHandler Draw;

        public void OnPaint(PaintEventArgs e)
        {
            Size size = owner.ClientSize;
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }
            if (buffer == null || buffer.Size != size)
            {
                OnResize(EventArgs.Empty);
                buffer = new Bitmap(size.Width, size.Height);
            }
            using (Graphics graphics = Graphics.FromImage(buffer))
            {
                if (Draw != null)
                {
                    Draw(owner, new PaintEventArgs(graphics, new Rectangle(Point.Empty, size)));
                }
            }
            e.Graphics.DrawImage(buffer, 0, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Drops the buffer; the next paint makes one of the new size.
        /// </summary>
        public void OnResize(EventArgs e)
        {
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
        }
    }
}
