using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    /// <summary>
    /// Fourth-level heading: 12 × Document.Scale in bold.
    /// </summary>
    public class HtmlHeading4 : HtmlHeading
    {
        internal HtmlHeading4(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        public override HtmlStyle Style
        {
            get
            {
                // |= below adds bold to the inherited style rather than replacing it. For example,
                // Scale 1.5 gives 18.
                HtmlStyle style = base.Style;
                style.FontSize = 12 * Document.Scale;
                style.FontStyle |= FontStyle.Bold;
                return style;
            }
        }
    }
}
