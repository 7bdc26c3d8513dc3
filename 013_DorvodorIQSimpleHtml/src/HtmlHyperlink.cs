/*
 * Anchor element that reads href and id from its node, styles itself as a link only when href is
 * set, and raises Clicked on a press and release over its area. The document finds anchors by Id
 * when navigating to a fragment. Text children pass their mouse events up to this element.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlHyperlink : HtmlDrawableElement
    {
        /// <summary>
        /// Set by mouse-down and cleared by mouse-up, so a click needs both events.
        /// </summary>
        private bool mouseDown;
        
    	public event EventHandler Clicked;
    	
        public override Rectangle HitTestBounds
        {
            get
            {
                var bounds = Bounds;
                // The hit area is widened by 6 px on each side. For example, a 100×20 box at
                // (10,10) becomes 112×32 at (4,4).
                bounds.Inflate(6, 6);
                return bounds;
            }
        }

    	public string Href { get; private set; }
    	public string Id { get; private set; }

	    public override HtmlStyle Style
	    {
	        get
	        {
	            HtmlStyle style = base.Style;
	            // An anchor with only an id keeps the inherited look; only an href makes it blue
	            // and underlined.
	            if (!string.IsNullOrEmpty(Href))
	            {
	                style.ForeColor = Color.Blue;
	                style.FontStyle |= FontStyle.Underline;
	            }

	            return style;
	        }
	    }
    	
    	internal HtmlHyperlink(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
        {
            foreach (HtmlAttribute attribute in node.Attributes)
            {
            	// Attribute names are matched case-insensitively, and a repeated attribute
            	// overwrites the earlier value.
            	switch (attribute.Name.ToLower())
            	{
            		case "href":
		            	Href = attribute.Value;
		            	break;
            		case "id":
		            	Id = attribute.Value;
		            	break;
            	}
            }
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            mouseDown = true;
            base.OnMouseDown(e);
        }

        internal override void OnMouseUp(MouseEventArgs e)
        {
            if (mouseDown)
            {
                // The click fires only if the release lands inside the widened hit area, so
                // dragging off the link cancels it.
                if (HitTestBounds.Contains(e.X, e.Y))
                {
                    OnClicked(EventArgs.Empty);
                }
            }

            mouseDown = false;

            base.OnMouseUp(e);
        }

	    protected virtual void OnClicked(EventArgs e)
        {
	        if (Clicked != null)
	        {
	            Clicked(this, e);
	        }
	    }
    }
}
