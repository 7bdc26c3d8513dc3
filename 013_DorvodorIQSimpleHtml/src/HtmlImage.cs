namespace Dorvodor.IQ.SimpleHtml
{
    using System;
    using System.Drawing;
    using System.IO;
    using HtmlAgilityPack;
    using Dorvodor.IQ.Reporting;

    /// <summary>
    /// An image read from the file named by src, relative to the document's file when it has one.
    /// The width and height attributes, in pixels, override the image's own size; an image that
    /// cannot be read keeps its space and draws nothing.
    /// </summary>
    public class HtmlImage : HtmlDrawableElement
    {
        private Bitmap image;
        private Size size;

        internal HtmlImage(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            string src = node.GetAttributeValue("src", null);

            if (!string.IsNullOrEmpty(src))
            {
                // src is resolved relative to the document's Uri and LocalPath gives the file
                // path. Without a Uri, src is used as a path as given.
                string path = document.Uri != null ? new Uri(document.Uri, src).LocalPath : src;
                // A missing file leaves image null; no exception is raised.
                if (File.Exists(path))
                {
                    this.image = new Bitmap(path);
                }
            }

            Size imageSize = this.image != null ? this.image.Size : Size.Empty;
            // A missing or unparsable width or height falls back to the image's own size, or 0
            // without an image. For example, a 200 × 100 image with width="50" is 50 × 100.
            this.size = new Size(node.GetAttributeValue("width", imageSize.Width), node.GetAttributeValue("height", imageSize.Height));
        }

        internal override void Draw(Graphics graphics, Rectangle drawBounds)
        {
            if (this.image != null)
            {
                graphics.DrawImage(this.image, this.Bounds);
            }
        }

        internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
        {
            return this.size;
        }

        internal override void Print(Print print)
        {
            // Layout is in pixels; 96 pixels is 72 points on a PDF controller.
            double bottom = UnitsConverter.ConvertValue(Bounds.Bottom + print.Y, Units.Pixel, print.Controller.Units);

            // An image that would cross the bottom of the printable area goes to a new page.
            if (bottom > print.Controller.PrintableArea.Height)
            {
                print.StartPage();

                if (Bounds.Y + print.Y < 0)
                {
                    // For example, Bounds.Y 500 with print.Y -600 would start at -100; print.Y
                    // becomes -500 so the image starts at the top.
                    print.Y = -Bounds.Y;
                }
            }

            if (this.image != null)
            {
                print.Controller.DrawImage(this.image,
                                           UnitsConverter.ConvertValue(Bounds.X, Units.Pixel, print.Controller.Units),
                                           UnitsConverter.ConvertValue(Bounds.Y + print.Y, Units.Pixel, print.Controller.Units),
                                           UnitsConverter.ConvertValue(Bounds.Width, Units.Pixel, print.Controller.Units),
                                           UnitsConverter.ConvertValue(Bounds.Height, Units.Pixel, print.Controller.Units),
                                           Color.Empty);
            }
        }
    }
}
