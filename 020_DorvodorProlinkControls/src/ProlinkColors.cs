using System.Drawing;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The colours of the PROLINK look: selection highlight and its text, key press blue, warning red.
    /// </summary>
    public static class ProlinkColors
    {
        public static readonly Color Highlight = Color.FromArgb(0, 114, 188);
        public static readonly Color HighlightText = Color.White;
        public static readonly Color LightBlue = Color.FromArgb(153, 204, 255);
        public static readonly Color Red = Color.FromArgb(204, 0, 0);
    }
}
