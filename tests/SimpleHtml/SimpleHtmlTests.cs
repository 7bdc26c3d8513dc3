using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.IQ.SimpleHtml.Helpers;
using Xunit;

namespace Dorvodor.Tests.SimpleHtml
{
    public class SimpleHtmlTests
    {
        private const string Html =
            "<html><body><h1>Code tips</h1><h3>Checks</h3>" +
            "<ol><li>Check the <b>wiring</b></li><li>Replace the sensor</li></ol>" +
            "<table><tr><td>SPN</td><td>110</td></tr></table></body></html>";

        [Fact]
        public void Html_document_is_laid_out_drawn_and_printed()
        {
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

            using (var browser = new SimpleBrowser { Size = new Size(400, 300), Html = Html })
            using (var bitmap = new Bitmap(400, 300))
            {
                browser.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 300));

                int dark = 0;
                for (int y = 0; y < 300; y += 2)
                    for (int x = 0; x < 400; x += 2)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                            dark++;
                Assert.True(dark > 50, "nothing drawn");

                using (var controller = new PdfPrintController { Filename = pdf, OriginAtMargins = true })
                {
                    controller.StartDocument();
                    browser.Print(controller);
                    controller.EndDocument();
                }
            }

            using (var reader = new PdfReader(pdf))
            {
                foreach (string text in new[] { "(Code tips)", "(2.)", "(wiring)", "(110)", "/BaseFont/Helvetica-Bold/" })
                    Assert.True(reader.IndexOf(text) > 0, text);
            }

            // The table comes last, so its cell text is printed below the list.
            Assert.True(TextTop(pdf, "SPN") < TextTop(pdf, "Replace the sensor"));
        }

        [Fact]
        public void Percent_widths_and_a_repeated_style_property_are_drawn()
        {
            const string html =
                "<html><body><table width=\"100%\" border cellpadding=\"5%\"><tr><td width=\"50%\" style=\"color:red;color:blue\">" +
                "<b>SPN 110 SPN 110</b></td></tr></table></body></html>";

            using (var browser = new SimpleBrowser { Size = new Size(400, 300), Html = html })
            using (var bitmap = new Bitmap(400, 300))
            {
                browser.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 300));

                // The last value of the repeated property wins, so the text is blue.
                int blue = 0, red = 0;
                for (int y = 0; y < 300; y++)
                    for (int x = 0; x < 400; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        if (c.B > 150 && c.R < 100 && c.G < 100)
                            blue++;
                        if (c.R > 150 && c.B < 100 && c.G < 100)
                            red++;
                    }
                Assert.True(blue > 10, "no blue text");
                Assert.Equal(0, red);
            }
        }

        [Fact]
        public void Table_in_a_cell_is_printed_inside_the_cell()
        {
            const string html = "<html><body><table><tr><td>Cooler<table><tr><td>Inlet</td><td>Outlet</td></tr></table></td>" +
                "<td>Level</td></tr></table></body></html>";
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

            using (var browser = new SimpleBrowser { Size = new Size(400, 300), Html = html })
            using (var controller = new PdfPrintController { Filename = pdf, OriginAtMargins = true })
            {
                controller.StartDocument();
                browser.Print(controller);
                controller.EndDocument();
            }

            // The cells in order: Cooler, Inlet, Outlet, Level; each as x y width height.
            var cells = Regex.Matches(File.ReadAllText(pdf), @"([\d.]+) [\d.]+ ([\d.]+) [\d.]+ re")
                .Cast<Match>().Select(m => Number(m.Groups[1].Value) + Number(m.Groups[2].Value)).ToList();
            Assert.Equal(4, cells.Count);
            Assert.True(cells[2] <= cells[0], "the inner table reaches past its cell: " + string.Join(", ", cells));
        }

        [Theory]
        [InlineData("<tr><td colspan=\"2\">Cooling system</td></tr><tr><td>Level</td><td>Full</td></tr>")]
        [InlineData("<tr><td rowspan=\"3\">Oil</td><td>Level</td></tr><tr><td>Sender</td></tr>")]
        [InlineData("<tr><td>Pin</td><td>Wire</td><td rowspan=\"2\">Photo</td><td>Note</td></tr><tr><td colspan=\"2\">Pin A</td><td>Open</td></tr>")]
        [InlineData("<tr><td colspan=\"3\">Pins</td><td rowspan=\"2\">Photo</td><td>Note</td></tr><tr><td>A</td><td>B</td><td>C</td><td>Open</td></tr>")]
        [InlineData("<tr><td width=\"300\">Pins</td><td>Level</td><td width=\"300\">Photo</td></tr>")]
        public void Spanning_cells_are_laid_out_side_by_side(string rows)
        {
            var document = new HtmlDocument("<html><body><table>" + rows + "</table></body></html>");
            HtmlLayoutHelper.Measure(document, new Rectangle(0, 0, 400, 0));

            var cells = Descendants(document.Elements).OfType<HtmlTableCell>().ToList();
            foreach (HtmlTableCell a in cells)
                foreach (HtmlTableCell b in cells)
                    Assert.True(a == b || !a.Bounds.IntersectsWith(b.Bounds), a.Node.InnerText + " overlaps " + b.Node.InnerText);
        }

        private static IEnumerable<HtmlElement> Descendants(IEnumerable<HtmlElement> elements)
        {
            return elements.SelectMany(e => new[] { e }.Concat(Descendants(e.Elements)));
        }

        private static double TextTop(string pdf, string text)
        {
            Match match = Regex.Match(File.ReadAllText(pdf), @"([\d.]+) Td\n\[\(" + text + @"\)\]");
            return Number(match.Groups[1].Value);
        }

        private static double Number(string text)
        {
            return double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
