namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;

    /// <summary>
    /// Measures and draws text on a Graphics with the desktop TextRenderer.
    /// </summary>
    public static class TextRenderer
    {
        public static void DrawText(Graphics graphics, string text, Font font, Rectangle bounds, Color foreColor, TextFormatFlags flags)
        {
            // The device's GDI ignores alpha, so a colour with alpha 0 (e.g. Color.Empty) draws opaque.
            if (foreColor.A == 0)
            {
                foreColor = Color.FromArgb(255, foreColor);
            }
            System.Windows.Forms.TextRenderer.DrawText(graphics, text, font, bounds, foreColor, (System.Windows.Forms.TextFormatFlags)flags);
        }

        public static Size MeasureText(Graphics graphics, string text, Font font)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(graphics, text, font);
        }

        /// <summary>
        /// A proposed width of 0 means no limit; with WordBreak the text wraps at the proposed width.
        /// </summary>
        public static Size MeasureText(Graphics graphics, string text, Font font, Size proposedSize, TextFormatFlags flags)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(graphics, text, font, proposedSize, (System.Windows.Forms.TextFormatFlags)flags);
        }
    }
}
