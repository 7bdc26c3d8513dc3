namespace Dorvodor.IQ.Common
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Number parsing for values from the vehicle data server, plug-in messages and text boxes.
    /// Everything is read with the invariant culture; on failure the out value is 0.
    /// </summary>
    public static class ParseHelper
    {
        private const NumberStyles FloatStyle = NumberStyles.Float | NumberStyles.AllowThousands;

        public static bool TryParse(string s, out byte result)
        {
            return byte.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out short result)
        {
            return short.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out ushort result)
        {
            return ushort.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out int result)
        {
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out uint result)
        {
            return uint.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out decimal result)
        {
            return decimal.TryParse(s, FloatStyle, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out double result)
        {
            return double.TryParse(s, FloatStyle, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Leaves result unchanged when s does not parse as a number, so the caller's value
        /// stands as the default.
        /// </summary>
        public static bool TryParse<T>(string s, ref T result) where T : struct, IConvertible
        {
            double parsed;
            if (!TryParse(s, out parsed))
            {
                return false;
            }

            result = (T)Convert.ChangeType(parsed, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }
    }
}
