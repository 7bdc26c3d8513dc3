using System.Collections.Generic;
using System.Drawing;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A custom List for Prolink that shows two columns, grayed items and an alternate row color.
    /// </summary>
    public partial class CalibrationList : List
    {
        /// <summary>
        /// Color.Empty means no alternate colour, so every unselected row uses SystemColors.Window.
        /// A transparent colour built with Color.FromArgb does not equal Color.Empty and still
        /// turns alternation on.
        /// </summary>
        private Color alternateColor = Color.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationList"/> class.
        /// </summary>
        public CalibrationList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the item color used for the alternate row colors.
        /// </summary>
        /// <value>The item color.</value>
        public Color AlternateItemColor
        {
            get
            {
                return this.alternateColor;
            }
            set
            {
                // Color equality also compares whether a colour is named, so assigning a named
                // colour over an unnamed one with the same ARGB value still repaints.
                if (this.alternateColor != value)
                {
                    this.alternateColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the list can scroll to the next page.
        /// </summary>
        /// <value><c>true</c> if can scroll next; otherwise, <c>false</c>.</value>
        public bool CanScrollNext
        {
            get
            {
                // This is the index of the first row below the current page. With TopIndex 10,
                // ViewableItemCount 5 and 16 items, 15 < 16, so a further page exists even though
                // it holds only one row.
                int index = this.TopIndex + this.ViewableItemCount;
                return index < this.listItems.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the list can scroll to the previous pages.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the list can scroll to the previous pages; otherwise, <c>false</c>.
        /// </value>
        public bool CanScrollPrevious
        {
            get
            {
                // True only when a whole page fits above the top row. TopIndex 3 with
                // ViewableItemCount 5 gives -2, so this returns false.
                int index = this.TopIndex - this.ViewableItemCount;
                return index >= 0;
            }
        }

        /// <summary>
        /// Scrolls to the next page.
        /// </summary>
        public void ScrollNextPage()
        {
            if (CanScrollNext)
            {
                // TopIndex moves by exactly one page, so starting from zero the pages stay on
                // multiples of ViewableItemCount.
                this.TopIndex += this.ViewableItemCount;
            }
        }

        /// <summary>
        /// Scrolls to the previous page
        /// </summary>
        public void ScrollPreviousPage()
        {
            if (CanScrollPrevious)
            {
                this.TopIndex -= this.ViewableItemCount;
            }
        }

        /// <summary>
        /// Draws the column header.
        /// </summary>
        /// <param name="e">An <see cref="DrawListColumnHeaderEventArgs"/> that contains the event data.</param>
        protected override void OnDrawColumnHeader(DrawListColumnHeaderEventArgs e)
        {
            Rectangle rect = e.Bounds;

            // Clear the Client
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            // draw the bottom line
            using (Pen pen = new Pen(Color.DimGray))
            {
                e.Graphics.DrawLine(pen, rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            }

            // draw the text
            Dorvodor.CE.Windows.Forms.TextFormatFlags flags = Dorvodor.CE.Windows.Forms.TextFormatFlags.Left
                | Dorvodor.CE.Windows.Forms.TextFormatFlags.Top | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix
                | Dorvodor.CE.Windows.Forms.TextFormatFlags.SingleLine | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter;

            // center the second column
            if (e.ColumnIndex == 1)
            {
                flags |= Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter;
            }
            using (Font font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold))
            {
                // Both sides are padded by the width of one space in the bold header font,
                // matching the one-space padding used for the row text.
                int inset = (int)e.Graphics.MeasureString(" ", font).Width;
                rect.Inflate(-inset, 0);

                Color color = this.Enabled ? this.ForeColor : SystemColors.GrayText;
                Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.Header.Text, font, rect, color, flags);
            }
        }

        /// <summary>
        /// Draws the item.
        /// </summary>
        /// <param name="e">An <see cref="DrawListItemEventArgs"/> that contains the event data.</param>
        protected override void OnDrawItem(DrawListItemEventArgs e)
        {
            // The background rule is shared with OnDrawSubItem. Selection wins, then odd indexes
            // get the alternate colour. Even indexes, and lists without an alternate colour, use
            // the window colour.
            bool selected = (e.State & ListItemStates.Selected) == ListItemStates.Selected;
            bool grayed = (e.State & ListItemStates.Grayed) == ListItemStates.Grayed;

            if (selected)
            {
                // selected background
                e.DrawBackground(Color.SteelBlue);
            }
            else if (e.ItemIndex % 2 == 0 || this.alternateColor == Color.Empty)
            {
                // normal background
                e.DrawBackground(SystemColors.Window);
            }
            else
            {
                // alternate background
                e.DrawBackground(this.alternateColor);
            }

            // draw the bottom line
            using (Pen pen = new Pen(Color.DimGray))
            {
                e.Graphics.DrawLine(pen, e.Bounds.X, e.Bounds.Bottom - 1,
                    e.Bounds.Right, e.Bounds.Bottom - 1);
            }

            Color fore = e.ListItem.ForeColor;
            // Grayed is checked before selected. A grayed row that is selected keeps the SteelBlue
            // background but shows gray text.
            if (grayed)
            {
                // grayed text color
                fore = SystemColors.GrayText;
            }
            else if (selected)
            {
                // highlight text color
                fore = SystemColors.HighlightText;
            }

            // get the item rect
            Rectangle rect = this.GetItemRect(e.ItemIndex, ItemBoundsPortion.ItemOnly);

            // One space width of the row font is trimmed from each side, so the text never touches
            // the column edges.
            int inset = (int)e.Graphics.MeasureString(" ", this.Font).Width;
            rect.Inflate(-inset, 0);

            // left align the item text
            Dorvodor.CE.Windows.Forms.TextFormatFlags flags = Dorvodor.CE.Windows.Forms.TextFormatFlags.Left
                | Dorvodor.CE.Windows.Forms.TextFormatFlags.Top | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix
                | Dorvodor.CE.Windows.Forms.TextFormatFlags.SingleLine | Dorvodor.CE.Windows.Forms.TextFormatFlags.EndEllipsis
                | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter;

            // draw the text
            Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.ListItem.Text, this.Font, rect, fore, flags);
        }

        /// <summary>
        /// Draws the subitem.
        /// </summary>
        /// <param name="e">An <see cref="DrawListSubItemEventArgs"/> that contains the event data.</param>
        protected override void OnDrawSubItem(DrawListSubItemEventArgs e)
        {
            Rectangle rect = e.Bounds;

            bool selected = (e.ItemState & ListItemStates.Selected) == ListItemStates.Selected;
            bool grayed = (e.ItemState & ListItemStates.Grayed) == ListItemStates.Grayed;

            if (selected)
            {
                // selected background
                e.DrawBackground(Color.SteelBlue);
            }
            else if (e.ItemIndex % 2 == 0 || this.alternateColor == Color.Empty)
            {
                // normal background
                e.DrawBackground(SystemColors.Window);
            }
            else
            {
                // alternate background
                e.DrawBackground(this.alternateColor);
            }

            // draw the bottom line
            using (Pen pen = new Pen(Color.DimGray))
            {
                e.Graphics.DrawLine(pen, e.Bounds.X, e.Bounds.Bottom - 1,
                    e.Bounds.Right, e.Bounds.Bottom - 1);
            }

            Color fore = e.Item.ForeColor;
            if (grayed)
            {
                // grayed text color
                fore = SystemColors.GrayText;
            }
            else if (selected)
            {
                // highlight text color
                fore = SystemColors.HighlightText;
            }
            // Subitem text is shrunk to fit the inset rectangle rather than ellipsised like the
            // first column. The derived font is disposed after each cell.
            int inset = (int)e.Graphics.MeasureString(" ", this.Font).Width;
            rect.Inflate(-inset, 0);

            // measure using the same alignment that is used for drawing
            float fontSize = Dorvodor.CE.Drawing.GraphicsEx.GetTextSizeToFit(e.Graphics,
                e.SubItem.Text, this.Font, rect, Dorvodor.CE.Drawing.ContentAlignmentEx.Middle, 6);

            // create the font
            using (Font font = new Font(this.Font.Name, fontSize, this.Font.Style))
            {
                // draw using the new font size
                Dorvodor.CE.Drawing.GraphicsEx.DrawString(e.Graphics,
                    e.SubItem.Text, font, fore, rect, Dorvodor.CE.Drawing.ContentAlignmentEx.Middle);
            }
        }
    }
}
