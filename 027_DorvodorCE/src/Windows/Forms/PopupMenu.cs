namespace Dorvodor.CE.Windows.Forms
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A menu that pops up at a screen point, with owner-drawn items and submenus. Choosing an
    /// item closes the menu and raises the item's Click; a tap elsewhere (Menu again too) closes it
    /// and goes no further, as on the device.
    /// </summary>
    public class PopupMenu : Component, IMessageFilter
    {
        /// <summary>
        /// Win32 message numbers for the left button going down and up.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private readonly List<MenuForm> open = new List<MenuForm>();
        /// <summary>
        /// Set when an outside tap closed the menu. It keeps the filter installed until that tap's
        /// release has been dropped.
        /// </summary>
        private bool swallowUp;

        public PopupMenu()
        {
            PopupMenuItems = new Collection<PopupMenuItem>();
        }

        public ImageList ImageList { get; set; }
        public Collection<PopupMenuItem> PopupMenuItems { get; private set; }

        public void Show(Point location)
        {
            // Showing an open menu closes the old forms first.
            Close();
            Application.AddMessageFilter(this);
            Open(PopupMenuItems, location);
        }

        /// <summary>
        /// Sees the taps of the application while the menu is open: a tap outside its forms closes
        /// it, and that tap's press and release reach no other window.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Any press on a window that is not one of the open menu forms counts as outside.
            if (m.Msg == WM_LBUTTONDOWN && open.Count > 0 && !open.Contains(Control.FromHandle(m.HWnd) as MenuForm))
            {
                swallowUp = true;
                Close();
                // Returning true drops the press, so the window under it never sees it.
                return true;
            }
            if (m.Msg == WM_LBUTTONUP && swallowUp)
            {
                swallowUp = false;
                // The filter goes only after the release, so the whole tap is swallowed.
                Application.RemoveMessageFilter(this);
                return true;
            }
            return false;
        }

        private void Open(IList<PopupMenuItem> items, Point location)
        {
            foreach (PopupMenuItem item in items)
            {
                item.PopupMenu = this;
            }
            MenuForm form = new MenuForm(this, items, location);
            // open is in depth order: index 0 is the top level, and each later form is a submenu
            // of the one before. OnMouseUp relies on this.
            open.Add(form);
            form.Show();
        }

        private void Close()
        {
            // Works on a copy because disposing a form can run code that reads open.
            foreach (MenuForm form in open.ToArray())
            {
                form.Dispose();
            }
            open.Clear();
            // While swallowing, the filter stays so PreFilterMessage can drop the release and then
            // remove itself.
            if (!swallowUp)
            {
                Application.RemoveMessageFilter(this);
            }
        }

        private sealed class MenuForm : Form
        {
            private readonly PopupMenu menu;
            private readonly IList<PopupMenuItem> items;
            private readonly List<Rectangle> bounds = new List<Rectangle>();
            private int hot = -1;

            public MenuForm(PopupMenu menu, IList<PopupMenuItem> items, Point location)
            {
                this.menu = menu;
                this.items = items;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                BackColor = Color.White;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
                // y starts at 1 for the top border. Items 20 and 24 high sit at y 1 and 21, and
                // the form is 46 high.
                int width = 0, y = 1;
                using (Graphics graphics = CreateGraphics())
                {
                    foreach (PopupMenuItem item in items)
                    {
                        Size size = item.Measure(graphics);
                        bounds.Add(new Rectangle(1, y, 0, size.Height));
                        width = System.Math.Max(width, size.Width);
                        y += size.Height;
                    }
                }
                // Every item is widened to the widest one, so highlights line up.
                for (int i = 0; i < bounds.Count; i++)
                {
                    bounds[i] = new Rectangle(1, bounds[i].Y, width, bounds[i].Height);
                }
                // Two extra pixels each way make room for the 1-pixel border on both sides.
                Bounds = new Rectangle(location, new Size(width + 2, y + 1));
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
                for (int i = 0; i < items.Count; i++)
                {
                    DrawItemState state = DrawItemState.None;
                    // Disabled items are never highlighted.
                    if (i == hot && items[i].Enabled)
                    {
                        state |= DrawItemState.Selected;
                    }
                    if (!items[i].Enabled)
                    {
                        state |= DrawItemState.Disabled;
                    }
                    if (items[i].Checked)
                    {
                        state |= DrawItemState.Checked;
                    }
                    items[i].Draw(new DrawItemEventArgs(e.Graphics, items[i].Font, bounds[i], i, state));
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                // hot is -1 when the pointer is over no item; the form repaints only when hot
                // changes.
                int index = bounds.FindIndex(b => b.Contains(e.Location));
                if (index != hot)
                {
                    hot = index;
                    Invalidate();
                }
                base.OnMouseMove(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                int index = bounds.FindIndex(b => b.Contains(e.Location));
                // Taps on a disabled item or on the border do nothing and leave the menu open.
                if (index < 0 || !items[index].Enabled)
                {
                    return;
                }
                PopupMenuItem item = items[index];
                // Any submenu opened from this level or deeper is replaced.
                foreach (MenuForm child in menu.open.GetRange(menu.open.IndexOf(this) + 1, menu.open.Count - menu.open.IndexOf(this) - 1))
                {
                    child.Dispose();
                    menu.open.Remove(child);
                }
                if (item.PopupMenuItems.Count > 0)
                {
                    // The submenu opens at the item's top-right corner, in screen coordinates.
                    menu.Open(item.PopupMenuItems, PointToScreen(new Point(bounds[index].Right, bounds[index].Top)));
                }
                else
                {
                    // The menu is closed before Click is raised, so a handler may show it again.
                    menu.Close();
                    item.OnClick();
                }
            }

            protected override void OnDeactivate(System.EventArgs e)
            {
                base.OnDeactivate(e);
                // Focus moving to another level of this menu keeps it open.
                BeginInvoke((MethodInvoker)(() =>
                {
                    // Deferred so ActiveForm names the form that takes focus. A form already
                    // closed or replaced is no longer in open and does nothing.
                    if (!menu.open.Contains(Form.ActiveForm as MenuForm) && menu.open.Contains(this))
                    {
                        menu.Close();
                    }
                }));
            }
        }
    }
}
