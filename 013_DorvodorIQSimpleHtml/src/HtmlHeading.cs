/*
 * Adds space below headings: after stacking its children like any drawable element, Measure adds
 * 60% of one line height in the heading's font.
 */
#region Using

using System.Drawing;
using HtmlAgilityPack;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Reporting;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlHeading : HtmlDrawableElement
	{
		#region Internal Constructors

		internal HtmlHeading(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Line height comes from the print controller, converted to pixels, when printing, and
		/// from TextRenderer otherwise; a 20-pixel line adds 12. Only the returned size grows, not
		/// the Bounds set by base.Measure.
		/// </summary>
		internal override System.Drawing.Size Measure(Graphics graphics, Print print, Rectangle bounds)
		{
			Size size = base.Measure(graphics, print, bounds);

			Size lineSize = Size.Empty;

			using (Font font = this.Style.GetFont())
			{
				if (print != null)
				{
					SizeF sizeF = print.Controller.MeasureText("\r\n", font);
					int height = (int)UnitsConverter.ConvertValue(sizeF.Height,	print.Controller.Units, Units.Pixels);
					lineSize = new Size(bounds.Width, height);
				}
				else
				{
					lineSize = TextRenderer.MeasureText(graphics, "\r\n", font, new Size(bounds.Width, 0), TextFormatFlags.Default);
				}
			}

			int height2 = (int)(lineSize.Height * 0.6F);

			return new Size(size.Width, size.Height + height2);
		}
		#endregion
	}
}
