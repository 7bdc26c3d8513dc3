namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// Converts between points (1/72 inch), inches and screen pixels (96 per inch).
    /// </summary>
    public static class UnitsConverter
    {
        private const double PointsPerInch = 72.0;
        private const double PixelsPerInch = 96.0;

        /// <summary>
        /// For example, 72 points is 72 / 72 × 96 = 96 pixels.
        /// </summary>
        public static double ConvertValue(double value, Units from, Units to)
        {
            if (from == to)
            {
                return value;
            }

            return value / UnitsPerInch(from) * UnitsPerInch(to);
        }

        private static double UnitsPerInch(Units units)
        {
            switch (units)
            {
                case Units.Inches:
                    return 1.0;
                case Units.Pixels:
                    return PixelsPerInch;
                // Any other unit, Points included, counts 72 per inch.
                default:
                    return PointsPerInch;
            }
        }
    }
}
