/*
 * A touch list of market entries that owns its own column and item collections and exposes them to
 * the base list through the overridden Base properties. Rows bound from a data source become items
 * through BuildItemForRow, which uses DisplayMember when it is set. Each item is drawn either as a
 * centred logo or as a filled row with indented text and an optional red badge. A border line is
 * drawn under each item and along the control's right edge.
 */
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
    public class MarketList : TouchList
    {
        /// <summary>
        /// Text padding in pixels: the text rectangle shrinks by half of it on every side, then
        /// shifts right by the full amount.
        /// </summary>
        private const int TextIndent = 8;

        private TouchListColumnHeaderCollection columns;
        private MarketListItemCollection items;

        public MarketList()
        {
            // Created here so BaseColumns and BaseItems have collections to return as soon as the
            // list is constructed.
            columns = new TouchListColumnHeaderCollection(this);
            items = new MarketListItemCollection(this);

            Font = new Font("Arial", 11, FontStyle.Bold);
            HideSelection = false;
            // Row height in pixels; OnDrawItem centres logos and text vertically within it.
            ItemHeight = 60;
        }

        public override System.Collections.Generic.IList<TouchListColumnHeader> BaseColumns
		{
			get { return columns; }
		}

        public override System.Collections.Generic.IList<TouchListItem> BaseItems
        {
            get { return items; }
        }

        public MarketListItemCollection Items
        {
            get { return items; }
        }

        public MarketListItem SelectedItem
        {
            get
            {
                // Returns null when SelectedIndex is out of range, for example -1 when nothing is
                // selected.
                if( (SelectedIndex >= 0) && (SelectedIndex < items.Count) )
                { 
                    return items[SelectedIndex];
                }
                
                return null;
            }
            set
            {
                // A value not found in the collection with == leaves the selection unchanged.
                foreach( MarketListItem itemCurrent in items )
                {
                    if( value == itemCurrent )
                    {
                        SelectedIndex = items.IndexOf( itemCurrent );
                        break;
                    }                          
                }
            }
        }

        protected override Rectangle ListRectangle
        {
            get
            {
                // The list area starts below the heading. Width minus one leaves the last pixel
                // column to the border line drawn in OnDrawBackground.
                return new Rectangle(0, HeadingBoundsHeight, ClientRectangle.Width - 1, ClientRectangle.Height - HeadingBoundsHeight);
            }
        }

        protected override TouchListItem BuildItemForRow(object row)
        {
            string displayText = string.Empty;
            // A non-empty DisplayMember picks that property's value from the row through the
            // properties lookup; otherwise the row's ToString is shown.
            if (DisplayMember != null && DisplayMember != string.Empty)
			{
                displayText = System.Convert.ToString(properties[DisplayMember].GetValue(row));
			}
			else
			{
				displayText = row.ToString();
			}

            // The new item is added to Items and then returned to the base list.
            return items.Add(displayText);
        }

        protected override void OnDrawItem(Dorvodor.CE.Windows.Forms.DrawItemEventArgs e)
        {
            bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

            MarketListItem itemCurrent = Items[e.Index];
            ButtonState buttonState = (selected) ? ButtonState.Pushed : ButtonState.Normal;
            Color backColor = (selected) ? MarketColors.Background : Color.White; 

            // Logo items get no background fill and no text. For example, a 40x30 logo in 200x60
            // bounds at (0,0) is drawn at (80,15).
            if (itemCurrent.Logo != null)
            {
                var destRect = new Rectangle(e.Bounds.X + (e.Bounds.Width - itemCurrent.Logo.Width) / 2, e.Bounds.Y + (e.Bounds.Height - itemCurrent.Logo.Height) / 2, itemCurrent.Logo.Width, itemCurrent.Logo.Height);
                var srcRect = new Rectangle(0, 0, itemCurrent.Logo.Width, itemCurrent.Logo.Height);

                e.Graphics.DrawImage(itemCurrent.Logo, destRect, srcRect, GraphicsUnit.Pixel );
            }
            else
            {

                Rectangle itemRect = e.Bounds;
                Color foreColor = (((buttonState & ButtonState.Inactive) == ButtonState.Inactive)) ? SystemColors.GrayText : MarketColors.Text;

                using (Brush brush = new SolidBrush(backColor))
                {
                    e.Graphics.FillRectangle(brush, itemRect);
                }

                // For 200x60 bounds at (0,0), the inflate gives (4,4,192,52), and the shift gives
                // X 12 and width 184.
                itemRect.Inflate(-TextIndent / 2, -TextIndent / 2);
                itemRect.X += TextIndent;
                itemRect.Width -= TextIndent;

                TextRenderer.DrawText(e.Graphics, itemCurrent.Text, itemCurrent.Font, itemRect, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

                if ((!string.IsNullOrEmpty(itemCurrent.BadgeText)))
                {
                    using (Font badgeFont = new Font("Arial", 7, FontStyle.Regular))
                    {
                        // The badge starts 6 px past the measured item text and 10 px below the
                        // text rectangle's top. Its width is at least its height, so a 10x12 badge
                        // text gets a 16x16 box.
                        Size   size = TextRenderer.MeasureText(e.Graphics, itemCurrent.Text, itemCurrent.Font);
                        Size   badgeSize = TextRenderer.MeasureText(e.Graphics, itemCurrent.BadgeText, badgeFont);
                        Rectangle badgeRectOuter = new Rectangle(itemRect.X + size.Width + 6, itemRect.Y + 10, System.Math.Max(badgeSize.Width + 4, badgeSize.Height + 4), badgeSize.Height + 4);

                        using (Brush brush = new SolidBrush(Color.Red))
                        {
                            e.Graphics.FillRectangle(brush, badgeRectOuter );
                        }

                        TextRenderer.DrawText(e.Graphics, itemCurrent.BadgeText, badgeFont, badgeRectOuter, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                    }
                }
            }

            // Drawn for logo and text items alike, along each item's bottom pixel row.
            using (Pen pen = new Pen(MarketColors.Border))
            {
                e.Graphics.DrawLine(pen, e.Bounds.X, e.Bounds.Bottom - 1, e.Bounds.Right, e.Bounds.Bottom - 1);
            }
        }

        public override void OnDrawBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // The base background is painted first so the right-edge line stays on top.
            base.OnDrawBackground(e);

            using (Pen pen = new Pen(MarketColors.Border))
            {
                e.Graphics.DrawLine(pen, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom);
            }
        }
    }
}
