using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The panel behind a list and its paging buttons. Its Text (an instruction, seen while the
    /// list is hidden) is word-wrapped inside a margin at TextAlignment; with DisplayArrow an arrow
    /// pointing left, at the height of the text's first line, stands before the text.
    /// </summary>
    public class ListPanel : ProlinkPanel
    {
        private const int TextMargin = 10;
        private const int ArrowSize = 12;

        private ContentAlignment textAlignment = ContentAlignment.TopLeft;
        private bool displayArrow;

        public bool DisplayArrow
        {
            get { return displayArrow; }
            set { displayArrow = value; Invalidate(); }
        }

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnDraw(PaintEventArgs e)
        {
            base.OnDraw(e);

            Rectangle bounds = ClientRectangle;
            bounds.Inflate(-TextMargin, -TextMargin);
            if (displayArrow)
            {
                // The arrow plus one margin is cut from the left of the text area, so wrapped
                // lines never run over the arrow, which spans x 10 to 22.
                bounds.X += ArrowSize + TextMargin;
                bounds.Width -= ArrowSize + TextMargin;
            }

            // ContentAlignment gives each position its own bit. 0x222 matches the three Center
            // values and 0x444 the three Right ones. 0x70 is the Middle row and 0x700 the Bottom
            // row. Anything else stays left and top.
            int value = (int)textAlignment;
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            if ((value & 0x222) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            else if ((value & 0x444) != 0)
                flags |= TextFormatFlags.Right;

            string text = Text ?? string.Empty;
            // Measured with the same flags and width as the drawing, so the height counts the
            // wrapped lines. If the text is taller than bounds, Middle and Bottom place it above
            // bounds.Y: with a height of 100 and text of 140, Middle puts top 20 above.
            int textHeight = TextRenderer.MeasureText(e.Graphics, text, Font, bounds.Size, flags).Height;
            int top = bounds.Y;
            if ((value & 0x70) != 0)
                top += (bounds.Height - textHeight) / 2;
            else if ((value & 0x700) != 0)
                top = bounds.Bottom - textHeight;

            if (text.Length > 0)
                TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(bounds.X, top, bounds.Width, textHeight), ForeColor, flags);

            if (displayArrow)
            {
                // Half the font height puts the tip beside the first line, however many lines
                // follow. The arrow is 12 wide and 24 tall.
                int y = top + Font.Height / 2;
                Point[] arrow = { new Point(TextMargin, y), new Point(TextMargin + ArrowSize, y - ArrowSize), new Point(TextMargin + ArrowSize, y + ArrowSize) };
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    e.Graphics.FillPolygon(brush, arrow);
            }
        }
    }
}
