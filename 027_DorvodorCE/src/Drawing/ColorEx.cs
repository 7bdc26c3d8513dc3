namespace Dorvodor.CE.Drawing
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A colour worked on as hue (degrees), saturation and brightness (HSL lightness, 0 to 1).
    /// </summary>
    public struct ColorEx
    {
        private readonly Color color;

        private ColorEx(Color color)
        {
            this.color = color;
        }

        public static ColorEx FromColor(Color color)
        {
            return new ColorEx(color);
        }

        /// <summary>
        /// An opaque colour from hue, saturation and brightness; saturation and brightness are
        /// clamped to 0..1.
        /// </summary>
        public static ColorEx FromAhsb(float hue, float saturation, float brightness)
        {
            float s = Math.Max(0f, Math.Min(1f, saturation));
            float l = Math.Max(0f, Math.Min(1f, brightness));
            // Hue is wrapped into 0..1, negatives included. For example, -30 becomes 330, which
            // gives 0.9167.
            float h = ((hue % 360f) + 360f) % 360f / 360f;
            // Standard HSL-to-RGB: q is the top channel value and p the bottom, with p + q = 2l.
            float q = l < 0.5f ? l * (1f + s) : l + s - l * s;
            float p = 2f * l - q;
            // Red samples at h + 1/3, green at h and blue at h − 1/3. The three-argument FromArgb
            // makes the colour opaque.
            return new ColorEx(Color.FromArgb(
                ToByte(HueToRgb(p, q, h + 1f / 3f)), ToByte(HueToRgb(p, q, h)), ToByte(HueToRgb(p, q, h - 1f / 3f))));
        }

        public float GetHue()
        {
            return color.GetHue();
        }

        public float GetSaturation()
        {
            return color.GetSaturation();
        }

        /// <summary>
        /// This is HSL lightness, the same scale FromAhsb takes as brightness.
        /// </summary>
        public float GetBrightness()
        {
            return color.GetBrightness();
        }

        public Color ToColor()
        {
            return color;
        }

        private static float HueToRgb(float p, float q, float t)
        {
            // Shifts t back into 0..1 after the ±1/3 offset.
            if (t < 0f) t += 1f;
            if (t > 1f) t -= 1f;
            if (t < 1f / 6f) return p + (q - p) * 6f * t;
            if (t < 0.5f) return q;
            if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
            return p;
        }

        private static int ToByte(float value)
        {
            // Maps 0..1 to 0..255. For example, 0.5 × 255 = 127.5, which rounds to 128.
            return (int)Math.Round(value * 255f);
        }
    }
}
