/*
 * Emits PDF operators that stroke a single point with a round line cap, so the line width, taken
 * from radius, sets the size of the dot.
 */
namespace Dorvodor.IQ.Reporting.Pdf
{
    public class PdfCircle
    {
        public string Draw(int x, int y, int radius, ColorSpec color)
        {
            string pdfCommand = "{0} {1} {2} RG 1 J {3} w {4} {5} m {4} {5} m s\r";
            // The invariant culture writes numbers with a period as the decimal separator,
            // whatever the current culture is.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, pdfCommand, color.red, color.green, color.blue, radius, x, y);
        }
    }
}
