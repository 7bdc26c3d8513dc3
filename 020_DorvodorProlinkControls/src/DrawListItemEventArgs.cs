/*
 * Carries what a handler needs to paint one list row: the Graphics, the ListItem, its bounds,
 * index and state, all fixed at construction. The helper methods paint straight onto that
 * Graphics. The background is filled with the item's resolved back color or a given color, the
 * focus outline is drawn in the system highlight color, and the item text is placed in the label
 * area the owning list reports for this index rather than in the stored bounds. DrawDefault is the
 * only value a handler can change.
 */
using System;
using System.Drawing;

namespace Dorvodor.Prolink.Controls
{
    public class DrawListItemEventArgs : EventArgs
    {
        private readonly int itemIndex;
        private bool drawDefault;
        private readonly Graphics graphics;
        private readonly Rectangle bounds;
        private readonly ListItemStates state;
        private readonly ListItem item;

        public DrawListItemEventArgs(Graphics graphics,
            ListItem item, Rectangle bounds,
            int itemIndex, ListItemStates state)
        {
            this.graphics = graphics;
            this.item = item;
            this.bounds = bounds;
            this.itemIndex = itemIndex;
            this.state = state;
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public bool DrawDefault
        {
            get { return drawDefault; }
            set { drawDefault = value; }
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        public int ItemIndex
        {
            get { return itemIndex; }
        }

        public ListItem ListItem
        {
            get { return item; }
        }

        public ListItemStates State
        {
            get { return state; }
        }

        public virtual void DrawBackground()
        {
            // ListItem.BackColor resolves to the item's own color, then the list's, then
            // SystemColors.Window, so an item without its own color is painted in its list's
            // color.
            using (SolidBrush b = new SolidBrush(item.BackColor))
            {
                graphics.FillRectangle(b, bounds);
            }
        }

        public virtual void DrawBackground(Color color)
        {
            using (SolidBrush b = new SolidBrush(color))
            {
                graphics.FillRectangle(b, bounds);
            }
        }

        public virtual void DrawFocusRectangle()
        {
            Rectangle rect = bounds;
            // Shrinking by one pixel on every side keeps the outline inside the row: bounds of (0,
            // 0, 100, 20) become (1, 1, 98, 18).
            rect.Inflate(-1, -1);
            using (Pen p = new Pen(SystemColors.Highlight))
            {
                graphics.DrawRectangle(p, rect);
            }
        }

        public void DrawText()
        {
            // Same as the flags overload with NoPrefix, drawn in the item's resolved fore color.
            DrawText(Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix);
        }

        public void DrawText(Dorvodor.CE.Windows.Forms.TextFormatFlags flags)
        {
            Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(graphics, item.Text,
                item.Font, UpdateBounds(bounds, true), item.ForeColor, flags);
        }

        public void DrawText(Dorvodor.CE.Windows.Forms.TextFormatFlags flags, Color foreColor)
        {
            Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(graphics, item.Text,
                item.Font, UpdateBounds(bounds, true), foreColor, flags);
        }
        private Rectangle UpdateBounds(Rectangle originalBounds, bool drawText)
        {
            Rectangle updatedBounds = originalBounds;

            // The result comes from the owning list's label rectangle for itemIndex, so the passed
            // bounds are replaced and the item must belong to a list; with drawText set, the text
            // starts one pixel further left.
            updatedBounds = item.list.GetItemRect(itemIndex, ItemBoundsPortion.Label);
            if (drawText)
            {
                updatedBounds.X -= 1;
            }
            return updatedBounds;
        }
    }
}
