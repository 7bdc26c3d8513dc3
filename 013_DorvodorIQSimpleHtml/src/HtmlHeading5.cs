using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    /// <summary>
    /// Fifth-level heading: 10 × Document.Scale in bold.
    /// </summary>
    public class HtmlHeading5 : HtmlHeading
    {
        internal HtmlHeading5(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }

        public override HtmlStyle Style
        {
            get
            {
                // |= below adds bold to the inherited style rather than replacing it. For example,
                // Scale 1.5 gives 15.
                HtmlStyle style = base.Style;
                style.FontSize = 10 * Document.Scale;
                style.FontStyle |= FontStyle.Bold;
                return style;
            }
        }
    }
}
