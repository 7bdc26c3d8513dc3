using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// An owner-drawn list of rows (ListItem) under optional column headings (ListColumnHeader).
    /// Rows are drawn through OnDrawItem and OnDrawSubItem, headings through OnDrawColumnHeader; the
    /// list scrolls by TopIndex, one row of ItemHeight pixels per item.
    /// </summary>
    public class List : Control
    {
        #region Fields

        private const int ScrollBarWidth = 24;

        protected ListItemCollection listItems;
        protected bool checkBoxes;
        private ListColumnHeaderCollection columns;
        private ItemActivation activation = ItemActivation.Standard;
        private BorderStyle borderStyle = BorderStyle.None;
        private ColumnHeaderStyle headerStyle = ColumnHeaderStyle.Clickable;
        private SortOrder sorting = SortOrder.None;
        private ImageList imageList;
        private VScrollBar scrollBar;
        private Timer tapAndHoldTimer;
        private MouseEventArgs tapAndHoldArgs;
        private bool tapAndHoldFired;
        private int columnHeight = 24;
        private int itemHeight = 40;
        private int topIndex;
        private int selectedIndex = -1;
        private int updateCount;
        private bool fullRowSelect;
        private bool multiSelect;
        private bool readOnly;
        private bool scrollAlwaysVisible;
        private bool tapAndHold;

        #endregion

        #region Events

        public event DrawListColumnHeaderEventHandler DrawColumnHeader;
        public event DrawListItemEventHandler DrawItem;
        public event DrawListSubItemEventHandler DrawSubItem;
        public event ListColumnClickEventHandler ColumnClick;
        public event EventHandler ItemActivate;
        public event ItemCheckEventHandler ItemCheck;
        public event EventHandler SelectedIndexChanged;
        public event MouseEventHandler TapAndHoldDetected;

        #endregion

        public List()
        {
            listItems = new ListItemCollection(this);
            columns = new ListColumnHeaderCollection(this);
            // All painting happens in OnPaint into a back buffer, so redraws do not flicker
            // through a separate erase.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
        }

        #region Properties

        public ItemActivation Activation
        {
            get { return activation; }
            set { activation = value; }
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public bool CheckBoxes
        {
            get { return checkBoxes; }
            set { checkBoxes = value; Invalidate(); }
        }

        public ListItem[] CheckedItems
        {
            get
            {
                List<ListItem> items = new List<ListItem>();
                foreach (ListItem item in listItems)
                {
                    if (item.Checked)
                        items.Add(item);
                }
                return items.ToArray();
            }
        }

        public int ColumnHeight
        {
            get { return columnHeight; }
            set { columnHeight = value; UpdateScrollBar(); Invalidate(); }
        }

        public ListColumnHeaderCollection Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// The number of rows drawn on the current page.
        /// </summary>
        public int DrawCount
        {
            // Example: 10 items, TopIndex 8, 5 viewable rows gives 2. Never negative.
            get { return Math.Max(0, Math.Min(ViewableItemCount, listItems.Count - topIndex)); }
        }

        public bool FullRowSelect
        {
            get { return fullRowSelect; }
            set { fullRowSelect = value; Invalidate(); }
        }

        public ColumnHeaderStyle HeaderStyle
        {
            get { return headerStyle; }
            set { headerStyle = value; UpdateScrollBar(); Invalidate(); }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; Invalidate(); }
        }

        public int ItemHeight
        {
            get { return itemHeight; }
            // At least 1, because ItemHeight divides in ViewableItemCount and IndexFromPoint.
            set { itemHeight = Math.Max(1, value); UpdateScrollBar(); Invalidate(); }
        }

        public ListItemCollection Items
        {
            get { return listItems; }
        }

        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        /// <summary>
        /// A read-only list neither selects, checks nor activates rows on a tap.
        /// </summary>
        public bool Readonly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public bool ScrollAlwaysVisible
        {
            get { return scrollAlwaysVisible; }
            set { scrollAlwaysVisible = value; UpdateScrollBar(); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // -1 clears the selection; any other value must index an existing row.
                if (value < -1 || value >= listItems.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (value == selectedIndex)
                    return;
                // Goes through the row's Selected so the change reaches UpdateItemSelection. The
                // equality check above means selectedIndex is a valid row when clearing.
                if (value == -1)
                    listItems[selectedIndex].Selected = false;
                else
                    listItems[value].Selected = true;
            }
        }

        public ListItem SelectedItem
        {
            get { return selectedIndex < 0 ? null : listItems[selectedIndex]; }
            set { SelectedIndex = value == null ? -1 : value.Index; }
        }

        public SortOrder Sorting
        {
            get { return sorting; }
            set
            {
                // Runs only on a change. Setting None keeps the current order.
                if (sorting != value)
                {
                    sorting = value;
                    Sort();
                }
            }
        }

        public bool TapAndHold
        {
            get { return tapAndHold; }
            set { tapAndHold = value; }
        }

        public int TopIndex
        {
            get { return topIndex; }
            set
            {
                // Clamped to 0..Count-1; an empty list gives 0.
                int top = Math.Max(0, Math.Min(value, listItems.Count - 1));
                if (top != topIndex)
                {
                    topIndex = top;
                    UpdateScrollBar();
                    Invalidate();
                }
            }
        }

        public int TotalPages
        {
            get
            {
                int perPage = Math.Max(1, ViewableItemCount);
                // Ceiling division. Example: 25 items at 10 per page gives 3 pages; an empty list
                // gives 0.
                return (listItems.Count + perPage - 1) / perPage;
            }
        }

        public bool VerticalScrollBar
        {
            get { return scrollBar != null; }
            set
            {
                if (value && scrollBar == null)
                {
                    scrollBar = new VScrollBar();
                    scrollBar.Width = ScrollBarWidth;
                    scrollBar.Dock = DockStyle.Right;
                    // The scroll bar drives TopIndex. TopIndex writes the same value back through
                    // UpdateScrollBar, and an unchanged Value raises no further ValueChanged.
                    scrollBar.ValueChanged += delegate { TopIndex = scrollBar.Value; };
                    Controls.Add(scrollBar);
                    UpdateScrollBar();
                }
                else if (!value && scrollBar != null)
                {
                    Controls.Remove(scrollBar);
                    scrollBar.Dispose();
                    scrollBar = null;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The number of whole rows that fit below the column headings.
        /// </summary>
        public int ViewableItemCount
        {
            // Partial rows are not counted. Example: height 224, headings 24, rows 40 gives 5.
            get { return Math.Max(0, (ClientSize.Height - HeaderHeight) / itemHeight); }
        }

        private int HeaderHeight
        {
            // No heading row when the style is None or there are no columns; rows then start at y
            // 0.
            get { return (headerStyle == ColumnHeaderStyle.None || columns.Count == 0) ? 0 : columnHeight; }
        }

        private int RowWidth
        {
            // The scroll bar's width is taken off only while it is shown.
            get { return ClientSize.Width - (scrollBar != null && scrollBar.Visible ? scrollBar.Width : 0); }
        }

        #endregion

        #region Public Methods

        public void BeginUpdate()
        {
            // Calls nest. Only the outermost EndUpdate refreshes, and extra EndUpdate calls are
            // ignored.
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0)
            {
                UpdateScrollBar();
                Invalidate();
            }
        }

        public Rectangle GetColumnHeadingRect(int index)
        {
            Rectangle rect = GetColumnBounds(index);
            rect.Y = 0;
            rect.Height = HeaderHeight;
            return rect;
        }

        /// <summary>
        /// The row under the point, or null over the headings or below the last row.
        /// </summary>
        public ListItem GetItemAt(int x, int y)
        {
            int index = IndexFromPoint(new Point(x, y));
            return index < 0 ? null : listItems[index];
        }

        public virtual Rectangle GetItemRect(int index, ItemBoundsPortion portion)
        {
            // Relative to TopIndex, so rows scrolled above the view get a negative Y.
            Rectangle row = new Rectangle(0, HeaderHeight + (index - topIndex) * itemHeight, RowWidth, itemHeight);
            if (portion == ItemBoundsPortion.Entire)
                return row;

            // The check box is a square as wide as a row is high.
            int checkWidth = checkBoxes ? itemHeight : 0;
            if (portion == ItemBoundsPortion.CheckBox)
                return new Rectangle(row.X, row.Y, checkWidth, row.Height);

            int iconWidth = imageList != null ? imageList.ImageSize.Width : 0;
            if (portion == ItemBoundsPortion.Icon)
                return new Rectangle(row.X + checkWidth, row.Y, iconWidth, row.Height);

            // The label and remaining portions follow column 0 when there are columns, else the
            // whole row.
            Rectangle item = columns.Count > 0 ? GetColumnBounds(0) : row;
            item.Y = row.Y;
            item.Height = row.Height;
            if (portion == ItemBoundsPortion.Label)
            {
                item.X += checkWidth + iconWidth;
                item.Width = Math.Max(0, item.Width - checkWidth - iconWidth);
            }
            return item;
        }

        /// <summary>
        /// Sub-item n of a row lies in column n + 1; column 0 holds the row's own text.
        /// </summary>
        public Rectangle GetSubItemRect(int itemIndex, int subItemIndex)
        {
            Rectangle rect = GetColumnBounds(subItemIndex + 1);
            rect.Y = HeaderHeight + (itemIndex - topIndex) * itemHeight;
            rect.Height = itemHeight;
            return rect;
        }

        public void Sort()
        {
            if (sorting == SortOrder.None)
                return;
            // The selected row is held by reference so its new position can be taken from its
            // Index after the reorder.
            ListItem selected = SelectedItem;
            List<ListItem> items = new List<ListItem>();
            foreach (ListItem item in listItems)
                items.Add(item);
            items.Sort(delegate(ListItem a, ListItem b)
            {
                // Compares by text in the current culture; Descending negates the result.
                int result = string.Compare(a.Text, b.Text, StringComparison.CurrentCulture);
                return sorting == SortOrder.Descending ? -result : result;
            });
            // Rebuilt through InnerList so the collection's insert and remove hooks do not run.
            // Those hooks would shift selectedIndex and reset row ownership.
            listItems.InnerList.Clear();
            listItems.InnerList.AddRange(items);
            selectedIndex = selected == null ? -1 : selected.Index;
            Invalidate();
        }

        public void UpdateItem(int index, ItemBoundsPortion portion)
        {
            // Skipped while an update is open; EndUpdate repaints the whole list.
            if (index >= 0 && updateCount == 0)
                Invalidate(GetItemRect(index, portion));
        }

        public void UpdateSubItem(int itemIndex, int subItemIndex)
        {
            if (itemIndex >= 0 && updateCount == 0)
                Invalidate(GetSubItemRect(itemIndex, subItemIndex));
        }

        /// <summary>
        /// Called by a ListItem whose Selected changed: keeps SelectedIndex on the last selected
        /// row and, without MultiSelect, deselects every other row.
        /// </summary>
        internal void UpdateItemSelection(int index)
        {
            if (index < 0)
                return;
            // Kept so SelectedIndexChanged is raised once, and only for a real change.
            int oldIndex = selectedIndex;
            ListItem item = listItems[index];
            if (item.Selected)
            {
                selectedIndex = index;
                if (!multiSelect)
                {
                    foreach (ListItem other in listItems)
                    {
                        if (other != item && other.Selected)
                            other.Selected = false;
                    }
                }
                // A newly selected row is scrolled into view.
                EnsureVisible(index);
            }
            else if (index == selectedIndex)
            {
                selectedIndex = -1;
            }

            // Reselecting the selected row, or clearing some other row, raises nothing.
            if (oldIndex != selectedIndex)
                OnSelectedIndexChanged(EventArgs.Empty);
        }

        #endregion

        #region Protected Methods

        protected virtual void OnDrawColumnHeader(DrawListColumnHeaderEventArgs e)
        {
            // With no handler the default drawing is used.
            if (DrawColumnHeader != null)
                DrawColumnHeader(this, e);
            else
                e.DrawDefault = true;
        }

        protected virtual void OnDrawItem(DrawListItemEventArgs e)
        {
            if (DrawItem != null)
                DrawItem(this, e);
            else
                e.DrawDefault = true;
        }

        protected virtual void OnDrawSubItem(DrawListSubItemEventArgs e)
        {
            if (DrawSubItem != null)
                DrawSubItem(this, e);
            else
                e.DrawDefault = true;
        }

        protected virtual void OnColumnClick(ListColumnClickEventArgs e)
        {
            if (ColumnClick != null)
                ColumnClick(this, e);
        }

        protected virtual void OnItemActivate(EventArgs e)
        {
            if (ItemActivate != null)
                ItemActivate(this, e);
        }

        protected virtual void OnItemCheck(ItemCheckEventArgs e)
        {
            if (ItemCheck != null)
                ItemCheck(this, e);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        protected virtual void OnTapAndHoldDetected(MouseEventArgs e)
        {
            if (TapAndHoldDetected != null)
                TapAndHoldDetected(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, ClientRectangle);

            if (HeaderHeight > 0)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    DrawListColumnHeaderEventArgs args = new DrawListColumnHeaderEventArgs(g, GetColumnHeadingRect(i), i, columns[i],
                        ListItemStates.Default, ForeColor, BackColor, Font);
                    OnDrawColumnHeader(args);
                    if (args.DrawDefault)
                    {
                        args.DrawBackground();
                        args.DrawText();
                    }
                }
            }

            // One row past the whole rows, so a partly visible last row is still drawn.
            int last = Math.Min(listItems.Count, topIndex + ViewableItemCount + 1);
            for (int index = topIndex; index < last; index++)
            {
                ListItem item = listItems[index];
                ListItemStates state = (ListItemStates)0;
                if (item.Selected) state |= ListItemStates.Selected;
                if (item.Checked) state |= ListItemStates.Checked;
                if (!item.Enabled) state |= ListItemStates.Grayed;

                DrawListItemEventArgs itemArgs = new DrawListItemEventArgs(g, item, GetItemRect(index, ItemBoundsPortion.Entire), index, state);
                OnDrawItem(itemArgs);
                if (itemArgs.DrawDefault)
                {
                    itemArgs.DrawBackground(item.Selected ? ProlinkColors.Highlight : item.BackColor);
                    itemArgs.DrawText(Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter,
                        item.Selected ? ProlinkColors.HighlightText : item.ForeColor);
                }

                // Sub-items are drawn only where a matching column exists; extra sub-items are not
                // shown.
                for (int sub = 0; sub < item.SubItems.Count && sub + 1 < columns.Count; sub++)
                {
                    DrawListSubItemEventArgs subArgs = new DrawListSubItemEventArgs(g, GetSubItemRect(index, sub), item, item.SubItems[sub], index, sub + 1,
                        columns[sub + 1], state);
                    OnDrawSubItem(subArgs);
                    if (subArgs.DrawDefault)
                    {
                        subArgs.DrawBackground();
                        subArgs.DrawText();
                    }
                }
            }

            if (borderStyle != BorderStyle.None)
            {
                Rectangle border = ClientRectangle;
                // One pixel smaller, because DrawRectangle draws its right and bottom edges at X +
                // Width and Y + Height.
                border.Width -= 1;
                border.Height -= 1;
                g.DrawRectangle(SystemPens.WindowFrame, border);
            }

            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();

            // A tap on the headings never selects a row. It only raises ColumnClick, and only when
            // the style is Clickable.
            if (e.Y < HeaderHeight)
            {
                int column = ColumnFromX(e.X);
                if (column >= 0 && headerStyle == ColumnHeaderStyle.Clickable)
                    OnColumnClick(new ListColumnClickEventArgs(column));
                return;
            }

            int index = IndexFromPoint(new Point(e.X, e.Y));
            if (index < 0 || readOnly)
                return;

            ListItem item = listItems[index];
            if (!item.Enabled)
                return;

            // The check toggles before the selection changes. A handler can change NewValue to
            // keep the row as it was.
            if (checkBoxes && GetItemRect(index, ItemBoundsPortion.CheckBox).Contains(e.X, e.Y))
            {
                CheckState current = item.Checked ? CheckState.Checked : CheckState.Unchecked;
                ItemCheckEventArgs args = new ItemCheckEventArgs(index, item.Checked ? CheckState.Unchecked : CheckState.Checked, current);
                OnItemCheck(args);
                item.Checked = args.NewValue == CheckState.Checked;
            }

            if (item.SelectionEnabled)
                item.Selected = true;

            if (tapAndHold && item.TapAndHoldEnabled)
            {
                // Created on first use and reused. It fires once after a one-second hold and
                // disables itself.
                if (tapAndHoldTimer == null)
                {
                    tapAndHoldTimer = new Timer();
                    tapAndHoldTimer.Interval = 1000;
                    tapAndHoldTimer.Tick += delegate
                    {
                        tapAndHoldTimer.Enabled = false;
                        tapAndHoldFired = true;
                        OnTapAndHoldDetected(tapAndHoldArgs);
                    };
                }
                // Kept for the tick handler, which runs after this method has returned.
                tapAndHoldArgs = e;
                tapAndHoldFired = false;
                tapAndHoldTimer.Enabled = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (tapAndHoldTimer != null)
            {
                // Release stops the timer, so a short tap never reports a hold.
                tapAndHoldTimer.Enabled = false;
                // A tap that turned into a tap-and-hold does not also activate.
                if (tapAndHoldFired)
                {
                    tapAndHoldFired = false;
                    return;
                }
            }

            // OneClick activates on release. Other modes activate on a double-click.
            if (activation == ItemActivation.OneClick)
                ActivateAt(e.X, e.Y);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (activation != ItemActivation.OneClick)
            {
                // The double-click carries no coordinates, so the cursor's current position is
                // used.
                Point pt = PointToClient(Control.MousePosition);
                ActivateAt(pt.X, pt.Y);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (readOnly || listItems.Count == 0)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // With no selection (-1), both Up and Down select row 0.
                    SelectedIndex = Math.Max(0, selectedIndex - 1);
                    break;
                case Keys.Down:
                    SelectedIndex = Math.Min(listItems.Count - 1, selectedIndex + 1);
                    break;
                case Keys.Return:
                    if (SelectedItem != null && SelectedItem.ActivationEnabled)
                        OnItemActivate(EventArgs.Empty);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && tapAndHoldTimer != null)
            {
                tapAndHoldTimer.Dispose();
                tapAndHoldTimer = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void ActivateAt(int x, int y)
        {
            int index = IndexFromPoint(new Point(x, y));
            // Activation needs a writable list, an enabled row and a row that allows activation.
            if (index >= 0 && !readOnly && listItems[index].Enabled && listItems[index].ActivationEnabled)
                OnItemActivate(EventArgs.Empty);
        }

        private int ColumnFromX(int x)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                Rectangle rect = GetColumnBounds(i);
                if (x >= rect.Left && x < rect.Right)
                    return i;
            }
            return -1;
        }

        private void EnsureVisible(int index)
        {
            // At least one row, so a list too short to show a whole row still scrolls to the
            // index.
            int viewable = Math.Max(1, ViewableItemCount);
            if (index < topIndex)
                TopIndex = index;
            else if (index >= topIndex + viewable)
                TopIndex = index - viewable + 1;
        }

        /// <summary>
        /// Columns lie side by side from the left; a Spring column takes the width that the
        /// others leave.
        /// </summary>
        private Rectangle GetColumnBounds(int index)
        {
            if (index < 0 || index >= columns.Count)
                return Rectangle.Empty;
            int fixedWidth = 0;
            int springs = 0;
            foreach (ListColumnHeader column in columns)
            {
                if (column.Spring)
                    springs++;
                else
                    fixedWidth += column.Width;
            }
            // Remainder pixels are dropped and a negative remainder counts as zero. Example: rows
            // 300 wide, fixed columns 100, two springs give 100 each.
            int springWidth = springs == 0 ? 0 : Math.Max(0, RowWidth - fixedWidth) / springs;

            int x = 0;
            for (int i = 0; i < index; i++)
                x += columns[i].Spring ? springWidth : columns[i].Width;
            // Column bounds start below the headings and run to the bottom of the control.
            return new Rectangle(x, HeaderHeight, columns[index].Spring ? springWidth : columns[index].Width, ClientSize.Height - HeaderHeight);
        }

        private int IndexFromPoint(Point pt)
        {
            // -1 over the headings, left of the rows, or over the scroll bar.
            if (pt.Y < HeaderHeight || pt.X < 0 || pt.X >= RowWidth)
                return -1;
            int index = topIndex + (pt.Y - HeaderHeight) / itemHeight;
            return index < listItems.Count ? index : -1;
        }

        private void UpdateScrollBar()
        {
            if (scrollBar == null)
                return;
            // With LargeChange as the page size and Maximum as the last index, the highest
            // reachable Value keeps the last page full. Example: 20 items and 5 viewable rows stop
            // at 15.
            int viewable = Math.Max(1, ViewableItemCount);
            scrollBar.Visible = scrollAlwaysVisible || listItems.Count > viewable;
            scrollBar.Minimum = 0;
            scrollBar.LargeChange = viewable;
            scrollBar.Maximum = Math.Max(0, listItems.Count - 1);
            // Clamped because a Value outside Minimum..Maximum throws.
            scrollBar.Value = Math.Min(topIndex, scrollBar.Maximum);
        }

        private void ItemsChanged()
        {
            // Pulls TopIndex back after rows are removed so it points at a row, or at 0 when
            // empty.
            if (topIndex >= listItems.Count)
                topIndex = Math.Max(0, listItems.Count - 1);
            if (updateCount == 0)
            {
                UpdateScrollBar();
                Invalidate();
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// The rows of a List. Adding a row makes the list its owner; removing the selected row
        /// clears the selection.
        /// </summary>
        public class ListItemCollection : CollectionBase
        {
            private List owner;

            public ListItemCollection(List owner)
            {
                this.owner = owner;
            }

            public ListItem this[int index]
            {
                get { return (ListItem)InnerList[index]; }
            }

            /// <summary>
            /// Exposed inside the assembly so Sort can reorder without running the insert and
            /// remove hooks.
            /// </summary>
            internal new ArrayList InnerList
            {
                get { return base.InnerList; }
            }

            public int Add(ListItem item)
            {
                return List.Add(item);
            }

            public ListItem Add(string text)
            {
                ListItem item = new ListItem(text);
                Add(item);
                return item;
            }

            public void AddRange(ListItem[] items)
            {
                owner.BeginUpdate();
                foreach (ListItem item in items)
                    Add(item);
                owner.EndUpdate();
            }

            public bool Contains(ListItem item)
            {
                return InnerList.Contains(item);
            }

            public int IndexOf(ListItem item)
            {
                return InnerList.IndexOf(item);
            }

            public void Insert(int index, ListItem item)
            {
                List.Insert(index, item);
            }

            public void Remove(ListItem item)
            {
                List.Remove(item);
            }

            protected override void OnInsert(int index, object value)
            {
                // Runs before the insert. A row added at or above the selection pushes the
                // selected index down by one.
                if (index <= owner.selectedIndex)
                    owner.selectedIndex++;
            }

            protected override void OnInsertComplete(int index, object value)
            {
                ListItem item = (ListItem)value;
                // The new row belongs to this list. A row that arrives selected takes over the
                // selection.
                item.list = owner;
                if (item.Selected)
                    owner.UpdateItemSelection(index);
                owner.ItemsChanged();
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                ((ListItem)value).list = null;
                // A removed selected row clears the selection; removal above it shifts the index
                // up. The event is raised only when the removed row was the selected one.
                int oldIndex = owner.selectedIndex;
                if (index == owner.selectedIndex)
                    owner.selectedIndex = -1;
                else if (index < owner.selectedIndex)
                    owner.selectedIndex--;
                owner.ItemsChanged();
                if (oldIndex == index)
                    owner.OnSelectedIndexChanged(EventArgs.Empty);
            }

            protected override void OnClear()
            {
                // Ownership is cleared while the rows are still in the list.
                foreach (ListItem item in InnerList)
                    item.list = null;
            }

            protected override void OnClearComplete()
            {
                int oldIndex = owner.selectedIndex;
                owner.selectedIndex = -1;
                // Reset here because an empty list scrolls from the top.
                owner.topIndex = 0;
                owner.ItemsChanged();
                if (oldIndex != -1)
                    owner.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The column headings of a List, left to right.
        /// </summary>
        public class ListColumnHeaderCollection : CollectionBase
        {
            private List owner;

            public ListColumnHeaderCollection(List owner)
            {
                this.owner = owner;
            }

            public ListColumnHeader this[int index]
            {
                get { return (ListColumnHeader)InnerList[index]; }
            }

            public int Add(ListColumnHeader column)
            {
                return List.Add(column);
            }

            public void AddRange(ListColumnHeader[] columns)
            {
                foreach (ListColumnHeader column in columns)
                    Add(column);
            }

            public bool Contains(ListColumnHeader column)
            {
                return InnerList.Contains(column);
            }

            public int IndexOf(ListColumnHeader column)
            {
                return InnerList.IndexOf(column);
            }

            public void Remove(ListColumnHeader column)
            {
                List.Remove(column);
            }

            protected override void OnInsertComplete(int index, object value)
            {
                ((ListColumnHeader)value).OwnerList = owner;
                // Adding or removing columns can change the heading height and widths, so the list
                // refreshes.
                owner.ItemsChanged();
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                ((ListColumnHeader)value).OwnerList = null;
                owner.ItemsChanged();
            }

            protected override void OnClear()
            {
                foreach (ListColumnHeader column in InnerList)
                    column.OwnerList = null;
            }

            protected override void OnClearComplete()
            {
                owner.ItemsChanged();
            }
        }

        #endregion
    }
}
