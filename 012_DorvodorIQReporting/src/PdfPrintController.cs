using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using Dorvodor.IQ.Reporting.Pdf;

namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// Writes a report to a PDF file, in points. Pages are built in memory and the file is written
    /// by EndDocument in the simple layout PdfReader reads back: one xref section, a flat page
    /// tree, the standard Type1 fonts and JPEG images. Text drawn without a position flows down
    /// from a running cursor inside the margins.
    /// </summary>
    public class PdfPrintController : IPrintController
    {
        /// <summary>
        /// One page's drawing operators and its JPEG images; Images and ImageSizes are parallel
        /// lists, so index i of one matches index i of the other.
        /// </summary>
        private class PdfPageContent
        {
            public StringBuilder Content = new StringBuilder();
            public List<KeyValuePair<string, byte[]>> Images = new List<KeyValuePair<string, byte[]>>();
            public List<Size> ImageSizes = new List<Size>();
        }

        /// <summary>
        /// Text and PDF syntax are written one byte per character; characters outside Latin-1 are
        /// replaced by the encoder's fallback.
        /// </summary>
        private static readonly Encoding PdfEncoding = Encoding.GetEncoding("ISO-8859-1");

        private readonly List<PdfPageContent> pages = new List<PdfPageContent>();
        private readonly List<string> fonts = new List<string>();
        private readonly Bitmap measureBitmap;
        private readonly Graphics measureGraphics;
        private FileStream stream;
        private PdfPageContent page;
        /// <summary>
        /// The cursor in points below the top margin; 0 is the first line of a page.
        /// </summary>
        private double textY;

        public PdfPrintController()
        {
            measureBitmap = new Bitmap(1, 1);
            measureGraphics = Graphics.FromImage(measureBitmap);
            measureGraphics.PageUnit = GraphicsUnit.Point;

            // 72 points is one inch on each side.
            MarginBottom = 72;
            MarginLeft = 72;
            MarginRight = 72;
            MarginTop = 72;
        }

        #region IPrintController Members

        public Units Units
        {
            get { return Units.Points; }
        }

        public string Filename { get; set; }

        public double TextY
        {
            get
            {
                return textY;
            }
            set
            {
                // A value past the bottom of the printable area ends the page instead of being
                // stored; the cursor returns to 0 and the next drawing opens a new page.
                if (value > PrintableArea.Height)
                {
                    EndPage();
                }
                else
                {
                    textY = value;
                }
            }
        }

        public double MarginBottom { get; set; }

        public double MarginLeft { get; set; }

        public double MarginRight { get; set; }

        public double MarginTop { get; set; }

        public bool OriginAtMargins { get; set; }

        public double PageHeight
        {
            // US Letter, 8.5 × 11 inches, is 612 × 792 points; landscape swaps them.
            get { return PaperOrientation == PaperOrientation.Portrait ? 792 : 612; }
        }

        public double PageWidth
        {
            get { return PaperOrientation == PaperOrientation.Portrait ? 612 : 792; }
        }

        public PaperOrientation PaperOrientation { get; set; }

        public PaperSelection PaperSelection { get; set; }

        public RectangleF PrintableArea
        {
            get
            {
                // With the default margins in portrait this is 468 × 648 points at (72, 72).
                return new RectangleF((float)MarginLeft, (float)MarginTop,
                    (float)(PageWidth - MarginLeft - MarginRight), (float)(PageHeight - MarginTop - MarginBottom));
            }
        }

        public bool AbortDocument()
        {
            // Returns false when no document is open.
            if (stream == null)
            {
                return false;
            }

            // The stream is closed before the delete so the file is no longer held open. Nothing
            // has been written to it yet, because only EndDocument writes.
            stream.Close();
            stream = null;
            File.Delete(Filename);
            return true;
        }

        public bool StartDocument()
        {
            // The file is created here so that a bad destination fails before the report is drawn.
            stream = new FileStream(Filename, FileMode.Create, FileAccess.Write);
            // Clearing lets one controller produce several documents in turn.
            pages.Clear();
            fonts.Clear();
            // Every page lists at least this font, which PdfReader expects.
            fonts.Add("Helvetica");
            return StartPage();
        }

        public bool EndDocument()
        {
            if (stream == null)
            {
                return false;
            }

            // This only drops the current page; it is already in the page list.
            EndPage();
            WriteDocument();
            stream.Close();
            stream = null;
            return true;
        }

        public bool StartPage()
        {
            // A page is listed as soon as it starts, so StartPage followed by EndPage leaves a
            // blank page in the file.
            page = new PdfPageContent();
            pages.Add(page);
            textY = 0;
            return true;
        }

        public bool EndPage()
        {
            // No page is added here. The next drawing call opens one through CheckStartPage, so
            // ending a page without drawing adds no empty page.
            page = null;
            textY = 0;
            return true;
        }

        public void DrawCircle(Color color, double x1, double y1, double radius)
        {
            Append(new PdfCircle().Draw(X(x1), Y(y1), (int)Math.Round(radius), new ColorSpec(color)));
        }

        public void DrawImage(Bitmap image, double x, double y, double width, double height, Color transparent)
        {
            CheckStartPage();

            using (Bitmap flat = new Bitmap(image.Width, image.Height))
            using (MemoryStream jpeg = new MemoryStream())
            {
                // JPEG has no transparency, so the image is laid on white first.
                using (Graphics graphics = Graphics.FromImage(flat))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                }

                flat.Save(jpeg, ImageFormat.Jpeg);

                // Names restart at I1 on every page; they only need to be unique within one page's
                // resources.
                string name = "I" + (page.Images.Count + 1);
                page.Images.Add(new KeyValuePair<string, byte[]>(name, jpeg.ToArray()));
                // The pixel size goes into the image object; the size on the page comes from width
                // and height below.
                page.ImageSizes.Add(image.Size);

                int h = (int)Math.Round(height);
                // PDF places an image by its lower left corner, so the bottom edge is the top
                // minus the height. For example, y 0 with no origin offset and height 100 puts the
                // bottom at 792 - 100 = 692.
                page.Content.Append(new PageImages().ShowImage(name, X(x), Y(y) - h, (int)Math.Round(width), h));
            }
        }

        public void DrawLine(double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            DrawLine(Color.Black, penWidth, xStart, yStart, xEnd, yEnd);
        }

        public void DrawLine(Color color, double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            Append(new StraightLine().DrawLine(X(xStart), Y(yStart), X(xEnd), Y(yEnd), penWidth, new ColorSpec(color)));
        }

        public void DrawRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            // Corners may come in any order. The larger y is the lower edge on the page, and Y
            // turns it into the PDF lower left corner.
            Append(new PdfRectangle().Draw(X(Math.Min(x1, x2)), Y(Math.Max(y1, y2)),
                (int)Math.Round(Math.Abs(x2 - x1)), (int)Math.Round(Math.Abs(y2 - y1)), new ColorSpec(color)));
        }

        public void DrawSolidRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            Append(new PdfRectangle().Draw(X(Math.Min(x1, x2)), Y(Math.Max(y1, y2)),
                (int)Math.Round(Math.Abs(x2 - x1)), (int)Math.Round(Math.Abs(y2 - y1)), new ColorSpec(color), 1, true));
        }

        public void DrawText(string text, Font font)
        {
            DrawText(text, font, TextAlignment.Left);
        }

        public void DrawText(string text, Font font, double x, double y)
        {
            DrawText(text, font, x, y, Color.Black);
        }

        /// <summary>
        /// Draws at an absolute position and does not move the running cursor.
        /// </summary>
        public void DrawText(string text, Font font, double x, double y, Color color)
        {
            foreach (string line in SplitLines(text))
            {
                WriteText(line, font, OriginX + x, OriginY + y, color);
                y += LineHeight(font);
            }
        }

        public void DrawText(string text, Font font, TextAlignment hAlign)
        {
            foreach (string line in SplitLines(text))
            {
                double x = 0;
                // hAlign is a flag set; when Right and Center are both set, Right wins.
                if ((hAlign & (TextAlignment.Center | TextAlignment.Right)) != 0)
                {
                    double space = PrintableArea.Width - MeasureText(line, font).Width;
                    x = (hAlign & TextAlignment.Right) == TextAlignment.Right ? space : space / 2;
                }

                DrawCursorLine(line, font, x);
            }
        }

        public void DrawTextFlow(string text, Font font)
        {
            // Each wrapped line goes through the cursor, so a long paragraph can continue on the
            // next page.
            foreach (string line in Wrap(text, font, PrintableArea.Width))
            {
                DrawCursorLine(line, font, 0);
            }
        }

        public void DrawTextFlow(string text, Font font, double x, double y)
        {
            DrawTextFlow(text, font, x, y, Color.Black);
        }

        public void DrawTextFlow(string text, Font font, double x, double y, Color color)
        {
            // The width runs from x to the right edge of the printable area.
            DrawTextFlow(text, font, x, y, PrintableArea.Width - x, color);
        }

        public void DrawTextFlow(string text, Font font, double x, double y, double width, Color color)
        {
            foreach (string line in Wrap(text, font, width))
            {
                WriteText(line, font, OriginX + x, OriginY + y, color);
                y += LineHeight(font);
            }
        }

        public SizeF MeasureText(string text, Font font)
        {
            return measureGraphics.MeasureString(text, font);
        }

        public double MeasureTextFlowHeight(string text, Font font, double width)
        {
            // Blank lines count, one line height each.
            return Wrap(text, font, width).Count * LineHeight(font);
        }

        public void Dispose()
        {
            // A document still open is finished rather than left as an incomplete file.
            if (stream != null)
            {
                EndDocument();
            }

            measureGraphics.Dispose();
            measureBitmap.Dispose();
        }

        #endregion

        private double OriginX
        {
            get { return OriginAtMargins ? MarginLeft : 0; }
        }

        private double OriginY
        {
            get { return OriginAtMargins ? MarginTop : 0; }
        }

        private void CheckStartPage()
        {
            if (page == null)
            {
                StartPage();
            }
        }

        private void Append(string content)
        {
            CheckStartPage();
            page.Content.Append(content).Append('\n');
        }

        private int X(double x)
        {
            return (int)Math.Round(OriginX + x);
        }

        /// <summary>
        /// PDF measures y up from the bottom of the page.
        /// </summary>
        private int Y(double y)
        {
            // For example, on a portrait page with OriginAtMargins, y 100 gives 792 - (72 + 100) =
            // 620.
            return (int)Math.Round(PageHeight - (OriginY + y));
        }

        private double LineHeight(Font font)
        {
            return font.GetHeight(measureGraphics);
        }

        /// <summary>
        /// Cursor text always sits inside the margins; a line that does not fit starts a new page.
        /// </summary>
        private void DrawCursorLine(string line, Font font, double x)
        {
            CheckStartPage();

            double height = LineHeight(font);
            // The textY > 0 test keeps a line taller than the whole area from opening new pages
            // forever; such a line is drawn at the top of a page anyway.
            if (textY > 0 && textY + height > PrintableArea.Height)
            {
                EndPage();
                StartPage();
            }

            // Cursor text always uses the margins, whatever OriginAtMargins says.
            WriteText(line, font, MarginLeft + x, MarginTop + textY, Color.Black);
            textY += height;
        }

        /// <summary>
        /// Writes one line of text whose box has its top left corner at (x, y) on the page.
        /// </summary>
        private void WriteText(string text, Font font, double x, double y, Color color)
        {
            // The page is opened before the empty-text check, so even an empty line opens a page.
            CheckStartPage();

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            double size = font.SizeInPoints;
            // Backslashes are doubled first; doing it after the parentheses would double the
            // backslashes just added.
            string escaped = text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            ColorSpec spec = new ColorSpec(color);

            // Td takes the baseline, placed at the box top plus the font size. For example, y 72
            // with 12 pt on portrait gives 792 - 72 - 12 = 708. InvariantCulture keeps the decimal
            // separator a period.
            page.Content.AppendFormat(CultureInfo.InvariantCulture,
                "BT\n/{0} {1:0.##} Tf\n{2:0.###} {3:0.###} {4:0.###} rg\n{5:0.##} {6:0.##} Td\n[({7})] TJ\nET\n",
                FontName(font), size, spec.red, spec.green, spec.blue, x, PageHeight - y - size, escaped);
        }

        private static string[] SplitLines(string text)
        {
            // Null gives one empty line, and "\r\n" counts as one break, not two.
            return (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
        }

        private List<string> Wrap(string text, Font font, double width)
        {
            List<string> lines = new List<string>();

            foreach (string paragraph in SplitLines(text))
            {
                string line = string.Empty;
                // A word wider than width stays alone on its line and is not broken.
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && MeasureText(candidate, font).Width > width)
                    {
                        lines.Add(line);
                        candidate = word;
                    }

                    line = candidate;
                }

                // An empty paragraph adds an empty line, so blank lines are kept.
                lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// Maps a font to one of the standard Type1 fonts and returns its resource name. Names are
        /// the same on every page of the document.
        /// </summary>
        private string FontName(Font font)
        {
            bool bold = font.Bold;
            bool italic = font.Italic;
            string baseFont;

            if (font.Name.IndexOf("Times", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                baseFont = bold ? (italic ? "Times-BoldItalic" : "Times-Bold") : (italic ? "Times-Italic" : "Times-Roman");
            }
            else
            {
                string family = font.Name.IndexOf("Courier", StringComparison.OrdinalIgnoreCase) >= 0 ? "Courier" : "Helvetica";
                baseFont = family + (bold ? (italic ? "-BoldOblique" : "-Bold") : (italic ? "-Oblique" : string.Empty));
            }

            // Index i is written as /F(i+1) and as font object 3 + i; Helvetica is always F1
            // because StartDocument adds it first.
            int index = fonts.IndexOf(baseFont);
            if (index < 0)
            {
                fonts.Add(baseFont);
                index = fonts.Count - 1;
            }

            return "F" + (index + 1);
        }

        private void WriteDocument()
        {
            List<long> offsets = new List<long>();
            // Objects are numbered in this order: 1 catalog, 2 page tree, 3 onward fonts, then for
            // each page its page object, its content stream and its images.
            int fontObject = 3;
            int pageObject = fontObject + fonts.Count;

            Write("%PDF-1.4\n");

            StringBuilder kids = new StringBuilder();
            // Kids are numbered before the page objects are written, so this step must match the
            // loop below. For example, with two fonts and one image on the first page: page 5,
            // content 6, image 7, and the next page is 8.
            int next = pageObject;
            foreach (PdfPageContent content in pages)
            {
                kids.AppendFormat("{0} 0 R ", next);
                next += 2 + content.Images.Count;
            }

            WriteObject(offsets, "<< /Type /Catalog /Pages 2 0 R >>");
            WriteObject(offsets, string.Format("<< /Type /Pages /Count {0} /Kids [{1}] >>", pages.Count, kids.ToString().TrimEnd()));

            StringBuilder fontResources = new StringBuilder();
            for (int i = 0; i < fonts.Count; i++)
            {
                WriteObject(offsets, string.Format("<< /Type /Font /Subtype /Type1 /Name /F{0}/BaseFont/{1}/Encoding /WinAnsiEncoding >>", i + 1, fonts[i]));
                fontResources.AppendFormat("/F{0} {1} 0 R ", i + 1, fontObject + i);
            }

            foreach (PdfPageContent content in pages)
            {
                // offsets.Count + 1 is the number WriteObject gives this page; its content stream
                // follows at number + 1 and its images from number + 2.
                int number = offsets.Count + 1;
                StringBuilder images = new StringBuilder();
                for (int i = 0; i < content.Images.Count; i++)
                {
                    images.AppendFormat("/{0} {1} 0 R ", content.Images[i].Key, number + 2 + i);
                }

                // Every page lists all fonts used anywhere in the document; the list is complete
                // because drawing has finished.
                WriteObject(offsets, string.Format(
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << {2}>>{3} >> /Contents {4} 0 R >>",
                    (int)PageWidth, (int)PageHeight, fontResources,
                    images.Length > 0 ? " /XObject << " + images + ">>" : string.Empty, number + 1));

                // /Length counts bytes, so it is taken from the encoded data.
                byte[] data = PdfEncoding.GetBytes(content.Content.ToString());
                WriteStream(offsets, string.Format("<< /Length {0} >>", data.Length), data);

                for (int i = 0; i < content.Images.Count; i++)
                {
                    byte[] jpeg = content.Images[i].Value;
                    WriteStream(offsets, string.Format(
                        "<<\n/Type /XObject\n/Subtype /Image\n/Name /{0}\n/Width {1}\n/Height {2}\n/ColorSpace /DeviceRGB\n/BitsPerComponent 8\n/Filter /DCTDecode\n/Length {3}\n>>",
                        content.Images[i].Key, content.ImageSizes[i].Width, content.ImageSizes[i].Height, jpeg.Length), jpeg);
                }
            }

            // startxref must hold the byte offset of the xref keyword.
            long xref = stream.Position;
            StringBuilder table = new StringBuilder();
            // Each entry must be exactly 20 bytes, hence the "\r\n" ending; object 0 heads the
            // free list.
            table.AppendFormat("xref\n0 {0}\n0000000000 65535 f\r\n", offsets.Count + 1);
            foreach (long offset in offsets)
            {
                table.AppendFormat("{0:0000000000} 00000 n\r\n", offset);
            }

            table.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", offsets.Count + 1, xref);
            Write(table.ToString());
        }

        private void WriteObject(List<long> offsets, string body)
        {
            // The object number is the position in offsets, so objects must be written in
            // numbering order.
            offsets.Add(stream.Position);
            Write(string.Format("{0} 0 obj\n{1}\nendobj\n", offsets.Count, body));
        }

        private void WriteStream(List<long> offsets, string dictionary, byte[] data)
        {
            offsets.Add(stream.Position);
            Write(string.Format("{0} 0 obj\n{1}\nstream\n", offsets.Count, dictionary));
            stream.Write(data, 0, data.Length);
            Write("\nendstream\nendobj\n");
        }

        private void Write(string text)
        {
            byte[] bytes = PdfEncoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
