using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Xunit;

using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;

namespace Dorvodor.Tests.Controls
{
    /// <summary>
    /// Each test builds its own 100 by 100 list, so layout and pixel checks start from the same
    /// geometry every time.
    /// </summary>
    public class TouchListTests
    {
        /// <summary>
        /// A list that owns its rows and columns as the application's lists do and paints
        /// selected rows red, other rows white, second-column cells blue and the header green.
        /// </summary>
        private class ColorList : TouchList
        {
            /// <summary>
            /// The list keeps its own columns and items and hands them out through BaseColumns and
            /// BaseItems.
            /// </summary>
            private readonly TouchListColumnHeaderCollection columns;
            private readonly TouchListItemCollection items;

            public ColorList()
            {
                columns = new TouchListColumnHeaderCollection(this);
                items = new TouchListItemCollection(this);
            }

            public override IList<TouchListColumnHeader> BaseColumns
            {
                get { return columns; }
            }

            public override IList<TouchListItem> BaseItems
            {
                get { return items; }
            }

            public TouchListItemCollection Items
            {
                get { return items; }
            }

            public void PaintTo(Graphics graphics)
            {
                // OnPaint is called directly with the bitmap's Graphics, so the test reads painted
                // pixels without showing a window.
                OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            }

            /// <summary>
            /// One down, one move and one up. A move of 2 pixels (55 to 57) still counts as a tap,
            /// while 50 pixels (90 to 40) counts as a drag that scrolls.
            /// </summary>
            public void Tap(int x, int y1, int y2)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y1, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y2, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y2, 0));
            }

            /// <summary>
            /// Each built item is added to items here, so binding DataSource is what fills Items
            /// for CreateList's loop.
            /// </summary>
            protected override TouchListItem BuildItemForRow(object row)
            {
                TouchListItem item = new TouchListItem(row.ToString());
                items.Add(item);
                return item;
            }

            protected override void OnDrawColumnHeader(DrawTouchListColumnHeaderEventArgs e)
            {
                e.Graphics.FillRectangle(Brushes.Green, e.Bounds);
            }

            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                e.DrawBackground((e.State & DrawItemState.Selected) == DrawItemState.Selected ? Color.Red : Color.White);
            }

            protected override void OnDrawSubItem(DrawTouchListSubItemEventArgs e)
            {
                e.DrawBackground(Color.Blue);
                // The background is filled before the base call, so whatever the base draws lands
                // on the blue.
                base.OnDrawSubItem(e);
            }
        }

        private static ColorList CreateList()
        {
            // Rows start under the 20-pixel header: row i's top is 20 + 30 * i. Row 2 spans 80 to
            // 110 and is cut off at 100, yet it is still the BottomIndex.
            ColorList list = new ColorList { Size = new Size(100, 100), ItemHeight = 30, ColumnHeight = 20, HideSelection = false };
            list.BaseColumns.Add(new TouchListColumnHeader { Width = 40 });
            // The spring column takes what is left: 100 - 40 = 60 pixels starting at x 40.
            list.BaseColumns.Add(new TouchListColumnHeader { Spring = true });
            list.DataSource = new[] { "a", "b", "c", "d", "e" };
            foreach (TouchListItem item in list.Items)
            {
                // The first column's sub-item is empty and the second shows the row text with "1"
                // appended, such as "a1".
                item.BaseSubItems.Add(new TouchListSubItem(item, string.Empty));
                item.BaseSubItems.Add(new TouchListSubItem(item, item.Text + "1"));
            }
            return list;
        }

        [Fact]
        public void Lays_out_rows_under_the_header_and_scrolls_the_selected_row_into_view()
        {
            using (ColorList list = CreateList())
            using (Bitmap bitmap = new Bitmap(100, 100))
            {
                Assert.Equal(5, list.Items.Count);
                Assert.Equal(new Rectangle(0, 20, 100, 30), list.GetItemRectangle(0));
                Assert.Equal(new Rectangle(40, 0, 60, 20), list.GetColumnRectangle(1));
                // Row at y 55: (55 - 20) / 30 = 1. At y 10 the point is on the header, so it hits
                // no row.
                Assert.Equal(1, list.GetItemAt(50, 55));
                Assert.Equal(-1, list.GetItemAt(50, 10));
                Assert.Equal(2, list.BottomIndex);

                List<string> changes = new List<string>();
                list.ItemSelectionChanged += (s, e) => changes.Add(e.Item.Text + e.IsSelected);
                // Binding selected the first row, as a bound list control does.
                Assert.Equal(0, list.SelectedIndex);
                // To bring row 4 fully into view its bottom must reach 100, so it sits at 70. Row
                // 2 then spans 10 to 40, half under the header.
                list.SelectedIndex = 4;

                // The old row is deselected before the new one is selected, so the order of the
                // events is fixed.
                Assert.Equal(new[] { "aFalse", "eTrue" }, changes);
                Assert.Equal(new[] { 4 }, list.SelectedIndices);
                Assert.Equal(2, list.TopIndex);
                Assert.Equal(new Rectangle(0, 70, 100, 30), list.GetItemRectangle(4));

                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    list.PaintTo(graphics);
                }
                // (10, 95) lies in row 4 in column 0, (70, 95) in the blue second column, and (10,
                // 65) in unselected row 3 (40 to 70).
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 95).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(70, 95).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(10, 65).ToArgb());
                // Row 2 is scrolled partly under the header, which stays on top.
                Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(10, 15).ToArgb());
            }
        }

        [Fact]
        public void A_tap_selects_and_activates_a_row_and_a_drag_scrolls_without_selecting()
        {
            using (ColorList list = CreateList())
            {
                int activations = 0;
                int clickedItem = -1;
                list.ItemActivate += (s, e) => activations++;
                list.SubItemClicked += (s, e) => clickedItem = e.ItemIndex;

                list.Tap(50, 55, 57);
                Assert.Equal(1, list.SelectedIndex);
                Assert.Equal(1, clickedItem);
                Assert.Equal(1, activations);

                // The upward drag scrolls by 50 pixels: row 0 moves from 20 to -30. Row 1 at 0 to
                // 30 is then the top row, and the selection stays put.
                list.Tap(50, 90, 40);
                Assert.Equal(1, list.SelectedIndex);
                Assert.Equal(1, activations);
                Assert.Equal(1, list.TopIndex);
                Assert.Equal(new Rectangle(0, -30, 100, 30), list.GetItemRectangle(0));

                // After the 50-pixel scroll, row i spans 20 + 30 * i - 50. Row 3 spans 60 to 90,
                // so y 75 hits it.
                list.Tap(50, 75, 75);
                Assert.Equal(3, list.SelectedIndex);
                Assert.Equal(2, activations);

                // Row 2 now spans 30 to 60, so the tap at 45 lands on it. Because it is disabled,
                // the selection and the activation count stay unchanged.
                list.Items[2].Enabled = false;
                list.Tap(50, 45, 45);
                Assert.Equal(3, list.SelectedIndex);
                Assert.Equal(2, activations);
            }
        }
    }
}
