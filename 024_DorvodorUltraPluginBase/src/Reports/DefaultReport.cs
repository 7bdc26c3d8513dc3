using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Ultra.Plugin.Base.Reports
{
    /// <summary>
    /// Prints a test screen: the header, the vehicle information section, the test name, then
    /// either the page shown in a browser or a capture of the screen, shrunk to the page width.
    /// </summary>
    internal class DefaultReport : IReport
    {
        private readonly SimpleBrowser browser;
        private readonly Bitmap bitmap;
        private readonly string testName;

        /// <summary>
        /// A report is built from either a browser page or a screen capture, never both.
        /// </summary>
        public DefaultReport(SimpleBrowser browser, string testName)
        {
            this.browser = browser;
            this.testName = testName;
        }

        public DefaultReport(Bitmap bitmap, string testName)
        {
            this.bitmap = bitmap;
            this.testName = testName;
        }

        public Owner Owner { get; set; }
        public IList<Datapoint> VehicleInfo { get; set; }
        public string VehicleId { get; set; }
        public string Vin { get; set; }
        public IPrintController PrintController { get; set; }

        public void Print()
        {
            // The header names the file being printed to.
            PrintCommon.DrawHeaderText(PrintController, Path.GetFileName(PrintController.Filename), Vin, VehicleId, Owner);

            if (VehicleInfo != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, "VEHICLE INFORMATION", VehicleInfo);
            }

            // A blank line separates the vehicle information from what follows.
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            if (!string.IsNullOrEmpty(testName))
            {
                PrintController.DrawText(testName, PrintCommon.Heading2Font);
                PrintController.DrawText(string.Empty, PrintCommon.SpacingFont);
            }

            if (browser != null)
            {
                browser.Print(PrintController);
            }
            else if (bitmap != null)
            {
                double imageHeight = UnitsConverter.ConvertValue(bitmap.Height, Units.Pixels, PrintController.Units);
                double imageWidth = UnitsConverter.ConvertValue(bitmap.Width, Units.Pixels, PrintController.Units);
                // Only shrinks, never enlarges, and keeps the aspect ratio. For example, an image
                // 1200 wide on a 600 wide area is drawn at half its height.
                if (imageWidth > PrintController.PrintableArea.Width)
                {
                    imageHeight = imageHeight * PrintController.PrintableArea.Width / imageWidth;
                    imageWidth = PrintController.PrintableArea.Width;
                }

                PrintController.DrawImage(bitmap, 0, PrintController.TextY, imageWidth, imageHeight, Color.Empty);
                // Moves the text position below the image, so anything drawn after it does not
                // overlap.
                PrintController.TextY += imageHeight;
            }
        }
    }
}
