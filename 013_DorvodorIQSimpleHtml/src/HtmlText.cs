/*
 * Text element holding its node's inner text after passing it through HtmlTextFormatter. It draws
 * and measures that text word-wrapped to its bounds, and prints it with a page break when needed.
 * Clicks on it are sent up to a parent hyperlink, so link text behaves as part of the link.
 */
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Reporting;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlText : HtmlDrawableElement
    {
        public HtmlText(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
        {
            // The text is fixed at construction, so later changes to the node don't reach it.
            Text = HtmlTextFormatter.GetText(node.InnerText);
        }

        public string Text { get; protected set; }

    	internal override void Draw(Graphics graphics, Rectangle bounds)
        {
    		var flags = GetTextFormatFlags();

	        using (Font font = Style.GetFont())
	        {
	            TextRenderer.DrawText(graphics, Text, font,
                                          new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height),
	                                      Style.ForeColor.Value, flags);
	        }

	    	base.Draw(graphics, bounds);
		}
    	
    	internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
    	{
    		var flags = GetTextFormatFlags();

	        using (Font font = Style.GetFont())
	        {
	            var size = Size.Empty;
	            // When printing, the width is converted to printer units and the wrapped flow
	            // height is measured there, then converted back to pixels. The result spans the
	            // full bounds width.
	            if (print != null)
	            {
	                var width = UnitsConverter.ConvertValue(bounds.Width, 
                                                            Units.Pixel,
                                                            print.Controller.Units);
                    
	                var h = print.Controller.MeasureTextFlowHeight(Text,
	                                                               font,
	                                                               width);
                    
                    int height = (int) UnitsConverter.ConvertValue(h,
	                                                            print.Controller.Units,
                                                                Units.Pixel);
                    
	                size = new Size(bounds.Width, height);
	            }
	            else
	            {
	                // On screen, a zero height with WordBreak wraps the text to the width and
	                // returns the wrapped size.
	                size = TextRenderer.MeasureText(graphics, Text, font, new Size(bounds.Width, 0), flags);
	            }

	            return size;
	        }
		}

    	internal override void Print(Print print)
    	{
			 using (Font font = Style.GetFont())
			 {
				double width = UnitsConverter.ConvertValue(Bounds.Width,
                                                            Units.Pixel,
                                                            print.Controller.Units);

                double height = print.Controller.MeasureTextFlowHeight(Text,
				                                                       font,
				                                                       width);

                double bottom = UnitsConverter.ConvertValue(Bounds.Bottom + print.Y,
                                                             Units.Pixel,
                                                             print.Controller.Units);

                // The element's bottom in printer units is compared with the printable height to
                // decide on a page break.
                if (bottom > print.Controller.PrintableArea.Height)
                {
                	var tableCell = GetParentElement<HtmlTableCell>(this);
                	// Text inside a table cell never starts a page here.
                	if (tableCell == null)
                	{
		                print.StartPage();

                        // If the current offset puts the text's top above zero, the offset is set
                        // so the text starts at the top of the new page.
                        if (Bounds.Y + print.Y < 0)
        	            {
    		                print.Y = -Bounds.Y;
        	            }
                	}
                }

                // Position converted to printer units, with the print offset applied vertically.
                double x = UnitsConverter.ConvertValue(Bounds.X, Units.Pixel, print.Controller.Units);
                double y = UnitsConverter.ConvertValue(Bounds.Y + print.Y, Units.Pixel, print.Controller.Units);

				print.Controller.DrawTextFlow(Text,
				                              font,
				                              x,
				                              y,
				                              width,
				                              Style.ForeColor.Value);
			}

    		base.Print(print);
    	}
    	
    	internal override HtmlDrawableElement HitTestElement(MouseEventArgs e)
    	{
    		// A hit on text reports its parent hyperlink, so the document sends the press to the
    		// link. Text outside a link is never hit.
    		var parent = this.Parent as HtmlDrawableElement;
    		
    		return parent is HtmlHyperlink ? parent : null;
    	}
    	
    	protected TextFormatFlags GetTextFormatFlags()
    	{
    		// NoPrefix keeps an ampersand as a literal character, and WordBreak wraps at word
    		// boundaries within the width.
    		return TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
    	}
		
    	internal override void OnMouseDown(MouseEventArgs e)
    	{
    		// Mouse events go to a parent hyperlink only. For other text they do nothing and the
    		// base handler is not called.
    		var parent = this.Parent as HtmlHyperlink;
    		if (parent != null)
    		{
    			parent.OnMouseDown(e);
    		}
    	}
    	
    	internal override void OnMouseUp(MouseEventArgs e)
    	{
    		var parent = this.Parent as HtmlHyperlink;
    		if (parent != null)
    		{
    			parent.OnMouseUp(e);
    		}
    	}
    }
}
