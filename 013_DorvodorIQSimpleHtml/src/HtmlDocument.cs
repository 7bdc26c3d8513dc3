/*
 * Holds a parsed HTML tree of drawable elements and drives measuring, screen drawing, printing,
 * mouse handling and in-page anchor navigation over it. Parsing keeps only the body of the html
 * root. Measure lays out top-level elements one below another at a running Y, and Draw paints
 * those whose bounds meet the visible area. Print measures again in printer units and prints each
 * element. Its finally block measures again for the screen with the bounds from the last Draw and
 * restores the scroll offset. Mouse-down picks the element that is hit, and mouse-up is sent to
 * that same element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HtmlAgilityPack;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlDocument
    {
    	/// <summary>
    	/// Pixels added below the content, screen layout only.
    	/// </summary>
    	private const int BottomPadding = 20;
    	/// <summary>
    	/// Pixels added above the content, screen layout only. Screen content starts at this Y.
    	/// </summary>
    	private const int TopPadding = 10;
    	
    	/// <summary>
    	/// Bounds from the last Draw call, used after printing to lay the document out for the
    	/// screen again. It is an empty rectangle until Draw has been called.
    	/// </summary>
    	private Rectangle drawBounds;
    	/// <summary>
    	/// Element that received the last mouse-down, kept so the matching mouse-up goes to the
    	/// same element. Mouse-up clears it.
    	/// </summary>
    	private HtmlDrawableElement mouseDownElement;
		private int scrollY;
    	private HtmlAgilityPack.HtmlDocument hapDocument;
        /// <summary>
        /// Multiplier used by heading styles for their font sizes, e.g. 24 × 1.5 = 36 for a
        /// first-level heading.
        /// </summary>
        private float scale = 1f;
        
        /// <summary>
        /// Raised through OnHyperlinkClicked with the clicked link in the event args.
        /// </summary>
        public event HtmlHyperlinkClickedEventHandler HyperlinkClicked;
        public event EventHandler ScrollYValueChanged;
        
        /// <summary>
        /// Taken from the first body's style during parsing, and null when there is no body.
        /// </summary>
        public Color? BackgroundColor { get; private set; }
        public IList<HtmlElement> Elements { get; set; }
        public string Html { get; private set; }
    	public int ScrollY
    	{
    		get
    		{
    			return scrollY;
    		}
    		set
    		{
    			// The change event is raised only when the value actually changes, so setting the
    			// same offset again is silent.
    			if (scrollY != value)
    			{
    				scrollY = value;

	                if (ScrollYValueChanged != null)
	                {
	                    ScrollYValueChanged(this, EventArgs.Empty);
	                }
    			}
    		}
    	}
    	public Uri Uri { get; private set; }
        internal float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
	    
        private HtmlDocument()
    	{
    		// The private constructor sets up an empty element list and parser, so a null or empty
    		// string gives a document with no elements.
    		Elements = new List<HtmlElement>();
			hapDocument = new HtmlAgilityPack.HtmlDocument();
    	}
	    
    	public HtmlDocument(string html) : this()
    	{
    		Html = html; 
    		if (!string.IsNullOrEmpty(html))
			{
				hapDocument.LoadHtml(html);
	    		ParseDocument();
			}
    	}
	    
    	public HtmlDocument(Uri uri) : this()
    	{
    		Uri = uri;
    		
    		// Reads the file at the URI's local path, so only file URIs are loaded. A missing file
    		// makes File.OpenRead throw.
    		using (var stream = File.OpenRead(uri.LocalPath))
    		{
    			using (var reader = new StreamReader(stream))
    			{
    				var html = reader.ReadToEnd();
    				
					hapDocument.LoadHtml(html);
    			}
    		}
    		
    		ParseDocument();
    	}
    	
    	public void Draw(Graphics graphics, Rectangle bounds)
    	{
        	// Remember the bounds so Print can restore the screen layout afterwards.
        	drawBounds = bounds;

    	    foreach (HtmlElement element in Elements)
    	    {
    	        var htmlDrawableElement = element as HtmlDrawableElement;
    	        // Elements whose bounds miss the visible area are skipped, and only drawable
    	        // elements are drawn.
    	        if (htmlDrawableElement != null && bounds.IntersectsWith(htmlDrawableElement.Bounds))
    	        {
    	            htmlDrawableElement.Draw(graphics, bounds);
    	        }
    	    }
    	}
    	
		public Size Measure(Graphics graphics, Print print, Rectangle bounds)
		{
			Size size = Size.Empty;

            // Height is zeroed so each element measures against the width alone. Y then serves as
            // the running top position.
            bounds.Height = 0;
            if (print == null)
            {
                // Screen layout only: push the content down by the top padding. When printing, the
                // caller's Y (the text start) is kept.
                size.Height += TopPadding;
                bounds.Y = TopPadding;
            }

			foreach (HtmlElement element in Elements)
			{
			    var htmlDrawableElement = element as HtmlDrawableElement;
			    if (htmlDrawableElement != null)
			    {
			        // Each element is measured at the current Y, and Y then moves past it. For
			        // example, heights 30 and 40 on screen place them at 10 and 40 and give a
			        // total of 10 + 30 + 40 + 20 = 100.
			        var isize = htmlDrawableElement.Measure(graphics, print, bounds);
			        size.Height += isize.Height;
			        bounds.Y += isize.Height;
			    }
			}

		    if (print == null)
		    {
		        size.Height += BottomPadding;
		    }

			return size;
		}
		
    	public void OnMouseDown(MouseEventArgs e)
    	{
	        foreach (HtmlElement element in Elements)
	        {
	            // Each drawable top-level element is asked for the element under the pointer, and
	            // the first hit wins.
	            mouseDownElement = element as HtmlDrawableElement;
	            if (mouseDownElement != null)
	            {
	                HtmlDrawableElement hitTestElement = mouseDownElement.HitTestElement(e);
	                if (hitTestElement != null)
	                {
	                    mouseDownElement = hitTestElement;
	                    break;
	                }
	            }
	        }

    		if (mouseDownElement != null)
    		{
				mouseDownElement.OnMouseDown(e);
    		}
    	}
		
    	public void OnMouseMove(MouseEventArgs e)
    	{
    	}
    	
    	public void OnMouseUp(MouseEventArgs e)
    	{
    		// Forward the release to the element that got the press, then forget it so a later
    		// mouse-up without a press does nothing.
    		if (mouseDownElement != null)
    		{
				mouseDownElement.OnMouseUp(e);
				mouseDownElement = null;
    		}
    	}
    	
        public void Print(Graphics graphics, IPrintController printController)
        {
            // Scroll is set to zero while printing so layout starts from the top, and the finally
            // block restores it.
            int pY = scrollY;
            scrollY = 0;

            Print print = new Print(printController);

    		try
    		{
                // Printable width and text start Y are converted from printer units to pixels,
                // because element layout works in pixels.
                int width = (int) UnitsConverter.ConvertValue(printController.PrintableArea.Width,
                                                              printController.Units,
                                                              Units.Pixel);

                int y = (int) UnitsConverter.ConvertValue(printController.TextY,
                                                          printController.Units,
                                                          Units.Pixel);

                Rectangle bounds = new Rectangle(0, y, width, 0);
                // Lays all elements out for print before the header and bodies are printed.
                Measure(graphics, print, bounds);

	        	print.DrawHeader();

		        foreach (HtmlElement element in Elements)
		        {
		            var htmlDrawableElement = element as HtmlDrawableElement;
		            if (htmlDrawableElement != null)
		            {
                        htmlDrawableElement.Print(print);
		            }
		        }

    		}
    		catch (PrintException)
    		{
    			throw;
    		}
    		finally
    		{
    			// Lays out for the screen again with the last draw bounds, whether printing
    			// succeeded or threw.
    			Measure(graphics, null, drawBounds);
    			scrollY = pY;
    		}
        }

        public void NavigateTo(string href)
        {
            if (string.IsNullOrEmpty(href))
            {
                return;
            }

            // Only in-page fragment links such as "#top" are handled. Any other href is ignored
            // here.
            if (href.StartsWith("#"))
            {
            	var hyperlink = default(HtmlHyperlink);
                if (href.StartsWith("#"))
                {
                    href = href.Substring(1, href.Length - 1);
                }

                foreach (HtmlElement element in Elements)
                {
                    hyperlink = FindHyperlink(element, href);
                    if (hyperlink != null)
                    {
                        break;
                    }
                }

                if (hyperlink != null)
                {
                    // Scrolls by minus the link's top. For example, ScrollY 0 and a link top of
                    // 250 give -250.
                    ScrollY = ScrollY + (-1 * hyperlink.Bounds.Top);
                }
            }
        }

        /// <summary>
        /// Depth-first search by Id, checking the element itself before its children, so the first
        /// match in document order is returned.
        /// </summary>
        private HtmlHyperlink FindHyperlink(HtmlElement element, string anchorName)
        {
            HtmlHyperlink hyperlink = element as HtmlHyperlink;
            if (hyperlink != null && hyperlink.Id == anchorName)
            {
                return hyperlink;
            }

            foreach (HtmlElement element2 in element.Elements)
            {
                hyperlink = FindHyperlink(element2, anchorName);
                if (hyperlink != null)
                {
                    return hyperlink;
                }
            }

            return null;
        }

        internal void OnHyperlinkClicked(HtmlHyperlink hyperlink)
        {
            if (HyperlinkClicked != null)
            {
                HyperlinkClicked(this, new HtmlHyperlinkClickedEventArgs(hyperlink));
            }
        }

        private void ParseDocument()
        {
            // Only an "html" root node is parsed, so markup without one yields no elements.
            foreach (HtmlNode node in hapDocument.DocumentNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "html":
                        ParseHtml(node);
                        break;
                }
            }
        }

        private void ParseHtml(HtmlNode htmlNode)
        {
            foreach (HtmlNode node in htmlNode.ChildNodes)
            {
                if (node.NodeType != HtmlNodeType.Element)
                {
                    continue;
                }

                // Tag names are lowercased before matching. Only "body" builds an element, and any
                // other child of html, including "header", is skipped.
                switch (node.Name.ToLower())
                {
                    case "header":
                        break;

                    case "body":
                        HtmlBody body = new HtmlBody(this, node);
                        Elements.Add(body);

                        // The first body's background color wins when several bodies exist.
                        if (!BackgroundColor.HasValue)
                        {
                            BackgroundColor = body.Style.BackColor;
                        }
                        break;
                }
            }
        }
	}
}
