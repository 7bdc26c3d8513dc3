namespace Dorvodor.CE.Drawing
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Dorvodor.CE.Windows.Forms;

    public static class GraphicsEx
    {
        public static void DrawGradient(this Graphics graphics, Rectangle rectangle, Color startColor, Color endColor, FillDirection direction)
        {
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
            {
                return;
            }
            LinearGradientMode mode = direction == FillDirection.LeftToRight ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            if (direction == FillDirection.ToTop)
            {
                Color swap = startColor;
                startColor = endColor;
                endColor = swap;
            }
            // The brush rectangle is one pixel larger so the last row or column is not wrapped
            // back to the start colour.
            Rectangle brushRectangle = new Rectangle(rectangle.X - 1, rectangle.Y - 1, rectangle.Width + 1, rectangle.Height + 1);
            using (LinearGradientBrush brush = new LinearGradientBrush(brushRectangle, startColor, endColor, mode))
            {
                graphics.FillRectangle(brush, rectangle);
            }
        }

        public static void DrawString(Graphics graphics, string text, Font font, Color color, Rectangle bounds, ContentAlignmentEx alignment)
        {
            TextRenderer.DrawText(graphics, text, font, bounds, color, ToFlags(alignment));
        }

        /// <summary>
        /// The largest font size, up to the font's own, at which the text fits on one line inside
        /// the bounds less the margin on each side.
        /// </summary>
        public static float GetTextSizeToFit(Graphics graphics, string text, Font font, Rectangle bounds, ContentAlignmentEx alignment, float margin)
        {
            int width = bounds.Width - (int)(2 * margin);
            int height = bounds.Height;
            float size = font.Size;
            while (size > 1f)
            {
                using (Font sized = new Font(font.Name, size, font.Style))
                {
                    Size measured = TextRenderer.MeasureText(graphics, text, sized, Size.Empty, ToFlags(alignment));
                    if (measured.Width <= width && measured.Height <= height)
                    {
                        break;
                    }
                }
                size -= 0.5f;
            }
            return Math.Max(size, 1f);
        }

        /// <summary>
        /// Copies the screen area at (sourceX, sourceY) into the graphics at (destinationX, destinationY).
        /// </summary>
        public static void CopyFromScreen(Graphics graphics, int sourceX, int sourceY, int destinationX, int destinationY, Size size)
        {
            graphics.CopyFromScreen(sourceX, sourceY, destinationX, destinationY, size);
        }

        private static TextFormatFlags ToFlags(ContentAlignmentEx alignment)
        {
            return alignment.ToTextFormatFlags() | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
        }
    }
}
