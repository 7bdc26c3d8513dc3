/*
 * Makes h6 text bold at a fixed size of 8 times the document Scale, overriding inherited or inline
 * sizes.
 */
#region Using

using System.Drawing;
using HtmlAgilityPack;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlHeading6 : HtmlHeading
	{
		#region Internal Constructors

		internal HtmlHeading6(HtmlDocument document, HtmlElement parent, HtmlNode node)
			: base(document, parent, node)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Changes the cached base style in place on each read, so descendants that clone it
		/// inherit the size and bold.
		/// </summary>
		public override HtmlStyle Style
		{
			get
			{
				HtmlStyle style = base.Style;

				style.FontSize = 8.0F * Document.Scale;
				style.FontStyle |= FontStyle.Bold;

				return style;
			}
		}
		#endregion
	}
}
