/*
 * Supplies three fixed gray colors for border, background and text as static properties. Each read
 * builds a new Color from RGB values at full opacity.
 */
using System.Drawing;

namespace Dorvodor.Prolink.Controls
{
    public class MarketColors
    {
        public static Color Border
        {
            get
            {
                return Color.FromArgb(200, 200, 200);
            }
        }
        public static Color Background
        {
            get
            {
                return Color.FromArgb(240, 240, 240);
            }
        }
        public static Color Text
        {
            get
            {
                return Color.FromArgb(110, 110, 110);
            }
        }
    }
}
