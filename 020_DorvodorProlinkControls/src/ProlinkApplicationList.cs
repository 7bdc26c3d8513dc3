/*
 * Shows a touch list of application rows, each with an optional check box, a logo, a title, a
 * version line, an optional registration line and a task indicator on the right. DrawItemInternal
 * paints every row in Normal draw mode, and GetTaskBounds positions the task indicator. The mouse
 * handlers use the same GetTaskBounds result to detect a press and release on that indicator and
 * then raise ItemTaskStateClicked. A timer cycles the waiting animation frame shared by all
 * indeterminate rows. CheckIndeterminateItems runs it only while some row is indeterminate, and it
 * is re-evaluated whenever items are added or removed or a task type changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;
using OpenNETCF.IoC;
using Dorvodor.CE.Windows.Forms.VisualStyles;
using Dorvodor.IQ.Platform;
using ActivationCodeDecoder = Dorvodor.IQ.Xvds;
using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkApplicationList : TouchList
    {
        /// <summary>
        /// Pixel sizes shared by drawing and hit-testing; DrawItemInternal and GetTaskBounds both
        /// read ProgressWidth, ProgressHeight and Padding, so a change here moves the drawn
        /// indicator and its clickable area together.
        /// </summary>
        private const int CheckBoxSize = 24;
        private const int LogoPadding = 12;
        private const int OemLogoHeight = 48;
        private const int OemLogoWidth = 48;
        private const int ProgressHeight = 20;
        private const int ProgressWidth = 100;
        private const int StatusWidth = 160;
        private const int Padding = 10;

        private TouchListColumnHeaderCollection columns;
        private ProlinkApplicationListItemCollection items;

        /// <summary>
        /// The image fields stay null, and waitingImages stays empty, when the platform is Win32NT,
        /// because the constructor loads them only on other platforms; drawing and bounds code
        /// checks for null or empty and skips the image in that case.
        /// </summary>
        private AlphaImage alphaImageGreenCheck;
        private AlphaImage alphaImageRedX;
        private AlphaImage alphaImageCheckBoxChecked;
        private AlphaImage alphaImageCheckBoxUnchecked;
        private Timer timerIntermediateTask;
        private List<AlphaImage> waitingImages;
        /// <summary>
        /// Index of the waiting frame shown for every indeterminate row, advanced by the timer and
        /// wrapped back to 0 after 7.
        /// </summary>
        private int intermediateTaskStep;
        /// <summary>
        /// Index of the row whose task indicator received the last mouse press, or -1 when no such
        /// press is pending; OnMouseDown sets it and OnMouseUp always clears it.
        /// </summary>
        private int mouseDownTaskIndex = -1;

        public ProlinkApplicationList()
        {
            this.columns = new TouchListColumnHeaderCollection(this);
            this.items = new ProlinkApplicationListItemCollection(this);

            this.HideSelection = false;
            this.ItemHeight = 73;

            this.timerIntermediateTask = new Timer();
            // Each tick advances the shared frame index, so the eight waiting frames take 2
            // seconds per full cycle.
            this.timerIntermediateTask.Interval = 250; // 4 images per second
            this.timerIntermediateTask.Tick += new EventHandler(this.timerIntermediateTask_Tick);

            this.waitingImages = new List<AlphaImage>(8);

            // Image resources are loaded only on non-Win32NT platforms; on Win32NT the task area
            // draws nothing for Indeterminate, Failure and Success, and the check box falls back
            // to a gray rectangle.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                this.alphaImageGreenCheck = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Checked__Green.png");
                this.alphaImageRedX = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Close__Red.png");
                this.alphaImageCheckBoxChecked = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Checkbox Checked 24x24.png");
                this.alphaImageCheckBoxUnchecked = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Checkbox Unchecked 24x24.png");

                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 1.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 2.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 3.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 4.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 5.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 6.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 7.png"));
                this.waitingImages.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 8.png"));
            }
        }

        /// <summary>
        /// Raised when a press and release both land on the same row's task indicator; the argument
        /// carries that row's item.
        /// </summary>
        public event EventHandler<GenericEventArgs<ProlinkApplicationListItem>> ItemTaskStateClicked;

        public override IList<TouchListColumnHeader> BaseColumns
        {
            get { return this.columns; }
        }

        public override IList<TouchListItem> BaseItems
        {
            get { return this.items; }
        }

        public ProlinkApplicationListItemCollection Items
        {
            get { return this.items; }
        }

        public ProlinkApplicationListItem SelectedItem
        {
            // Returns null when nothing is selected (index -1) or the index is past the end of
            // Items.
            get 
            {
                if ((this.SelectedIndex >= 0) && (this.SelectedIndex < Items.Count))
                {
                    return Items[this.SelectedIndex];
                }

                return null;
            }
            // Searches the items for one equal to value and selects its index; if none matches,
            // SelectedIndex is left unchanged, so an unknown value clears nothing.
            set 
            {
                foreach (ProlinkApplicationListItem item in this.items)
                {
                    if (item == value)
                    {
                        this.SelectedIndex = this.items.IndexOf(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the row text from the DisplayMember property of the bound row when one is set,
        /// otherwise from row.ToString(), and adds a new item with that text.
        /// </summary>
        protected override TouchListItem BuildItemForRow(object row)
        {
            string defText = string.Empty;
            
            if ((this.DisplayMember != null) && (this.DisplayMember != string.Empty))
            {
                defText = Convert.ToString(this.properties[this.DisplayMember].GetValue(row));
            }
            else
            {
                defText = row.ToString();
            }

            return this.items.Add(defText);
        }

        /// <summary>
        /// Widens the clickable check-box area to the whole row height and from the row's left edge
        /// to 8 pixels past the box's right edge. Example: a row at X = 0 gets box bounds X 10,
        /// width 24, so Right = 34 and hits with x from 0 to 41 count.
        /// </summary>
        protected override bool CheckBoxItemHitTest(int x, int y)
        {
            int index = GetItemAt(x, y);

            if (index != -1)
            {
                Rectangle checkBoxRect = GetItemCheckBoxBounds(index);
                Rectangle rcItem = GetItemRectangle(index);

                checkBoxRect = new Rectangle(rcItem.X, rcItem.Y, checkBoxRect.Right + 8, rcItem.Height);

                return checkBoxRect.Contains(x, y);
            }

            return false;
        }

        protected override void OnDrawItem(Dorvodor.CE.Windows.Forms.DrawItemEventArgs e)
        {
            // The list's own row layout applies in Normal mode; the owner-draw modes leave painting
            // to the base class.
            if (this.DrawMode == CE.Windows.Forms.DrawMode.Normal)
            {
                DrawItemInternal(e);
            }
            else
            {
                base.OnDrawItem(e);
            }
        }

        /// <summary>
        /// Raises ItemTaskStateClicked only if a handler is attached.
        /// </summary>
        protected virtual void OnItemTaskStateClicked(GenericEventArgs<ProlinkApplicationListItem> e)
        {
            if (this.ItemTaskStateClicked != null)
            {
                this.ItemTaskStateClicked(this, e);
            }
        }

        /// <summary>
        /// A press inside a row's task indicator is recorded and not passed to the base class, so
        /// the list does not treat it as a selection press; any other press goes to the base
        /// handler.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int index = base.GetItemAt(e.X, e.Y);

            if (index != -1)
            {
                ProlinkApplicationListItem item = this.Items[index];
                if(this.GetTaskBounds(item).Contains(e.X, e.Y))
                {
                    this.mouseDownTaskIndex = index;
                    return;
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// The click fires only if the release lands on the same row as the press and still inside
        /// its task bounds; in every other case the pending press is cleared and the release is
        /// passed to the base handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.mouseDownTaskIndex != -1)
            {
                int index = base.GetItemAt(e.X, e.Y);

                if (index == this.mouseDownTaskIndex)
                {
                    ProlinkApplicationListItem item = this.Items[index];
                    if (this.GetTaskBounds(item).Contains(e.X, e.Y))
                    {
                        this.OnItemTaskStateClicked(new GenericEventArgs<ProlinkApplicationListItem>(item));
                        this.mouseDownTaskIndex = -1;
                        return;
                    }
                }

                this.mouseDownTaskIndex = -1;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Paints one row from left to right: background and separator, optional check box, logo
        /// with border, task indicator, status text, then title, version and registration lines.
        /// Each drawn part shifts rcItem.X or reduces rcItem.Width so later parts fit in the
        /// remaining space.
        /// </summary>
        internal void DrawItemInternal(DrawItemEventArgs e)
        {
            Rectangle rcItem = e.Bounds;
            // The vertical scroll bar overlaps the right of the row, so the layout width is
            // reduced when it is showing.
            if (this.vScroll.Visible)
            {
                rcItem.Width -= this.vScroll.Width;
            }

            bool bDisabled = (e.State & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool bSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            // Selection wins over the background image; the image is drawn with the same source
            // and destination rectangle, so each row shows the part of the image behind it.
            if (bSelected)
            {
                e.DrawBackground(ProlinkColors.Highlight);
            }
            else if (this.BackgroundImage != null)
            {
                e.Graphics.DrawImage(this.BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
            }
            else if (e.BackColor != Color.Transparent)
            {
                e.DrawBackground(e.BackColor);
            }

            // Draw separator line at bottom
            using (Pen pen = new Pen(Color.Gray))
            {
                // The separator is drawn on the row's last pixel line across the full bounds,
                // including under the scroll bar.
                e.Graphics.DrawLine(pen, e.Bounds.X, e.Bounds.Bottom - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            }

            // foreColor is gray for disabled rows, highlight text for selected rows and control
            // text otherwise; disabled takes precedence over selected.
            ProlinkApplicationListItem item = this.items[e.Index];

            // draw item
            Color foreColor = SystemColors.ControlText;
            if (bDisabled)
            {
                foreColor = SystemColors.GrayText;
            }
            else if (bSelected)
            {
                foreColor = SystemColors.HighlightText;
            }
            
            if (this.CheckBoxes)
            {
                Rectangle rcCheckBoxBounds = this.GetItemCheckBoxBounds(e.Index);
                CheckBoxState checkBoxState = this.GetItemCheckBoxState(e.State);
                AlphaImage alphaImage = null;

                // Only the two normal states have images; the disabled states, or null images on
                // Win32NT, fall through to a filled gray rectangle.
                switch (checkBoxState)
                {
                    case CheckBoxState.UncheckedNormal:
                        alphaImage = this.alphaImageCheckBoxUnchecked;
                        break;
                    case CheckBoxState.CheckedNormal:
                        alphaImage = this.alphaImageCheckBoxChecked;
                        break;
                }

                if (alphaImage == null)
                {
                    using (Brush brush = new SolidBrush(SystemColors.GrayText))
                    {
                        e.Graphics.FillRectangle(brush, rcCheckBoxBounds);
                    }
                }
                else
                {
                    alphaImage.Draw(e.Graphics, rcCheckBoxBounds);
                }

                // The content is shifted by the box's Right edge, which already includes the row's
                // X offset and the left padding. Example: a row at X = 0 shifts by 10 + 24 = 34
                // pixels.
                rcItem.X += rcCheckBoxBounds.Right;
                rcItem.Width -= rcCheckBoxBounds.Right;
            }

            // Padding is removed from all four sides before the logo, so the logo and text lines
            // start 10 pixels inside the row.
            rcItem.Inflate(-Padding, -Padding);
            bool bDrewLogo = true;

            if (bDrewLogo)
            {
                rcItem.X += 4;
                rcItem.Width -= 4;

                // Draw the OEM logo
                Rectangle rcIcon = new Rectangle(rcItem.X, rcItem.Y + (rcItem.Height - OemLogoWidth) / 2, OemLogoWidth, OemLogoHeight);

                if (item.Logo != null)
                {
                    // Only the source area from the image's top-left corner is scaled into the 48
                    // by 48 logo box.
                    Rectangle rcImageSource = new Rectangle(0, 0, item.Logo.Width, item.Logo.Width);

                    e.Graphics.DrawImage(item.Logo, rcIcon, rcImageSource, GraphicsUnit.Pixel);
                }

                // The border is drawn even when the item has no logo.
                Rectangle rc2 = rcIcon;

                /// Nicely, the CF.NET's drawing methods do not draw the last line of a rectangle on the CE
                /// OS, but it does on desktop .NET, so we'll just do this to draw where it looks
                /// correct on both
                rc2.Inflate(1, 1);

                /// Draw a border around the logo to separate it from the background image
                using (Pen pen = new Pen(MarketColors.Text))
                {
                    e.Graphics.DrawRectangle(pen, rc2.X, rc2.Y, rc2.Width - 1, rc2.Height - 1);
                }

                // The following text starts after the logo width plus LogoPadding.
                rcItem.X += OemLogoWidth + LogoPadding;
                rcItem.Width -= OemLogoWidth + LogoPadding;
            }

            // Draw the task indicator
            Rectangle rcTask = this.GetTaskBounds(item);

            switch (item.TaskType)
            {
                case ProlinkApplicationListItemTaskType.Determinate:
                    // Draws a progress bar using the item's ProgressPercent with a range of 0 to
                    // ProgressWidth, filled lime green on the row's back color.
                    ProlinkProgressBarRenderer.DrawProgressBar(e.Graphics, rcTask, item.ProgressPercent, 0, ProgressWidth, Color.LimeGreen, e.BackColor);
                    break;
                case ProlinkApplicationListItemTaskType.Indeterminate:
                    if (this.waitingImages.Count > 0)
                    {
                        // All indeterminate rows show the same frame, chosen by the shared timer
                        // step.
                        this.waitingImages[this.intermediateTaskStep].Draw(e.Graphics, rcTask);
                    }
                    break;
                case ProlinkApplicationListItemTaskType.Failure:
                    if (this.alphaImageRedX != null)
                    {
                        this.alphaImageRedX.Draw(e.Graphics, rcTask);
                    }
                    break;
                case ProlinkApplicationListItemTaskType.Success:
                    if (this.alphaImageGreenCheck != null)
                    {
                        this.alphaImageGreenCheck.Draw(e.Graphics, rcTask);
                    }
                    break;
            }

            // Reserves 110 pixels on the right for the task indicator before placing the status
            // text to its left.
            rcItem.Width -= 110;

            TextFormatFlags tff = TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

            // The status text is right-aligned in a 160-pixel box ending at the reduced right edge
            // and vertically centered in the padded row.
            if (!string.IsNullOrEmpty(item.TaskText))
            {
                Rectangle rcTaskText = new Rectangle(rcItem.Right - StatusWidth, rcItem.Y, StatusWidth, rcItem.Height);
                TextRenderer.DrawText(e.Graphics, item.TaskText, item.Font, rcTaskText, foreColor, tff | TextFormatFlags.VerticalCenter);
            }

            // Removes a further 170 pixels so the title, version and registration lines end before
            // the status text. Example: 400 pixels left after the logo become 290 after the 110
            // reserve and 120 after this step.
            rcItem.Width -= 170;

            // Draw the title line
            Rectangle textRect = new Rectangle(rcItem.X, rcItem.Y, rcItem.Width, 16);

            // The title uses a bold copy of the list's font, disposed once the lines inside this
            // block are drawn.
            using (Font titleFont = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, item.Text, titleFont, textRect, foreColor, tff);

                // Draw the version line
                Rectangle rcVersion = new Rectangle(rcItem.X + 10, rcItem.Y + ProgressHeight, rcItem.Width - 10, 16);
                TextRenderer.DrawText(e.Graphics, string.Format(Strings.FormatVersion, item.Version), item.Font, rcVersion, foreColor, tff);

                if (item.RegistrationStatus.HasValue)
                {
                    // Draw the registration line
                    string displayText = null;

                    switch (item.RegistrationStatus.Value)
                    {
                        case ActivationCodeDecoder.RegistrationStatus.Registered:
                            displayText = Strings.Registered;
                            break;
                        case ActivationCodeDecoder.RegistrationStatus.Unregistered:
                            // Remaining tries are clamped at 0, so a usage count above the maximum
                            // shows 0 rather than a negative number; exactly 1 selects the
                            // singular format string.
                            int remaining = Math.Max(item.MaxUsageCount - item.UsageCount, 0);
                            if (remaining == 1)
                            {
                                displayText = string.Format(Strings.UnregisteredTryRemaining, remaining);
                            }
                            else
                            {
                                displayText = string.Format(Strings.UnregisteredTriesRemaining, remaining);
                            }
                            break;
                    }

                    Rectangle rcRegistration = new Rectangle(rcItem.X + 10, rcItem.Y + 36, rcItem.Width - 10, 16);
                    TextRenderer.DrawText(e.Graphics, displayText, item.Font, rcRegistration, foreColor, tff);
                }
            }
        }
        
        /// <summary>
        /// Computes the task indicator rectangle inside the item's bounds, reduced by Padding,
        /// within a ProgressWidth-wide column at the right edge. The progress bar fills that
        /// column; images are centered in it at their own size. Example: bounds (0,0,400,73) become
        /// (10,10,380,53), so a determinate bar lies at X 290, Y 10 + (53 - 20) / 2 = 26, 100 by
        /// 20. Types with no image loaded, and unknown types, return Rectangle.Empty, which no
        /// press can hit.
        /// </summary>
        private Rectangle GetTaskBounds(ProlinkApplicationListItem item)
        {
            Rectangle taskBounds;
            Rectangle rc = item.Bounds;
            rc.Inflate(-Padding, -Padding);
            switch (item.TaskType)
            {
                case ProlinkApplicationListItemTaskType.Determinate:
                    taskBounds = new Rectangle(rc.Right - ProgressWidth, rc.Y + (rc.Height - ProgressHeight) / 2, ProgressWidth, ProgressHeight);
                    break;
                case ProlinkApplicationListItemTaskType.Indeterminate:
                    Size size = this.waitingImages.Count > 0 ? new Size(this.waitingImages[0].Width, this.waitingImages[0].Height) : Size.Empty;
                    taskBounds = new Rectangle(rc.Right - ProgressWidth + ((ProgressWidth - size.Width) / 2), rc.Y + (rc.Height - size.Height) / 2, size.Width, size.Height);
                    break;
                case ProlinkApplicationListItemTaskType.Failure:
                    taskBounds = this.alphaImageRedX == null ? Rectangle.Empty : new Rectangle(rc.Right - ProgressWidth + ((ProgressWidth - this.alphaImageRedX.Width) / 2), rc.Y + (rc.Height - this.alphaImageRedX.Height) / 2, this.alphaImageRedX.Width, this.alphaImageRedX.Height);
                    break;
                case ProlinkApplicationListItemTaskType.Success:
                    taskBounds = this.alphaImageGreenCheck == null ? Rectangle.Empty : new Rectangle(rc.Right - ProgressWidth + ((ProgressWidth - this.alphaImageGreenCheck.Width) / 2), rc.Y + (rc.Height - this.alphaImageGreenCheck.Height) / 2, this.alphaImageGreenCheck.Width, this.alphaImageGreenCheck.Height);
                    break;
                default:
                    taskBounds = Rectangle.Empty;
                    break;
            }
            return taskBounds;
        }

        /// <summary>
        /// Releases the loaded images and the timer only for an explicit dispose; null image fields
        /// exist on Win32NT and are skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.alphaImageGreenCheck != null)
                {
                    this.alphaImageGreenCheck.Dispose();
                }
                if (this.alphaImageRedX != null)
                {
                    this.alphaImageRedX.Dispose();
                }
                if (this.alphaImageCheckBoxChecked != null)
                {
                    this.alphaImageCheckBoxChecked.Dispose();
                }
                if (this.alphaImageCheckBoxUnchecked != null)
                {
                    this.alphaImageCheckBoxUnchecked.Dispose();
                }

                foreach (AlphaImage image in this.waitingImages)
                {
                    image.Dispose();
                }

                this.timerIntermediateTask.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer state is updated before the base handler runs, both on add and on remove.
        /// </summary>
        protected override void OnItemAdded(int index)
        {
            this.CheckIndeterminateItems();
            base.OnItemAdded(index);
        }

        protected override void OnItemRemoved(int index)
        {
            this.CheckIndeterminateItems();
            base.OnItemRemoved(index);
        }

        /// <summary>
        /// Called when an item's task type changes, so the animation starts or stops as rows enter
        /// or leave the Indeterminate state.
        /// </summary>
        internal void OnItemTaskTypeChanged(ProlinkApplicationListItem item)
        {
            this.CheckIndeterminateItems();
        }

        /// <summary>
        /// Enables the animation timer exactly when at least one item is Indeterminate, so an idle
        /// list does not tick.
        /// </summary>
        private void CheckIndeterminateItems()
        {
            List<ProlinkApplicationListItem> items = this.GetIndeterminateItems();
            this.timerIntermediateTask.Enabled = items.Count > 0;
        }

        /// <summary>
        /// Scans all items each call and returns a new list; both CheckIndeterminateItems and each
        /// timer tick use it.
        /// </summary>
        private List<ProlinkApplicationListItem> GetIndeterminateItems()
        {
            List<ProlinkApplicationListItem> items = new List<ProlinkApplicationListItem>();

            foreach (ProlinkApplicationListItem item in this.Items)
            {
                if (item.TaskType == ProlinkApplicationListItemTaskType.Indeterminate)
                {
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Places the 24-pixel box Padding pixels from the row's left edge and centers it
        /// vertically; returns Rectangle.Empty when the row rectangle is empty.
        /// </summary>
        private Rectangle GetItemCheckBoxBounds(int index)
        {
            Rectangle rcItem = GetItemRectangle(index);
            if (rcItem != Rectangle.Empty)
            {
                return new Rectangle(rcItem.X + Padding, rcItem.Y + (rcItem.Height - CheckBoxSize) / 2, CheckBoxSize, CheckBoxSize);
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Maps the draw state flags to one of four check-box states; disabled combines with either
        /// checked or unchecked.
        /// </summary>
        private CheckBoxState GetItemCheckBoxState(DrawItemState state)
        {
            bool bDisabled = (state & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool bChecked = (state & DrawItemState.Checked) == DrawItemState.Checked;

            if (bChecked)
            {
                return bDisabled ? CheckBoxState.CheckedDisabled : CheckBoxState.CheckedNormal;
            }
            else
            {
                return bDisabled ? CheckBoxState.UncheckedDisabled : CheckBoxState.UncheckedNormal;
            }
        }

        /// <summary>
        /// Advances the shared frame index modulo 8, then asks only the indeterminate items to
        /// update so that just those rows redraw with the new frame.
        /// </summary>
        private void timerIntermediateTask_Tick(object sender, EventArgs e)
        {
            this.intermediateTaskStep++;

            if (this.intermediateTaskStep == 8)
            {
                this.intermediateTaskStep = 0;
            }

            List<ProlinkApplicationListItem> items = this.GetIndeterminateItems();

            foreach (ProlinkApplicationListItem item in items)
            {
                item.UpdateItem();
            }
        }
    }
}
