using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    /// <summary>
    /// Third-level heading: 14 × Document.Scale in bold.
    /// </summary>
    public class HtmlHeading3 : HtmlHeading
    {
        internal HtmlHeading3(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        public override HtmlStyle Style
        {
            get
            {
                // |= below adds bold to the inherited style rather than replacing it. For example,
                // Scale 1.5 gives 21.
                HtmlStyle style = base.Style;
                style.FontSize = 14 * Document.Scale;
                style.FontStyle |= FontStyle.Bold;
                return style;
            }
        }
    }
}
