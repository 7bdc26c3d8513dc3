using System.Drawing;

namespace Dorvodor.CE.Drawing
{
    public static class ColorTranslator
    {
        /// <summary>
        /// Win32 COLORREF: red in the low byte, then green, then blue.
        /// </summary>
        public static int ToWin32(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }
    }
}
