namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using Dorvodor.CE.Windows.Forms.VisualStyles;

    public static class CheckBoxExRenderer
    {
        /// <summary>
        /// The side of the check box glyph in pixels.
        /// </summary>
        private const int GlyphSize = 13;

        /// <summary>
        /// Draws a check box glyph at the left of the bounds, centred vertically, then the image
        /// (its transparent colour left out) and the text to its right. An empty back colour
        /// leaves the background as it is.
        /// </summary>
        public static void DrawCheckBox(Graphics graphics, Rectangle bounds, Color backColor, Color foreColor, string text, Font font,
            TextFormatFlags flags, Image image, Color imageTransparentColor, bool focused, CheckBoxState state)
        {
            if (!backColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
            }
            // Centred vertically: bounds at Y 0 and 21 high give a glyph at Y 4. Bounds shorter
            // than 13 pixels put the glyph partly above them, e.g. 9 high gives Y -2.
            Rectangle glyph = new Rectangle(bounds.X, bounds.Y + (bounds.Height - GlyphSize) / 2, GlyphSize, GlyphSize);
            // Any state other than the four named below draws unchecked and enabled.
            System.Windows.Forms.ButtonState buttonState = System.Windows.Forms.ButtonState.Normal;
            if (state == CheckBoxState.CheckedNormal || state == CheckBoxState.CheckedDisabled)
            {
                buttonState |= System.Windows.Forms.ButtonState.Checked;
            }
            if (state == CheckBoxState.UncheckedDisabled || state == CheckBoxState.CheckedDisabled)
            {
                buttonState |= System.Windows.Forms.ButtonState.Inactive;
            }
            // The glyph is always drawn flat.
            System.Windows.Forms.ControlPaint.DrawCheckBox(graphics, glyph, buttonState | System.Windows.Forms.ButtonState.Flat);
            // A 3-pixel gap follows the glyph: bounds at X 10 put the image or text at X 26.
            int x = glyph.Right + 3;
            if (image != null)
            {
                Rectangle imageBounds = new Rectangle(x, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
                {
                    if (!imageTransparentColor.IsEmpty)
                    {
                        // Equal low and high keys make only that exact colour transparent.
                        attributes.SetColorKey(imageTransparentColor, imageTransparentColor);
                    }
                    graphics.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
                x = imageBounds.Right + 3;
            }
            // Text takes the width left after the glyph and image.
            Rectangle textBounds = new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height);
            if (!string.IsNullOrEmpty(text))
            {
                bool disabled = state == CheckBoxState.UncheckedDisabled || state == CheckBoxState.CheckedDisabled;
                // Disabled text is always GrayText, whatever foreColor is.
                TextRenderer.DrawText(graphics, text, font, textBounds, disabled ? SystemColors.GrayText : foreColor, flags);
            }
            if (focused)
            {
                // The focus rectangle surrounds the text area even when there is no text.
                System.Windows.Forms.ControlPaint.DrawFocusRectangle(graphics, textBounds);
            }
        }
    }
}
