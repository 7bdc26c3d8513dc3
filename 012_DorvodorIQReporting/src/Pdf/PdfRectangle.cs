/*
 * Emits PDF operators for an axis-aligned rectangle, either stroked in the stroking colour or
 * filled in the non-stroking colour.
 */
namespace Dorvodor.IQ.Reporting.Pdf
{
    public class PdfRectangle
    {
        /// <summary>
        /// Defaults to an outline one unit wide with no fill.
        /// </summary>
        public string Draw(int x, int y, int width, int height, ColorSpec color)
        {
            return Draw(x, y, width, height, color, 1, false);
        }

        public string Draw(int x, int y, int width, int height, ColorSpec color, int lineWidth, bool fill)
        {
            if (fill)
            {
                // The rg operator sets the fill colour and re f fills the box, then the trailing 0
                // 0 0 rg resets the fill to black for later content.
                string pdfCommand = "{0} {1} {2} rg {3} w {4} {5} {6} {7} re f 0 0 0 rg\r";
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, pdfCommand, color.red, color.green, color.blue, lineWidth, x, y, width, height);
            }

            string drawCommand = "{0} {1} {2} RG {3} w {4} {5} {6} {7} re s\r";
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, drawCommand, color.red, color.green, color.blue, lineWidth, x, y, width, height);
        }
    }
}
