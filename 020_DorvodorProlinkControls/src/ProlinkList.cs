using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;

using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using MeasureItemEventArgs = Dorvodor.CE.Windows.Forms.MeasureItemEventArgs;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Represents a Windows listview control.
    /// </summary>
    public class ProlinkList : TouchList
    {
        /// <summary>
        /// Indent used to place SubText at when ShowSubText is true.
        /// </summary>
        private const int SubTextIndent = 8;

        /// <summary>
        /// Size of spacing around Text and SubText elements.
        /// </summary>
        private const int Padding = 4;

        /// <summary>
        /// The constant of the size of the both the width and height of the
        /// CheckBox fields renderend when CheckBoxes is true.
        /// </summary>
        private const int CheckBoxSize = 24;

        /// <summary>
        /// The list of columns belonging to this ProlinkList.
        /// </summary>
        private ProlinkListColumnHeaderCollection columns;

        /// <summary>
        /// The list of items belonging to this ProlinkList.
        /// </summary>
        private ProlinkListItemCollection items;

        /// <summary>
        /// The alpha list of images to use for rendering.
        /// </summary>
        private AlphaImageList alphaImageList;

        /// <summary>
        /// The list of icons to use for rendering.
        /// </summary>
        private ProlinkIconList iconList;

        /// <summary>
        /// The check box used for rendering when the item is checked.
        /// </summary>
        private AlphaImage alphaImageCheckBoxChecked;

        /// <summary>
        /// The check box used for rendering when the item is not checked.
        /// </summary>
        private AlphaImage alphaImageCheckBoxUnchecked;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProlinkList"/> class.
        /// </summary>
        public ProlinkList()
        {
            // Replaces any collection the BaseColumns or BaseItems getters created earlier. Those
            // getters can run before this body does, while the fields are still null.
            this.columns = new ProlinkListColumnHeaderCollection(this);
            this.items = new ProlinkListItemCollection(this);
            this.Font = new Font("Tahoma", 12.0F, FontStyle.Regular);
            this.ItemHeight = 50;

            // The checkbox images load only on Windows CE. On other platforms both fields stay
            // null, and DrawItemInternal falls back to a gray filled square.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                this.alphaImageCheckBoxChecked = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Checkbox Checked 24x24.png");
                this.alphaImageCheckBoxUnchecked = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Checkbox Unchecked 24x24.png");
            }
        }

        /// <summary>
        /// See <see cref="TouchList.BaseColumns"/>.
        /// </summary>
        public override IList<TouchListColumnHeader> BaseColumns
        {
            get
            {
                // Null only if this is read before the constructor body has run.
                if (this.columns == null)
                {
                    this.columns = new ProlinkListColumnHeaderCollection(this);
                }

                // NOTE: For some reason, the TouchListColumnHeaderCollection
                // class derived from a typed CollectionBase and I cannot for the
                // life of me figure out how to return a generic IList from it.
                // Thus the call to new List<T> and the Cast...
                return new List<TouchListColumnHeader>(this.columns.Cast<TouchListColumnHeader>());
            }
        }

        /// <summary>
        /// See <see cref="TouchList.BaseItems"/>.
        /// </summary>
        public override IList<TouchListItem> BaseItems
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new ProlinkListItemCollection(this);
                }

                // Returns a new list on every call, so adding to or removing from the result does
                // not change Items. OfType drops any entry that is not a TouchListItem.
                return this.items.OfType<TouchListItem>().ToList();
            }
        }

        /// <summary>
        /// Gets a list of checked items in this list.
        /// </summary>
        public List<ProlinkListItem> CheckedItems
        {
            get
            {
                List<ProlinkListItem> checkedItems = new List<ProlinkListItem>();

                // Items come back in list order, in a new list each time; no checked items gives
                // an empty list, not null.
                foreach (ProlinkListItem item in this.Items)
                {
                    if (item.Checked)
                    {
                        checkedItems.Add(item);
                    }
                }

                return checkedItems;
            }
        }

        /// <summary>
        /// Gets the list of columns belonging to this ProlinkList.
        /// </summary>
        public ProlinkListColumnHeaderCollection Columns
        {
            get { return this.columns; }
        }

        /// <summary>
        /// Gets the list of items belonging to this ProlinkList.
        /// </summary>
        public ProlinkListItemCollection Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Gets or sets the <see cref="AlphaImageList"/> used for rendering icons
        /// for each item in the list.
        /// </summary>
        public AlphaImageList AlphaImageList
        {
            get { return this.alphaImageList; }

            set
            {
                if (this.alphaImageList != value)
                {
                    this.alphaImageList = value;

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProlinkIconList"/> used for rendering
        /// icons for each item in the list.
        /// </summary>
        public ProlinkIconList IconList
        {
            get { return this.iconList; }

            set
            {
                if (this.iconList != value)
                {
                    this.iconList = value;

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public ProlinkListItem SelectedItem
        {
            get
            {
                // An index of -1 or past the end gives null rather than an exception.
                if ((this.SelectedIndex >= 0) && (this.SelectedIndex < this.items.Count))
                {
                    return this.items[this.SelectedIndex];
                }

                return null;
            }

            set
            {
                // If no item matches, SelectedIndex is left unchanged.
                foreach (ProlinkListItem item in this.items)
                {
                    if (item == value)
                    {
                        this.SelectedIndex = this.items.IndexOf(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="TouchList.BuildItemForRow"/>.
        /// </summary>
        protected override TouchListItem BuildItemForRow(object row)
        {
            string text = string.Empty;

            // The DisplayMember property must exist on every row. A null value gives empty text.
            if ((this.DisplayMember != null) && (this.DisplayMember != string.Empty))
            {
                text = Convert.ToString(this.properties[this.DisplayMember].GetValue(row));
            }
            else
            {
                text = row.ToString();
            }

            ProlinkListItem triItem = new ProlinkListItem(text);
            triItem.Tag = row;
            // Building an item also appends it to Items; the caller must not add it again.
            this.items.Add(triItem);
            return triItem;
        }

        /// <summary>
        /// See <see cref="TouchList.CheckBoxHeaderHitTest"/>.
        /// </summary>
        protected override bool CheckBoxHeaderHitTest(int x, int y)
        {
            int columnIndex = this.GetColumnAt(x, y);

            // Only the first column draws a header checkbox, so every other column misses.
            if (columnIndex == 0)
            {
                return GetHeaderCheckBoxBounds(columnIndex).Contains(x, y);
            }

            return false;
        }

        /// <summary>
        /// See <see cref="TouchList.CheckBoxItemHitTest"/>.
        /// </summary>
        protected override bool CheckBoxItemHitTest(int x, int y)
        {
            int itemIndex = this.GetItemAt(x, y);

            if (itemIndex != -1)
            {
                Rectangle bounds = GetItemCheckBoxBounds(itemIndex);
                Rectangle itemBounds = this.GetItemRectangle(itemIndex);
                // The hit area runs from the row's left edge to SubTextIndent past the checkbox,
                // over the full row height. For a row at x 0 the checkbox ends at 28, so taps at x
                // 0 to 35 toggle it.
                bounds = new Rectangle(itemBounds.X, itemBounds.Y, bounds.Right + SubTextIndent, itemBounds.Height);

                return bounds.Contains(x, y);
            }

            return false;
        }

        /// <summary>
        /// See <see cref="Control.Dispose"/>.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A list assigned through AlphaImageList is disposed with this control, so it must
                // not be shared with a control that outlives this one. IconList is not disposed
                // here.
                if (this.alphaImageCheckBoxChecked != null)
                {
                    this.alphaImageCheckBoxChecked.Dispose();
                }

                if (this.alphaImageCheckBoxUnchecked != null)
                {
                    this.alphaImageCheckBoxUnchecked.Dispose();
                }

                if (this.alphaImageList != null)
                {
                    this.alphaImageList.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// See <see cref="TouchList.OnClearItems"/>.
        /// </summary>
        protected override void OnClearItems()
        {
            this.Items.Clear();

            base.OnClearItems();
        }

        /// <summary>
        /// See <see cref="TouchList.OnDrawColumnHeader"/>.
        /// </summary>
        protected override void OnDrawColumnHeader(DrawTouchListColumnHeaderEventArgs e)
        {
            this.DrawColumnHeaderInternal(e);
            base.OnDrawColumnHeader(e);
        }

        /// <summary>
        /// See <see cref="TouchList.OnDrawItem"/>.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            this.DrawItemInternal(e);
            base.OnDrawItem(e);
        }

        /// <summary>
        /// See <see cref="TouchList.OnDrawSubItem"/>.
        /// </summary>
        protected override void OnDrawSubItem(DrawTouchListSubItemEventArgs e)
        {
            this.DrawSubItemInternal(e);
            base.OnDrawSubItem(e);
        }

        /// <summary>
        /// See <see cref="ListBox.OnMeasureItem"/>.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            ProlinkListItem item = this.Items[e.Index];

            // This is the text width available for wrapping, and it must mirror the offsets
            // DrawItemInternal applies. Example: ItemWidth 240 and a 16 px scrollbar give 220; the
            // first row leaves 208, checkboxes leave 180, and a 32 px alpha image leaves 144.
            int maximumWidth = e.ItemWidth - Padding - vScroll.Size.Width;

            if (this.BaseColumns.Count > 1)
            {
                // With several columns, the row's own text lives only in column 0, so that width
                // replaces the figure above and the scrollbar is not subtracted.
                maximumWidth = this.GetColumnRectangle(0).Width;
            }

            if (e.Index == 0)
            {
                // The first row gives up 4 more pixels than the others.
                maximumWidth -= (SubTextIndent + 4);
            }
            else
            {
                maximumWidth -= SubTextIndent;
            }

            if (this.CheckBoxes)
            {
                maximumWidth -= CheckBoxSize + Padding;
            }

            if (item.ImageIndex != -1)
            {
                if (this.AlphaImageList != null)
                {
                    maximumWidth -= (Padding + this.AlphaImageList.ImageSize.Width);
                }
                else if (this.ImageList != null)
                {
                    maximumWidth -= (Padding + this.ImageList.ImageSize.Width);
                }
            }

            TextFormatFlags textFlags = TextFormatFlags.NoPrefix;

            // These flags must match the ones DrawItemInternal uses, or the measured height and
            // the drawn text disagree. Variable mode wraps; fixed mode keeps one line with an
            // ellipsis.
            if (this.DrawMode == DrawMode.OwnerDrawVariable)
            {
                textFlags |= TextFormatFlags.WordBreak;
            }
            else
            {
                textFlags |= (TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }

            // Empty text is measured as a single space so the row still gets one line of height.
            string text = string.IsNullOrEmpty(item.Text) ? " " : item.Text;
            Size proposedSize = new Size(maximumWidth, e.ItemHeight);
            Size size = TextRenderer.MeasureText(e.Graphics, text, item.Font, proposedSize, textFlags);
            // Example: 20 px of text gives a 28 px row, and 16 px of SubText below it makes 44.
            e.ItemHeight = Padding + size.Height + Padding;

            if (item.ShowSubText)
            {
                string subText = string.IsNullOrEmpty(item.SubText) ? " " : item.SubText;
                Size subSize = TextRenderer.MeasureText(e.Graphics, subText, item.SubFont, proposedSize, textFlags);
                e.ItemHeight += subSize.Height;
            }

            // Check to see if the column sub item height is bigger than the
            // measured item height. If so, set to this value.
            if (this.DrawMode == DrawMode.OwnerDrawVariable)
            {
                // Column 0 was measured above; sub-items with no matching column are ignored.
                for (int colIndex = 1; colIndex < item.SubItems.Count; colIndex++)
                {
                    if (colIndex < BaseColumns.Count)
                    {
                        ProlinkListSubItem subItem = item.SubItems[colIndex];
                        Rectangle columnRect = this.GetColumnRectangle(colIndex);

                        text = string.IsNullOrEmpty(subItem.Text) ? " " : subItem.Text;
                        // Each column is measured against its own width, so a narrow column can
                        // force a taller row.
                        proposedSize = new Size(columnRect.Width, e.ItemHeight);
                        size = TextRenderer.MeasureText(e.Graphics, text, item.Font, proposedSize, textFlags);
                        int height = Padding + size.Height + Padding;

                        if (e.ItemHeight < height)
                        {
                            e.ItemHeight = height;
                        }
                    }
                }
            }

            base.OnMeasureItem(e);
        }

        /// <summary>
        /// See <see cref="TouchList.OnVerticalScrollEnded"/>.
        /// </summary>
        protected override void OnVerticalScrollEnded(EventArgs e)
        {
            // Sub-item images are skipped while scrolling; this repaint draws them once scrolling
            // stops.
            this.Invalidate();

            base.OnVerticalScrollEnded(e);
        }

        /// <summary>
        /// See <see cref="TouchList.DrawColumnHeader"/>.
        /// </summary>
        internal void DrawColumnHeaderInternal(DrawTouchListColumnHeaderEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            ProlinkListColumnHeader columnHeader = this.Columns[e.ColumnIndex];

            e.DrawBackground();

            // Render the header CheckBox if selected column is Columns[0] and
            // CheckBoxes is true.
            if (this.CheckBoxes && (e.ColumnIndex == 0))
            {
                // Text in this column starts after Padding, the checkbox and Padding again, 32 px
                // in from the column's left.
                bounds.X += Padding;
                bounds.Width -= Padding;

                CheckBoxExRenderer.DrawCheckBox(e.Graphics, bounds, Color.Empty, SystemColors.ControlText, string.Empty, columnHeader.Font, TextFormatFlags.Default, null, Color.Empty, false, this.GetHeaderCheckBoxState(columnHeader.Checked));

                bounds.X += CheckBoxSize;
                bounds.Width -= CheckBoxSize;
            }

            bounds.X += Padding;
            bounds.Width -= Padding;
            TextFormatFlags textFlags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

            if (columnHeader.Multiline)
            {
                textFlags |= TextFormatFlags.WordBreak;
            }
            else
            {
                textFlags |= TextFormatFlags.SingleLine;
            }

            // Left adds nothing because Left is already in the flags.
            switch (columnHeader.TextAlign)
            {
                case HorizontalAlignment.Center:
                    textFlags |= TextFormatFlags.HorizontalCenter;
                    break;

                case HorizontalAlignment.Left:
                    break;

                case HorizontalAlignment.Right:
                    textFlags |= TextFormatFlags.Right;
                    break;
            }

            TextRenderer.DrawText(e.Graphics, columnHeader.Text, columnHeader.Font, bounds, SystemColors.ControlText, textFlags);
        }


        /// <summary>
        /// See <see cref="TouchList.DrawItem"/>.
        /// </summary>
        internal void DrawItemInternal(DrawItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;

            // With several columns, this draws only column 0; DrawSubItemInternal draws the rest.
            if (this.BaseColumns.Count > 1)
            {
                Rectangle columnBounds = this.GetColumnRectangle(0);
                bounds.Width = columnBounds.Width;
            }
            else
            {
                if (vScroll.Visible)
                {
                    bounds.Width -= vScroll.Width;
                }
            }

            ProlinkListItem item = (ProlinkListItem)this.BaseItems[e.Index];
            bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            // Render the background
            if (isSelected)
            {
                // Background priority: selected, then focused, then the background image, then
                // BackColor. A transparent BackColor paints nothing.
                e.DrawBackground(ProlinkColors.Highlight);
            }
            else if (item.Focused == true)
            {
                e.DrawBackground(Color.Gainsboro);
            }
            else if (this.BackgroundImage != null)
            {
                // Source and destination rectangles are the same, so each row shows the part of
                // the image behind it and the image stays fixed to the control.
                e.Graphics.DrawImage(this.BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
            }
            else if (e.BackColor != Color.Transparent)
            {
                e.DrawBackground(e.BackColor);
            }

            Color textColor = this.GetTextColor(e.ForeColor, e.State);

            // Render the CheckBox, if necessary
            if (this.CheckBoxes)
            {
                Rectangle checkBoxRectangle = this.GetItemCheckBoxBounds(e.Index);
                CheckBoxState checkBoxState = this.GetItemCheckBoxState(e.State);
                AlphaImage alphaCheckBox = null;

                switch (checkBoxState)
                {
                    case CheckBoxState.UncheckedNormal:
                        alphaCheckBox = this.alphaImageCheckBoxUnchecked;
                        break;

                    case CheckBoxState.CheckedNormal:
                        alphaCheckBox = this.alphaImageCheckBoxChecked;
                        break;
                }

                // Disabled states, and platforms where the images were not loaded, draw a gray
                // square instead.
                if (alphaCheckBox == null)
                {
                    using (Brush brush = new SolidBrush(SystemColors.GrayText))
                    {
                        e.Graphics.FillRectangle(brush, checkBoxRectangle);
                    }
                }
                else
                {
                    alphaCheckBox.Draw(e.Graphics, checkBoxRectangle);
                }

                // Right is an absolute coordinate, X + Padding + 24. For rows at x 0 this moves
                // the text 28 px right.
                bounds.X += checkBoxRectangle.Right;
                bounds.Width -= checkBoxRectangle.Right;
            }

            // Render the icon for the item, if necessary
            if (this.AlphaImageList != null)
            {
                if (item.ImageIndex != -1)
                {
                    Rectangle imageBounds = new Rectangle(bounds.X + Padding, bounds.Y + ((bounds.Height - this.AlphaImageList.ImageSize.Height) / 2), this.AlphaImageList.ImageSize.Width, this.AlphaImageList.ImageSize.Height);
                    AlphaImage alphaImage = this.AlphaImageList.Images[item.ImageIndex];
                    alphaImage.Draw(e.Graphics, imageBounds);
                }

                // The icon width is reserved even when the item has no image, so text stays lined
                // up with rows that do have one.
                bounds.X += this.AlphaImageList.ImageSize.Width;
                bounds.Width -= this.AlphaImageList.ImageSize.Width;
            }
            else if (this.ImageList != null)
            {
                if (item.ImageIndex != -1)
                {
                    Rectangle imageBounds = new Rectangle(bounds.X + Padding, bounds.Y + ((bounds.Height - this.ImageList.ImageSize.Height) / 2), this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
                    Image image = this.ImageList.Images[item.ImageIndex];
                    Rectangle imageSize = new Rectangle(0, 0, this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
                    e.Graphics.DrawImage(image, imageBounds, imageSize, GraphicsUnit.Pixel);
                }

                bounds.X += this.ImageList.ImageSize.Width;
                bounds.Width -= this.ImageList.ImageSize.Width;
            }
            else if (this.IconList != null)
            {
                if (item.ImageIndex != -1)
                {
                    Icon icon = this.IconList.Icons[item.ImageIndex];
                    if (icon != null)
                        e.Graphics.DrawIcon(icon, bounds.X + Padding, bounds.Y + ((bounds.Height - this.IconList.IconSize.Height) / 2));
                }

                bounds.X += this.IconList.IconSize.Width;
                bounds.Width -= this.IconList.IconSize.Width;
            }

            // Render the separator, if necessary
            if (item.ShowSeparator && !isSelected)
            {
                // The separator uses the full row bounds, not the narrowed ones. It starts 8 px in
                // and, with a single column, ends 9 px short of the right edge.
                int x2 = e.Bounds.Right;

                if (this.Columns.Count < 2)
                {
                    x2 = e.Bounds.Right - Padding - Padding - 1;
                }

                using (Pen pen = new Pen(Color.Gray))
                {
                    e.Graphics.DrawLine(pen, e.Bounds.X + Padding + Padding, e.Bounds.Bottom - 1, x2, e.Bounds.Bottom - 1);
                }
            }

            // Render the Text and SubText, if necessary
            bounds.X += SubTextIndent + Padding;
            // Text starts 12 px past the icon or checkbox.
            bounds.Width -= SubTextIndent + Padding;

            TextFormatFlags textFlags = TextFormatFlags.NoPrefix;

            if (this.DrawMode == DrawMode.OwnerDrawVariable)
            {
                textFlags |= TextFormatFlags.WordBreak;
            }
            else
            {
                textFlags |= (TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }

            string text = string.IsNullOrEmpty(item.Text) ? " " : item.Text;
            Size proposedSize = new Size(bounds.Width, bounds.Height);
            Size size = TextRenderer.MeasureText(e.Graphics, text, item.Font, proposedSize, textFlags);
            string subText = string.IsNullOrEmpty(item.SubText) ? " " : item.SubText;
            // SubText is limited to the height left below Text.
            Size subProposedSize = new Size(bounds.Width, bounds.Height - size.Height);
            Size subSize = Size.Empty;

            if (item.ShowSubText)
            {
                subSize = TextRenderer.MeasureText(e.Graphics, subText, item.SubFont, subProposedSize, textFlags);
            }

            // Centers Text and SubText as a block. Example: a 50 px row with 20 px Text and 16 px
            // SubText moves down (50 - 36) / 2 = 7.
            bounds.Y += (bounds.Height - (size.Height + subSize.Height)) / 2;
            TextRenderer.DrawText(e.Graphics, item.Text, item.Font, bounds, textColor, textFlags);

            if (item.ShowSubText)
            {
                // SubText sits directly under Text, indented a further SubTextIndent.
                Rectangle subBounds = bounds;
                subBounds.X += SubTextIndent;
                subBounds.Y += size.Height;
                subBounds.Height -= size.Height;
                subBounds.Width -= SubTextIndent;
                Color subColor = this.GetTextColor(item.SubColor, e.State);
                TextRenderer.DrawText(e.Graphics, item.SubText, item.SubFont, subBounds, subColor, textFlags);
            }
        }

        /// <summary>
        /// Draws a sub-item in the ProlinkList.
        /// </summary>
        /// <param name="e">
        /// A <see cref="TouchListSubItem"/> that contains the event data.
        /// </param>
        internal void DrawSubItemInternal(DrawTouchListSubItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            ProlinkListItem item = this.Items[e.ItemIndex];
            ProlinkListSubItem subItem = item.SubItems[e.SubItemIndex];
            ProlinkListColumnHeader columnHeader = this.Columns[e.ColumnIndex];
            bool isSelected = (e.ItemState & DrawItemState.Selected) == DrawItemState.Selected;

            // Render the background
            if (isSelected)
            {
                e.DrawBackground(ProlinkColors.Highlight);
            }
            else if (item.Focused == true)
            {
                e.DrawBackground(Color.Gainsboro);
            }
            else if (this.BackgroundImage != null)
            {
                e.Graphics.DrawImage(this.BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
            }
            else if (subItem.BackColor != Color.Transparent)
            {
                e.DrawBackground(subItem.BackColor);
            }

            // Need to shring width to accommodate scrollbar for last sub item
            if (e.ColumnIndex == this.Columns.Count - 1)
            {
                // Only the last column reaches under the scrollbar, so only it is narrowed.
                if (vScroll.Visible)
                {
                    bounds.Width -= vScroll.Width;
                }
            }
          
            // Render the icon for the sub item, if necesscary.
            if (subItem.ImageIndex != -1)
            {
                if (subItem.AlphaImageList != null && subItem.ImageIndex < subItem.AlphaImageList.Images.Count)
                {
                    // With no text the image is centered. Example: an 80 px column and a 24 px
                    // image give an offset of 28.
                    if (string.IsNullOrEmpty(subItem.Text))
                    {
                        int imageBoundsOffset = (bounds.Width - subItem.AlphaImageList.ImageSize.Width) / 2;
                        bounds.X += imageBoundsOffset;
                        bounds.Width -= imageBoundsOffset;
                    }
                    else
                    {
                        bounds.X += Padding;
                        bounds.Width -= Padding;
                    }

                    // Only render if scrollEngine is not scrolling for performance reasons.
                    if (!this.scrollEngine.Scrolling)
                    {
                        Rectangle imageBounds = new Rectangle(bounds.X, bounds.Y + ((bounds.Height - subItem.AlphaImageList.ImageSize.Height) / 2), subItem.AlphaImageList.ImageSize.Width, subItem.AlphaImageList.ImageSize.Height);
                        AlphaImage alphaImage = subItem.AlphaImageList.Images[subItem.ImageIndex];
                        alphaImage.Draw(e.Graphics, imageBounds);
                    }
                    
                    // The image width is reserved even while scrolling, so text does not shift
                    // when scrolling ends.
                    bounds.X += subItem.AlphaImageList.ImageSize.Width;
                    bounds.Width -= subItem.AlphaImageList.ImageSize.Width;
                }
                else if (subItem.ImageList != null && subItem.ImageIndex < subItem.ImageList.Images.Count)
                {
                    // The index check above keeps this lookup within Images.
                    Image image = subItem.ImageList.Images[subItem.ImageIndex];

                    if (string.IsNullOrEmpty(subItem.Text))
                    {
                        int imageBoundsOffset = (bounds.Width - image.Width) / 2;
                        bounds.X += imageBoundsOffset;
                        bounds.Width -= imageBoundsOffset;
                    }
                    else
                    {
                        bounds.X += Padding;
                        bounds.Width -= Padding;
                    }

                    Rectangle imageBounds = new Rectangle(bounds.X, bounds.Y + ((bounds.Height - image.Height) / 2), image.Width, image.Height);
                    // The top-left pixel is treated as the transparent color. Images in this list
                    // must be Bitmaps, or the cast throws.
                    Color color = ((Bitmap)image).GetPixel(0, 0);
                    System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
                    imageAttr.SetColorKey(color, color);
                    e.Graphics.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttr);
                    bounds.X += image.Width;
                    bounds.Width -= image.Width;
                }
            }

            // Render the separator, if necessary
            if (item.ShowSeparator && !isSelected)
            {
                int x2 = e.Bounds.Right;

                // Only the last column's separator stops short of the right edge; the others run
                // to their edge so separators join across columns.
                if (e.SubItemIndex == this.Columns.Count - 1)
                {
                    x2 = e.Bounds.Right - Padding - Padding - 1;
                }

                using (Pen pen = new Pen(Color.Gray))
                {
                    // Starts at the column's own left edge, with no indent, so it continues the
                    // line drawn for column 0.
                    e.Graphics.DrawLine(pen, e.Bounds.X, e.Bounds.Bottom - 1, x2, e.Bounds.Bottom - 1);
                }
            }
            
            // Render the Text and SubText, if necessary
            bounds.Inflate(-Padding, 0);
            Color  subColor = this.GetTextColor(subItem.ForeColor, e.ItemState);
            TextFormatFlags textFlags = TextFormatFlags.NoPrefix;

            if (this.DrawMode == DrawMode.OwnerDrawVariable)
            {
                textFlags |= TextFormatFlags.WordBreak;
            }
            else
            {
                textFlags |= (TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }

            switch (columnHeader.TextAlign)
            {
                case HorizontalAlignment.Center:
                    textFlags |= TextFormatFlags.HorizontalCenter;
                    break;

                case HorizontalAlignment.Left:
                    break;

                case HorizontalAlignment.Right:
                    textFlags |= TextFormatFlags.Right;
                    break;
            }

            Font font = (Font)subItem.Font.Clone();

            // This will modify the font of the text and use up more CPU cycles
            // but when the user has specified to autoshrink we need to respect that.
            if (subItem.AutoShrinkTextToFit)
            {
                // The loop only replaces the local font, so subItem.Font keeps its size for later
                // draws.
                Size availableSpace = new Size(bounds.Width, bounds.Height);
                Size measured = TextRenderer.MeasureText(e.Graphics, subItem.Text, font, availableSpace, textFlags);
                // Shrinks one point per step until the text fits or the size is 7 or less.
                // Example: 12 pt reaches 7 after at most five steps, and the text may still not
                // fit.
                while ((measured.Width > bounds.Width || measured.Height > bounds.Height) && font.Size > 7F)
                {
                    Font smallerFont = new Font(font.Name, font.Size - 1, font.Style);
                    font.Dispose();
                    font = smallerFont;
                    measured = TextRenderer.MeasureText(e.Graphics, subItem.Text, font, availableSpace, textFlags);
                }
            }

            // We set this AFTER the autoshrink check, to make sure that when we
            // go to render the text we use adjusted font height. It will be
            // centered properly.
            textFlags |= TextFormatFlags.VerticalCenter;
            
            TextRenderer.DrawText(e.Graphics, subItem.Text, font, bounds, subColor, textFlags);
            font.Dispose();
        }

        /// <summary>
        /// Gets the bounds for the Header CheckBox region for rendering the
        /// CheckBox image.
        /// </summary>
        /// <param name="index">
        /// The index of the column header to get the CheckBox bounds for.
        /// </param>
        /// <returns>
        /// A <see cref="Rectangle"/> that represents the bounds for the header
        /// CheckBox.
        /// </returns>
        private Rectangle GetHeaderCheckBoxBounds(int index)
        {
            Rectangle columnHeaderBounds = this.GetColumnRectangle(index);

            if (columnHeaderBounds != Rectangle.Empty)
            {
                // Centered vertically in the header. Example: a 40 px header puts the box 8 px
                // down.
                return new Rectangle(columnHeaderBounds.X + Padding, columnHeaderBounds.Y + ((columnHeaderBounds.Height - CheckBoxSize) / 2), CheckBoxSize, CheckBoxSize);
            }

            // An empty rectangle contains no point, so a missing column never registers a hit.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the bounds for the checkbox region for rendering the checkbox
        /// image.
        /// </summary>
        /// <param name="index">
        /// The index of the item to get the checkbox bounds for.
        /// </param>
        /// <returns>
        /// A <see cref="Rectangle"/> that represents the bounds for the
        /// checkbox.
        /// </returns>
        private Rectangle GetItemCheckBoxBounds(int index)
        {
            Rectangle itemBounds = this.GetItemRectangle(index);

            if (itemBounds != Rectangle.Empty)
            {
                // Example: a 50 px row puts the 24 px box 13 px down, 4 px in from the left.
                return new Rectangle(itemBounds.X + Padding, itemBounds.Y + ((itemBounds.Height - CheckBoxSize) / 2), CheckBoxSize, CheckBoxSize);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the state of the Header CheckBox based on property settings and
        /// the Header CheckBox "check state"
        /// </summary>
        /// <param name="isChecked">
        /// The "check state" of the Header CheckBox being queried.
        /// </param>
        /// <returns>
        /// A <see cref="CheckBoxState"/> indicating the state of the Header
        /// CheckBox.
        /// </returns>
        private CheckBoxState GetHeaderCheckBoxState(bool isChecked)
        {
            // The header state follows the control's Enabled property. Item states come from the
            // draw state flags instead.
            if (this.Enabled)
            {
                return isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
            }

            return isChecked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
        }

        /// <summary>
        /// Gets the state of the item CheckBox based on property settings and
        /// the item CheckBox "check state."
        /// </summary>
        /// <param name="state">
        /// The "check state" of the item CheckBox being queried.
        /// </param>
        /// <returns>
        /// A <see cref="CheckBoxState"/> indicating the state of the item
        /// CheckBox.
        /// </returns>
        private CheckBoxState GetItemCheckBoxState(DrawItemState state)
        {
            bool isChecked = (state & DrawItemState.Checked) == DrawItemState.Checked;
            bool isDisabled = (state & DrawItemState.Disabled) == DrawItemState.Disabled;

            if (isDisabled)
            {
                return isChecked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
            }

            return isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
        }

        /// <summary>
        /// Gets the <see cref="Color"/> of the item text based on property
        /// settings and the item text "check state."
        /// </summary>
        /// <param name="foreColor">
        /// The <see cref="Color"/> to use if no override color is used.
        /// </param>
        /// <param name="state">
        /// The "check state" of the item text being queried.
        /// </param>
        /// <returns>
        /// The <see cref="Color"/> to use when rendering the item text.
        /// </returns>
        protected Color GetTextColor(Color foreColor, DrawItemState state)
        {
            bool isDisabled = (state & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool isSelected = (state & DrawItemState.Selected) == DrawItemState.Selected;

            Color textColor = foreColor;

            // Disabled takes precedence over selected.
            if (isDisabled)
            {
                textColor = SystemColors.GrayText;
            }
            else if (isSelected)
            {
                textColor = ProlinkColors.HighlightText;
            }

            return textColor;
        }

        /// <summary>
        /// Resets AlphaImageList member to default.
        /// </summary>
        private void ResetAlphaImageList()
        { // used by design designer
            // Reset and ShouldSerialize are matched to the property by name; renaming
            // AlphaImageList or IconList means renaming these too.
            this.AlphaImageList = null;
        }

        /// <summary>
        /// Resets IconList member to default.
        /// </summary>
        private void ResetIconList()
        { // used by design designer 
            this.IconList = null;
        }

        /// <summary>
        /// Indicates whether the AlphaImageList member should be serialized.
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> value indicating whether the AlphaImageList
        /// member should be serialized.
        /// </returns>
        private bool ShouldSerializeAlphaImageList()
        { // used by design designer
            // A null list is left out of designer output.
            return this.AlphaImageList != null;
        }

        /// <summary>
        /// Indicates whether the IconList member should be serialized.
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> value indicating whether the IconList member
        /// should be serialized.
        /// </returns>
        private bool ShouldSerializeIconList()
        { // used by design designer
            return this.IconList != null;
        }
    }
}
