/*
 * Carries everything a list needs to paint one sub-item cell: the Graphics surface, the cell
 * bounds, the owning item and sub-item, their indices, the column header and the item state. It
 * also offers helpers that paint that cell. The constructor stores every value once, and all
 * fields except drawDefault stay fixed afterwards. The DrawBackground and DrawText helpers paint
 * only inside the stored bounds. The shorter DrawText overloads fill in the flags or the color and
 * pass on to DrawText(flags, foreColor).
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.CE.Windows.Forms;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

    public class DrawListSubItemEventArgs : EventArgs
    {
        readonly Rectangle bounds;
        readonly int columnIndex;
        /// <summary>
        /// Starts false and is only stored here; the class never reads it and only exposes it
        /// through DrawDefault.
        /// </summary>
        bool drawDefault = false;
        readonly Graphics graphics;
        readonly ListColumnHeader header;
        readonly ListItem item;
        readonly int itemIndex;
        readonly ListItemStates itemState;
        readonly ListItem.ListSubItem subItem;


        public DrawListSubItemEventArgs(Graphics graphics, Rectangle bounds, ListItem item, ListItem.ListSubItem subItem, int itemIndex, int columnIndex,
            ListColumnHeader header, ListItemStates itemState)
        {
            this.graphics = graphics;
            this.bounds = bounds;
            this.item = item;
            this.subItem = subItem;
            this.itemIndex = itemIndex;
            this.columnIndex = columnIndex;
            this.header = header;
            this.itemState = itemState;
        }


        /// <summary>
        /// An item index of -1 takes the owning item's back color and any other index the
        /// sub-item's own; the brush is disposed right after filling the whole bounds.
        /// </summary>
        public void DrawBackground()
        {
            // Item background.
            Color itemBackColor = (itemIndex == -1) ? item.BackColor : subItem.BackColor;
            using (Brush brush = new SolidBrush(itemBackColor))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }


        /// <summary>
        /// Paints the bounds with a color chosen by the caller, ignoring item and sub-item colors;
        /// ParameterList uses it for highlight and alternating rows.
        /// </summary>
        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }


        /// <summary>
        /// Maps the header's alignment to horizontal flags, with Left or any other value falling
        /// back to Default, then adds WordEllipsis so long text is cut off; the color comes from
        /// the sub-item.
        /// </summary>
        public void DrawText()
        {
            TextFormatFlags flags;

            switch (this.header.TextAlign)
            {
                case HorizontalAlignment.Right:
                    flags = TextFormatFlags.Right;
                    break;

                case HorizontalAlignment.Center:
                    flags = TextFormatFlags.HorizontalCenter;
                    break;

                default:
                    flags = TextFormatFlags.Default;
                    break;
            }

            // Truncate text with ellipsis.
            flags |= TextFormatFlags.WordEllipsis;

            Color foreColor = subItem.ForeColor;
            DrawText(flags, foreColor);
        }


        public void DrawText(TextFormatFlags flags)
        {
            Color foreColor = subItem.ForeColor;
            DrawText(flags, foreColor);
        }


        /// <summary>
        /// The spacing is measured in the owning item's font, while the text itself is drawn in the
        /// sub-item's font.
        /// </summary>
        public void DrawText(TextFormatFlags flags, Color foreColor)
        {
            // X pixel gap between inner grid edge and item text.
            string text = subItem.Text;
            Font font = subItem.Font;

            // Give one space on each side of text.
            int spaceWidth = (int)graphics.MeasureString(" ", item.Font).Width;
            // Inflating by a negative width trims spaceWidth from both sides: bounds at X 10,
            // width 100 with a 4-pixel space become X 14, width 92.
            Rectangle newBounds = bounds;
            newBounds.Inflate(-spaceWidth, 0);

            TextRenderer.DrawText(graphics, text, font, newBounds, foreColor, flags);
        }


        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
        }


        public int ColumnIndex
        {
            get
            {
                return columnIndex;
            }
        }


        /// <summary>
        /// The only writable property; nothing in this class changes its drawing based on the
        /// value.
        /// </summary>
        public bool DrawDefault
        {
            get
            {
                return drawDefault;
            }
            set
            {
                drawDefault = value;
            }
        }


        public Graphics Graphics
        {
            get
            {
                return graphics;
            }
        }


        public ListColumnHeader Header
        {
            get
            {
                return header;
            }
        }


        public ListItem Item
        {
            get
            {
                return item;
            }
        }


        public int ItemIndex
        {
            get
            {
                return itemIndex;
            }
        }


        public ListItemStates ItemState
        {
            get
            {
                return itemState;
            }
        }


        public ListItem.ListSubItem SubItem
        {
            get
            {
                return subItem;
            }
        }
    }
}
