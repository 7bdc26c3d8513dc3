/*
 * Draws a paged parameter list on top of List: column headers get a bold font grown to fit, and
 * rows get highlight or alternating backgrounds with a dim bottom rule. The value column's text is
 * scaled to fill its cell. When checkBoxes is on, the first column shows only a checked or
 * unchecked bitmap loaded from embedded resources, and the value moves to column 2. The item and
 * sub-item draw overrides share DrawListItemText for color, alignment and sizing. Paging moves
 * TopIndex by whole pages of ViewableItemCount, and Dispose releases the two bitmaps the
 * constructor creates.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Windows.Forms;
    using Dorvodor.CE.Drawing;
    using Dorvodor.CE.Windows.Forms;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

    public class ParameterList : List
    {
        /// <summary>
        /// Color.Empty means no alternating rows; odd rows get this color only when it is set.
        /// </summary>
        Color alternateColor;
        /// <summary>
        /// Both bitmaps belong to this control and are released in Dispose.
        /// </summary>
        Bitmap checkBoxChecked;
        Bitmap checkBoxUnchecked;
        IContainer components;


        public ParameterList()
        {
            // Runs first so the components container exists before the bitmaps are loaded.
            InitializeComponent();

            // Alternate item color.
            alternateColor = Color.Empty;

            // Checkbox bitmaps used for drawing.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The bitmaps are decoded once here from this assembly's resources and reused for
            // every painted row.
            this.checkBoxChecked = new Bitmap(assembly.GetManifestResourceStream("Dorvodor.Prolink.Controls.Resources.Checkbox Checked.png"));
            this.checkBoxUnchecked = new Bitmap(assembly.GetManifestResourceStream("Dorvodor.Prolink.Controls.Resources.Checkbox Unchecked.png"));
        }


        public Color AlternateItemColor
        {
            get
            {
                return alternateColor;
            }

            set
            {
                // The repaint runs only on a real change, so assigning the same color causes no
                // redraw.
                if (alternateColor != value)
                {
                    alternateColor = value;

                    // Repaint list.
                    base.Invalidate();
                }
            }
        }


        public bool CanScrollNext
        {
            get
            {
                // True while the next page starts before the end: TopIndex 5 with 5 viewable and
                // 12 items gives 10 < 12, true; at TopIndex 10 it gives 15, false.
                int nextIndex = TopIndex + ViewableItemCount;
                return nextIndex < listItems.Count;
            }
        }


        public bool CanScrollPrevious
        {
            get
            {
                // Needs a full page above: TopIndex 3 with 5 viewable gives -2, so this is false
                // and ScrollPreviousPage leaves TopIndex at 3.
                int prevIndex = TopIndex - ViewableItemCount;
                return prevIndex >= 0;
            }
        }


        public override Rectangle GetItemRect(int index, ItemBoundsPortion portion)
        {
            // The checkbox is drawn stretched over the whole first-column item area, so its
            // rectangle is reported as that same area.
            if (portion == ItemBoundsPortion.CheckBox)
                return base.GetItemRect(index, ItemBoundsPortion.ItemOnly);

            return base.GetItemRect(index, portion);
        }


        void DrawListItemText(Graphics graphics, string itemText, int columnIndex, int itemIndex, Color foreColor, ListItemStates itemState, Rectangle itemBounds, HorizontalAlignment horizAlign)
        {
            // Each flag is tested by masking, so other state bits set alongside it do not matter.
            bool selected = (itemState & ListItemStates.Selected) == ListItemStates.Selected;
            bool grayed = (itemState & ListItemStates.Grayed) == ListItemStates.Grayed;

            // Default foreground color. (is overridden when disabled or selected).
            Color foreColorDrawing = foreColor;
            // Grayed is checked first, so a disabled row that is also selected shows gray text on
            // the highlight background.
            if (grayed)
                foreColorDrawing = SystemColors.GrayText;                
            else if (selected)
                foreColorDrawing = SystemColors.HighlightText;

            // Determine alignment.
            ContentAlignmentEx contentAlign = ContentAlignmentEx.MiddleLeft;
            // Only three alignments come out, all vertically centered; any other value keeps
            // MiddleLeft.
            switch (horizAlign)
            {
                case HorizontalAlignment.Center:
                    contentAlign = ContentAlignmentEx.MiddleCenter;
                    break;

                case HorizontalAlignment.Left:
                    contentAlign = ContentAlignmentEx.MiddleLeft;
                    break;

                case HorizontalAlignment.Right:
                    contentAlign = ContentAlignmentEx.MiddleRight;
                    break;
            }

            // Give one space on each side of text.
            int spaceWidth = (int)graphics.MeasureString(" ", this.Font).Width;
            // Trims one space width, measured in the control's font, from each side before sizing
            // or drawing.
            itemBounds.Inflate(-spaceWidth, 0);

            // If the parameter value is in the second or third (editing) column then
            // make the font as large as possible.
            float fontSize = this.Font.Size;
            // With checkboxes column 0 holds the box, so the value shifts from column 1 to column
            // 2; only that column's text is scaled.
            int valuColumn = checkBoxes ? 2 : 1;
            if (columnIndex == valuColumn)
            {
                // The size is fitted to the trimmed bounds and alignment; a font of that size is
                // created for the single draw and disposed right after.
                fontSize = GraphicsEx.GetTextSizeToFit(graphics, itemText, this.Font, itemBounds, contentAlign, 6);

                using (Font sizedFont = new Font(this.Font.Name, fontSize, this.Font.Style))
                {
                    GraphicsEx.DrawString(graphics, itemText, sizedFont, foreColorDrawing, itemBounds, contentAlign);
                }
            }
            else
            {
                // Single line text, truncated with ellipsis.
                TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

                // contentAlign only ever holds MiddleLeft, MiddleCenter or MiddleRight here, so
                // just those three cases are reached.
                switch (contentAlign)
                {
                    case ContentAlignmentEx.MiddleLeft:
                        flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                        break;
                    case ContentAlignmentEx.TopLeft:
                        flags |= TextFormatFlags.Top | TextFormatFlags.Left;
                        break;
                    case ContentAlignmentEx.TopCenter:
                        flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                        break;
                    case ContentAlignmentEx.TopRight:
                        flags |= TextFormatFlags.Top | TextFormatFlags.Right;
                        break;
                    case ContentAlignmentEx.BottomLeft:
                        flags |= TextFormatFlags.Bottom | TextFormatFlags.Left;
                        break;
                    case ContentAlignmentEx.BottomCenter:
                        flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                        break;
                    case ContentAlignmentEx.BottomRight:
                        flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                        break;
                    case ContentAlignmentEx.MiddleCenter:
                        flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                        break;
                    case ContentAlignmentEx.MiddleRight:
                        flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                        break;
                }

                // Other columns draw in the control's own font size on a single line, with an
                // ellipsis at the end when the text does not fit.
                TextRenderer.DrawText(graphics, itemText, this.Font, itemBounds, foreColorDrawing, flags);
            }
        }


        protected override void OnDrawColumnHeader(DrawListColumnHeaderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = e.Bounds;

            // Background.
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                // Header background uses the control's BackColor, not the row colors.
                g.FillRectangle(brush, rc);
            }

            // A DimGray rule along the last pixel row separates the headers from the rows.
            using (Pen pen = new Pen(Color.DimGray))
            {
                // Bottom line.
                g.DrawLine(pen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);

                // If drawing checkboxes then draw an extra line to the right of the first column header.
                if (e.ColumnIndex == 0 && checkBoxes)
                {
                    // With checkboxes a white vertical line marks the right edge of column 0; it
                    // stops at Bottom - 2 so the gray bottom rule stays intact.
                    pen.Color = Color.White;
                    g.DrawLine(pen, rc.Right - 1, rc.Y, rc.Right - 1, rc.Bottom - 2);
                }
            }

            // Determine alignment.
            ContentAlignmentEx contentAlign = ContentAlignmentEx.MiddleLeft;
            switch (e.Header.TextAlign)
            {
                case HorizontalAlignment.Center:
                    contentAlign = ContentAlignmentEx.MiddleCenter;
                    break;

                case HorizontalAlignment.Left:
                    contentAlign = ContentAlignmentEx.MiddleLeft;
                    break;

                case HorizontalAlignment.Right:
                    contentAlign = ContentAlignmentEx.MiddleRight;
                    break;
            }

            // Base font.
            float fontSize;
            // The bold base font is only used to measure the spacing and the fitting size, and is
            // disposed before the sized font is built.
            using (Font font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold))
            {
                // Give one space on each side of text.
                int spaceWidth = (int)g.MeasureString(" ", font).Width;
                rc.Inflate(-spaceWidth, 0);

                // Set the font size to the maximum possible.
                fontSize = GraphicsEx.GetTextSizeToFit(g, e.Header.Text, font, rc, contentAlign, 8);
            }
            // Header text is drawn bold at the fitted size in ForeColor, or in GrayText when the
            // control is disabled.
            using (Font fontUpdated = new Font(this.Font.Name, fontSize, FontStyle.Bold))
            {
                // Draw column header.
                Color colColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
                GraphicsEx.DrawString(g, e.Header.Text, fontUpdated, colColor, rc, contentAlign);
            }
        }


        protected override void OnDrawItem(DrawListItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = e.Bounds;

            // Fill the background color.
            bool selected = (e.State & ListItemStates.Selected) == ListItemStates.Selected;
            // Selected rows use Highlight; otherwise even indices, or any row when no alternate
            // color is set, use Window, so with an alternate color row 3 is tinted and row 4 is
            // not.
            if (selected)
            {
                // Selected background.
                e.DrawBackground(SystemColors.Highlight);
            }
            else
            {
                // Alternating background.
                if ((e.ItemIndex % 2 == 0) || alternateColor == Color.Empty)
                {
                    // Normal background.
                    e.DrawBackground(SystemColors.Window);
                }
                else
                {
                    e.DrawBackground(alternateColor);
                }
            }

            // Bottom line.
            using (Pen pen = new Pen(Color.DimGray))
            {
                // Drawn after the background so the fill does not cover the rule.
                g.DrawLine(pen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
            }

            // Get base rectangle.
            Rectangle rcImage = GetItemRect(e.ItemIndex, ItemBoundsPortion.ItemOnly);

            // Draw checkbox.
            if (this.checkBoxes)
            {
                // Checkbox attributes (transparency).
                ImageAttributes imgAttrib = new ImageAttributes();
                // Magenta pixels in the bitmaps become transparent, letting the row background
                // show through.
                imgAttrib.SetColorKey(Color.Magenta, Color.Magenta);

                // Resize rectangle to fit checkbox.
                rcImage.Width -= 1;
                // Shrinking by one pixel keeps the image off the last pixel row, where the bottom
                // rule was just drawn.
                rcImage.Height -= 1;

                if (e.ListItem.Checked)
                {
                    g.DrawImage(checkBoxChecked, rcImage, 0, 0, checkBoxChecked.Width, checkBoxChecked.Height, GraphicsUnit.Pixel, imgAttrib);
                    // Returning here means column 0 shows only the box, never the item text, when
                    // checkboxes are on.
                    return;
                }

                g.DrawImage(checkBoxUnchecked, rcImage, 0, 0, checkBoxUnchecked.Width, checkBoxUnchecked.Height, GraphicsUnit.Pixel, imgAttrib);
                return;
            }

            // Item text.
            HorizontalAlignment textAlign = HorizontalAlignment.Left;
            // With no columns the text stays left aligned; otherwise column 0's header alignment
            // applies.
            if (e.ListItem.list.Columns.Count > 0)
                textAlign = e.ListItem.list.Columns[0].TextAlign;

            // Column index 0 never matches the value column, so item text keeps the normal font
            // size and is cut with an ellipsis.
            DrawListItemText(g, e.ListItem.Text, 0, e.ItemIndex, e.ListItem.ForeColor, e.State, rcImage, textAlign);
        }


        /// <summary>
        /// Repeats OnDrawItem's background and bottom-rule rules for each further column so a whole
        /// row looks the same; the text then goes through DrawListItemText with this column's index
        /// and alignment.
        /// </summary>
        protected override void OnDrawSubItem(DrawListSubItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rcClip = e.Bounds;
            // Fill the background color.
            bool selected = (e.ItemState & ListItemStates.Selected) == ListItemStates.Selected;
            if (selected)
            {
                // Selected background.
                e.DrawBackground(SystemColors.Highlight);
            }
            else
            {
                // Alternating background.
                if ((e.ItemIndex % 2 == 0) || alternateColor == Color.Empty)
                {
                    // Normal background.
                    e.DrawBackground(SystemColors.Window);
                }
                else
                {
                    e.DrawBackground(alternateColor);
                }
            }

            // Bottom line.
            using (Pen pen = new Pen(Color.DimGray))
            {
                g.DrawLine(pen, rcClip.X, rcClip.Bottom - 1, rcClip.Right, rcClip.Bottom - 1);
            }

            // Item text.
            DrawListItemText(g, e.SubItem.Text, e.ColumnIndex, e.SubItem.Index, e.Item.ForeColor, e.ItemState, rcClip, e.Header.TextAlign);
        }


        /// <summary>
        /// Moves one full page down and does nothing once CanScrollNext is false.
        /// </summary>
        public void ScrollNextPage()
        {
            if (this.CanScrollNext)
                this.TopIndex += ViewableItemCount;
        }


        /// <summary>
        /// Moves one full page up and does nothing once CanScrollPrevious is false.
        /// </summary>
        public void ScrollPreviousPage()
        {
            if (this.CanScrollPrevious)
                this.TopIndex -= ViewableItemCount;
        }


        /// <summary>
        /// Goes through the property so the list repaints; with ShouldSerializeAlternateItemColor
        /// it follows the Windows Forms designer's Reset and ShouldSerialize naming pattern.
        /// </summary>
        void ResetAlternateItemColor()
        {
            this.AlternateItemColor = Color.Empty;
        }


        bool ShouldSerializeAlternateItemColor()
        {
            return alternateColor != Color.Empty;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each bitmap is disposed and then set to null, so a later call finds null and
                // skips it.
                if (this.checkBoxChecked != null)
                {
                    this.checkBoxChecked.Dispose();
                    this.checkBoxChecked = null;
                }
                if (this.checkBoxUnchecked != null)
                {
                    this.checkBoxUnchecked.Dispose();
                    this.checkBoxUnchecked = null;
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base class is disposed last, after this control's own resources.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
