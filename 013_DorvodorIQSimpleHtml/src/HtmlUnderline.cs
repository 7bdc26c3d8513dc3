/*
 * Underline element that adds the Underline flag to its style's font style when built, keeping any
 * other flags already set.
 */
using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlUnderline : HtmlDrawableElement
	{
    	public HtmlUnderline(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
        {
	        Style.FontStyle |= FontStyle.Underline;
	    }
	}
}
