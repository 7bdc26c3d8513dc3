/*
 * Element for the document's body node, built with no parent element so it sits at the top of the
 * drawable tree.
 */
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlBody : HtmlDrawableElement
    {
    	internal HtmlBody(HtmlDocument document, HtmlNode node) : base(document, null, node)
    	{
    	}
    }
}
