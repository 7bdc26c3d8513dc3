using System.Drawing;

namespace Dorvodor.IQ.Reporting.Pdf
{
    /// <summary>
    /// A colour as PDF takes it: red, green and blue from 0 to 1.
    /// </summary>
    public class ColorSpec
    {
        public double red;
        public double green;
        public double blue;

        public ColorSpec(Color color)
        {
            this.red = color.R / 255.0;
            this.green = color.G / 255.0;
            this.blue = color.B / 255.0;
        }
    }
}
