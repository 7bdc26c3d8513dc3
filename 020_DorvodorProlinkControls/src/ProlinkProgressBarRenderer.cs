/*
 * Draws a progress bar by filling the background (unless it is transparent), outlining it in
 * black, and painting a vertical gradient over the filled fraction. It then optionally writes
 * vertically centred text that ends in an ellipsis when it does not fit. The short overload passes
 * Color.Empty, null text and a null font, so it draws no text.
 */
namespace Dorvodor.Prolink.Controls
{
    using System.Drawing;
    using Dorvodor.CE.Drawing;
    using Dorvodor.CE.Windows.Forms;

    public sealed class ProlinkProgressBarRenderer
    {
        public static void DrawProgressBar(Graphics graphics, Rectangle bounds, int value, int minimum, int maximum, Color progressColor, Color backColor)
        {
            DrawProgressBar(graphics, bounds, value, minimum, maximum, progressColor, backColor, Color.Empty, null, null);
        }

        public static void DrawProgressBar(Graphics graphics, Rectangle bounds, int value, int minimum, int maximum, Color progressColor, Color backColor, Color foreColor, string text, Font font)
        {
            if (backColor != Color.Transparent)
            {
                using (var brush = new SolidBrush(backColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
            }

            // The width and height are reduced by one so the right and bottom edges of the outline
            // fall inside bounds rather than one pixel past them.
            using (var pen = new Pen(Color.Black))
            {
                graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }

            var rect = bounds;
            // Insets the fill area by 2 pixels on every side, which leaves a gap between the
            // outline and the progress fill.
            rect.Inflate(-2, -2);

            // Fraction of the range that is complete. For example, value 30, minimum 0, maximum 60
            // and an inset width of 100 give 0.5, then a fill width of 50.
            double percent = ((double)(value - minimum) / (double)(maximum - minimum));
            int width = (int)(percent * rect.Width);

            var progressRect = new Rectangle(rect.X, rect.Y, width, rect.Height);

            var cp = ColorEx.FromColor(progressColor);
            var b = cp.GetBrightness();
            var h = cp.GetHue();
            var s = cp.GetSaturation();
            // Derives a lighter, less saturated shade of progressColor for the top of the
            // gradient, fading to the original colour at the bottom. For example, brightness 0.5
            // becomes 0.75, and saturation 0.8 becomes 0.6.
            b += 0.25f;
            s *= 0.75f;
            var ch = ColorEx.FromAhsb(h, s, b).ToColor();
            graphics.DrawGradient(progressRect, ch, progressColor, FillDirection.TopToBottom);

            // draw progress text
            rect.Inflate(-2, 0);

            if (!string.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(graphics, text, font, rect, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
