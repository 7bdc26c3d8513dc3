namespace Dorvodor.IQ.SimpleHtml
{
    using System;
    using System.Drawing;
    using HtmlAgilityPack;

    /// <summary>
    /// A list container. Its items are indented so that each item's marker, drawn to the left of
    /// the item, stays inside the list.
    /// </summary>
    public class HtmlList : HtmlDrawableElement
    {
        private const int Indent = 32;

        internal HtmlList(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
        {
            Rectangle itemBounds = new Rectangle(bounds.X + Indent, bounds.Y, Math.Max(0, bounds.Width - Indent), bounds.Height);
            Size size = base.Measure(graphics, print, itemBounds);

            size.Width += Indent;
            this.Bounds = new Rectangle(bounds.X, bounds.Y, size.Width, size.Height);

            return size;
        }
    }
}
