/*
 * List item element that draws a bullet or an order marker to the left of its bounds, then draws
 * its content through the base class. The marker comes from the item's position among the list
 * items of the nearest parent list, when that list is ordered. The widest reference marker, the
 * one for the last item, sets the marker column width. The same layout is done on screen in pixels
 * and for print in printer units, and print can start a new page before the item.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using HtmlAgilityPack;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlListItem : HtmlDrawableElement
    {
    	/// <summary>
    	/// Bullet side or diameter in pixels, also used as the bullet column width when printing.
    	/// </summary>
    	private const int DefaultBulletSize = 8;
    	private static string LowerCaseCharacters = "abcdefghijklmnopqrstuvwxyz";
    	/// <summary>
    	/// Gap in pixels between the marker and the item's left edge.
    	/// </summary>
    	private const int Padding = 8;
    	private static string UpperCaseCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    	
	    internal HtmlListItem(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
	    {
	    }

	    /// <summary>
	    /// Counts list items in the parent list up to and including this one. For example, the
	    /// third item gives "3" in a numeric list and "c" in a lowercase alphabetic list.
	    /// </summary>
	    private string GetOrderMarker()
	    {
	        int count = 0;
	        string result = null;

            // For no parent list, or an unordered one, the result stays null and a bullet is drawn
            // instead.
            HtmlList list = GetParentElement<HtmlList>(this);
	        HtmlOrderedList htmlOrderedList = list as HtmlOrderedList;
	        if (htmlOrderedList != null)
	        {
	            foreach (HtmlElement parentElement in htmlOrderedList.Elements)
	            {
	                if (parentElement is HtmlListItem)
	                {
	                    count++;
	                }

	                if (parentElement == this)
	                {
	                    break;
	                }
	            }

	            switch (htmlOrderedList.ListType)
	            {
	                case HtmlOrderedListType.Numeric:
	                    result = count.ToString();
	                    break;
	                case HtmlOrderedListType.AlphaLowerCase:
	                    // Letters run out after 26, so the 27th item gets null and falls back to a
	                    // bullet.
	                    if (count > 0 && count <= LowerCaseCharacters.Length)
	                    {
	                        result = LowerCaseCharacters[count - 1].ToString();
	                    }
	                    break;
	                case HtmlOrderedListType.AlphaUpperCase:
	                    if (count > 0 && count <= UpperCaseCharacters.Length)
	                    {
	                        result = UpperCaseCharacters[count - 1].ToString();
	                    }
	                    break;
	            }
	        }

	        return result;
	    }

	    /// <summary>
	    /// Gives the marker of the final item by counting every list item in the parent list. The
	    /// ordered-marker column width is measured from this text.
	    /// </summary>
	    private string GetMaxOrderMarker()
	    {
	        int count = 0;
	        string result = null;

	        HtmlList list = GetParentElement<HtmlList>(this);
	        HtmlOrderedList htmlOrderedList = list as HtmlOrderedList;
	        if (htmlOrderedList != null)
	        {
	            foreach (HtmlElement parentElement in htmlOrderedList.Elements)
	            {
	                if (parentElement is HtmlListItem)
	                {
	                    count++;
	                }
	            }

	            switch (htmlOrderedList.ListType)
	            {
	                case HtmlOrderedListType.Numeric:
	                    result = count.ToString();
	                    break;
	                case HtmlOrderedListType.AlphaLowerCase:
	                    if (count > 0 && count <= LowerCaseCharacters.Length)
	                    {
	                        result = LowerCaseCharacters[count - 1].ToString();
	                    }
	                    break;
	                case HtmlOrderedListType.AlphaUpperCase:
	                    if (count > 0 && count <= UpperCaseCharacters.Length)
	                    {
	                        result = UpperCaseCharacters[count - 1].ToString();
	                    }
	                    break;
	            }
	        }

	        return result;
	    }

	    internal override void Draw(Graphics graphics, Rectangle bounds)
	    {
	        string orderMarker = GetOrderMarker();
			Font font = Style.GetFont();

			// A null marker covers unordered lists, missing lists and alphabetic items past 26.
			if (string.IsNullOrEmpty(orderMarker))
			{
                SizeF iSize = graphics.MeasureString("I", font);
                // The bullet is centered vertically on one line of text. For example, an "I"
                // height of 16 gives an offset of (16 - 8) / 2 = 4.
                int iOffset = (int) ((iSize.Height - DefaultBulletSize) / 2);

				switch (Style.ListStyle)
				{
					case HtmlUnorderedListType.Round:
                        using (SolidBrush brush = new SolidBrush(Style.ForeColor.Value))
                        {
							// The bullet ends Padding pixels left of the item, so its left edge is
							// at X - 16.
							graphics.FillEllipse(brush, Bounds.X - Padding - DefaultBulletSize, Bounds.Y + iOffset, DefaultBulletSize, DefaultBulletSize);
                        }
						break;
					case HtmlUnorderedListType.Square:
                        using (SolidBrush brush = new SolidBrush(Style.ForeColor.Value))
                        {
                            graphics.FillRectangle(brush, Bounds.X - Padding - DefaultBulletSize, Bounds.Y + iOffset, DefaultBulletSize, DefaultBulletSize);
                        }
						break;
				}
			}
            else
            {
                // The marker box is as wide as the last item's marker, and the text is
                // right-aligned in it. For example, in a 12-item list "3." lines up with "12." at
                // the right.
                string maxOrderMarker = GetMaxOrderMarker();

                string orderMarkerText = string.Format("{0}.", orderMarker);
                string maxOrderMarkerText = string.Format("{0}.", maxOrderMarker);

                var maxSize = TextRenderer.MeasureText(graphics, maxOrderMarkerText, font);

                TextRenderer.DrawText(graphics, orderMarkerText, font,
                                      new Rectangle(Bounds.X - Padding - maxSize.Width, Bounds.Y, maxSize.Width, Bounds.Height),
                                      Style.ForeColor.Value, TextFormatFlags.Right);
            }
			font.Dispose();

	        // Base drawing paints the item's children after the marker.
	        base.Draw(graphics, bounds);
	    }

	    /// <summary>
	    /// Font measurements are taken for both marker kinds, but the returned size is the base
	    /// measurement alone.
	    /// </summary>
	    internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
	    {
            using (Font font = Style.GetFont())
            {
                string orderMarker = GetOrderMarker();
                if (string.IsNullOrEmpty(orderMarker))
                {
                    Size lineSize = TextRenderer.MeasureText(graphics, "\r\n", font, new Size(bounds.Width, 0), TextFormatFlags.WordBreak);
                }
                else
                {
                    string maxOrderMarker = GetMaxOrderMarker();

                    string maxOrderMarkerText = string.Format("{0}.", maxOrderMarker);

                    Size lineSize = TextRenderer.MeasureText(graphics, "\r\n", font, new Size(bounds.Width, 0), TextFormatFlags.WordBreak);
                }
            }

	        return base.Measure(graphics, print, bounds);
	    }
	    
	    internal override void Print(Print print)
	    {
        	// The item's bottom is converted to printer units and compared with the printable
        	// height.
        	double bottom = UnitsConverter.ConvertValue(Bounds.Bottom + print.Y,
	                                                     Units.Pixel,
	                                                     print.Controller.Units);
	        if (bottom > print.Controller.PrintableArea.Height)
	        {
                // An item with no child elements has no first child to check.
                var firstChild = Elements.Count > 0 ? Elements[0] as HtmlDrawableElement : null;
                // A new page is started only when the first child also runs past the page bottom.
                if (firstChild != null)
                {
                    var childBottom = UnitsConverter.ConvertValue(firstChild.Bounds.Bottom + print.Y,
                                                                  Units.Pixel,
                                                                  print.Controller.Units);
                    if (childBottom > print.Controller.PrintableArea.Height)
                    {
                        print.StartPage();

                        // If the current offset puts the item's top above zero, the offset is set
                        // so the item starts at the top of the page.
                        if (Bounds.Y + print.Y < 0)
        	            {
                            print.Y = -Bounds.Y;
        	            }
                    }
                }
	        }

            double x = UnitsConverter.ConvertValue(Bounds.X, Units.Pixel, print.Controller.Units);
            double y = UnitsConverter.ConvertValue(Bounds.Y + print.Y, Units.Pixel, print.Controller.Units);

            // Bullet column width in printer units, the same 8 px used as bullet size.
            double width = UnitsConverter.ConvertValue(DefaultBulletSize,
                                                      Units.Pixel,
                                                      print.Controller.Units);

            // Calculate the space needed to print the marker.
            // Print the marker at the left of the element, 
            // not overlapping the body.
            string orderMarker = GetOrderMarker();

            var font = Style.GetFont();

            if (string.IsNullOrEmpty(orderMarker))
            {
                // The height of "I" in printer units is the line reference for centering the
                // bullet.
                var lineSize = print.Controller.MeasureText("I", font);
                double size = UnitsConverter.ConvertValue(DefaultBulletSize, Units.Pixel, print.Controller.Units);

                switch (Style.ListStyle)
                {
                    case HtmlUnorderedListType.Round:
                        // The circle's center sits two bullet sizes left of the item plus half an
                        // "I" width, and half a line below its top.
                        var tx = (x - width - size) + (lineSize.Width / 2);
                        var ty = lineSize.Height / 2 + y;
                        // The draw call receives half the bullet size as its diameter argument.
                        var diameter = size / 2;
                        print.Controller.DrawCircle(Style.ForeColor.Value, tx, ty, diameter);
                        break;

                    case HtmlUnorderedListType.Square:
                        // The square starts two bullet sizes left of the item and is centered on
                        // the line. For example, a line height of 5 and size 2 give sy = y + 1.5.
                        var sx = x - width - size;
                        var sy = y + ((lineSize.Height - size) / 2);
                        print.Controller.DrawSolidRectangle(Style.ForeColor.Value,
                                                            sx,
                                                            sy,
                                                            sx + size,
                                                            sy + size);
                        break;
                }
            }
            else
            {
                string maxOrderMarker = GetMaxOrderMarker();

                string orderMarkerText = string.Format("{0}.", orderMarker);
                string maxOrderMarkerText = string.Format("{0}.", maxOrderMarker);

                // The printed marker starts at the same x for every item, one bullet column plus
                // the widest marker's width to the left.
                var maxSize = print.Controller.MeasureText(maxOrderMarkerText, font);

                print.Controller.DrawTextFlow(orderMarkerText,
                                              font,
                                              x - width - maxSize.Width,
                                              y,
                                              Style.ForeColor.Value);
            }

            font.Dispose();

	        // Base printing prints the item's children after the marker.
	        base.Print(print);
	    }
    }
}
