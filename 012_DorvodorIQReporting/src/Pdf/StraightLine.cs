/*
 * Emits PDF operators that set the stroke colour and width, then stroke an open path from the
 * start point to the end point.
 */
namespace Dorvodor.IQ.Reporting.Pdf
{
    public class StraightLine
    {
        public string DrawLine(int startX, int startY, int endX, int endY, double lineWidth, ColorSpec lineColor)
        {
            string pdfText = "{0} {1} {2} RG {3} w {4} {5} m {6} {7} l S\r";
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, pdfText, lineColor.red, lineColor.green, lineColor.blue, lineWidth, startX, startY, endX, endY);
        }
    }
}
