/*
 * Unordered list element; all behavior comes from HtmlList, and only this assembly creates it.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;

    public class HtmlUnorderedList : HtmlList
    {
        internal HtmlUnorderedList(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
        }
    }
}
