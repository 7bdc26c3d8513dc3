using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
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
                    // The 40 by 20 bitmap is drawn at 80 by 40. The read-back checks that its
                    // width is still 40, the source pixels.
                    controller.DrawImage(image, 0, 60, 80, 40, Color.Empty);
                    Assert.True(controller.EndDocument());
                }
            }

            using (var reader = new PdfReader(first))
            using (var copy = new PdfPrintController { Filename = second })
            {
                var renderer = new PdfRenderer(copy, reader);
                Assert.Equal(1, renderer.PageCount);
                // 612 by 792 points is 8.5 by 11 inches at 72 points per inch.
                Assert.Equal(new Size(612, 792), renderer.GetPageSize(0));
                Assert.Equal(40, reader.mainContainer.pageList[0].pageImages[0].Object.Width);

                copy.StartDocument();
                renderer.Print();
                copy.EndDocument();
            }

            using (var reader = new PdfReader(second))
            {
                Assert.Single(reader.mainContainer.pageList);
                // The parentheses of the text are escaped with backslashes, as a PDF string
                // literal needs.
                Assert.True(reader.IndexOf("[(Fault report \\(J1939\\))] TJ") > 0);
                Assert.True(reader.IndexOf(" l S") > 0);
                Assert.Single(reader.mainContainer.pageList[0].pageImages);
            }
        }

        [Fact]
        public void Report_drawn_under_a_decimal_comma_culture_is_reprinted_with_the_same_shapes()
        {
            string first = TempPdf();
            string second = TempPdf();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes 10.5 as "10,5", but the PDF must still get dots. The old
            // culture comes back in finally so later tests on this thread are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var font = new Font(FontFamily.GenericSansSerif, 10.5f))
                using (var controller = new PdfPrintController { Filename = first, OriginAtMargins = true })
                {
                    controller.StartDocument();
                    controller.DrawText("Fault report", font);
                    controller.DrawLine(Color.Gray, 1.5, 0, 40, 300, 40);
                    controller.DrawRectangle(Color.Gray, 0, 120, 100, 170);
                    controller.DrawCircle(Color.Red, 100, 100, 4);
                    controller.EndDocument();
                }

                using (var reader = new PdfReader(first))
                using (var copy = new PdfPrintController { Filename = second })
                {
                    var renderer = new PdfRenderer(copy, reader);
                    copy.StartDocument();
                    renderer.Print();
                    copy.EndDocument();
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // A round-capped dot is written with its radius as the line width, as the renderer reads it back.
            foreach (string pdf in new[] { first, second })
            {
                using (var reader = new PdfReader(pdf))
                {
                    // With 72-point margins on a 792-point page, a drawing y maps to 720 - y. The
                    // line at 40 gives 680, and x 0 gives 72. The rectangle from y 120 to 170 is
                    // 50 high with its bottom at 550. The circle at 100,100 lands at 172 620. The
                    // text baseline is 720 - 10.5 = 709.5.
                    foreach (string text in new[] { "/F1 10.5 Tf", "72 709.5 Td", " RG 1.5 w 72 680 m 372 680 l S", " RG 1 w 72 550 100 50 re s", "1 0 0 RG 1 J 4 w 172 620 m 172 620 m s" })
                        Assert.True(reader.IndexOf(text) > 0, pdf + ": " + text);
                }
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
                // Authentication is required but no user name is given, so the log-on cannot
                // succeed.
                PrintException e = Assert.Throws<PrintException>(() => controller.StartDocument());
                Assert.Equal("Could not connect to printer", e.Message);
            }
        }
    }
}
