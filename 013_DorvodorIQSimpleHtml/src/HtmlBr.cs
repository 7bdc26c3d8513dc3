/*
 * Line-break element that measures as a blank line when no text comes before it. It uses the print
 * controller's flow measurement when printing and the screen text renderer otherwise. A break that
 * follows text keeps only the base measurement.
 */
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Reporting;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlBr : HtmlDrawableElement
    {
    	public HtmlBr(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
    	{
    	}

	    internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
	    {
	        // Start from the base measurement, then decide whether to add a line of height.
	        var size = base.Measure(graphics, print, bounds);

            // If this line is just <br />
            // as a child of a <p> element alone,
            // then add 1 more new line height to the
            // overall height.
            bool hasTextSibling = PreviousElement != null &&
                                    (PreviousElement is HtmlText ||
                                     PreviousElement.ContainsElement<HtmlText>());

            // Since <p> has padding, don't add a new line if preceded
            // by text
            if (!hasTextSibling)
            {
                using (Font font = Style.GetFont())
                {
                    Size newLineSize = Size.Empty;
                    // When printing, the pixel width is converted to printer units and the flow
                    // height of a CRLF is measured there. That height is converted back to pixels
                    // and replaces the base size, while newLineSize stays empty, so the addition
                    // below adds zero.
                    if (print != null)
                    {
                        var width = UnitsConverter.ConvertValue(bounds.Width,
                                                                Units.Pixel,
                                                                print.Controller.Units);

                        var h = print.Controller.MeasureTextFlowHeight("\r\n",
                                                                       font,
                                                                       width);

                        int height = (int)UnitsConverter.ConvertValue(h,
                                                                    print.Controller.Units,
                                                                    Units.Pixel);

                        size = new Size(bounds.Width, height);
                    }
                    else
                    {
                        // On screen, the height of a CRLF in the current font is added on top of
                        // the base height. For example, a base height of 0 and a 15 px line give
                        // 15.
                        newLineSize = TextRenderer.MeasureText(graphics, "\r\n", font);
                    }

                    size.Height += newLineSize.Height; 
                }
            }

	        return size;
	    }
	}
}
