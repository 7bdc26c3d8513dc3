namespace Dorvodor.CE.Windows.Forms
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;

    /// <summary>
    /// An entry of a PopupMenu. Owner-drawn items are measured and painted by the MeasureItem and
    /// DrawItem handlers; an item with PopupMenuItems opens them as a submenu when chosen.
    /// </summary>
    public class PopupMenuItem : System.ComponentModel.Component
    {
        public PopupMenuItem()
        {
            Enabled = true;
            ImageIndex = -1;
            Font = System.Windows.Forms.Control.DefaultFont;
            PopupMenuItems = new Collection<PopupMenuItem>();
        }

        public event EventHandler Click;
        public event DrawItemEventHandler DrawItem;
        public event MeasureItemEventHandler MeasureItem;

        public string Text { get; set; }
        public Font Font { get; set; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
        public int ImageIndex { get; set; }
        public bool OwnerDraw { get; set; }
        public Collection<PopupMenuItem> PopupMenuItems { get; private set; }

        /// <summary>
        /// The menu this item (or the item whose submenu holds it) was last shown in.
        /// </summary>
        public PopupMenu PopupMenu { get; internal set; }

        internal Size Measure(Graphics graphics)
        {
            Size text = TextRenderer.MeasureText(graphics, Text ?? string.Empty, Font);
            MeasureItemEventArgs e = new MeasureItemEventArgs(graphics, 0, text.Height + 8) { ItemWidth = text.Width + 16 };
            if (OwnerDraw && MeasureItem != null)
            {
                MeasureItem(this, e);
            }
            return new Size(e.ItemWidth, e.ItemHeight);
        }

        internal void Draw(DrawItemEventArgs e)
        {
            if (OwnerDraw && DrawItem != null)
            {
                DrawItem(this, e);
                return;
            }
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, Text, Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        internal void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
