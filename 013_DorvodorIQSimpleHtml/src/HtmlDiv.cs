/*
 * Div element; everything it does comes from HtmlDrawableElement, and only this assembly creates
 * it.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;

    public class HtmlDiv : HtmlDrawableElement
    {
        internal HtmlDiv(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }
    }
}
