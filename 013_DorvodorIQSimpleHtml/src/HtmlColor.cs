/*
 * Turns HTML color attribute values into System.Drawing colors. GetColorByValue is the entry
 * point: a value starting with "#" goes to the hex parser, anything else goes to the fixed name
 * table, and null or empty gives Color.Empty. The hex parser splits the string into three
 * two-digit channels and converts each one separately.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using System.Drawing;
    using System.Globalization;
    using System;

    public class HtmlColor
    {
        public static Color GetColorByName(string name)
        {
            // Matching ignores case, so "Red" and "RED" both give Color.Red; any other name,
            // "cyan" included, reaches the throw below.
            switch (name.ToLower())
            {
                case "black": return Color.Black;
                case "blue": return Color.Blue;
                case "green": return Color.Green;
                case "red": return Color.Red;
                case "gray": return Color.Gray;
                case "orange": return Color.Orange;
                case "purple": return Color.Purple;
                case "white": return Color.White;
                case "yellow": return Color.Yellow;
            }

            throw new ArgumentException("Unrecognized color name. Add name to GetColorByName method or use a hex representation of the color!");
        }

        public static Color GetColorByHexString(string value)
        {
            // Only the six-digit "#rrggbb" form is read; "#fff" or "ff0000" returns Color.Empty.
            // For "#FF8000" the channels are "FF", "80" and "00", giving 255, 128 and 0 with full
            // opacity.
            if (!String.IsNullOrEmpty(value) && value.StartsWith("#") && value.Length == 7)
            {
                string red = value.Substring(1, 2);
                string green = value.Substring(3, 2);
                string blue = value.Substring(5, 2);

                int redInteger = ConvertHexStringToInteger(red);
                int greenInteger = ConvertHexStringToInteger(green);
                int blueInteger = ConvertHexStringToInteger(blue);

                return Color.FromArgb(redInteger, greenInteger, blueInteger);
            }

            return Color.Empty;
        }

        public static Color GetColorByValue(string value)
        {
            // Empty input never reaches GetColorByName, so a missing value never throws.
            if (!String.IsNullOrEmpty(value))
            {
                if (value.StartsWith("#"))
                {
                    return GetColorByHexString(value);
                }
                else
                {
                    return GetColorByName(value);
                }
            }

            return Color.Empty;
        }

        private static int ConvertHexStringToInteger(string hexNumber)
        {
            // A pair that is not valid hex, such as "zz", becomes 0 for that channel instead of
            // raising an exception.
            try
            {
                return int.Parse(hexNumber, NumberStyles.HexNumber, null);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
