/*
 * Implements a tab control whose pages hang from a column of fixed-size image tabs along the right
 * edge, with the selected page filling the area to their left. The control's Controls collection
 * is replaced by ControlCollection, which admits only SideTabPage objects and keeps selectedIndex
 * pointing at the same page as pages are added and removed; SideTabPageCollection is an IList view
 * that forwards to that same collection. Selection changes flow from SelectedIndex through
 * SelectedIndexInternal, which raises cancellable control and page events, and then through
 * UpdateTabSelection, which recomputes topIndex, shows only the selected page and repaints. When
 * more tabs exist than fit, only one screenful starting at topIndex is drawn, and a scroll button
 * at the bottom of the strip steps through them, wrapping back to the first. Painting goes through
 * an off-screen bitmap, using Resources bitmaps in the designer and AlphaImage resources at run
 * time.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.Prolink.Controls.Properties;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.Prolink.Controls
{
    public partial class SideTabControl : ControlEx
    {
        #region Control Collection

        /// <summary>
        /// Installed by CreateControlsInstance, so every add or remove of a child, including
        /// through SideTabPageCollection, passes through the page checks and selection bookkeeping
        /// here.
        /// </summary>
        public class ControlCollection : Control.ControlCollection
        {
            private SideTabControl owner;

            public ControlCollection(SideTabControl owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                SideTabPage tabPage = value as SideTabPage;

                if (tabPage == null)
                    throw new ArgumentException(string.Format("Cannot add '{0}' to SideTabControl. Only SideTabPages can be directly added to SideTabControls.", value.GetType().Name));

                // New pages start hidden and sized to the display area; UpdateTabSelection later
                // makes only the selected one visible.
                tabPage.Visible = false;
                tabPage.Bounds = owner.DisplayRectangle;

                base.Add(tabPage);

                // The first page added becomes selected through the public setter, so the
                // Selecting and Selected events fire for it.
                if (Count == 1)
                {
                    owner.SelectedIndex = 0;
                }
            }

            public override void Remove(Control value)
            {
                SideTabPage tabPage = value as SideTabPage;

                if (tabPage == null)
                    throw new ArgumentException(string.Format("Cannot remove '{0}' from SideTabControl. Only SideTabPages can be directly removed from SideTabControls.", value.GetType().Name));

                // The index must be read before base.Remove, because afterwards the page is no
                // longer in the collection and the later pages have shifted down.
                int removedIndex = IndexOf(tabPage);

                base.Remove(tabPage);

                // Dispose sets owner.Disposing while it disposes each page, and disposing a child
                // control takes it out of its parent's collection, so during teardown this
                // reselection is skipped.
                if (removedIndex != -1 && !owner.Disposing)
                {
                    if (removedIndex == owner.selectedIndex)
                    {
                        if (Count > 0)
                        {
                            // Clearing selectedIndex first means SelectedTab is null inside the
                            // setter, so no deselect events are raised for the page that is
                            // already gone, and the setter sees a real change to index 0.
                            owner.selectedIndex = -1;
                            owner.SelectedIndex = 0;
                        }
                        else
                        {
                            owner.selectedIndex = -1;
                        }
                    }
                    else if (removedIndex < owner.selectedIndex)
                    {
                        // Keeps the same page selected when an earlier page is removed: with pages
                        // 0 to 4, selected 3, removing index 1 leaves the selected page at index
                        // 2.
                        owner.selectedIndex--;
                    }

                    owner.UpdateTabSelection();
                }
            }
        }

        #endregion Control Collection

        #region Page Collection

        /// <summary>
        /// Holds no pages of its own; every member reads or changes the owner's Controls
        /// collection, so counts and indexes match the child order of the control.
        /// </summary>
        public class SideTabPageCollection : IList
        {
            private SideTabControl owner;

            public SideTabPageCollection(SideTabControl owner)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");

                this.owner = owner;
            }

            public int Count
            {
                get { return this.owner.Controls.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public virtual SideTabPage this[int index]
            {
                get
                {
                    // The check accepts an index equal to Count so that the setter can append; any
                    // index past that is rejected here.
                    if (index < 0 || index > this.Count)
                        throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.CurrentCulture));

                    return (SideTabPage) this.owner.Controls[index];
                }
                set
                {
                    if (index < 0 || index > this.Count)
                        throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.CurrentCulture));

                    // An existing page at the index is removed first and the new page inserted in
                    // its place; an index equal to Count simply appends.
                    if (index < this.Count)
                        this.owner.Controls.Remove(this[index]);

                    Insert(index, value);
                }
            }

            public void Add(SideTabPage page)
            {
                if (page == null)
                    throw new ArgumentNullException("page");

                this.owner.Controls.Add(page);
            }

            public void AddRange(SideTabPage[] pages)
            {
                if (pages == null)
                    throw new ArgumentNullException("pages");

                foreach (SideTabPage page in pages)
                    Add(page);
            }

            public void Clear()
            {
                this.owner.Controls.Clear();
            }

            public bool Contains(SideTabPage page)
            {
                if (page == null)
                    throw new ArgumentNullException("page");

                return (IndexOf(page) == -1 ? false : true);
            }

            public IEnumerator GetEnumerator()
            {
                return this.owner.Controls.GetEnumerator();
            }

            public int IndexOf(SideTabPage page)
            {
                if (page == null)
                    throw new ArgumentNullException("page");

                // Compares by reference, walking the pages in child order, and returns -1 when the
                // page is not present.
                for (int i = 0; i < this.Count; i++)
                    if (this[i] == page)
                        return i;

                return -1;
            }

            public void Insert(int index, SideTabPage page)
            {
                // The selection is read before the add, because the add goes through
                // ControlCollection.Add, which selects index 0 when the collection was empty.
                int selIndex = this.owner.selectedIndex;

                this.owner.Controls.Add(page);
                // Add always appends, so SetChildIndex then moves the page to the requested
                // position.
                this.owner.Controls.SetChildIndex(page, index);

                // Shifting selectedIndex keeps the same page selected: with page 2 selected,
                // inserting at index 1 moves the selection to 3. Into an empty control selIndex is
                // -1, so nothing shifts and the selection made by Add stands.
                if (index <= selIndex)
                {
                    this.owner.selectedIndex++;
                    this.owner.UpdateTabSelection();
                }
            }

            public void Remove(SideTabPage page)
            {
                if (page == null)
                    throw new ArgumentNullException("page");

                this.owner.Controls.Remove(page);
            }

            public void RemoveAt(int index)
            {
                this.owner.Controls.RemoveAt(index);
            }

            void System.Collections.ICollection.CopyTo(Array dest, int index)
            {
                // Copies nothing when the control has no pages; otherwise the owner's Controls are
                // copied into dest starting at index.
                if (Count > 0)
                    ((ICollection) this.owner.Controls).CopyTo(dest, index);
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get { return false; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            int System.Collections.IList.Add(object page)
            {
                if (page is SideTabPage == false)
                    throw new ArgumentException("page");

                Add((SideTabPage) page);
                // Add always appends, so the index returned is that of the last page, found again
                // by reference.
                return IndexOf((SideTabPage) page);
            }

            bool System.Collections.IList.Contains(object page)
            {
                return ((page is SideTabPage) ? Contains((SideTabPage) page) : false);
            }

            int System.Collections.IList.IndexOf(object page)
            {
                return ((page is SideTabPage) ? IndexOf((SideTabPage) page) : -1);
            }

            void System.Collections.IList.Insert(int index, object page)
            {
                if (page is SideTabPage == false)
                    throw new ArgumentException("page");

                Insert(index, (SideTabPage) page);
            }

            void System.Collections.IList.Remove(object page)
            {
                // Objects that are not SideTabPage are ignored rather than rejected.
                if (page is SideTabPage)
                    Remove((SideTabPage) page);
            }

            bool System.Collections.IList.IsFixedSize
            {
                get { return false; }
            }

            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (value is SideTabPage == false)
                        throw new ArgumentException("value");

                    this[index] = (SideTabPage) value;
                }
            }
        }

        #endregion Page Collection

        #region Events

        /// <summary>
        /// Raised before the current tab loses selection; setting Cancel on the arguments keeps the
        /// current selection.
        /// </summary>
        public event SideTabControlCancelEventHandler Deselecting;

        /// <summary>
        /// Raised before a tab becomes selected; setting Cancel stops the change before the new
        /// index is stored.
        /// </summary>
        public event SideTabControlCancelEventHandler Selecting;

        public event SideTabControlEventHandler Deselected;

        public event SideTabControlEventHandler Selected;

        /// <summary>
        /// Raised after the new index is stored, the pages updated and Selected raised.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #endregion Events

        #region Constants

        /// <summary>
        /// Height in pixels of the scroll button at the bottom of the tab strip; ViewableTabs gives
        /// this space up when tabs overflow.
        /// </summary>
        private const int ScrollButtonHeight = 110;

        #endregion Constants

        #region Private Members

        /// <summary>
        /// Index of the first tab drawn at the top of the strip; tab positions are measured from
        /// it, and UpdateTabSelection sets it to the start of the screenful of tabs that holds the
        /// selection.
        /// </summary>
        private int topIndex;
        /// <summary>
        /// Index of the selected page, or -1 when none is selected.
        /// </summary>
        private int selectedIndex;
        private int tabSpacing;
        private SideTabPageCollection tabPages;
        private Size tabSize;
        /// <summary>
        /// True between a left press on the scroll button and the next mouse up; it picks the
        /// pressed or normal button image.
        /// </summary>
        private bool scrollButtonPressed = false;

        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// Creates a new SideTabControl.
        /// </summary>
        public SideTabControl()
        {
            InitializeComponent();

            // -1 marks no selection; the first page added through ControlCollection.Add then moves
            // it to 0.
            this.selectedIndex = -1;
            this.tabSize = DefaultTabSize;
            this.tabPages = new SideTabPageCollection(this);
        }

        #endregion Public Methods

        #region Public Methods

        /// <summary>
        /// Gets the background color of the contained tabs.
        /// </summary>
        /// <remarks>
        /// Typically, you should use this property to get the background
        /// color of the tabs in the control.
        /// </remarks>
        /// 
        public override Color BackColor
        {
            // Returns the parent's color whenever the control has a parent, so OnPaint clears the
            // area around the tabs to match what surrounds the control.
            get
            {
                if (Parent != null)
                {
                    return Parent.BackColor;
                }
                return base.BackColor;
            }
        }

        /// <summary>
        /// Gets the size and location of the display area of the control.
        /// </summary>
        /// <remarks>
        /// The area occupied by the contained <see cref="SideTabPage"/>
        /// </remarks>
        public override Rectangle DisplayRectangle
        {
            get
            {
                // The area to the left of the tab strip, inset by one pixel inside the border:
                // with a 400 by 300 control and 80-pixel-wide tabs this gives (1, 1, 319, 298).
                return new Rectangle(
                    1,
                    1,
                    Width - this.tabSize.Width - 1,
                    Height - 2);
            }
        }

        /// <summary>
        /// True only while Dispose is disposing the pages, so ControlCollection.Remove skips
        /// selection changes.
        /// </summary>
        public bool Disposing { get; private set;}

        /// <summary>
        /// <para>Gets or sets the index of the currently selected tab page.</para>
        /// </summary>
        /// <remarks>
        /// You can use this property to set a new tab selection.
        /// </remarks>
        /// 
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                // Valid values run from -1 to Count - 1; setting the current index again does
                // nothing and raises no events.
                if (value < -1 || value >= this.tabPages.Count)
                    throw new ArgumentOutOfRangeException("SelectedIndex");

                if (this.selectedIndex != value)
                {
                    SelectedIndexInternal = value;
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Unlike SelectedIndex, this setter does not stop when the value is unchanged: the
        /// deselect half runs only on a change, but the select half runs whenever the value is
        /// non-negative, so reselecting the current tab raises Selecting, Selected and
        /// SelectedIndexChanged again.
        /// </summary>
        private int SelectedIndexInternal
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                if (value < -1 || value >= this.tabPages.Count)
                    throw new ArgumentOutOfRangeException("SelectedIndex");

                if (this.selectedIndex != value)
                {
                    int oldIndex = -1;
                    SideTabPage oldTab = SelectedTab;

                    if (oldTab != null)
                    {
                        oldIndex = this.selectedIndex;
                        SideTabControlCancelEventArgs eventargs1 = new SideTabControlCancelEventArgs(oldTab, oldIndex, false, SideTabControlAction.Deselecting);

                        // The control's Deselecting event runs before the page's own handler, and
                        // both get the same arguments, so either one can set Cancel.
                        OnDeselecting(eventargs1);
                        oldTab.PerformDeselecting(this, eventargs1);

                        // A cancel here leaves selectedIndex and the page visibility unchanged and
                        // raises no further events.
                        if (eventargs1.Cancel)
                            return;

                        SideTabControlEventArgs eventargs2 = new SideTabControlEventArgs(oldTab, oldIndex, SideTabControlAction.Deselected);
                        OnDeselected(eventargs2);
                        oldTab.PerformDeselected(this, eventargs2);
                    }
                }

                int newIndex = value;

                // Only a non-negative index runs the select half.
                if (newIndex >= 0)
                {
                    SideTabPage newTab = this.tabPages[newIndex];

                    if (newTab != null)
                    {
                        SideTabControlCancelEventArgs eventargs3 = new SideTabControlCancelEventArgs(newTab, newIndex, false, SideTabControlAction.Selecting);

                        OnSelecting(eventargs3);
                        newTab.PerformSelecting(this, eventargs3);

                        // A cancel at this point comes after the old tab has already been sent
                        // Deselected, and it leaves selectedIndex unchanged.
                        if (eventargs3.Cancel)
                            return;

                        // The index is stored and the pages updated before Selected fires, so
                        // handlers already see the new SelectedTab and a scrolled strip.
                        this.selectedIndex = value;
                        UpdateTabSelection();

                        SideTabControlEventArgs eventargs4 = new SideTabControlEventArgs(newTab, selectedIndex, SideTabControlAction.Selected);
                        OnSelected(eventargs4);
                        newTab.PerformSelected(this, eventargs4);

                        OnSelectedIndexChanged(EventArgs.Empty);
                    }
                }
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Gets or sets the currently selected tab page.
        /// </summary>
        /// <remarks>
        /// You can use this property to set a new tab selection.
        /// </remarks>
        public SideTabPage SelectedTab
        {
            get
            {
                // Returns null both when nothing is selected and when selectedIndex is past the
                // end of the pages.
                if ((this.selectedIndex < 0) || (this.selectedIndex >= this.tabPages.Count))
                    return null;

                return this.tabPages[this.selectedIndex];
            }
            set
            {
                // IndexOf throws on null; a page not in this control gives -1 and is ignored, and
                // selecting the current page again raises nothing.
                int index = this.tabPages.IndexOf(value);

                if ((index != this.selectedIndex) && (index >= 0) && (index < this.tabPages.Count))
                    SelectedIndex = index;
            }
        }

        /// <summary>
        /// Gets the number of tab pages.
        /// </summary>
        [Browsable(false)]
        public int TabCount
        {
            get
            {
                return TabPages.Count;
            }
        }

        /// <summary>
        /// Gets the tab pages.
        /// </summary>
        public SideTabPageCollection TabPages
        {
            get
            {
                return this.tabPages;
            }
        }

        /// <summary>
        /// Gets or sets the size of the tabs in the control.
        /// </summary>
        public Size TabSize
        {
            get
            {
                return this.tabSize;
            }
            set
            {
                // Changing the size only repaints; the page bounds are refreshed the next time
                // UpdateTabSelection runs, for example on resize.
                if (this.tabSize != value)
                {
                    this.tabSize = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the amount of spacing between tabs.
        /// </summary>
        public int TabSpacing
        {
            get
            {
                return this.tabSpacing;
            }
            set
            {
                if (this.tabSpacing != value)
                {
                    this.tabSpacing = value;
                    Invalidate();
                }
            }
        }

        #endregion Public Methods
        
        #region Private Methods

        private Size DefaultTabSize
        {
            get
            {
                // 80 by 147 pixels; the designer reset and serialization methods below compare
                // against this value.
                return new Size(80, 147);
            }
        }

        private int DrawCount
        {
            get
            {
                // The number of tabs to draw from topIndex, cut short on the last screenful: with
                // 7 pages, 3 viewable and topIndex 6 it returns 1.
                int viewableTabs = ViewableTabs;
                if (topIndex + viewableTabs > tabPages.Count)
                {
                    return tabPages.Count - topIndex;
                }
                return viewableTabs;
            }
        }

        private Rectangle ScrollButtonBounds
        {
            get
            {
                Rectangle clientRectangle = ClientRectangle;
                // Sits at the bottom of the tab strip, 4 pixels in from its left edge and 1 pixel
                // up from the bottom: with a 400 by 600 client area and 80-pixel-wide tabs this is
                // (324, 489, 74, 110).
                return new Rectangle(
                    clientRectangle.Right - tabSize.Width + 4,
                    ClientRectangle.Bottom - ScrollButtonHeight - 1,
                    tabSize.Width - 6,
                    ScrollButtonHeight);
            }
        }

        private int TopIndex
        {
            get
            {
                return this.topIndex;
            }
            set
            {
                // Accepts only a different index within the page range and repaints on change.
                if (this.topIndex != value && value >= 0 & value < this.tabPages.Count)
                {
                    this.topIndex = value;
                    Invalidate();
                }
            }
        }

        private int ViewableTabs
        {
            get
            {
                // Whole tabs that fit, counting tab height plus spacing: a 600-pixel-high control
                // with 147-pixel tabs and spacing 3 holds 4. With more pages than that, (600 -
                // 110) / 150 gives 3 instead.
                int viewableTabs = Height / (tabSize.Height + tabSpacing);
                if (tabPages.Count > viewableTabs)
                {
                    // accommodate the scroll button
                    return (Height - ScrollButtonHeight) / (tabSize.Height + tabSpacing);
                }
                return viewableTabs;
            }
        }

        #endregion Private Methods

        #region Shadowed Methods

        #region TabSize

        /// <summary>
        /// Designer reset method for TabSize, found by the ResetPropertyName naming convention.
        /// </summary>
        private void ResetTabSize()
        {
            this.TabSize = DefaultTabSize;
        }

        /// <summary>
        /// Designer serialization test for TabSize, so the value is written only when it differs
        /// from DefaultTabSize.
        /// </summary>
        private bool ShouldSerializeTabSize()
        {
            return this.tabSize != DefaultTabSize;
        }

        #endregion TabSize

        #endregion Shadowed Methods

        #region Overriden Methods

        #region Control

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new ControlCollection(this);
        }

        protected override void OnClick(EventArgs e)
        {
            // Taking focus on click lets the arrow keys in OnKeyDown move the selection.
            if (this.Enabled)
                Focus();

            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With no selection the arrow keys do nothing; Down and Up move one tab and stop at
            // either end without wrapping.
            if (this.selectedIndex > -1)
            {
                switch (e.KeyCode)
                {
                    case Keys.Down:

                        if (this.selectedIndex < this.tabPages.Count - 1)
                            SelectedIndex = this.selectedIndex + 1;

                        break;
                    case Keys.Up:

                        if (this.selectedIndex > 0)
                            SelectedIndex = this.selectedIndex - 1;

                        break;
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Create a private scope for local variables
                {
                    // Test if the click is in the tab portion of the control
                    if (e.X < this.ClientSize.Width - 1 && e.X > this.ClientSize.Width - this.tabSize.Width)
                    {
                        int viewableTabs = ViewableTabs;
                        // Turns the vertical position into a tab index: with a tab pitch of 150
                        // and topIndex 3, a click at y 200 gives 200 / 150 + 3 = 4.
                        int tabClicked = e.Y / (this.tabSize.Height + this.tabSpacing) + this.topIndex;
                        // An index past the visible tabs while tabs overflow means the click fell
                        // in the bottom band where the scroll button lives.
                        if (tabClicked >= topIndex + viewableTabs && tabPages.Count > viewableTabs)
                        {
                            // Determine if the scroll button was clicked
                            if (this.ScrollButtonBounds.Contains(new Point(e.X, e.Y)) == true)
                            {
                                // Pressing the scroll button moves to the next screenful of tabs,
                                // or back to the first after the last, and selects its first tab.
                                this.topIndex = GetNextTopIndex();
                                tabClicked = this.topIndex;
                                this.scrollButtonPressed = true;
                                // The pressed image is drawn straight to the screen so it shows
                                // right away, without waiting for a paint.
                                DrawScrollButtonDoubleBuffered(ScrollButtonBounds);
                            }
                            else
                            {
                                // A click outside the button selects no tab.
                                tabClicked = this.tabPages.Count;
                            }
                        }

                        // Determine if a tab was clicked
                        if (tabClicked < this.tabPages.Count)
                        {
                            // Clicking the already selected tab does nothing unless that page
                            // allows repeated selection; SelectedIndexInternal is used then
                            // because SelectedIndex ignores an unchanged value.
                            if (tabClicked == this.selectedIndex)
                            {
                                if (this.tabPages[tabClicked].SupportsUnlimitedSelect)
                                    SelectedIndexInternal = tabClicked;
                            }
                            else
                            {
                                SelectedIndex = tabClicked;
                            }
                        }
                    }
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing after a scroll button press redraws the button in its normal state.
            if (this.scrollButtonPressed == true)
            {
                this.scrollButtonPressed = false;
                this.DrawScrollButtonDoubleBuffered(ScrollButtonBounds);
            }

            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Everything is drawn into a bitmap the size of the control and then copied to the
            // screen, so the tabs, border and button appear in one step.
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // Fill the entire control area with the background color
                    g.Clear(BackColor);

                    // Draw the unselected tabs first.
                    int endIdx = topIndex + DrawCount - 1;
                    // Unselected tabs are drawn from the last visible one back to topIndex,
                    // skipping any that lie outside the area being repainted.
                    for (int tabPageIdx = endIdx; tabPageIdx >= topIndex; tabPageIdx--)
                    {
                        if (tabPageIdx != this.selectedIndex)
                        {
                            Rectangle tabRect = GetTabBounds(tabPageIdx);

                            // Test if tab intersects before drawing
                            if (e.ClipRectangle.IntersectsWith(tabRect))
                            {
                                DrawTab(g, tabPageIdx);
                            }
                        }
                    }

                    // Draw the control border second (will be drawn under a selected tab as this
                    // will obscure it from view).
                    DrawBorder(g);

                    // Draw the selected tab third.
                    if (this.tabPages.Count > 0 && this.selectedIndex >= 0)
                    {
                        // The selected tab is drawn after the border so it covers the border
                        // segment beside it.
                        Rectangle tabRect = GetTabBounds(selectedIndex);

                        if (e.ClipRectangle.IntersectsWith(tabRect))
                        {
                            DrawTab(g, selectedIndex);
                        }
                    }

                    // The scroll button is drawn only when some tabs do not fit.
                    if (this.tabPages.Count > ViewableTabs)
                    {
                        if (e.ClipRectangle.IntersectsWith(ScrollButtonBounds))
                        {
                            DrawScrollButton(g, ScrollButtonBounds);
                        }
                    }

                    // Copy the back buffer image
                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Background erasing is suppressed because OnPaint clears the whole bitmap to BackColor
        /// before drawing.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing.
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A new height can change ViewableTabs, and the selected page has to follow the new
            // DisplayRectangle, so both topIndex and the page bounds are recomputed.
            UpdateTabSelection();
        }

        #endregion Control

        #region SideTabControl

        /// <summary>
        /// Each On method raises its event only when handlers are attached; overrides should call
        /// the base method to keep the event.
        /// </summary>
        protected virtual void OnDeselected(SideTabControlEventArgs e)
        {
            if (this.Deselected != null)
                Deselected(this, e);
        }

        protected virtual void OnDeselecting(SideTabControlCancelEventArgs e)
        {
            if (this.Deselecting != null)
                Deselecting(this, e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected virtual void OnSelected(SideTabControlEventArgs e)
        {
            if (this.Selected != null)
                Selected(this, e);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(this, e);
        }

        protected virtual void OnSelecting(SideTabControlCancelEventArgs e)
        {
            if (this.Selecting != null)
                Selecting(this, e);
        }

        #endregion SideTabControl

        #endregion Overriden Methods

        #region Drawing Methods

        private void DrawBorder(Graphics g)
        {
            using (Pen borderPen = new Pen(Color.Gray))
            {
                // Outlines the page area; its right edge lies on the left edge of the tab strip.
                g.DrawRectangle(borderPen, 0, 0, Width - tabSize.Width, Height - 1);

                // In the designer, a dashed black outline around the whole control also shows its
                // full extent.
                if (Site != null && Site.DesignMode == true)
                {
                    borderPen.Color = Color.Black;
                    borderPen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
                }
            }
        }

        private void DrawScrollButton(Graphics g, Rectangle bounds)
        {
            // In the designer the strongly typed Resources bitmaps are drawn with System.Drawing;
            // at run time the embedded PNG is loaded by manifest resource name through AlphaImage.
            if (Site != null && Site.DesignMode == true)
            {
                DrawScrollButtonDesignTime(g, bounds);
            }
            else
            {
                DrawScrollButtonRunTime(g, bounds);
            }
        }

        private void DrawScrollButtonRunTime(Graphics g, Rectangle bounds)
        {
            string button;
            if (this.scrollButtonPressed == true)
            {
                button = "Dorvodor.Prolink.Controls.Resources.Scroll Button Pressed.png";
            }
            else
            {
                button = "Dorvodor.Prolink.Controls.Resources.Scroll Button.png";
            }

            // A fresh AlphaImage is loaded from the resource and disposed on every draw.
            using (AlphaImage alphaImage = AlphaImage.CreateFromResource(button))
                alphaImage.Draw(g, bounds);
        }

        private void DrawScrollButtonDesignTime(Graphics g, Rectangle bounds)
        {
            Bitmap bitmap = null;
            if (this.scrollButtonPressed == true)
            {
                bitmap = Resources.Scroll_Button_Pressed;
            }
            else
            {
                bitmap = Resources.Scroll_Button;
            }
            // The whole bitmap is stretched into bounds.
            Rectangle srcRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

            g.DrawImage(bitmap, bounds, srcRect, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Paints the scroll button outside OnPaint, through CreateGraphics, for immediate feedback
        /// on press and release.
        /// </summary>
        private void DrawScrollButtonDoubleBuffered(Rectangle bounds)
        {
            using (Bitmap image = new Bitmap(bounds.Width, bounds.Height))
            {
                // Draw the scroll button into the image.
                using (Graphics g = Graphics.FromImage(image))
                {
                    // The buffer is filled with magenta first, so any area the button image leaves
                    // uncovered holds a single known color.
                    g.Clear(Color.Magenta);
                    DrawScrollButton(g, new Rectangle(0, 0, bounds.Width, bounds.Height));

                    // Draw bitmap to the screen.
                    using (Graphics gControl = CreateGraphics())
                    {
                        // The color at the top-left pixel becomes the transparent key, so buffer
                        // pixels of that color are not copied and the control shows through there.
                        Color colorKey = image.GetPixel(0, 0);
                        ImageAttributes imageAttributes = new ImageAttributes();
                        imageAttributes.SetColorKey(colorKey, colorKey);

                        gControl.DrawImage(
                            image,
                            bounds,
                            0, 0,
                            bounds.Width, bounds.Height,
                            GraphicsUnit.Pixel,
                            imageAttributes);
                    }
                }
            }
        }

        private void DrawTab(Graphics g, int tabIndex)
        {
            // Draws the tab image first and then two lines of text, Text over Text2, centered as a
            // block.
            SideTabPage tabPage = this.tabPages[tabIndex];
            Rectangle tabRect = GetTabBounds(tabIndex);

            if (Site != null && Site.DesignMode == true)
            {
                DrawTabImageDesignTime(g, tabIndex, tabPage, tabRect);
            }
            else
            {
                DrawTabImageRunTime(g, tabIndex, tabPage, tabRect);
            }

            // Draw the text
            tabRect.Inflate(-2, 0);
            Size sz = new Size(tabRect.Width, tabRect.Height);

            TextFormatFlags flags = TextFormatFlags.WordBreak |
                                    TextFormatFlags.NoPrefix;

            // Both lines are measured with word wrapping in the narrowed width, so wrapped lines
            // add to the height used for centering.
            Size textSize1 = TextRenderer.MeasureText(g, tabPage.Text, tabPage.Font, sz, flags);
            Size textSize2 = TextRenderer.MeasureText(g, tabPage.Text2, tabPage.Font2, sz, flags);

            // Centers the two lines together vertically: a 147-pixel tab with line heights 20 and
            // 30 puts the first line at Y + 48 and the second at Y + 68.
            int textY = tabRect.Y + (tabRect.Height - (textSize1.Height + textSize2.Height)) / 2;

            // When the control is disabled, both lines are drawn in the system gray text color
            // instead of the page's colors.
            Color foreColor1 = (Enabled) ? tabPage.ForeColor : SystemColors.GrayText;
            Rectangle textRect1 = new Rectangle(tabRect.X, textY, tabRect.Width, tabRect.Height);
            GraphicsEx.DrawString(g, tabPage.Text, tabPage.Font, foreColor1, textRect1, ContentAlignmentEx.TopCenter);

            Color foreColor2 = (Enabled) ? tabPage.ForeColor2 : SystemColors.GrayText;
            Rectangle textRect2 = new Rectangle(tabRect.X, textY + textSize1.Height, tabRect.Width, tabRect.Height);
            GraphicsEx.DrawString(g, tabPage.Text2, tabPage.Font2, foreColor2, textRect2, ContentAlignmentEx.TopCenter);
        }

        private void DrawTabImageRunTime(Graphics g, int tabIndex, SideTabPage tabPage, Rectangle tabRect)
        {
            string imageName = null;

            // The image depends on whether the tab is selected and on its TabType; None, Event,
            // Fault and any other value share the Faults images, while Param and Test have their
            // own.
            if (tabIndex == this.selectedIndex)
            {
                switch (tabPage.TabType)
                {
                    case TabType.None:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Selected.png";
                        break;
                    case TabType.Event:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Selected.png";
                        break;
                    case TabType.Fault:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Selected.png";
                        break;
                    case TabType.Param:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Params_Selected.png";
                        break;
                    case TabType.Test:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Tests_Selected.png";
                        break;
                    default:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Selected.png";
                        break;
                }
            }
            else
            {
                switch (tabPage.TabType)
                {
                    case TabType.None:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Default.png";
                        break;
                    case TabType.Event:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Default.png";
                        break;
                    case TabType.Fault:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Default.png";
                        break;
                    case TabType.Param:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Params_Default.png";
                        break;
                    case TabType.Test:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Tests_Default.png";
                        break;
                    default:
                        imageName = "Dorvodor.Prolink.Controls.Resources.Faults_Default.png";
                        break;
                }
            }

            // The image is stretched into the full tab rectangle.
            using (AlphaImage alphaImage = AlphaImage.CreateFromResource(imageName))
                alphaImage.Draw(g, tabRect);
        }

        private void DrawTabImageDesignTime(Graphics g, int tabIndex, SideTabPage tabPage, Rectangle tabRect)
        {
            Bitmap bitmap = null;
            // Uses the same TabType-to-image mapping as DrawTabImageRunTime, taken from the
            // Resources bitmaps instead.
            if (tabIndex == this.selectedIndex)
            {
                switch (tabPage.TabType)
                {
                    case TabType.None:
                        bitmap = Resources.Faults_Selected;
                        break;
                    case TabType.Event:
                        bitmap = Resources.Faults_Selected;
                        break;
                    case TabType.Fault:
                        bitmap = Resources.Faults_Selected;
                        break;
                    case TabType.Param:
                        bitmap = Resources.Params_Selected;
                        break;
                    case TabType.Test:
                        bitmap = Resources.Tests_Selected;
                        break;
                    default:
                        bitmap = Resources.Faults_Selected;
                        break;
                }
            }
            else
            {
                switch (tabPage.TabType)
                {
                    case TabType.None:
                        bitmap = Resources.Faults_Default;
                        break;
                    case TabType.Event:
                        bitmap = Resources.Faults_Default;
                        break;
                    case TabType.Fault:
                        bitmap = Resources.Faults_Default;
                        break;
                    case TabType.Param:
                        bitmap = Resources.Params_Default;
                        break;
                    case TabType.Test:
                        bitmap = Resources.Tests_Default;
                        break;
                    default:
                        bitmap = Resources.Faults_Default;
                        break;
                }
            }

            Rectangle srcRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

            g.DrawImage(bitmap, tabRect, srcRect, GraphicsUnit.Pixel);
        }

        #endregion

        #region Yucky Private Methods

        private int GetNextTopIndex()
        {
            // Advances by one screenful and wraps to 0 once no tabs remain beyond it: with 7 pages
            // and 3 viewable, topIndex goes 0, 3, 6, 0.
            int viewableTabs = ViewableTabs;
            if (this.topIndex + viewableTabs < this.tabPages.Count)
            {
                return this.topIndex + viewableTabs;
            }
            return 0;
        }

        private Rectangle GetTabBounds(int index)
        {
            if (index < 0 || index >= this.TabPages.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // Tabs are stacked from the top, counted from topIndex: with topIndex 3 and a pitch of
            // 150, index 5 starts at y 300; tabs before topIndex get a negative y.
            int left = Width - this.tabSize.Width;
            int top = (index - this.topIndex) * (this.tabSize.Height + this.tabSpacing);

            return new Rectangle(left, top, this.tabSize.Width, this.tabSize.Height);
        }

        internal void UpdateTab(SideTabPage sideTabPage)
        {
            // Pages that are not in this control are ignored.
            if (this.tabPages.Contains(sideTabPage))
            {
                int index = this.tabPages.IndexOf(sideTabPage);
                // A change to the selected page repaints just its tab; for any other page the
                // whole control is repainted.
                if (index == this.selectedIndex)
                {
                    Rectangle bounds = GetTabBounds(index);
                    Invalidate(bounds);
                }
                else
                {
                    Invalidate();
                }
            }
        }

        private void UpdateTabSelection()
        {
            // topIndex = page containing selectedIndex
            int tabCount = ViewableTabs;
            // When not even one tab fits, the division would be by zero, so topIndex falls back to
            // 0.
            if (tabCount == 0)
            {
                this.topIndex = 0;
            }
            else
            {
                this.topIndex = (this.selectedIndex / tabCount) * tabCount;
            }

            // update the visible state of each page
            if (this.selectedIndex >= 0)
            {
                // The selected page is resized to the display area each time, so it tracks resizes
                // and tab size changes.
                this.tabPages[this.selectedIndex].Bounds = DisplayRectangle;
                this.tabPages[this.selectedIndex].Visible = true;
            }

            // Every other page is hidden, so at most one page is visible.
            for (int i = 0; i < this.tabPages.Count; ++i)
            {
                if (i != this.selectedIndex)
                {
                    this.tabPages[i].Visible = false;
                }
            }

            this.Invalidate();
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set while the pages are disposed so that ControlCollection.Remove, reached as
                // each page leaves the collection, skips reselecting tabs.
                Disposing = true;

                // Walks from the end, so each page leaving the collection does not shift the
                // indexes still to be visited.
                for (int i = this.tabPages.Count - 1; i >= 0; i--)
                {
                    this.tabPages[i].Dispose();
                }

                Disposing = false;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion Designer generated code
    }

}
