/*
 * First-level heading whose style gets a font size of 24 × the document's Scale and the Bold flag
 * added on every read of Style.
 */
using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlHeading1 : HtmlHeading
    {
        internal HtmlHeading1(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        public override HtmlStyle Style
        {
            get
            {
                HtmlStyle style = base.Style;
                // For example, a Scale of 1.25 gives a 30-point font.
                style.FontSize = 24 * Document.Scale;
                style.FontStyle |= FontStyle.Bold;
                return style;
            }
        }
    }
}
