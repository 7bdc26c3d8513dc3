/*
 * Prints a repair report through an IPrintController. It writes the heading and fault description,
 * each skipped when empty, then two blank lines. An optional image follows, shrunk to the
 * printable width, with its caption below. PrintController must be set before Print is called.
 */
namespace Dorvodor.Prolink.Main.Reports
{
    using System.Drawing;

    using Dorvodor.IQ.Reporting;
    using Dorvodor.Prolink.Common;

    internal class RepairConnectReport : IReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepairConnectReport"/> class.
        /// </summary>
        public RepairConnectReport()
        {
        }

        public string FaultDescription
        {
            get;
            set;
        }

        public string Heading
        {
            get;
            set;
        }

        public Bitmap Image
        {
            get;
            set;
        }

        public string ImageCaption
        {
            get;
            set;
        }

        public IPrintController PrintController
        {
            get;
            set;
        }

        public void Print()
        {
            // The heading uses the largest font and the fault description a smaller heading font,
            // so their order sets the page layout.
            if (!string.IsNullOrEmpty(Heading))
            {
                PrintController.DrawText(Heading, PrintCommon.Heading1Font);
            }

            if (!string.IsNullOrEmpty(FaultDescription))
            {
                PrintController.DrawText(FaultDescription, PrintCommon.Heading3Font);
            }

            //print empty lines
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            // draw image
            if (Image != null)
            {
                // Image size is in pixels and is converted to the controller's units, so it can be
                // compared with PrintableArea and passed to DrawImage.
                double imageHeight = UnitsConverter.ConvertValue(Image.Height, Units.Pixels, PrintController.Units);
                double imageWidth = UnitsConverter.ConvertValue(Image.Width, Units.Pixels, PrintController.Units);

                // Only shrinks, keeping the aspect ratio. For example, with width 10, height 5 and
                // printable width 8, the ratio 0.8 gives 8 by 4. Narrower images keep their size.
                if (imageWidth > PrintController.PrintableArea.Width)
                {
                    double result = PrintController.PrintableArea.Width / imageWidth;
                    imageHeight = result * imageHeight;
                    imageWidth = PrintController.PrintableArea.Width;
                }

                PrintController.DrawImage(Image, 0, PrintController.TextY, imageWidth, imageHeight, Color.Empty);
                // Measuring empty text gives one body line's height, which is added as a gap below
                // the image.
                var size = PrintController.MeasureText(string.Empty, PrintCommon.BodyTextFont);
                // Moves the text position past the image and the gap so the caption flows
                // underneath rather than over it.
                PrintController.TextY += imageHeight + size.Height;

                //draw image caption
                PrintController.DrawTextFlow(ImageCaption, PrintCommon.BodyTextFont);
            }
        }
    }
}
