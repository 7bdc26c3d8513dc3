#region Namespaces

// System.
using System.Drawing;
using System.Drawing.Drawing2D;

// CE.
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Drawing;

// Custom.
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.IQ.AlphaControls;

#endregion

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Static drawing helper with no state. Each call paints the whole button in a fixed order: a
    /// center gradient, a three-pixel bevelled border, optional shading, and then the image, text
    /// and subtext inside the reduced bounds.
    /// </summary>
    public sealed class ProlinkButtonRenderer
    {
        /// <summary>
        /// Serves three purposes: the number of shading lines, the content inset (4 pixels per side
        /// when not shaded, 8 when shaded), and the gap between an image and the text.
        /// </summary>
        private const int ShadingWidth = 4;
        /// <summary>
        /// Vertical gap between the main text and the subtext, applied only when the main text is
        /// non-empty.
        /// </summary>
        private const int SubTextPadding = 6;

        /// <summary>
        /// Passes no subtext, so the plain-text branch runs and the repeated foreColor used as the
        /// subtext color is never drawn.
        /// </summary>
        public static void DrawButton(Graphics g, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, bool focused, bool shaded, ButtonState state, Color foreColor)
        {
            DrawButton(g, bounds, buttonText, font, flags, focused, shaded, state, foreColor, null, null, foreColor);
        }

        /// <summary>
        /// Same as the full overload but with no image, so the text area is not shifted right.
        /// </summary>
        public static void DrawButton(Graphics g, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, bool focused, bool shaded, ButtonState state, Color foreColor, string buttonSubText, Font subTextFont, Color subTextForeColor)
        {
            DrawButton(g, bounds, buttonText, font, flags, null, focused, shaded, state, foreColor, buttonSubText, subTextFont, subTextForeColor);
        }

        /// <summary>
        /// Pressed and Inactive are tested as bit flags of state, so both can hold at once. Later
        /// steps shrink bounds for the content, so the border and shading are always drawn against
        /// the full rectangle first.
        /// </summary>
        public static void DrawButton(Graphics g, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, AlphaImage image, bool focused, bool shaded, ButtonState state, Color foreColor, string buttonSubText, Font subTextFont, Color subTextForeColor)
        {
            // Setup some colors.
            bool pressed = ((state & ButtonState.Pushed) == ButtonState.Pushed);
            // The gradient endpoints swap when pressed, so the tint runs right-to-left instead of
            // left-to-right.
            Color lightGradSt = (pressed) ? Color.FromArgb(228, 244, 237) : Color.White;
            Color lightGradEnd = (pressed) ? Color.White : Color.FromArgb(228, 244, 237);
            Color darkBlueEdging = (pressed) ? Color.FromArgb(6, 29, 58) : Color.FromArgb(24, 77, 123);
            Color mediumBlueEdging = (pressed) ? Color.FromArgb(46, 59, 106) : Color.FromArgb(148, 182, 231);
            Color lightBlueEdging = (pressed) ? Color.FromArgb(65, 79, 104) : Color.FromArgb(206, 219, 247);
            // The R colors are the top/left ring colors exchanged between states, so pressing puts
            // the darker colors on the top/left and the button looks sunken.
            Color darkBlueEdgingR = (pressed) ? Color.FromArgb(24, 77, 123) : Color.FromArgb(6, 29, 58);
            Color mediumBlueEdgingR = (pressed) ? Color.FromArgb(148, 182, 231) : Color.FromArgb(46, 59, 106);
            Color lightBlueEdgingR = (pressed) ? Color.FromArgb(206, 219, 247) : Color.FromArgb(65, 79, 104);

            // Set active text color.
            Color activeTextColor = ((state & ButtonState.Inactive) == ButtonState.Inactive) ? SystemColors.GrayText : foreColor;
            // Inactive overrides both caller colors with the system gray text color.
            Color activeSubTextColor = ((state & ButtonState.Inactive) == ButtonState.Inactive) ? SystemColors.GrayText : subTextForeColor;

            // Setup the light gradient in the button's center.
            Rectangle innerRect = bounds;
            // Insetting by 3 keeps the fill inside the three one-pixel border rings drawn next.
            innerRect.Inflate(-3, -3);
            GraphicsEx.DrawGradient(g, innerRect, lightGradSt, lightGradEnd, FillDirection.HorizontalLeftToRight);

            // Paint the outer edge.
            using (Pen pen = new Pen(darkBlueEdging))
            {
                // The outer top and left lines stop two pixels short of the corner, and the
                // diagonal below joins them so the corner is clipped.
                g.DrawLine(pen, bounds.X + 2, bounds.Y, bounds.Right - 3, bounds.Y);
                g.DrawLine(pen, bounds.X, bounds.Y + 2, bounds.X, bounds.Bottom - 3);
                g.DrawLine(pen, bounds.X, bounds.Y + 2, bounds.X + 2, bounds.Y);
            }
            using (Pen pen = new Pen(mediumBlueEdging))
            {
                // The second and third rings sit one and two pixels inside the outer one.
                g.DrawLine(pen, bounds.X + 2, bounds.Y + 1, bounds.Right - 2, bounds.Y + 1);
                g.DrawLine(pen, bounds.X + 1, bounds.Y + 2, bounds.X + 1, bounds.Bottom - 2);
            }
            using (Pen pen = new Pen(lightBlueEdging))
            {
                g.DrawLine(pen, bounds.X + 2, bounds.Y + 2, bounds.Right - 3, bounds.Y + 2);
                g.DrawLine(pen, bounds.X + 2, bounds.Y + 2, bounds.X + 2, bounds.Bottom - 3);
            }

            // Paint the right edge.
            using (Pen pen = new Pen(darkBlueEdgingR))
            {
                // The bottom/right rings mirror the top/left ones, and the diagonal on the third
                // line clips the bottom-right corner.
                g.DrawLine(pen, bounds.X + 2, bounds.Bottom - 1, bounds.Right - 3, bounds.Bottom - 1);
                g.DrawLine(pen, bounds.Right - 1, bounds.Y + 2, bounds.Right - 1, bounds.Bottom - 3);
                g.DrawLine(pen, bounds.Right - 3, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 3);
            }
            using (Pen pen = new Pen(mediumBlueEdgingR))
            {
                g.DrawLine(pen, bounds.X + 1, bounds.Bottom - 2, bounds.Right - 3, bounds.Bottom - 2);
                g.DrawLine(pen, bounds.Right - 2, bounds.Y + 1, bounds.Right - 2, bounds.Bottom - 3);
            }
            using (Pen pen = new Pen(lightBlueEdgingR))
            {
                g.DrawLine(pen, bounds.X + 2, bounds.Bottom - 3, bounds.Right - 3, bounds.Bottom - 3);
                g.DrawLine(pen, bounds.Right - 3, bounds.Y + 2, bounds.Right - 3, bounds.Bottom - 3);
            }

            // Paint the button contents.
            if (shaded)
            {
                // Paint shading on the right edge.
                int nextX = 3, nextY = 3;
                // Gray base for the shadow; GetShadingColors turns it into ShadingWidth shades
                // that get lighter step by step.
                Color baseColor = Color.FromArgb(140, 140, 140);
                Color[] shadingColors = GetShadingColors(baseColor, ShadingWidth);
                // Line i is drawn at inset 3+i, just inside the border, so the darkest shade is
                // outermost. Not pressed, it falls on the bottom and right like a drop shadow;
                // pressed, it moves to the top and left.
                for (int i = 0; i < shadingColors.Length; ++i)
                {
                    // Set next pen to brushy.
                    using (Pen pen = new Pen(shadingColors[i]))
                    {
                        if (pressed)
                        {
                            g.DrawLine(pen, bounds.X + nextX, bounds.Y + nextY, bounds.Right - nextX - 1, bounds.Y + nextY);
                            g.DrawLine(pen, bounds.X + nextX, bounds.Y + nextY, bounds.X + nextX, bounds.Bottom - nextY - 1);
                        }
                        else
                        {
                            // Draw next line.
                            g.DrawLine(pen, bounds.X + nextX, bounds.Bottom - nextY - 1, bounds.Right - nextX - 1, bounds.Bottom - nextY - 1);
                            g.DrawLine(pen, bounds.Right - nextX - 1, bounds.Y + nextY, bounds.Right - nextX - 1, bounds.Bottom - nextY - 1);
                        }
                    }
                    // After the loop the inset has reached 7, which sits within the 8-pixel
                    // content inset used when shaded.
                    nextX++;
                    nextY++;
                }
            }

            // If text is shaded, we need to allow for more space.
            if (shaded)
                bounds.Inflate(-ShadingWidth * 2, -ShadingWidth * 2);
            else
                bounds.Inflate(-ShadingWidth, -ShadingWidth);

            // Handle image first.
            Rectangle imageRect = Rectangle.Empty;
            // The image is centered vertically, and the same pad is used as the left margin.
            // Example: content height 40, image 32x32 → pad 4. If bounds.X is 8, the image spans
            // 12 to 44, and the text then starts at 48 with its width reduced by 40.
            if (image != null)
            {
                int pad = (bounds.Height - image.Height) / 2;
                imageRect = new Rectangle(bounds.X + pad, bounds.Y + pad, image.Width, image.Height);
                bounds.Width -= imageRect.Right + ShadingWidth - bounds.X;
                bounds.X = imageRect.Right + ShadingWidth;
            }

            // Offset the content text if pressed.
            if (pressed)
            {
                // Pressed content moves one pixel right and down. imageRect is shifted even when
                // it is empty, but it is only drawn when an image exists.
                bounds.X += 1;
                bounds.Y += 1;
                imageRect.X += 1;
                imageRect.Y += 1;
            }
            
            // Drawn after the pressed offset so the image moves with the text.
            if (image != null)
            {
                // Size image onto bounds.
                image.Draw(g, imageRect);
            }

            // Measure text height to see if it exceeds the width of the button.
            Size textSize = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(g,
                                        buttonText, font, new Size(bounds.Width, bounds.Height), flags);

            // Is there any subtext?
            if (string.IsNullOrEmpty(buttonSubText))
            {
                // No, so draw normal text.
                TextRenderer.DrawText(g, buttonText, font, bounds, activeTextColor, flags);
            }
            else
            {
                // Okay, this guy is a subtext button.  Let's figure out our metrics.
                // Padding between texts only used if there is buttonText to the control.
                int padding = (string.IsNullOrEmpty(buttonText) ? 0 : SubTextPadding);

                // Subtext won't ever really need to wrap, so just use measuretext for
                // its own height.
                TextFormatFlags subTextFlags = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter;
                // The subtext may only use the height left over after the main text and the
                // padding.
                Size subTextSize = new Size(bounds.Width, bounds.Height - textSize.Height - padding);
                // Despite its name this holds the full measured size; only its Height is used, for
                // centering.
                Size subTextHeight = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(g,
                                        buttonSubText, subTextFont, subTextSize, subTextFlags);

                // What to base our Y on, center or top?
                int yDelta = (bounds.Y + (bounds.Height - textSize.Height - padding - subTextHeight.Height) / 2);

                // Draw text on top.
                Rectangle tempRect = new Rectangle(bounds.X, yDelta, bounds.Width, textSize.Height);
                // The main text box is exactly as tall as its measurement and starts where the
                // combined text block is centered. Example: bounds.Y 8, height 48, text 16,
                // padding 6, subtext 14 → (48-36)/2 = 6, so yDelta = 14.
                TextRenderer.DrawText(g, buttonText, font, tempRect, activeTextColor, flags);

                // Draw subtext on bottom.
                Rectangle subTempRect = new Rectangle(bounds.X, yDelta + textSize.Height + padding, bounds.Width, bounds.Height);
                // The subtext starts below the main text plus padding and uses its own centered,
                // word-breaking flags rather than the caller's.
                TextRenderer.DrawText(g, buttonSubText, subTextFont, subTempRect, activeSubTextColor, subTextFlags);
            }
        }

        /// <summary>
        /// Converts the color to hue, saturation and brightness, then steps brightness up from the
        /// original toward 1 in depth equal steps, never reaching 1. Example: brightness 0.6 and
        /// depth 4 give 0.6, 0.7, 0.8, 0.9. Depth 0 yields an empty array.
        /// </summary>
        private static Color[] GetShadingColors(Color color, int depth)
        {
            // Setup.
            ColorEx colorEx = ColorEx.FromColor(color);
            float hue = colorEx.GetHue();
            float sat = colorEx.GetSaturation();
            float bri = colorEx.GetBrightness();

            // Get the interval.
            float interval = (1f - bri) / depth;
            Color[] colors = new Color[depth];
            for (int i = 0; i < depth; ++i)
            {
                // i = 0 keeps the original brightness, so the first shading line matches the base
                // color.
                float newBri = bri + (i * interval);
                colors[i] = ColorEx.FromAhsb(hue, sat, newBri).ToColor();
            }

            // Return colors.
            return colors;
        }
    }
}
