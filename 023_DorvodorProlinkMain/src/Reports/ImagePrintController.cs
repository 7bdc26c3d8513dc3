using System;
using System.Drawing;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.Prolink.Main.Reports
{
    /// <summary>
    /// Draws one page of a report on a bitmap, in pixels at 96 per inch, for the report preview.
    /// Text written without a position flows down the page from the top margin.
    /// </summary>
    class ImagePrintController : IPrintController
    {
        readonly Graphics graphics;

        public ImagePrintController(Size pageSize)
        {
            // Each side is kept at least 1 because a Bitmap cannot have a zero size. A 0 × 0 page
            // gives a 1 × 1 bitmap.
            Image = new Bitmap(Math.Max(pageSize.Width, 1), Math.Max(pageSize.Height, 1));
            graphics = Graphics.FromImage(Image);
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.Clear(Color.White);
        }

        public Bitmap Image { get; private set; }

        public Units Units
        {
            // Callers measure and place everything in pixels, which match the bitmap one to one.
            get { return Units.Pixels; }
        }

        public string Filename { get; set; }
        public double TextY { get; set; }
        public double MarginBottom { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
        public bool OriginAtMargins { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
        public PaperSelection PaperSelection { get; set; }

        public double PageHeight
        {
            get { return Image.Height; }
        }

        public double PageWidth
        {
            get { return Image.Width; }
        }

        public RectangleF PrintableArea
        {
            // Margins are taken from the full bitmap. Example: 816 wide with 48 on each side gives
            // a width of 720.
            get { return new RectangleF((float)MarginLeft, (float)MarginTop, (float)(PageWidth - MarginLeft - MarginRight), (float)(PageHeight - MarginTop - MarginBottom)); }
        }

        /// <summary>
        /// For a single bitmap the document steps have nothing to do, so they report success.
        /// </summary>
        public bool AbortDocument() { return true; }
        public bool EndDocument() { return true; }
        public bool StartDocument() { return true; }
        public bool EndPage() { return true; }

        /// <summary>
        /// The bitmap holds one page, so a new page starts it again.
        /// </summary>
        public bool StartPage()
        {
            graphics.Clear(Color.White);
            TextY = MarginTop;
            return true;
        }

        public void DrawCircle(Color color, double x1, double y1, double radius)
        {
            using (var brush = new SolidBrush(color))
                graphics.FillEllipse(brush, (float)(x1 - radius), (float)(y1 - radius), (float)(2 * radius), (float)(2 * radius));
        }

        public void DrawImage(Bitmap image, double x, double y, double width, double height, Color transparent)
        {
            graphics.DrawImage(image, (float)x, (float)y, (float)width, (float)height);
        }

        public void DrawLine(double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            DrawLine(Color.Black, penWidth, xStart, yStart, xEnd, yEnd);
        }

        public void DrawLine(Color color, double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            using (var pen = new Pen(color, (float)penWidth))
                graphics.DrawLine(pen, (float)xStart, (float)yStart, (float)xEnd, (float)yEnd);
        }

        public void DrawRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            using (var pen = new Pen(color))
                graphics.DrawRectangle(pen, (float)x1, (float)y1, (float)(x2 - x1), (float)(y2 - y1));
        }

        public void DrawSolidRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            using (var brush = new SolidBrush(color))
                graphics.FillRectangle(brush, (float)x1, (float)y1, (float)(x2 - x1), (float)(y2 - y1));
        }

        public void DrawText(string text, Font font)
        {
            DrawText(text, font, MarginLeft, TextY, Color.Black);
            // Each line without a position moves TextY down by its own measured height.
            TextY += MeasureText(text, font).Height;
        }

        public void DrawText(string text, Font font, double x, double y)
        {
            DrawText(text, font, x, y, Color.Black);
        }

        public void DrawText(string text, Font font, double x, double y, Color color)
        {
            using (var brush = new SolidBrush(color))
                graphics.DrawString(text, font, brush, (float)x, (float)y);
        }

        public void DrawText(string text, Font font, TextAlignment hAlign)
        {
            double width = MeasureText(text, font).Width;
            // Center uses the whole page width, Right ends at the right margin, and any other
            // value starts at the left margin. Example: page 816, text 216, centered gives x =
            // 300.
            double x = hAlign == TextAlignment.Center ? (PageWidth - width) / 2 : hAlign == TextAlignment.Right ? PageWidth - MarginRight - width : MarginLeft;
            DrawText(text, font, x, TextY, Color.Black);
            TextY += MeasureText(text, font).Height;
        }

        public void DrawTextFlow(string text, Font font)
        {
            DrawTextFlow(text, font, MarginLeft, TextY, PrintableArea.Width, Color.Black);
        }

        public void DrawTextFlow(string text, Font font, double x, double y)
        {
            // The width runs to the right margin. Example: x = 100 on an 816 page with a 48 margin
            // gives 668.
            DrawTextFlow(text, font, x, y, PageWidth - MarginRight - x, Color.Black);
        }

        public void DrawTextFlow(string text, Font font, double x, double y, Color color)
        {
            DrawTextFlow(text, font, x, y, PageWidth - MarginRight - x, color);
        }

        public void DrawTextFlow(string text, Font font, double x, double y, double width, Color color)
        {
            // The height is measured first so the layout rectangle holds every wrapped line and
            // TextY can move below them.
            double height = MeasureTextFlowHeight(text, font, width);
            using (var brush = new SolidBrush(color))
                graphics.DrawString(text, font, brush, new RectangleF((float)x, (float)y, (float)width, (float)height));
            // Later text without a position starts under this block, even when y was given.
            TextY = y + height;
        }

        public SizeF MeasureText(string text, Font font)
        {
            return graphics.MeasureString(text, font);
        }

        public double MeasureTextFlowHeight(string text, Font font, double width)
        {
            // The width is truncated to whole pixels for wrapping.
            return graphics.MeasureString(text, font, (int)width).Height;
        }

        public void Dispose()
        {
            // Only the Graphics is released. The bitmap stays usable by whoever took Image.
            graphics.Dispose();
        }
    }
}
