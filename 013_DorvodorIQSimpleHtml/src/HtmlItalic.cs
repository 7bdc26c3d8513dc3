using System.Drawing;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
	/// <summary>
	/// Adds italic to the style inherited by its content.
	/// </summary>
	public class HtmlItalic : HtmlDrawableElement
	{
    	public HtmlItalic(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
        {
	        Style.FontStyle |= FontStyle.Italic;
	    }
	}
}
