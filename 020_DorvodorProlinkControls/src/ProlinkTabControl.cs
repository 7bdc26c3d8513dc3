using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
	/// <summary>
	/// Summary description for ProlinkTabControl.
	/// </summary>
	public class ProlinkTabControl : ControlEx
	{
		#region Constants
		private const int ScrollButtonWidth = 50;
        private const int ScrollGestureThreshold = 10;
		#endregion

		#region Fields
        private int borderWidth = 1;
		private int scrollValue;
		private int topIndex;
		private int selectedIndex;
		private ProlinkTabPageCollection tabPages;
		private Size tabSize;
		private Color selectedTabColor;
		private Color tabColor;
		internal static Color DefaultSelectedTabColor = Color.Gray;
		internal static Color DefaultTabColor = Color.LightGray;
		internal static Size DefaultTabSize = new Size(120, 60);
		private Font selectedTabFont;
		private TabAlignment alignment;
        private int mouseDownIndex = -1;
        private ScrollEngine scrollEngine;
        private TouchVScrollBar vScroll;
        private TouchHScrollBar hScroll;
        #endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ProlinkTabControl"/> class.
		/// </summary>
		public ProlinkTabControl()
            : base()
		{
			InitializeComponent();

			alignment = TabAlignment.Top;
			selectedIndex = -1;
			selectedTabColor = DefaultSelectedTabColor;
			selectedTabFont = ProlinkTabPage.DefaultSelectedTabFont;
			tabColor = DefaultTabColor;
			tabSize = DefaultTabSize;
			tabPages = new ProlinkTabPageCollection(this);
            scrollEngine = new ScrollEngine();
            scrollEngine.GestureTimeout = 100;
            scrollEngine.Scroll += new ScrollEngineEventHandler(ScrollEngine_Scroll);

            hScroll = new TouchHScrollBar();
            // Scroll indicators stay hidden until a press lands on a tab.
            hScroll.Visible = false;
            vScroll = new TouchVScrollBar();
            vScroll.Visible = false;

		    Font = ProlinkTabPage.DefaultFont;
		}
		#endregion

		#region Properties

        [DefaultValue(1)]
        public int BorderWidth
        {
            get { return this.borderWidth; }
            set
            {
                // Only 0 or 1 is accepted, because DisplayRectangle, TabArea and DrawBorder all
                // subtract or draw this value directly.
                if (value != 0 && value != 1)
                {
                    throw new ArgumentOutOfRangeException("The BorderWidth value must be set to 0 or 1");
                }
                if (this.borderWidth != value)
                {
                    this.borderWidth = value;
                    this.Invalidate();
                }
            }
        }

		/// <summary>
		/// Gets the display area of the control.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			// Page area is what remains after removing the border on both sides and the tab strip
			// on the aligned edge. Example: 240x320, Top, border 1, tab 120x60: (1, 61, 238, 258).
			get
			{
				switch (alignment)
				{
					case TabAlignment.Bottom:
                        return new Rectangle(
                            BorderWidth,
                            BorderWidth,
                            this.Width - BorderWidth - BorderWidth, 
                            this.Height - tabSize.Height - BorderWidth - BorderWidth);
					case TabAlignment.Left:
                        return new Rectangle(
                            BorderWidth + tabSize.Width,                            
                            BorderWidth, 
                            this.Width - tabSize.Width - BorderWidth - BorderWidth, 
                            this.Height - BorderWidth - BorderWidth);
					case TabAlignment.Right:
                        return new Rectangle(
                            BorderWidth, 
                            BorderWidth, 
                            this.Width - tabSize.Width - BorderWidth - BorderWidth, 
                            this.Height - BorderWidth - BorderWidth);
					default:
                        return new Rectangle(
                            BorderWidth,
                            BorderWidth + tabSize.Height,
                            this.Width - BorderWidth - BorderWidth,
                            this.Height - tabSize.Height - BorderWidth - BorderWidth);
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected index.
		/// </summary>
		/// <value>The selected index.</value>
		[DefaultValue(-1)]
		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// Valid range is -1 through Count - 1. With no pages, only -1 passes.
				if (value < -1 || value >= tabPages.Count)
				{
					throw new ArgumentOutOfRangeException("SelectedIndex");
				}

				// Setting the current value raises no events.
				if (selectedIndex != value)
				{
					int oldIndex = -1;
                    ProlinkTabPage oldTab = SelectedTab;
					ProlinkTabControlCancelEventArgs e;
                    ProlinkTabControlEventArgs de;

                    // only try and deselect the tab if it exists
                    if(oldTab != null)
                    {
                        oldIndex = selectedIndex;

                        // call the event: deselecting
                        e = new ProlinkTabControlCancelEventArgs(oldTab, oldIndex, false, ProlinkTabControlAction.Deselecting);
                        // The control-level handler runs before the page's own handler. Both get
                        // the same args, so either can set Cancel.
                        OnDeselecting(e);

                        if (oldTab != null)
                        {
                            oldTab.PerformDeselecting(this, e);
                        }

                        // maybe stop the selecting
                        if (!e.Cancel)
                        {
                            // call the event: deselected
                            de = new ProlinkTabControlEventArgs(oldTab, oldIndex, ProlinkTabControlAction.Deselected);
                            OnDeselected(de);

                            if (oldTab != null)
                            {
                                oldTab.PerformDeselected(this, de);
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

					int newIndex = value;
					ProlinkTabPage newTab = null;

					if (newIndex >= 0)
					{
						newTab = tabPages[newIndex];

						// call the event: selecting
						e = new ProlinkTabControlCancelEventArgs(newTab, newIndex, false, ProlinkTabControlAction.Selecting);
						// The same shared args apply here: Selecting on the control runs first,
						// then the page's handler, and either can cancel.
						OnSelecting(e);

						if (newTab != null) 
						{ 
							newTab.PerformSelecting(this, e); 
						}

						if (!e.Cancel)
						{
							// move the selected index BEFORE firing the selected
							//   event
							selectedIndex = value;
							// Shows the new page and hides the rest before Selected fires, so
							// handlers see the new page visible.
							UpdateTabSelection();

                            // Read back through SelectedTab so the Selected events report the page
                            // now at selectedIndex.
                            ProlinkTabPage postNewTab = SelectedTab;
                            ProlinkTabControlEventArgs se = new ProlinkTabControlEventArgs(postNewTab, selectedIndex, ProlinkTabControlAction.Selected);
							OnSelected(se);

                            if (postNewTab != null)
                            {
                                postNewTab.PerformSelected(this, se);
                            }
							// Raised last, after both Selected notifications.
							OnSelectedIndexChanged(EventArgs.Empty);
						}
					}
					else
					{
						selectedIndex = -1;
						UpdateTabSelection();
						OnSelectedIndexChanged(EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected tab.
		/// </summary>
		/// <value>The selected tab.</value>
		public ProlinkTabPage SelectedTab
		{
			get
			{
				// Null when nothing is selected, or when the index is beyond the current page
				// count.
				if (selectedIndex < 0)
				{
					return null;
				}
				if (selectedIndex >= tabPages.Count)
				{
					return null;
				}
				return tabPages[selectedIndex];
			}
			set
			{
				// IndexOf throws on null, so assigning null throws. A page that is not in the
				// collection is ignored.
				int index = tabPages.IndexOf(value);
				if (index != selectedIndex)
				{
					if (index >= 0 && index < tabPages.Count)
					{
						SelectedIndex = index;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of the selected tab.
		/// </summary>
		[DefaultValue(typeof(Font), "Tahoma, 7.5pt, style=Bold")]
		public Font SelectedTabFont
		{
			get
			{
				// A null field falls back to the default selected font.
				return (selectedTabFont != null) ? selectedTabFont : ProlinkTabPage.DefaultSelectedTabFont;
			}
			set
			{
				// When the field is null, any value is stored.
				if (selectedTabFont == null || !selectedTabFont.Equals(value))
				{
					selectedTabFont = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the selected tab.
		/// </summary>
		[DefaultValue(typeof(Color), "Gray")]
		public Color SelectedTabColor
		{
			get
			{
				return selectedTabColor;
			}
			set
			{
				// Compared by ARGB value, so a named colour and an unnamed one with the same value
				// do not trigger a repaint.
				if (selectedTabColor.ToArgb() != value.ToArgb())
				{
					selectedTabColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets which edge of the control the tabs are aligned.
		/// </summary>
		[DefaultValue(typeof(TabAlignment), "Top")]
		public TabAlignment Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				if (alignment != value)
				{
					alignment = value;
					UpdateTabPageBounds();
					UpdateScrollbar();
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Gets the bounds of the tab control.
        /// </summary>
        /// <value>The tab area.</value>
        private Rectangle TabArea
        {
            // The strip spans the full inside length of its edge and is one tab thick. Example:
            // 240x320, border 1, tab 120x60: Top gives (1, 1, 238, 60) and Bottom gives (1, 259,
            // 238, 60).
            get
            {
                switch (alignment)
                {
                    case TabAlignment.Bottom:
                        return new Rectangle(BorderWidth, Height - tabSize.Height - BorderWidth, Width - BorderWidth - BorderWidth, tabSize.Height);
                    case TabAlignment.Left:
                        return new Rectangle(BorderWidth, BorderWidth, tabSize.Width, Height - BorderWidth - BorderWidth);
                    case TabAlignment.Right:
                        return new Rectangle(Width - tabSize.Width - BorderWidth, BorderWidth, tabSize.Width, Height - BorderWidth - BorderWidth);
                    default:
                        return new Rectangle(BorderWidth, BorderWidth, Width - BorderWidth - BorderWidth, tabSize.Height);
                }
            }
        }

		/// <summary>
		/// Gets or sets the color of the tab.
		/// </summary>
		[DefaultValue(typeof(Color), "LightGray")]
		public Color TabColor
		{
			get
			{
				return tabColor;
			}
			set
			{
				// Compared by ARGB value, as for SelectedTabColor.
				if (tabColor.ToArgb() != value.ToArgb())
				{
					tabColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the number of tabs.
		/// </summary>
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
		public ProlinkTabPageCollection TabPages
		{
			get
			{
				return tabPages;
			}
		}

		/// <summary>
		/// Gets or sets the size of the tab.
		/// </summary>
		[DefaultValue(typeof(Size), "120, 60")]
		public Size TabSize
		{
			get
			{
				return tabSize;
			}
			set
			{
				if (tabSize != value)
				{
					tabSize = value;
					UpdateTabs();
					UpdateScrollbar();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the scroll left button bounds rectangle.
		/// </summary>
		private Rectangle ScrollLeftButtonBounds
		{
			get
			{
				Rectangle clientRect = ClientRectangle;
				return new Rectangle(clientRect.Right - 4 - ScrollButtonWidth - 4 - ScrollButtonWidth, ClientRectangle.Top + 4, ScrollButtonWidth, tabSize.Height - 8);
			}
		}
	
		/// <summary>
		/// Gets the scroll right button bounds rectangle.
		/// </summary>
		private Rectangle ScrollRightButtonBounds
		{
			get
			{
				Rectangle clientRect = ClientRectangle;
				return new Rectangle(clientRect.Right - 4 - ScrollButtonWidth, ClientRectangle.Top + 4, ScrollButtonWidth, tabSize.Height - 8);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the scroll buttons are shown.
		/// </summary>
		private bool ScrollButtonsShown
		{
			get
			{
				return (TabCount > ViewableTabs);
			}
		}

		/// <summary>
		/// Gets or sets the top index.
		/// </summary>
		/// <value>The top index.</value>
		private int TopIndex
		{
			get
			{
				return topIndex;
			}
			set
			{
				if (topIndex != value && value >= 0 & value < tabPages.Count)
				{
					topIndex = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the number of viewable tabs.
		/// </summary>
		/// <value>The viewable tabs.</value>
		private double ViewableTabs
		{
			get
			{
				// Ratio of control width to tab width, which can be fractional. Example: 250 / 120
				// is about 2.08, so a third tab makes ScrollButtonsShown true.
				return (float)Width / (float)tabSize.Width;
			}
		}
		#endregion

		#region Shadow Properties
		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetAlignment()
		{
			// The designer finds Reset and ShouldSerialize methods by name, so these must keep
			// matching their property names.
			Alignment = TabAlignment.Top;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeAlignment()
		{
			return !(Alignment == TabAlignment.Top);
		}

		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetFont()
		{
		    Font = ProlinkTabPage.DefaultFont;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeFont()
		{
		    return !Font.Equals(ProlinkTabPage.DefaultFont);
		}

		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetSelectedTabFont()
		{
			SelectedTabFont = ProlinkTabPage.DefaultSelectedTabFont;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeSelectedTabFont()
		{
			return !SelectedTabFont.Equals(ProlinkTabPage.DefaultSelectedTabFont);
		}

		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetSelectedTabColor()
		{
			SelectedTabColor = DefaultSelectedTabColor;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeSelectedTabColor()
		{
			return !(SelectedTabColor.ToArgb() == DefaultSelectedTabColor.ToArgb());
		}

		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetTabColor()
		{
			TabColor = DefaultTabColor;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeTabColor()
		{
			return !(TabColor.ToArgb() == DefaultTabColor.ToArgb());
		}

		/// <summary>
		/// Resets the shadowed property to its default value.
		/// </summary>
		private void ResetTabSize()
		{
			TabSize = DefaultTabSize;
		}

		/// <summary>
		/// Indicates whether the shadow property should be persisted.
		/// </summary>
		/// <returns></returns>
		private bool ShouldSerializeTabSize()
		{
			// Persisted only when different from the 120x60 default.
			return tabSize != DefaultTabSize;
		}
		#endregion

		#region Public Methods
		protected override Control.ControlCollection CreateControlsInstance()
		{
			// Supplies the collection that enforces the page-only rule and keeps selectedIndex in
			// step with adds and removes.
			return new ControlCollection(this);
		}

		/// <summary>
		/// Raises the <see cref="E:Click"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnClick(EventArgs e)
		{
			// Takes focus on click so that arrow keys reach OnKeyDown.
			if (Enabled)
			{
				Focus();
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Raises the <see cref="E:KeyDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Arrow keys act only when a tab is selected. Up and Down step by one whatever the
			// alignment and stop at the ends without wrapping. The page's Enabled flag is not
			// checked here.
			if (selectedIndex > -1)
			{
				switch (e.KeyCode)
				{
					case Keys.Down:
						if (selectedIndex < tabPages.Count - 1)
						{
							SelectedIndex = selectedIndex + 1;
						}
						break;
					case Keys.Up:
						if (selectedIndex > 0)
						{
							SelectedIndex = selectedIndex - 1;
						}
						break;
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Left)
            {
                if (TabArea.Contains(e.X, e.Y))
                {
                    for (int n = 0; n < tabPages.Count; n++)
                    {
                        Rectangle tabBounds = GetTabBounds(n);
                        if (tabBounds.Contains(e.X, e.Y))
                        {
                            scrollEngine.OnMouseDown(e);
                            mouseDownIndex = n;

                            // Both indicators are shown while a finger is down on a tab. The tab
                            // area is invalidated so they appear.
                            hScroll.Visible = true;
                            vScroll.Visible = true;
                            Invalidate(TabArea);
                            break;
                        }
                    }
                }
            }

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            // Only a press that began on a tab drives the scroll engine; mouseDownIndex stays -1
            // otherwise.
            if (scrollEngine.Running && mouseDownIndex != -1)
            {
                if (scrollEngine.MouseMoved)
                {
                    scrollEngine.OnMouseMove(e);
                }
                else
                {
                    // Until the engine reports movement, a move is forwarded only once it passes
                    // ScrollGestureThreshold along the strip's axis. Y is used for Left/Right and
                    // X for Top/Bottom. Example: Left, pressed at Y=100: a move to Y=108 is
                    // ignored and a move to Y=111 is forwarded.
                    switch (alignment)
                    {
                        case TabAlignment.Left:
                        case TabAlignment.Right:
                            if (Math.Abs(e.Y - scrollEngine.MouseDownPoint.Y) > ScrollGestureThreshold)
                            {
                                scrollEngine.OnMouseMove(e);
                            }
                            break;
                        default:
                        case TabAlignment.Top:
                        case TabAlignment.Bottom:
                            if (Math.Abs(e.X - scrollEngine.MouseDownPoint.X) > ScrollGestureThreshold)
                            {
                                scrollEngine.OnMouseMove(e);
                            }
                            break;
                    }
                }
            }

            base.OnMouseMove(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
            // A tap selects only when the engine reports no movement, the release lands on the tab
            // that was pressed, and that page is Enabled.
            if (!scrollEngine.MouseMoved)
            {
                int tabIndex = GetTabAt(e.X, e.Y);
                if (tabIndex != -1 && mouseDownIndex == tabIndex)
                {
                    ProlinkTabPage viewRegion = tabPages[tabIndex];
                    if (viewRegion.Enabled)
                    {
                        SelectedIndex = tabIndex;
                    }
                }
            }
            // The engine gets the release after the tap check, whether or not a tab was hit.
            scrollEngine.OnMouseUp(e);

            if (hScroll.Visible)
            {
                hScroll.Visible = false;
                Invalidate(TabArea);
            }
            if (vScroll.Visible)
            {
                vScroll.Visible = false;
                Invalidate(TabArea);
            }

            // Reset so that later moves without a press on a tab do not scroll.
            mouseDownIndex = -1;

            base.OnMouseUp(e);
        }

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The whole control is composed in an off-screen bitmap, and only the clip rectangle
			// is copied to the screen. Partial invalidations such as Invalidate(TabArea) therefore
			// redraw just that region, and OnPaintBackground stays empty.
			using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(BackColor);

                    Rectangle currentClip = e.ClipRectangle;

                    if (currentClip.IntersectsWith(TabArea))
                    {
                        using (Brush tabBackBrush = new SolidBrush(Color.Gainsboro))
                        {
                            g.FillRectangle(tabBackBrush, TabArea);
                        }
                    }

                    for (int n = 0; n < tabPages.Count; n++)
                    {
                        Rectangle tabBounds = GetTabBounds(n);
                        // Tabs outside the clip rectangle are not drawn.
                        if (e.ClipRectangle.IntersectsWith(tabBounds))
                        {
                            DrawTab(g, n);
                        }
                    }

                    // Drawn after the tabs so the border stays on top of any tab shifted past
                    // TabArea by scrolling.
                    DrawBorder(g);

                    // Both indicators are made visible on a press, but only the one for the
                    // strip's axis is drawn.
                    switch (alignment)
                    {
                        case TabAlignment.Left:
                        case TabAlignment.Right:
                            if (vScroll.Visible)
                            {
                                vScroll.Draw(g);
                            }
                            break;

                        default:
                        case TabAlignment.Top:
                        case TabAlignment.Bottom:
                            if (hScroll.Visible)
                            {
                                hScroll.Draw(g);
                            }
                            break;
                    }

                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
		}

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // the double buffer already erases the background... no need
            // to do it twice.
        }

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			// Base runs first so Width and Height are current before the scrollbar and page bounds
			// are recomputed.
			base.OnResize (e);
			UpdateScrollbar();
			UpdateTabSelection();
			Invalidate();
		}
		#endregion

        #region Events

        /// <summary>
        /// Occurs before a tab is deselected, providing an oppurtunity to cancel
        /// the deselection.
        /// </summary>
        [Description("Occurs before a tab is deselected, providing an oppurtunity to cancel the deselection.")]
        public event ProlinkTabControlCancelEventHandler Deselecting;

        /// <summary>
        /// Occurs before a tab is selected, providing an oppurtunity to cancel the
        /// selection.
        /// </summary>
        [Description("Occurs before a tab is selected, providing an oppurtunity to cancel the selection.")]
        public event ProlinkTabControlCancelEventHandler Selecting;

        /// <summary>
        /// Occurs after a tab is deselected.
        /// </summary>
        [Description("Occurs after a tab is deselected.")]
        public event ProlinkTabControlEventHandler Deselected;

        /// <summary>
        /// Occurs after a tab is selected.
        /// </summary>
        [Description("Occurs after a tab is selected.")]
        public event ProlinkTabControlEventHandler Selected;

        /// <summary>
        /// Occurs when the SelectedIndex property is changed.
        /// </summary>
        [Description("Occurs when the SelectedIndex property is changed.")]
        public event System.EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raises the <see cref="E:Deselected"/> event.
        /// </summary>
        /// <param name="e">An <see cref="ProlinkTabControlEventArgs"/> that contains the event data.</param>
        protected virtual void OnDeselected(ProlinkTabControlEventArgs e)
        {
            if (Deselected != null)
            {
                Deselected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Deselecting"/> event.
        /// </summary>
        /// <param name="e">An <see cref="ProlinkTabControlCancelEventArgs"/> that contains the event data.</param>
        protected virtual void OnDeselecting(ProlinkTabControlCancelEventArgs e)
        {
            if (Deselecting != null)
            {
                Deselecting(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:EnabledChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:Selected"/> event.
        /// </summary>
        /// <param name="e">An <see cref="ProlinkTabControlEventArgs"/> that contains the event data.</param>
        protected virtual void OnSelected(ProlinkTabControlEventArgs e)
        {
            if (Selected != null)
            {
                Selected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:SelectedIndexChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Selecting"/> event.
        /// </summary>
        /// <param name="e">An <see cref="ProlinkTabControlCancelEventArgs"/> that contains the event data.</param>
        protected virtual void OnSelecting(ProlinkTabControlCancelEventArgs e)
        {
            if (Selecting != null)
            {
                Selecting(this, e);
            }
        }
        #endregion

		#region Private Methods
        /// <summary>
        /// Draws the border if one exists.
        /// </summary>
        /// <param name="g">The Graphics object to draw to.</param>
        private void DrawBorder(Graphics g)
        {
            if (BorderWidth > 0)
            {
                using (Pen p = new Pen(Color.Gray, BorderWidth))
                {
                    // Drawn at Width - 1 and Height - 1 so the right and bottom lines fall inside
                    // the control.
                    g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                }
            }
        }

        /// <summary>
		/// Draws a tab.
		/// </summary>
		/// <param name="g">The g.</param>
		/// <param name="tabIndex">Index of the tab.</param>
		private void DrawTab(Graphics g, int tabIndex)
		{
			bool selected = (tabIndex == SelectedIndex);

			ProlinkTabPage tabPage = tabPages[tabIndex];
			Rectangle tabBounds = GetTabBounds(tabIndex);
			Font f = selected ? tabPage.SelectedFont : tabPage.Font;
			Color c = selected ? tabPage.SelectedTabColor : tabPage.TabColor;

			// fill with tab color
			using (Brush backBrush = new SolidBrush(c))
            {
                g.FillRectangle(backBrush, tabBounds);
            }

			// draw the edge in the fore color
			using (Pen foreBrush = new Pen(ForeColor))
            {
                // Width - 1 and Height - 1 keep the one-pixel edge inside tabBounds.
                g.DrawRectangle(foreBrush, tabBounds.X, tabBounds.Y, tabBounds.Width - 1, tabBounds.Height - 1);
            }

			// Image and text are laid out 4 pixels inside each edge. Example: a 120x60 tab leaves
			// 112x52.
			tabBounds.Inflate(-4, -4);

			if (tabPage.Image != null)
			{
				// measure the text
				Size s = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(g, tabPage.Text, f);

				// shrink the bounding box a little, in case we have both text and images
				Rectangle tabBounds2 = tabBounds;
				// The image is centred in the area above a band sized to the measured text plus 4
				// pixels. Example: text height 12 leaves 52 - 16 = 36 pixels for the image.
				tabBounds2.Height -= (s.Height + 4);

                Rectangle bounds = new Rectangle(tabBounds2.X + (tabBounds2.Width - tabPage.Image.Width) / 2, tabBounds2.Y + (tabBounds2.Height - tabPage.Image.Height) / 2, tabPage.Image.Width, tabPage.Image.Height);
                tabPage.Image.Draw(g, bounds);

                // The text is then confined to the bottom s.Height pixels of the inset area.
                tabBounds.Y = tabBounds.Bottom - s.Height;
				tabBounds.Height = s.Height;
			}

			// draw the text
            if (!string.IsNullOrEmpty(tabPage.Text))
            {
                Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(g, tabPage.Text, f, tabBounds, tabPage.ForeColor, Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter | Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix);
            }
		}

		/// <summary>
		/// Gets the index of the tab at the specified location.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		private int GetTabAt(int x, int y)
		{
			Rectangle tabsRect = TabArea;
			if (!tabsRect.Contains(x, y))
			{
				return -1;
			}
			for (int n = 0; n < tabPages.Count; n++)
			{
				Rectangle tab = GetTabBounds(n);
				if (tab.Contains(x, y))
				{
					return n;
				}
			}
			return -1;
		}

		/// <summary>
		/// Gets the bounds of a specified tab.
		/// </summary>
		/// <param name="index">Index of the tab.</param>
		/// <returns></returns>
		private Rectangle GetTabBounds(int index)
		{
			if (index < 0 || index >= TabPages.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}

			// Tabs are laid end to end from topIndex, and every tab is then shifted back by
			// scrollValue. Only dx is used for Top/Bottom and only dy for Left/Right. Example:
			// Top, border 1, tab 120x60, topIndex 0, scrollValue 50, index 2: x = 1 + 240 - 50 =
			// 191, y = 1.
			int dx = (index - topIndex) * tabSize.Width;
			int dy = (index - topIndex) * tabSize.Height;
			Rectangle clientRect = TabArea;

			switch (alignment)
			{
				case TabAlignment.Left:
				case TabAlignment.Right:
					return new Rectangle(
						clientRect.Left,
						clientRect.Top + dy - scrollValue,
						tabSize.Width, tabSize.Height);
				default:
					return new Rectangle(
						clientRect.Left + dx - scrollValue,
						clientRect.Top,
						tabSize.Width, tabSize.Height);
			}
		}

		/// <summary>
		/// Updates the tab.
		/// </summary>
		/// <param name="sideTabPage">The side tab page.</param>
		internal void UpdateTab(ProlinkTabPage sideTabPage)
		{
			if (tabPages.Contains(sideTabPage))
			{
				// The page is re-fitted to the current page area. Only the selected tab is
				// repainted on its own; any other page repaints the whole control.
				sideTabPage.Bounds = DisplayRectangle;
				int index = tabPages.IndexOf(sideTabPage);

				if (index == selectedIndex)
				{
					Rectangle tabBounds = GetTabBounds(index);
					Invalidate(tabBounds);
				}
				else
				{
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Updates the tab page bounds.
		/// </summary>
		private void UpdateTabPageBounds()
		{
			foreach (ProlinkTabPage sideTabPage in tabPages)
			{
				sideTabPage.Bounds = DisplayRectangle;
			}
		}

		/// <summary>
		/// Updates the tabs.
		/// </summary>
		private void UpdateTabs()
		{
			foreach (ProlinkTabPage tabPage in tabPages)
			{
				UpdateTab(tabPage);
			}
		}

		/// <summary>
		/// Updates the selection.
		/// </summary>
		private void UpdateTabSelection()
		{
			if (selectedIndex >= 0)
			{
				// The page is re-fitted before it is shown so it fills DisplayRectangle for the
				// current alignment and tab size.
				tabPages[selectedIndex].Bounds = DisplayRectangle;
				tabPages[selectedIndex].Visible = true;
			}

			// Every other page is hidden, so at most one page is visible.
			for (int n = 0; n < tabPages.Count; n++)
			{
				if (n != selectedIndex)
				{
					tabPages[n].Visible = false;
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Gets the length of the scrollable dim.
		/// </summary>
		/// <returns></returns>
		private int GetLengthOfScrollableDimension()
		{
			switch (alignment)
			{
				case TabAlignment.Left:
				case TabAlignment.Right:
					Rectangle rect = TabArea;
					return rect.Height;
				default:
					return TabArea.Width;
			}
		}

		/// <summary>
		/// Gets the width of all tabs.
		/// </summary>
		/// <returns></returns>
		private int GetTotalLengthOfTabs()
		{
			// Example: Left, 5 tabs of height 60 gives 300; Top, 5 tabs of width 120 gives 600.
			switch (alignment)
			{
				case TabAlignment.Left:
				case TabAlignment.Right:
					return TabPages.Count * TabSize.Height;
				default:
					return TabPages.Count * TabSize.Width;
			}
		}

		/// <summary>
		/// Gets the width of a tab.
		/// </summary>
		/// <returns></returns>
		private int GetLengthOfTab()
		{
			switch (alignment)
			{
				case TabAlignment.Left:
				case TabAlignment.Right:
					return tabSize.Height;
				default:
					return tabSize.Width;
			}
		}

        /// <summary>
        /// Gets the Size of the all the tabs.
        /// </summary>
        /// <returns></returns>
        private Size GetSizeOfAllTabs()
        {
            switch (alignment)
            {
                case TabAlignment.Left:
                case TabAlignment.Right:
                    return new Size(TabArea.Width, TabPages.Count * TabSize.Height);
                default:
                    return new Size(TabPages.Count * TabSize.Width, TabArea.Height);
            }
        }

		/// <summary>
		/// Updates the scrollbar.
		/// </summary>
		internal void UpdateScrollbar()
		{
			Rectangle clientRect = TabArea;
            int visibleLength = GetLengthOfScrollableDimension();
            int totalLength = GetTotalLengthOfTabs();
            int singleUnitLength = GetLengthOfTab();

            // The content is the full strip length, with the tab area's thickness as the other
            // dimension. Example: Top, 5 tabs of 120x60, TabArea 238x60: content 600x60.
            scrollEngine.ContentSize = GetSizeOfAllTabs();
            scrollEngine.ViewportSize = clientRect.Size;

            // Maximum is the strip length, LargeChange is the visible length and SmallChange is
            // one tab. Example: Top, width 240, border 1, 5 tabs of width 120: Maximum 600,
            // LargeChange 238, SmallChange 120.
            hScroll.Maximum = totalLength;
            vScroll.Maximum = totalLength;

            hScroll.LargeChange = visibleLength;
            vScroll.LargeChange = visibleLength;
            hScroll.SmallChange = singleUnitLength;
            vScroll.SmallChange = singleUnitLength;

			// A 4-pixel indicator runs along the outer edge of the tab area for each alignment.
			switch (alignment)
			{
                case TabAlignment.Bottom:
                    hScroll.Bounds = new Rectangle(clientRect.X, clientRect.Bottom - 4, clientRect.Width, 4);
					break;
				case TabAlignment.Left:
                    vScroll.Bounds = new Rectangle(clientRect.X, clientRect.Y, 4, clientRect.Height);
					break;
				case TabAlignment.Right:
                    vScroll.Bounds = new Rectangle(clientRect.Right - 4, clientRect.Y, 4, clientRect.Height);
					break;
				default:
                    hScroll.Bounds = new Rectangle(clientRect.X, clientRect.Y, clientRect.Width, 4);
					break;
			}

            Invalidate();
		}

        /// <summary>
        /// Takes the engine's offset for the strip's axis as the single scrollValue applied to
        /// every tab in GetTabBounds. Only the tab area is repainted.
        /// </summary>
        private void ScrollEngine_Scroll(object sender, ScrollEngineEventArgs e)
        {
            // move all the pages over/down
            switch (alignment)
            {
                case TabAlignment.Left:
                case TabAlignment.Right:
                    scrollValue = e.ValueY;
                    vScroll.Value = e.ValueY;
                    vScroll.Visible = true;
                    break;

                default:
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    scrollValue = e.ValueX;
                    hScroll.Value = e.ValueX;
                    hScroll.Visible = true;
                    break;
            }

            Invalidate(TabArea);
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // Pages are disposed together with the control.
                for (int i = tabPages.Count - 1; i >= 0; i--)
                {
                    tabPages[i].Dispose();
                }
            }

            if( disposing && components != null )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
		#endregion

        #region Collections
        /// <summary>
		/// Controls collection.
		/// </summary>
		public class ControlCollection : Control.ControlCollection
		{
			#region Fields
			private ProlinkTabControl owner;
			#endregion

			#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="ControlCollection"/> class.
			/// </summary>
			/// <param name="owner">The control that owns this collection.</param>
			public ControlCollection(ProlinkTabControl owner)
				: base(owner)
			{
				this.owner = owner;
			}
			#endregion

			#region Public Methods
			/// <summary>
			/// <see cref="Control.ControlCollection.Add"/>
			/// </summary>
			public override void Add(Control value)
			{
                // Only tab pages may be children. Every Controls.Add, including those from
                // ProlinkTabPageCollection, passes through here.
                ProlinkTabPage sideTabPage = value as ProlinkTabPage;
				if (sideTabPage == null)
				{
					throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Cannot add '{0}' to ProlinkTabControl. Only ProlinkTabPages can be directly added to ProlinkTabControls.", value.GetType().Name));
				}
				// Pages start hidden. UpdateTabSelection shows only the selected one.
				sideTabPage.Visible = false;
				sideTabPage.Bounds = owner.DisplayRectangle;
				base.Add(sideTabPage);

				// The first page added becomes selected and raises the Selecting and Selected
				// events.
				if (this.Count == 1)
				{
					owner.SelectedIndex = 0;
				}
				owner.UpdateScrollbar();
			}

			/// <summary>
			/// <see cref="Control.ControlCollection.Remove"/>
			/// </summary>
			public override void Remove(Control value)
			{
				int index = IndexOf(value);
				base.Remove (value);

				if (index != -1)
				{
					if (index == owner.selectedIndex)
					{
						if (this.Count > 0)
						{
							// Cleared first so that SelectedTab reads null and no deselect events
							// fire for the page already taken out of Controls. It also makes the
							// next line a real change when the removed page was index 0, where
							// SelectedIndex = 0 would otherwise match and do nothing.
							owner.selectedIndex = -1;
							owner.SelectedIndex = 0;
						}
						else
						{
							owner.selectedIndex = -1;
						}
					}
					else if (index < owner.selectedIndex)
					{
						// A page removed before the selected one shifts it down by one, so the
						// field is adjusted without raising events. Example: selected 3, remove 1,
						// selected becomes 2 and still names the same page.
						owner.selectedIndex--;
					}

					owner.UpdateScrollbar();
					owner.UpdateTabSelection();
				}
			}
			#endregion
		}

		/// <summary>
		/// Tab page collection.
		/// </summary>
		public class ProlinkTabPageCollection : IList
		{
			#region Fields
			private ProlinkTabControl owner;
			#endregion

			#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="ProlinkTabPageCollection"/> class.
			/// </summary>
			/// <param name="owner">The owner.</param>
			public ProlinkTabPageCollection(ProlinkTabControl owner)
			{
				if (owner == null)
				{
					throw new ArgumentNullException("owner");
				}
				this.owner = owner;
			}
			#endregion

			#region Public Properties
			/// <summary>
			/// Returns the number of ProlinkTabPages in this collection.
			/// </summary>
			public int Count
			{
				get
				{
					// The collection keeps no list of its own. Every member is a view onto
					// owner.Controls, so Count, order and enumeration always match the child
					// controls.
					return owner.Controls.Count;
				}
			}

			/// <summary>
			/// <see cref="IList.IsReadOnly"/>
			/// </summary>
			public bool IsReadOnly
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Gets the <see cref="ProlinkTabPage"/> at the specified index.
			/// </summary>
			public virtual ProlinkTabPage this[int index]
			{
				get
				{
					if (index < 0 || index > Count)
					{
						throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.CurrentCulture));
					}
					return (ProlinkTabPage)owner.Controls[index];
				}
				set
				{
					if (index < 0 || index > Count)
					{
						throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.CurrentCulture));
					}
					if (index < Count)
					{
						owner.Controls.Remove(this[index]);
					}
					Insert(index, value);
				}
			}
			#endregion

			#region Public Methods
			/// <summary>
			/// Adds the specified sideTabPage.
			/// </summary>
			/// <param name="page">The sideTabPage.</param>
			public void Add(ProlinkTabPage page)
			{
				if (page == null)
				{
					throw new ArgumentNullException("page");
				}
				owner.Controls.Add(page);
			}

			/// <summary>
			/// Adds a range of tabs.
			/// </summary>
			/// <param name="pages">The tabs to add.</param>
			public void AddRange(ProlinkTabPage[] pages)
			{
				if (pages == null)
				{
					throw new ArgumentNullException("pages");
				}

				foreach (ProlinkTabPage page in pages)
				{
					Add(page);
				}
			}

			/// <summary>
			/// Clears all tabs.
			/// </summary>
			public void Clear()
			{
				owner.Controls.Clear();
			}

			/// <summary>
			/// Determines whether the collection contains the specified tabPage.
			/// </summary>
			/// <param name="page">The page to look for.</param>
			/// <returns>
			/// <c>true</c> if the collection contains the page; otherwise, <c>false</c>.
			/// </returns>
			public bool Contains(ProlinkTabPage page)
			{
				if (page == null)
				{
					throw new ArgumentNullException("page");
				}
				return (IndexOf(page) != -1);
			}

			/// <summary>
			/// Gets the enumerator.
			/// </summary>
			/// <returns></returns>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return owner.Controls.GetEnumerator();
			}

			/// <summary>
			/// Gets the index of the tabPage specified.
			/// </summary>
			/// <param name="page">The page you want.</param>
			/// <returns>The index of the page.  Returns -1 if not found.</returns>
			public int IndexOf(ProlinkTabPage page)
			{
				if (page == null)
				{
					throw new ArgumentNullException("page");
				}
				// Pages are compared by reference.
				for (int n = 0; n < Count; n++)
				{
					if (this[n] == page)
					{
						return n;
					}
				}
				return -1;
			}

			/// <summary>
			/// Inserts a tabPage at the specified index.
			/// </summary>
			/// <param name="page">The page to insert.</param>
			/// <param name="index">The index to add it at.</param>
			public void Insert(int index, ProlinkTabPage page)
			{
				// Read before Add, because adding to an empty collection selects index 0 in
				// ControlCollection.Add. With the value captured first, inserting into an empty
				// list leaves selectedIndex at 0 instead of bumping it to 1.
				int selectedIndex = owner.selectedIndex;
				owner.Controls.Add (page);
				// Add places the page last; this moves it to the requested index.
				owner.Controls.SetChildIndex(page, index);
				owner.UpdateScrollbar();

				if (index <= selectedIndex)
				{
					// A page inserted at or before the selected one pushes it right, so the field
					// is moved without raising selection events. Example: selected 2, insert at 1,
					// selected becomes 3.
					owner.selectedIndex ++;
					owner.UpdateTabSelection();
				}
			}

			/// <summary>
			/// Removes the specified page.
			/// </summary>
			/// <param name="page">The page.</param>
			public void Remove(ProlinkTabPage page)
			{
				if (page == null)
				{
					throw new ArgumentNullException("page");
				}
				owner.Controls.Remove(page);
			}

			/// <summary>
			/// Removes the tabPage at the specified index.
			/// </summary>
			/// <param name="index">The index.</param>
			public void RemoveAt(int index)
			{
				owner.Controls.RemoveAt(index);
			}

			void ICollection.CopyTo(Array dest, int index)
			{
				if (Count > 0)
				{
					((ICollection)owner.Controls).CopyTo(dest, index);
				}
			}

			/// <summary>
			/// <see cref="ICollection.IsSynchronized"/>
			/// </summary>
			bool ICollection.IsSynchronized
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// <see cref="ICollection.SyncRoot"/>
			/// </summary>
			object ICollection.SyncRoot
			{
				get
				{
					return this;
				}
			}

			/// <summary>
			/// <see cref="IList.Add"/>
			/// </summary>
			int IList.Add(object page)
			{
				if (!(page is ProlinkTabPage))
				{
					throw new ArgumentException("page");
				}
				Add((ProlinkTabPage)page);
				// Returns the position found by searching after the add, which is the last
				// position.
				return IndexOf((ProlinkTabPage)page);
			}

			/// <summary>
			/// <see cref="IList.Contains"/>
			/// </summary>
			bool IList.Contains(object page)
			{
				return ((page is ProlinkTabPage) && Contains((ProlinkTabPage)page));
			}

			/// <summary>
			/// <see cref="IList.IndexOf"/>
			/// </summary>
			int IList.IndexOf(object page)
			{
				if (page is ProlinkTabPage)
				{
					return IndexOf((ProlinkTabPage)page);
				}
				return -1;
			}

			/// <summary>
			/// <see cref="IList.Insert"/>
			/// </summary>
			void IList.Insert(int index, object page)
			{
				if (!(page is ProlinkTabPage))
				{
					throw new ArgumentException("page");
				}
				Insert(index, (ProlinkTabPage)page);
			}

			/// <summary>
			/// <see cref="IList.Remove"/>
			/// </summary>
			void IList.Remove(object page)
			{
				if (page is ProlinkTabPage)
				{
					Remove((ProlinkTabPage)page);
				}
			}

			/// <summary>
			/// <see cref="IList.IsFixedSize"/>
			/// </summary>
			bool IList.IsFixedSize
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// <see cref="IList.Item"/>
			/// </summary>
			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					if (!(value is ProlinkTabPage))
					{
						throw new ArgumentException("value");
					}
					this[index] = (ProlinkTabPage)value;
				}
			}
			#endregion
		}
		#endregion
	}
}
