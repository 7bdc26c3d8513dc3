/*
 * A one-line combo box built on ProlinkList that shows the selected item and an arrow, and opens a
 * second ProlinkList in a borderless top-most form as its drop-down. A left press, or releasing
 * Return, opens the drop-down; ShowDropDown copies the items into the inner list, sizes it and
 * places it above or below the control. While the drop-down is open, index changes are mirrored
 * into the inner list and committing is deferred. HideDropDown raises SelectionChangeCommitted
 * once if the index differs from the one recorded at opening. When the drop-down is closed, index
 * changes commit at once; committedIndex is the shared state that keeps each change from being
 * reported twice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.CE.Windows.Forms;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.Prolink.Controls
{
	public class ProlinkComboBox : ProlinkList
	{
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Number of empty rows the drop-down is sized for when there are no items, so it still
        /// opens at a visible height.
        /// </summary>
        private const int EmptyListItemCount = 3;
        private const int DefaultMaxDropDownItems = 8;
        private const int TextPaddingX = 1;
        private const int TextPaddingY = 6;

        /// <summary>
        /// Set only for the length of a SelectedIndex assignment of -1, so OnSelectedIndexChanged
        /// lets that change through; any other change to -1 is ignored there.
        /// </summary>
        private bool allowNegativeOne;
        /// <summary>
        /// True between a left press on the control and its release; it shifts the painted arrow
        /// one pixel to look pushed and marks the release that hands mouse capture to the drop-down
        /// list.
        /// </summary>
        private bool dropDownButtonClicked;
        /// <summary>
        /// Zero means the drop-down follows the control's own width; see DropDownWidth.
        /// </summary>
        private int dropDownWidth;
        private int maxDropDownItems;
        private ProlinkList prolinkList;
        /// <summary>
        /// Borderless top-most form that hosts prolinkList; its Visible flag is what DropDownShown
        /// reports.
        /// </summary>
        private Form prolinkListForm;
        /// <summary>
        /// The inner list's ItemHeight as first created, captured before anything changes it and
        /// used by ResetItemHeight and ShouldSerializeItemHeight.
        /// </summary>
        private int defaultItemHeight;
        /// <summary>
        /// Index last reported through SelectionChangeCommitted, or recorded when the drop-down
        /// opened; -1 before any selection.
        /// </summary>
        private int committedIndex;
        private int itemHeight;

        public event Dorvodor.CE.Windows.Forms.DrawButtonEventHandler DrawButton;
        public event EventHandler SelectionChangeCommitted;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // The drop-down list and its form are owned by this control and are released with
                // it.
                prolinkList.Dispose();
                prolinkListForm.Dispose();
            }
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
			// 
			// ProlinkComboBox
			// 
			this.ResumeLayout(false);

        }
		#endregion
	
        public ProlinkComboBox()
            : base()
        {
            InitializeComponent();

            this.committedIndex = -1;
            this.itemHeight = 40;
            this.maxDropDownItems = DefaultMaxDropDownItems;

            // Set our properties and add the drop-down ProlinkList.
            this.BorderStyle = BorderStyle.FixedSingle;
            this.VerticalScrollbar = false;
            // Font is set here before prolinkList exists, which is why the Font setter checks
            // prolinkList for null.
            this.Font = new Font("Tahoma", 10, FontStyle.Regular);

            this.prolinkList = new ProlinkList();
            this.prolinkList.BorderStyle = BorderStyle.FixedSingle;
            this.prolinkList.Font = this.Font;
            this.prolinkList.HideSelection = false;
            this.prolinkList.Name = "prolinkList";
            this.prolinkList.MouseDown += new MouseEventHandler(prolinkList_MouseDown);
            this.prolinkList.MouseUp += new MouseEventHandler(prolinkList_MouseUp);

            // Read from the freshly created list so it holds that list's own default, not the 40
            // used for this control.
            this.defaultItemHeight = this.prolinkList.ItemHeight;

            this.prolinkListForm = new Form();
            this.prolinkListForm.ControlBox = false;
            this.prolinkListForm.StartPosition = FormStartPosition.Manual;
            this.prolinkListForm.FormBorderStyle = FormBorderStyle.None;
            this.prolinkListForm.TopMost = true;
            this.prolinkListForm.Controls.Add(this.prolinkList);

            // Adjusts the drop-down form's extended window style through its handle, which also
            // creates that handle here in the constructor.
            Win32Window.UpdateWindowStyleExtended(this.prolinkListForm.Handle, 0, 0x0C000000);
        }

        #region Properties

        public override BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        public override DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
                // Only a real change is passed on, and it goes to the drop-down list as well so
                // both lists draw their items the same way.
                if (base.DrawMode != value)
                {
                    base.DrawMode = value;
                    this.prolinkList.DrawMode = value;
                }
            }
        }

        /// <summary>
        /// Empty here; it is used by the button-drawing path, and derived classes can override it
        /// to give that path a real area.
        /// </summary>
        protected virtual Rectangle DropDownButtonBounds
        {
            get
            {
                return Rectangle.Empty;
            }
        }
        
        public bool DropDownShown
        {
            get
            {
                return this.prolinkListForm != null && this.prolinkListForm.Visible; 
            }
        }
        
        public int DropDownWidth
        {
            get
            {
                // Example: with dropDownWidth 0 and Width 120 this returns 120; after
                // DropDownWidth = 200 it returns 200 whatever the width.
                if (this.dropDownWidth == 0)
                {
                    return this.Width;
                }
                return dropDownWidth;
            }
            set
            {
                dropDownWidth = value;
            }
        }

        public override Font Font
        {
            get 
            { 
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Null while the constructor sets the first font, since the inner list is created
                // afterwards.
                if (this.prolinkList != null)
                {
                    this.prolinkList.Font = value;
                }
                // The control's height is recomputed from the new font; see GetDesiredHeight.
                Height = GetDesiredHeight();
            }
        }

        public override int ItemHeight
        {
            get
            {
                // Kept in its own field, not in the base list, and copied into the drop-down list
                // each time it opens.
                return this.itemHeight;
            }
            set
            {
                this.itemHeight = value;
            }
        }

        public int MaxDropDownItems
        {
            get
            {
                return this.maxDropDownItems;
            }
            set
            {
                this.maxDropDownItems = value;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                // The flag must be raised before the base setter so the index-changed override
                // sees it, and dropped afterwards so later changes to -1 from elsewhere stay
                // ignored.
                if (value == -1)
                {
                    this.allowNegativeOne = true;
                }
                base.SelectedIndex = value;
                if (value == -1)
                {
                    this.allowNegativeOne = false;
                }
            }
        }
        
        public override string Text
        {
            get
            {
                // The control shows its selected item, not text, so Text reads and stores as
                // empty.
                return String.Empty;
            }
            set
            {
                base.Text = String.Empty;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the index of the first item whose text starts with s, ignoring case, or -1;
        /// items with null text are skipped. Example: with items "Apple", "apricot", searching "A"
        /// gives 0 every time, so a repeated key press does not cycle.
        /// </summary>
        public int FindItemText(string s)
        {
            for (int i = 0; i < this.BaseItems.Count; i++)
            {
                string itemText = this.BaseItems[i].Text;
                if (itemText != null &&
                    itemText.StartsWith(s, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private void DrawComboBoxItem(Graphics graphics)
        {
            Dorvodor.CE.Windows.Forms.DrawItemState state = DrawItemState.None;
            // Focus and Selected are set only while the control has focus and the drop-down is
            // closed, and Selected also needs a selected index; otherwise the face is drawn plain.
            if (!this.Enabled)
            {
                state |= DrawItemState.Disabled;
            }
            if (this.Focused)
            {
                if (!this.DropDownShown)
                {
                    state |= DrawItemState.Focus;
                }
                if (!this.DropDownShown && this.SelectedIndex != -1)
                {
                    state |= DrawItemState.Selected;
                }
            }

            // The whole client area is one item cell drawn for SelectedIndex, which may be -1; the
            // drawing step then paints only the background and arrow.
            Dorvodor.CE.Windows.Forms.DrawItemEventArgs e = new Dorvodor.CE.Windows.Forms.DrawItemEventArgs(
                graphics, this.Font, this.ClientRectangle, this.SelectedIndex, state);

            this.OnDrawComboBoxItem(e);
        }

        private void DrawDropDownButton(Graphics graphics)
        {
            ButtonState state = ButtonState.Normal;
            if (!this.Enabled)
            {
                state |= ButtonState.Inactive;
            }
            // Pushed follows the press on the control, and OnEnabledChanged clears it so a
            // disabled control never stays pushed.
            if (this.dropDownButtonClicked)
            {
                state |= ButtonState.Pushed;
            }

            Dorvodor.CE.Windows.Forms.DrawButtonEventArgs e = new Dorvodor.CE.Windows.Forms.DrawButtonEventArgs(
                graphics, this.Font, this.DropDownButtonBounds, state, this.ForeColor, this.BackColor);

            this.OnDrawButton(e);
        }

        private void DrawDropDownButtonInternal(DrawButtonEventArgs e)
        {
            Rectangle r = this.DropDownButtonBounds;

            // The managed rectangle is copied field by field into the native RECT that
            // DrawFrameControl expects.
            NativeMethods.RECT rect = new NativeMethods.RECT();
            rect.bottom = r.Bottom;
            rect.left = r.Left;
            rect.right = r.Right;
            rect.top = r.Top;

            NativeMethods.DFCS flags = NativeMethods.DFCS.SCROLLCOMBOBOX;
            if (!this.Enabled)
            {
                flags |= NativeMethods.DFCS.INACTIVE;
            }

            // The device context must be released before the Graphics object is used again, so the
            // native draw sits between GetHdc and ReleaseHdc.
            IntPtr dc = e.Graphics.GetHdc();
            NativeMethods.DrawFrameControl(dc, ref rect, NativeMethods.DFC.SCROLL, flags);
            e.Graphics.ReleaseHdc(dc);
        }

        private void HideDropDown()
        {
            // Nothing happens when the drop-down is already closed, so calling this repeatedly
            // from resize, focus loss and mouse handlers is harmless.
            if (this.DropDownShown)
            {
                // Capture is dropped first so the hidden list stops taking mouse input.
                this.prolinkList.Capture = false;
                this.prolinkListForm.Hide();
                // The commit event fires only if the index moved since the drop-down opened;
                // opening and closing with no change reports nothing.
                if (this.committedIndex != this.SelectedIndex)
                {
                    this.committedIndex = this.SelectedIndex;
                    this.OnSelectionChangeCommitted(EventArgs.Empty);
                }
            }
        }
        
        /// <summary>
        /// Left empty so the base class's click handling does not run; opening and closing are
        /// handled in OnMouseDown.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }

        protected virtual void OnDrawButton(Dorvodor.CE.Windows.Forms.DrawButtonEventArgs e)
        {
            // A subscribed handler replaces the default drawing entirely; the frame control is
            // drawn only when no one has subscribed.
            if (this.DrawButton != null)
            {
                this.DrawButton(this, e);
            }
            else
            {
                this.DrawDropDownButtonInternal(e);
            }
        }

        protected virtual void OnDrawComboBoxItem(Dorvodor.CE.Windows.Forms.DrawItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            bool disabled = (e.State & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            bool focused = (e.State & DrawItemState.Focus) == DrawItemState.Focus;

            Color b = e.BackColor;
            // Focus or selection gives the cell the highlight background; the arrow and text
            // colours are chosen separately.
            if (focused || selected)
            {
                b = ProlinkColors.Highlight;
            }
            e.DrawBackground(b);

            Color c = disabled
                ? SystemColors.GrayText
                : (focused
                    ? SystemColors.HighlightText
                    : Color.Black);

            using (Pen p = new Pen(c))
            {
                // The arrow fits in a square the height of the cell at its right end. Example:
                // height 30 gives width 26, made odd as 27, and arrow height 13; X is Right - 30 +
                // 1, Y is Y + 8.
                int width = bounds.Height - 4;
                // we want an odd width (for the pen to be centered vertically)
                if (width % 2 == 0)
                {
                    width++;
                }
                int height = width / 2;

                Rectangle r = new Rectangle(
                    bounds.Right - bounds.Height + (bounds.Height - width) / 2,
                    bounds.Y + (bounds.Height - height) / 2,
                    width, height);

                if (this.dropDownButtonClicked)
                {
                    // While pressed, the arrow is drawn one pixel right and down.
                    r.X++;
                    r.Y++;
                }

                int midX = r.X + r.Width / 2;

                // Three lines per side, each offset by a pixel, give the chevron a thickness of
                // about three pixels; the left side runs down to the tip and the right side back
                // up.
                e.Graphics.DrawLine(p, r.X + 1, r.Y + 1, midX, r.Y + height);
                e.Graphics.DrawLine(p, r.X + 2, r.Y + 1, midX, r.Y + height - 1);
                e.Graphics.DrawLine(p, r.X + 2, r.Y, midX, r.Y + height - 2);

                e.Graphics.DrawLine(p, midX, r.Y + height, r.Right - 2, r.Y + 1);
                e.Graphics.DrawLine(p, midX, r.Y + height - 1, r.Right - 3, r.Y + 1);
                e.Graphics.DrawLine(p, midX, r.Y + height - 2, r.Right - 3, r.Y);

                // The text area loses the arrow's width plus padding; for the 27-wide arrow above,
                // that is 33 pixels.
                bounds.Width -= TextPaddingY + r.Width;
            }

            // With no selected item only the background and arrow are drawn.
            if (e.Index != -1)
            {
                ProlinkListItem item = this.Items[e.Index];
                
                // draw the image, if we have one.
                if (item.ImageIndex != -1)
                {
                    // AlphaImageList takes precedence over ImageList when both are set; the image
                    // is centred vertically one pixel from the left edge.
                    if (this.AlphaImageList != null)
                    {
                        Rectangle iconRect = new Rectangle(bounds.X + TextPaddingX,
                            bounds.Y + (bounds.Height - this.AlphaImageList.ImageSize.Height) / 2,
                            this.AlphaImageList.ImageSize.Width,
                            this.AlphaImageList.ImageSize.Height);

                        AlphaImage image = this.AlphaImageList.Images[item.ImageIndex];
                        image.Draw(e.Graphics, iconRect);
                        
                        // The text then starts after the image. Example: a 16-pixel image moves X
                        // by 17 here and by 6 more below, 23 in all, while the width drops by 22
                        // and then by 6.
                        bounds.X = bounds.X + (TextPaddingX + this.AlphaImageList.ImageSize.Width);
                        bounds.Width = bounds.Width - (TextPaddingY + this.AlphaImageList.ImageSize.Width);
                    }
                    else if (this.ImageList != null)
                    {
                        Rectangle iconRect = new Rectangle(bounds.X + TextPaddingX,
                            bounds.Y + (bounds.Height - this.ImageList.ImageSize.Height) / 2,
                            this.ImageList.ImageSize.Width,
                            this.ImageList.ImageSize.Height);

                        Rectangle imageRect = new Rectangle(0, 0, 
                            this.ImageList.ImageSize.Width, 
                            this.ImageList.ImageSize.Height);
                        Image image = this.ImageList.Images[item.ImageIndex];
                        e.Graphics.DrawImage(image, iconRect, imageRect, GraphicsUnit.Pixel);

                        bounds.X = bounds.X + (TextPaddingX + this.ImageList.ImageSize.Width);
                        bounds.Width = bounds.Width - (TextPaddingY + this.ImageList.ImageSize.Width);
                    }
                }

                bounds.X += TextPaddingY;
                bounds.Width -= TextPaddingY;

                Color color = this.GetTextColor(e.ForeColor, e.State);

                // Single line, with & shown literally and an ellipsis where the text does not fit
                // the narrowed bounds.
                TextRenderer.DrawText(e.Graphics, item.Text, item.Font, bounds, color,
                    TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.dropDownButtonClicked = false;
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The key code is treated as a character; for letter and digit keys it equals the
            // uppercase letter or digit, so selection jumps to the first item starting with it.
            char c = (char)e.KeyValue;
            if (Char.IsLetterOrDigit(c))
            {
                int index = FindItemText(c.ToString());
                if (index != -1)
                {
                    SelectedIndex = index;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            // notice: the "Keys.Return" case is the same behavior that the "Keys.Space" case in the desktop version.
            if (k == Keys.Return)
            {
                if (this.DropDownShown)
                {
                    this.HideDropDown();
                }
                else
                {
                    // Capture goes to the list before it opens, so the first press outside it can
                    // close the drop-down through prolinkList_MouseDown.
                    this.prolinkList.Capture = true;
                    this.ShowDropDown();
                }
                this.Invalidate();
            }

            base.OnKeyUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // When focus goes anywhere outside the drop-down form, the drop-down closes and any
            // changed index is committed.
            base.OnLostFocus(e);
            // Showing the list's form hands the focus to the list here, where the device keeps it
            // on the face; the list stays open then.
            if (!this.prolinkListForm.ContainsFocus)
            {
                this.HideDropDown();
            }
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left press anywhere in the control, not only on the arrow, toggles the
                // drop-down.
                if (this.ClientRectangle.Contains(e.X, e.Y))
                {
                    if (this.DropDownShown)
                    {
                        this.HideDropDown();
                    }
                    else
                    {
                        this.dropDownButtonClicked = true;
                        this.ShowDropDown();
                    }
                    this.Invalidate();
                }
                // Focus is taken after toggling, so the control shows its focused state even when
                // the press fell outside it.
                this.Focus();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Capture is handed to the list only on the release that follows the opening
                // press, so that press's own release does not reach the list as a pick.
                if (this.dropDownButtonClicked)
                {
                    this.prolinkList.Capture = true;
                    this.dropDownButtonClicked = false;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The face is drawn into an off-screen bitmap and only the clip region is copied to
            // the screen, so it is composed before it appears.
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(this.BackColor);
                    DrawComboBoxItem(graphics);
                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A zero-sized client area is left alone, since forcing the height there would make
            // both dimensions zero.
            if (this.ClientRectangle.Height == 0 || this.ClientRectangle.Width == 0)
            {
                // don't want to resize to 0 since that will make both the height and width to 0.
                return;
            }

            int height = this.GetDesiredHeight();
            if (this.Size.Height != height)
            {
                // Setting Size raises this handler again; the second pass finds the height already
                // matching and goes on.
                this.Size = new Size(Size.Width, height);
            }

            if (this.prolinkList != null)
            {
                // The expression reduces to ClientRectangle.Height, so the item height equals the
                // inside height of the control.
                this.ItemHeight = Height - (Height - ClientRectangle.Height);
            }

            if (this.prolinkList != null && this.dropDownWidth == 0)
            {
                this.prolinkList.Width = Width;
            }

            // Any size change closes an open drop-down, since its position and size were computed
            // from the old bounds.
            this.HideDropDown();
        }

        protected virtual void OnSelectionChangeCommitted(EventArgs e)
        {
            if (this.SelectionChangeCommitted != null)
            {
                this.SelectionChangeCommitted(this, e);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // A change to -1 passes only through the SelectedIndex setter; other changes to -1 are
            // dropped without raising the event or repainting.
            if (this.SelectedIndex != -1 || this.allowNegativeOne)
            {
                base.OnSelectedIndexChanged(e);
                // While open, the inner list follows the index and scrolls to it, and committing
                // waits for HideDropDown; while closed, a new index commits at once.
                if (this.DropDownShown)
                {
                    this.prolinkList.SelectedIndex = this.SelectedIndex;
                    this.prolinkList.EnsureVisible(this.SelectedIndex);
                }
                else
                {
                    if (this.committedIndex != this.SelectedIndex)
                    {
                        this.committedIndex = this.SelectedIndex;
                        this.OnSelectionChangeCommitted(EventArgs.Empty);
                    }
                }
                this.Invalidate();
            }
        }

        private void ShowDropDown()
        {
            // Without a parent there is no screen position to place the list at, so nothing opens.
            if (Parent != null)
            {
                // Records the index at opening; HideDropDown compares against it to decide whether
                // to commit.
                this.committedIndex = this.SelectedIndex;

                this.prolinkList.BeginUpdate();
                // The inner list is rebuilt from clones on every opening, so it reflects the
                // current items and never shares item objects with this control.
                this.prolinkList.Items.Clear();
                foreach (ProlinkListItem item in Items)
                {
                    ProlinkListItem newItem = (ProlinkListItem)item.Clone();
                    this.prolinkList.Items.Add(newItem);
                }
                this.prolinkList.EndUpdate();

                this.prolinkList.ImageList = this.ImageList;
                this.prolinkList.ItemHeight = this.ItemHeight;
                this.prolinkList.AlphaImageList = this.AlphaImageList;

                int desiredHeight = 0;
                int border = this.prolinkList.Height - this.prolinkList.ClientRectangle.Height;
                // Variable-height items use the sum of all item heights, not capped by
                // MaxDropDownItems; fixed heights show at most MaxDropDownItems rows. Example: 3
                // items of 40 with a 2-pixel border give 122; an empty list also gives 3 × 40 + 2
                // = 122.
                if (this.DrawMode == DrawMode.OwnerDrawVariable)
                {
                    desiredHeight = this.prolinkList.GetTotalItemHeight() + border;
                }
                else
                {
                    int items = Math.Min(this.maxDropDownItems, this.prolinkList.Items.Count);
                    if (items == 0)
                    {
                        items = EmptyListItemCount;
                    }
                    desiredHeight = items * this.prolinkList.ItemHeight + border;
                }

                Point newLocation = Parent.PointToScreen(Location);
                int locationY = newLocation.Y;
                // Room below the control up to the bottom of the primary screen decides the
                // placement that follows.
                int spaceBelow = Screen.PrimaryScreen.Bounds.Bottom - (newLocation.Y + Height);
                // Example: control at screen Y 200, height 30, screen bottom 320 gives spaceBelow
                // 90; a desired 122 does not fit, 200 is larger than 90, so the list opens upward
                // at Y 79 with height 122. The one-pixel overlaps make the list's border meet the
                // control's edge.
                if (desiredHeight <= spaceBelow)
                {
                    this.prolinkList.Height = desiredHeight;
                    this.prolinkListForm.Location = 
                        new Point(newLocation.X, newLocation.Y + Height - 1);
                }
                else if (locationY > spaceBelow)
                {
                    this.prolinkList.Height = Math.Min(desiredHeight, locationY);
                    this.prolinkListForm.Location = 
                        new Point(newLocation.X, newLocation.Y - this.prolinkList.Height + 1);
                }
                else
                {
                    // When neither side is larger, the list opens below, cut to the space left.
                    this.prolinkList.Height = spaceBelow;
                    this.prolinkListForm.Location =
                        new Point(newLocation.X, newLocation.Y + Height - 1);
                }
                // The form is sized to fit the list exactly, and the selection is set before Show
                // so the list opens on the current item.
                this.prolinkListForm.Size = this.prolinkList.Size;
                this.prolinkList.SelectedIndex = this.SelectedIndex;
                this.prolinkListForm.Show();
            }
        }

        #endregion
        
        #region ShouldSerialize and Reset Methods

        /// <summary>
        /// Reset and ShouldSerialize pairs follow the designer naming convention; the property grid
        /// finds them by name.
        /// </summary>
        private void ResetBorderStyle()
        {
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        private bool ShouldSerializeBorderStyle()
        {
            return this.BorderStyle != BorderStyle.FixedSingle;
        }

        private void ResetDrawMode()
        {
            this.DrawMode = DrawMode.Normal;
        }

        private bool ShouldSerializeDrawMode()
        {
            return this.DrawMode != DrawMode.Normal;
        }

        private void ResetDropDownWidth()
        {
            this.DropDownWidth = this.Width;
        }

        private bool ShouldSerializeDropDownWidth()
        {
            return this.DropDownWidth != this.Width;
        }

        private void ResetItemHeight()
        {
            // In Normal mode the item height is taken from the inner list; otherwise from the
            // default captured in the constructor.
            if (this.DrawMode == DrawMode.Normal)
            {
                this.ItemHeight = this.prolinkList.ItemHeight;
            }
            else
            {
                this.ItemHeight = this.defaultItemHeight;
            }
        }

        private bool ShouldSerializeItemHeight()
        {
            // In Normal mode the item height is never written by the designer.
            if (this.DrawMode == DrawMode.Normal)
            {
                return false;
            }

            return this.defaultItemHeight != this.prolinkList.ItemHeight;
        }

        #endregion

        #region Private/Protected Helper Methods

        protected virtual int GetDesiredHeight()
        {
            using (Graphics graphics = this.CreateGraphics())
            {
                // The height of "W" in the current font stands for one line of text. Example: a
                // 16-pixel line with a 2-pixel border gives 1 + 16 + 2 + 1 = 20.
                SizeF sz = graphics.MeasureString("W", this.Font);
                int border = this.Height - this.ClientRectangle.Height;
                int height = TextPaddingX + (int)sz.Height + border + TextPaddingX;
                return height;
            }
        }

        #endregion

        #region Private Event Handlers

        void prolinkList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // With capture on the list, presses outside it still arrive here; one outside its
                // client area closes the drop-down.
                if (!this.prolinkList.ClientRectangle.Contains(e.X, e.Y))
                {
                    this.HideDropDown();
                    this.Invalidate();
                }
            }
        }

        void prolinkList_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A release after the scroll engine saw movement ends a drag-scroll, not a pick,
                // so the drop-down stays open.
                if (this.prolinkList.scrollEngine.MouseMoved)
                {
                    return;
                }

                // The drop-down closes before the new index is set; the setter then runs with the
                // drop-down closed, so OnSelectedIndexChanged commits the pick directly. A release
                // on the current item only closes.
                this.HideDropDown();
                this.Invalidate();
                int index = this.prolinkList.GetItemAt(e.X, e.Y);
                if (index != -1 && index != this.SelectedIndex)
                {
                    SelectedIndex = index;
                }
            }
        }

        #endregion
    }
}
