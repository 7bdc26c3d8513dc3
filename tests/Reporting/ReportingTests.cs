using System;
using System.Drawing;
using System.IO;
using Dorvodor.IQ.Reporting;
using Xunit;

namespace Dorvodor.Tests.Reporting
{
    public class ReportingTests
    {
        private static string TempPdf()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        }

        [Fact]
        public void Pdf_report_is_written_read_back_and_reprinted()
        {
            string first = TempPdf();
            string second = TempPdf();

            using (var font = new Font(FontFamily.GenericSansSerif, 12))
            using (var image = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.Red);
                }

                using (var controller = new PdfPrintController { Filename = first, OriginAtMargins = true })
                {
                    Assert.True(controller.StartDocument());
                    controller.DrawText("Fault report (J1939)", font);
                    controller.DrawLine(Color.Blue, 1, 0, 40, 300, 40);
                    controller.DrawImage(image, 0, 60, 80, 40, Color.Empty);
                    Assert.True(controller.EndDocument());
                }
            }

            using (var reader = new PdfReader(first))
            using (var copy = new PdfPrintController { Filename = second })
            {
                var renderer = new PdfRenderer(copy, reader);
                Assert.Equal(1, renderer.PageCount);
                Assert.Equal(new Size(612, 792), renderer.GetPageSize(0));
                Assert.Equal(40, reader.mainContainer.pageList[0].pageImages[0].Object.Width);

                copy.StartDocument();
                renderer.Print();
                copy.EndDocument();
            }

            using (var reader = new PdfReader(second))
            {
                Assert.Single(reader.mainContainer.pageList);
                Assert.True(reader.IndexOf("[(Fault report \\(J1939\\))] TJ") > 0);
                Assert.True(reader.IndexOf(" l S") > 0);
                Assert.Single(reader.mainContainer.pageList[0].pageImages);
            }
        }

        [Fact]
        public void Printer_that_refuses_the_log_on_raises_PrintException()
        {
            using (var controller = new PrintCEPrintController
            {
                Printer = PrinterType.HP_PCL_5e,
                Port = Port.NETWORK_PRINT,
                Location = "127.0.0.1",
                RequiresAuthentication = true,
                Username = null
            })
            {
                PrintException e = Assert.Throws<PrintException>(() => controller.StartDocument());
                Assert.Equal("Could not connect to printer", e.Message);
            }
        }
    }
}
