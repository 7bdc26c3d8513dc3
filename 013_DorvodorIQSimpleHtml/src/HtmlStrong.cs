/*
 * Bold element: adds Bold to whatever font style its style already has.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;
    using System.Drawing;

    public class HtmlStrong : HtmlDrawableElement
    {
        public HtmlStrong(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            HtmlStyle style = this.Style;
            // An unset (null) font style stays null rather than becoming Bold alone.
            style.FontStyle = style.FontStyle == null ? default(FontStyle?) : style.FontStyle | FontStyle.Bold;
        }
    }
}
