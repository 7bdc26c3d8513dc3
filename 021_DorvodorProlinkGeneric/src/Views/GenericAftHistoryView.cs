/*
 * Shows rows of datapoint values in a multi-column list. Each ShowParameters call turns seven
 * datapoints into one row: the first fills the main column, with seconds shown as
 * hours:minutes:seconds, and the next six fill the sub-columns. The same call records every
 * datapoint for subscription, and records which row owns each sub-column datapoint.
 * UpdateDatapointValues uses that record to change only the visible cells that match an incoming
 * value. When the list starts scrolling, the view raises an unsubscribe event, and when scrolling
 * ends it raises a subscribe event, so a listener can stop updates while the rows move.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Prolink.Generic.Model;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Graph;
using Dorvodor.Ultra.Plugin.Base.Views;
using System.Drawing;
using System.Linq;
using DrawTouchListSubItemStates = Dorvodor.CE.Windows.Forms.DrawItemState;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericAftHistoryView : GenericView, IAftHistoryView
    {
        
        public GenericAftHistoryView():base()
        {                                      
            // Builds the list and its seven column headers, and attaches the scroll, print and
            // info handlers, so this call must come before anything else touches
            // AssociatedParameters.
            InitializeComponent();                       
        }
        /// <summary>
        /// Gets every datapoint passed to ShowParameters, including any beyond the first seven. No
        /// method in this class removes entries, so the list grows with each row that is added.
        /// </summary>
        private IList<Datapoint> subscribeDpList = new List<Datapoint>();

        public event EventHandler SubscribeAssociatedDataPoints;

        public event EventHandler UnsubscribeAssociatedDatapoints;

        public event CancelEventHandler NavigateBack;
        
        /// <summary>
        /// Matches on Id against the Datapoint stored in each row's Tag. This relies on every row
        /// being built by ShowParameters, which always sets the Tag.
        /// </summary>
        private bool DatapointIsInList(Datapoint datapoint)
        {
            ProlinkListItemCollection listBoxItems = this.AssociatedParameters.Items;

            foreach (ProlinkListItem item in listBoxItems)
            {
                if (datapoint.Id == (item.Tag as Datapoint).Id)
                    return true;
            }

            return false;
        }
        
        private void PrintBtn_Click(object sender, EventArgs e)
        {
            PrintText();
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            // Scrolling has stopped, so the listener is asked to subscribe again, and values
            // resume for the rows that are now visible.
            this.SubscribeAssociatedDataPoints(this, e);
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            // Raised as soon as scrolling begins, so that value updates do not redraw rows while
            // they move.
            this.UnsubscribeAssociatedDatapoints(this, e);
        }

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }
        /// <summary>
        /// Links one sub-column cell to its row. The row is identified by its first datapoint's Id,
        /// the cell by its datapoint Id, and sublistIndex is used directly as the index into that
        /// row's SubItems.
        /// </summary>
        public struct SubListItem
        {
            /// <summary>
            /// This is the VDS ID of the list item
            /// </summary>
            public UInt32 subListOwnerVdsId;
            public int sublistIndex;
            /// <summary>
            /// This is the VDS ID of the list sub item
            /// </summary>
            public UInt32 sublistItemDp;

            public SubListItem(int index, UInt32 itemDP, UInt32 vdsid)
            {
                this.subListOwnerVdsId = vdsid;
                this.sublistIndex = index;
                this.sublistItemDp = itemDP;
            }
        }
        /// <summary>
        /// Sublist item index for each main list item
        /// </summary>
        public List<List<SubListItem>> sublistItems = new List<List<SubListItem>>();
        /// <summary>
        /// Display the parameters on the list
        /// </summary>
        /// <param name="datapoints">Available datapoints</param>
        public void ShowParameters(IList<Datapoint> datapoints)
        {
            // The list is made visible even when the call then returns without adding a row.
            if (this.AssociatedParameters.Visible == false)
                this.AssociatedParameters.Visible = true;

            // A row needs datapoints 0 to 6. With fewer, nothing is added to the list, the
            // subscription record or the sublist map.
            if (datapoints.Count < 7) return;
            
            for (int count = 0; count < datapoints.Count; count++)
            {
                this.subscribeDpList.Add(datapoints[count]);
            }

            // BeginUpdate and EndUpdate bracket the row building, so the list repaints once
            // instead of for each change.
            this.AssociatedParameters.BeginUpdate();            
            List<SubListItem> sublistItemList = new List<SubListItem>();
            
            String value = datapoints[0].ValueWithUnit;

            // ToLower makes the unit check ignore case, so "Sec" and "SEC" also get the time
            // format.
            if (datapoints[0].Units.ToLower() == "sec")
            {
                value = GetConvertedTime(datapoints[0].Value);
            }

            ProlinkListItem item = new ProlinkListItem(value);
            item.ShowSeparator = false;
            item.Tag = datapoints[0];

            ProlinkListSubItem subitem1 = new ProlinkListSubItem();
            subitem1.Text = datapoints[1].ValueWithUnit;            
            // Each entry stores the cell position (1 to 6), that cell's datapoint Id and the
            // owning row's Id. The position is the number UpdateDatapointValues later uses as the
            // SubItems index.
            sublistItemList.Add(new SubListItem(1,datapoints[1].Id,datapoints[0].Id));
            ProlinkListSubItem subitem2 = new ProlinkListSubItem();
            subitem2.Text = datapoints[2].ValueWithUnit;          
            sublistItemList.Add(new SubListItem(2, datapoints[2].Id, datapoints[0].Id));
            ProlinkListSubItem subitem3 = new ProlinkListSubItem();
            subitem3.Text = datapoints[3].ValueWithUnit;            
            sublistItemList.Add(new SubListItem(3, datapoints[3].Id, datapoints[0].Id));
            ProlinkListSubItem subitem4 = new ProlinkListSubItem();
            subitem4.Text = datapoints[4].ValueWithUnit;           
            sublistItemList.Add(new SubListItem(4, datapoints[4].Id, datapoints[0].Id)); 
            ProlinkListSubItem subitem5 = new ProlinkListSubItem();
            subitem5.Text = datapoints[5].ValueWithUnit;            
            sublistItemList.Add(new SubListItem(5, datapoints[5].Id, datapoints[0].Id));
            ProlinkListSubItem subitem6 = new ProlinkListSubItem();
            subitem6.Text = datapoints[6].ValueWithUnit;            
            sublistItemList.Add(new SubListItem(6, datapoints[6].Id, datapoints[0].Id));
            // Adds one inner list per row, in the same order as the rows themselves.
            sublistItems.Add(sublistItemList);
            item.SubItems.Add(subitem1);
            item.SubItems.Add(subitem2);
            item.SubItems.Add(subitem3);
            item.SubItems.Add(subitem4);
            item.SubItems.Add(subitem5);
            item.SubItems.Add(subitem6);
            this.AssociatedParameters.Items.Add(item);
            this.AssociatedParameters.EndUpdate();
        }

        private String GetConvertedTime(string timeInSec)
        {
            string convTime = timeInSec;
            // The text "N/A" is passed through unchanged. Any other value goes to int.Parse, which
            // throws if the text is not a whole number.
            if (timeInSec != "N/A") {
                TimeSpan ts = new TimeSpan(0, 0, int.Parse(convTime)); 
                int hours = ts.Hours;
                // Whole days are folded into the hours, so hours can pass 23. For example, 90061
                // seconds is 1 day, 1 hour, 1 minute and 1 second, and gives "25:01:01".
                if (ts.Days > 0)
                {
                    hours = ts.Days * 24 + hours;
                }
                convTime = String.Format("{0:00}:{1:00}:{2:00}", hours, ts.Minutes, ts.Seconds);
            }
            return convTime;
        }
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            // Returns the field itself rather than a copy, so the caller sees rows added later.
            return subscribeDpList;
        }
        /// <summary>
        /// Updates the DP Value in control
        /// </summary>
        /// <param name="datapoint">Datapoint</param>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Only rows from TopIndex to BottomIndex (the visible range) are checked. Values for
            // rows scrolled out of view are not written here.
            int scrollStart = this.AssociatedParameters.TopIndex;
            int scrollEnd = this.AssociatedParameters.BottomIndex;
            for (int i = scrollStart; i <= scrollEnd; i++)
            {
                ProlinkListItem item = this.AssociatedParameters.Items[i];
                Datapoint dp = item.Tag as Datapoint;
                // If the value belongs to the row's own first datapoint, only the main column is
                // updated, and the method returns at once.
                if (dp.Id == datapoint.Id)
                {
                    this.AssociatedParameters.Items[i].Text =  datapoint.Units.ToLower() == "sec" ? GetConvertedTime(datapoint.Value) : datapoint.ValueWithUnit;
                    return;
                }
                // Looks through the sublist map of every row. The owner-Id test keeps writes to
                // cells of row i, whose first datapoint is dp.
                for (int j = 0; j < sublistItems.Count(); j++)
                {
                    List<SubListItem> sublist = sublistItems[j];
                    for (int k = 0; k < sublistItems[j].Count(); k++)
                    {
                        SubListItem subItem = sublist[k];
                        if (subItem.sublistItemDp == datapoint.Id && subItem.subListOwnerVdsId == dp.Id)
                        {
                            this.AssociatedParameters.Items[i].SubItems[subItem.sublistIndex].Text = datapoint.ValueWithUnit;
                        }
                    }
                }
            }            
        }

        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // The quit button is disabled before the base handler runs, so it cannot be pressed
            // while the test is starting.
            this.buttonQuitTest.Enabled = false;
            base.buttonStartTest_Click(sender, e);
        }
        #region Draw functions
        /// <summary>
        /// Draws the item.
        /// </summary>
        /// <param name="e">The event data.</param>
        public void DrawItemInternal(Dorvodor.CE.Windows.Forms.DrawItemEventArgs e)
        {
            Rectangle rect = e.Bounds;
            ProlinkListItem item = (ProlinkListItem)AssociatedParameters.BaseItems[e.Index];

            // Indents the text 12 pixels from the left edge of the row.
            rect.X += 12;
            rect.Width -= 12;

            TextFormatFlags TFflags = TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;
            string Text = String.IsNullOrEmpty(item.Text) ? " " : item.Text;

            Size proposedSize = new Size(rect.Width, rect.Height);
            // The main text's measured height decides where the sub-text starts below it.
            Size TextSize = TextRenderer.MeasureText(e.Graphics, Text, item.Font, proposedSize, TFflags);

            string SubText = String.IsNullOrEmpty(item.SubText) ? " " : item.SubText;

            Size PSubText = new Size(rect.Width, rect.Height - TextSize.Height);
            Size SubTextSize = Size.Empty;
            if (item.ShowSubText)
                SubTextSize = TextRenderer.MeasureText(e.Graphics, SubText, item.SubFont, PSubText, TFflags);

            Color fgColor = item.SubColor;
            TextRenderer.DrawText(e.Graphics, item.Text, item.Font, rect, fgColor, TFflags);

            if (item.ShowSubText)
            {
                // Now for the smaller text
                Rectangle rectSub = rect;
                rectSub.X = rectSub.X + 8;
                // Places the sub-text just under the main text, indented another 8 pixels, and
                // shrinks its height by the same amount so it stays inside the row.
                rectSub.Y = rectSub.Y + TextSize.Height;
                rectSub.Height = rectSub.Height - TextSize.Height;

                rectSub.Width -= 8;

                Color subfgColor = item.SubColor;
                TextRenderer.DrawText(e.Graphics, item.SubText, item.SubFont, rectSub, subfgColor, TFflags);
            }
        }

        /// <summary>
        /// Draws the sub item.
        /// </summary>
        /// <param name="e">The e.</param>
        public void DrawSubItemInternal(DrawTouchListSubItemEventArgs e)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;

            Rectangle bounds = e.Bounds;
            ProlinkListItem item = this.AssociatedParameters.Items[e.ItemIndex];
            ProlinkListSubItem subitem = item.SubItems[e.SubItemIndex];

            // The background is chosen in this order: a selected row gets the highlight color,
            // then a focused row gets Gainsboro, then a sub-item with a non-transparent BackColor
            // gets that color. Otherwise no background is painted.
            bool selected = (e.ItemState & DrawTouchListSubItemStates.Selected) == DrawTouchListSubItemStates.Selected;
            if (selected)
                e.DrawBackground(ProlinkColors.Highlight);
            else if (item.Focused)
                e.DrawBackground(System.Drawing.Color.Gainsboro);
            else if (subitem.BackColor != System.Drawing.Color.Transparent)
                e.DrawBackground(subitem.BackColor);

            // Keeps a 4-pixel gap between the cell edge and its text.
            bounds.X += 4;
            bounds.Width -= 4;

            Color fgColor = subitem.ForeColor;
            TextRenderer.DrawText(e.Graphics, subitem.Text, subitem.Font, bounds, fgColor, flags);
        }

        private void AssociatedParameters_DrawSubItem(object sender, DrawTouchListSubItemEventArgs e)
        {
            this.DrawSubItemInternal(e);
        }

        private void AssociatedParameters_DrawItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemInternal(e);
        }
        #endregion
    }
}
