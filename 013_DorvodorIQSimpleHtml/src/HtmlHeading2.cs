/*
 * Second-level heading whose style gets a font size of 18 × the document's Scale and the Bold flag
 * added on every read of Style.
 */
using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlHeading2 : HtmlHeading
    {
        internal HtmlHeading2(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        public override HtmlStyle Style
        {
            get
            {
                HtmlStyle style = base.Style;
                // For example, a Scale of 2 gives a 36-point font.
                style.FontSize = 18 * Document.Scale;
                style.FontStyle |= FontStyle.Bold;
                return style;
            }
        }
    }
}
