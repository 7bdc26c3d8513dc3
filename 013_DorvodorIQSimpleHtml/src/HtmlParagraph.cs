/*
 * Paragraph element with an align attribute and one blank line of spacing around its content. The
 * constructor reads align into Align, and GetTextFormatFlags turns Align into text layout flags.
 * Measure takes the height of one line in the current font as the margin unit. It adds that margin
 * above and below where the neighboring elements call for it, and lets the base class measure the
 * content in between.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.IQ.Reporting;
    using System;
    using System.Drawing;

    public enum HtmlAlignment
    {
        Left,
        Right,
        Center,
        Justify
    }

    public class HtmlParagraph : HtmlDrawableElement
    {
        internal HtmlParagraph(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            // Left is the default when no align attribute is present.
            this.Align = HtmlAlignment.Left;

            foreach (HtmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "align":
                        this.Align = this.GetAlignment(attribute.Value);
                        break;
                }
            }
        }

        public HtmlAlignment Align { get; private set; }

        internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
        {
            // height ends up as the height of one line break in this element's font, and it serves
            // as both margins.
            int height = 0;
            int topMargin = 0;
            int bottomMargin = 0;

            TextFormatFlags flags = this.GetTextFormatFlags();

            using (Font font = this.Style.GetFont())
            {
                // When printing, the print controller measures the line in its own units and the
                // result is converted to pixels, so the margins follow the printed font metrics.
                if (print != null)
                {
                    height = (int)UnitsConverter.ConvertValue(
                        print.Controller.MeasureText("\r\n", font).Height,
                        print.Controller.Units,
                        Units.Pixels);
                }
                else
                {
                    height = TextRenderer.MeasureText(graphics, "\r\n", font, new Size(bounds.Width, 0), flags).Height;
                }
            }

            // There is no top margin for the first element, or after a heading, list, list item or
            // paragraph, so consecutive paragraphs are separated only by the previous one's bottom
            // margin.
            if ((this.PreviousElement != null) && !(this.PreviousElement is HtmlHeading) &&
                !(this.PreviousElement is HtmlList) && !(this.PreviousElement is HtmlListItem) &&
                !(this.PreviousElement is HtmlParagraph))
            {
                topMargin = height;
            }

            // A paragraph that is the last element in a table cell gets no bottom margin;
            // everywhere else it gets one. For example, a 16-pixel line after a div, with an
            // element following, gives 16 + content + 16.
            if ((!(this.Parent is HtmlTableCell)) || (this.NextElement != null))
            {
                bottomMargin = height;
            }

            // The content is measured starting below the top margin.
            bounds.Y += topMargin;
            Size contentSize = base.Measure(graphics, print, bounds);

            return new Size(contentSize.Width, topMargin + contentSize.Height + bottomMargin);
        }

        private HtmlAlignment GetAlignment(string value)
        {
            // "justify" and any unrecognized value fall back to Left, so markup never sets Justify
            // here.
            switch (value.ToLower())
            {
                case "left": return HtmlAlignment.Left;
                case "center": return HtmlAlignment.Center;
                case "right": return HtmlAlignment.Right;
            }

            return HtmlAlignment.Left;
        }

        protected TextFormatFlags GetTextFormatFlags()
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;

            switch (this.Align)
            {
                case HtmlAlignment.Left:
                    flags &= flags; //NOTE: Just to improve readability.
                    break;
                case HtmlAlignment.Right:
                    flags |= TextFormatFlags.Right;
                    break;
                case HtmlAlignment.Center:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                // Justify adds no flag, so it gets the same flags as Left.
                case HtmlAlignment.Justify:
                    break;
                default:
                    break;
            }

            return flags;
        }
    }
}
