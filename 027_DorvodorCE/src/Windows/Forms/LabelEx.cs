namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.CE.Drawing;

    /// <summary>
    /// A label that draws its own text (wrapped, aligned by TextAlign) and an optional border in
    /// BorderColor. It can also draw itself onto its parent's graphics (DrawTransparent).
    /// </summary>
    public class LabelEx : ControlEx
    {
        private Color borderColor = Color.Black;
        private BorderStyle borderStyle = BorderStyle.None;
        private ContentAlignmentEx textAlign = ContentAlignmentEx.TopLeft;
        private bool useMnemonic = true;

        public LabelEx()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public ContentAlignmentEx TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(); }
        }

        /// <summary>
        /// When true an ampersand marks the next character as a mnemonic instead of being drawn.
        /// </summary>
        public bool UseMnemonic
        {
            get { return useMnemonic; }
            set { useMnemonic = value; Invalidate(); }
        }

        /// <summary>
        /// Draws the text and border onto a graphics in the parent's coordinates, over whatever
        /// the parent painted there.
        /// </summary>
        public void DrawTransparent(Graphics graphics)
        {
            if (Visible)
            {
                DrawContent(graphics, Bounds);
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnDrawBackground(e.Graphics);
            DrawContent(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        protected virtual void OnDrawBackground(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, ClientRectangle);
            }
        }

        private void DrawContent(Graphics graphics, Rectangle bounds)
        {
            TextFormatFlags flags = textAlign.ToTextFormatFlags() | TextFormatFlags.WordBreak;
            if (!useMnemonic)
            {
                flags |= TextFormatFlags.NoPrefix;
            }
            TextRenderer.DrawText(graphics, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, flags);
            if (borderStyle != BorderStyle.None)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
            }
        }
    }
}
