namespace Dorvodor.IQ.SimpleHtml
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.IQ.Reporting;
    using Dorvodor.IQ.SimpleHtml.Helpers;

    /// <summary>
    /// A control that shows an <see cref="HtmlDocument"/>: it lays the document out at its width,
    /// scrolls it by dragging, follows in-page "#" links and prints it.
    /// </summary>
    public class SimpleBrowser : Control
    {
        private HtmlDocument document;
        private Size documentSize;
        private int dragStartY;
        private int dragStartScrollY;
        private bool dragging;

        public SimpleBrowser()
        {
            // Double-buffered user painting keeps drag scrolling from flickering.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gets or sets the markup shown; null shows nothing.
        /// </summary>
        public string Html
        {
            get
            {
                return this.document != null ? this.document.Html : null;
            }
            set
            {
                // Detaching stops the old document from repainting this control or navigating.
                if (this.document != null)
                {
                    this.document.HyperlinkClicked -= this.Document_HyperlinkClicked;
                    this.document.ScrollYValueChanged -= this.Document_ScrollYValueChanged;
                }

                this.document = value != null ? new HtmlDocument(value) : null;

                if (this.document != null)
                {
                    this.document.HyperlinkClicked += this.Document_HyperlinkClicked;
                    this.document.ScrollYValueChanged += this.Document_ScrollYValueChanged;
                }

                // The document is laid out before Invalidate so the next paint uses its size at
                // the current width.
                this.LayoutDocument();
                this.Invalidate();
            }
        }

        public void Print(IPrintController controller)
        {
            if (this.document != null)
            {
                HtmlLayoutHelper.Print(this.document, controller);
                // Printing leaves the layout of the last drawn bounds; lay out for this control.
                this.LayoutDocument();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Falls back to white when there is no document or no background colour.
            Color background = this.document != null && this.document.BackgroundColor.HasValue ? this.document.BackgroundColor.Value : Color.White;
            e.Graphics.Clear(background);

            if (this.document != null)
            {
                this.document.Draw(e.Graphics, this.ClientRectangle);
            }

            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.LayoutDocument();
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.dragging = true;
            // Drag offsets are measured from this point and the scroll position at this moment.
            this.dragStartY = e.Y;

            if (this.document != null)
            {
                this.dragStartScrollY = this.document.ScrollY;
                this.document.OnMouseDown(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.document != null && this.dragging)
            {
                // The content follows the pointer, and stops at its top and bottom.
                int lowest = Math.Min(0, this.ClientSize.Height - this.documentSize.Height);
                this.document.ScrollY = Math.Max(lowest, Math.Min(0, this.dragStartScrollY + e.Y - this.dragStartY));
                this.document.OnMouseMove(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.dragging = false;

            if (this.document != null)
            {
                this.document.OnMouseUp(e);
            }
        }

        private void LayoutDocument()
        {
            if (this.document == null)
            {
                return;
            }

            // documentSize bounds drag scrolling in OnMouseMove.
            this.documentSize = HtmlLayoutHelper.Measure(this.document, this.ClientRectangle);
        }

        private void Document_HyperlinkClicked(object sender, HtmlHyperlinkClickedEventArgs e)
        {
            // Navigation stays within the current document.
            this.document.NavigateTo(e.Hyperlink.Href);
        }

        private void Document_ScrollYValueChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }
    }
}
