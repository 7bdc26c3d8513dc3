/*
 * Implements the numeric test view. The user types a value, which is checked as each key is
 * pressed and again when it is released; the Update button checks the value against the minimum
 * and maximum labels before raising NewVaule with the text. The strNewValue field links these
 * steps: KeyUp sets it, a click on the box clears it, and the button click and Checkbounds read
 * it. A second part shows associated datapoints in a list. Each row's Tag holds its Datapoint, and
 * scroll events raise unsubscribe and subscribe events around the change in which rows are
 * visible.
 */
using System;
using Dorvodor.Presenter.Generic;
using Dorvodor.Presenter.Generic.Presenters;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Prolink.Controls;
using Dorvodor.Ultra.Plugin.Base.Views;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using System.Windows.Forms;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericNumericTestView : GenericView, INumericTestView
    {
        public GenericNumericTestView()
        {
            InitializeComponent();
            Info.Enabled = true;
        }

        public event EventHandler<GenericEventArgs<string>> NewVaule;

        public event EventHandler UserCancel;

        public event EventHandler SubscribeAssociatedDataPoints;

        public event EventHandler UnsubscribeAssociatedDatapoints;

        public event EventHandler ShowInfoText;

        public string TestStatus
        {
            get { return labelStatusText.Text; }
            set { labelStatusText.Text = value; }
        }

        /// <summary>
        /// Adds a placeholder row only when no parameter was added, with the message split between
        /// the item and its sub-item. Its Tag is null, so UpdateDatapointValues passes over it.
        /// </summary>
        public void DoFinalControlChanges()
        {
            if (AssociatedParameters.Items.Count == 0)
            {
                AssociatedParameters.BeginUpdate();

                ProlinkListItem item = new ProlinkListItem("  No test related parameters available. Quick List parameters") { ShowSeparator = true, Tag = null };
                ProlinkListSubItem subItem = new ProlinkListSubItem();
                subItem.Text = "could be displayed.";
                item.SubItems.Add(subItem);

                AssociatedParameters.Items.Add(item);

                AssociatedParameters.EndUpdate();
            }
        }

        /// <summary>
        /// Appends one row per call. The Datapoint is stored in Tag so UpdateDatapointValues can
        /// find the row by Id later.
        /// </summary>
        public void ShowParameters(Datapoint datapoint)
        {
            AssociatedParameters.BeginUpdate();

            ProlinkListItem item = new ProlinkListItem(datapoint.LongDescription) { ShowSeparator = true, Tag = datapoint };
            ProlinkListSubItem subItem = new ProlinkListSubItem();
            subItem.Text = datapoint.ValueWithUnit;
            item.SubItems.Add(subItem);
            AssociatedParameters.Items.Add(item);

            AssociatedParameters.EndUpdate();
        }

        /// <summary>
        /// Collects only the rows currently on screen, from TopIndex to BottomIndex inclusive. For
        /// example, TopIndex 2 and BottomIndex 7 give six entries.
        /// </summary>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> datapoints = new List<Datapoint>();

            int topIndex = AssociatedParameters.TopIndex;

            int bottomIndex = AssociatedParameters.BottomIndex;

            for (int i = topIndex; i <= bottomIndex; i++)
            {
                datapoints.Add(AssociatedParameters.Items[i].Tag as Datapoint);
            }

            return datapoints;
        }

        /// <summary>
        /// Searches only the visible rows and stops at the first row whose Id matches. A datapoint
        /// scrolled out of view is left with its old text.
        /// </summary>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            int topIndex = AssociatedParameters.TopIndex;

            int bottomIndex = AssociatedParameters.BottomIndex;

            for (int i = topIndex; i <= bottomIndex; i++)
            {
                ProlinkListItem listItem = AssociatedParameters.Items[i];

                Datapoint dp = listItem.Tag as Datapoint;

                if (dp != null && dp.Id == datapoint.Id)
                {
                    listItem.SubItems[1].Text = datapoint.ValueWithUnit;
                    return;
                }
            }
        }

        public void UpdateCurrentValue(Datapoint datapoint)
        {
            labelCurrentValue.Text = datapoint.Value;
        }

        public void UpdateMinMaxValues(string minVal, string maxVal, string units)
        {
            maxlbl.Text = maxVal;
            minlbl.Text = minVal;
            unitLbl.Text = units;
        }

        /// <summary>
        /// Returns true when either bound is empty or "N/A", because there is no range to enforce.
        /// Otherwise it parses all three values and checks them against the inclusive range. For
        /// example, with min "0" and max "100", "100" passes and "100.5" fails. Text that cannot be
        /// parsed raises FormatException and returns false.
        /// </summary>
        private bool Checkbounds()
        {
            try
            {
                // Check if there are any bounds to stick by
                if (maxlbl.Text == string.Empty || minlbl.Text == string.Empty)
                {
                    return true;
                }

                if (maxlbl.Text == "N/A" || minlbl.Text == "N/A")
                {
                    return true;
                }

                double newValue = double.Parse(strNewValue);
                double maxValue = double.Parse(maxlbl.Text);
                double minValue = double.Parse(minlbl.Text);

                if (newValue >= minValue && newValue <= maxValue)
                {
                    return true;
                }
            }
            catch (System.FormatException)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Runs in this order: clear the status, reject empty input, then reject out-of-range input
        /// and empty the box. Only a value that passes both checks is raised to listeners.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            labelStatusText.Text = string.Empty;

            if (strNewValue == string.Empty)
            {
                MessageBoxEx.Show("Error: No data entered.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!Checkbounds())
            {
                MessageBoxEx.Show("Error: Value out of range.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                newTxtValueBox.Text = string.Empty;
                return;
            }

            if (NewVaule != null)
            {
                NewVaule(this, new GenericEventArgs<string>(strNewValue));
            }
        }

        /// <summary>
        /// Holds the last box text that KeyUp parsed as a number. An empty value means there is
        /// nothing valid to send.
        /// </summary>
        public string strNewValue = string.Empty;

        private void buttonQuitTest_Click(object sender, EventArgs e)
        {
            if (UserCancel != null)
            {
                UserCancel(this, e);
            }
        }

        /// <summary>
        /// Resets and re-parses the whole box on every key release, so strNewValue always matches
        /// the current text or stays empty. A lone "-" returns without an error so a negative
        /// number can still be typed. Text such as "1.2.3" fails to parse, shows an error and
        /// leaves strNewValue empty.
        /// </summary>
        private void prolinkTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            strNewValue = string.Empty;
            if (newTxtValueBox.TextLength > 0)
            {
                if (newTxtValueBox.TextLength == 1 && newTxtValueBox.Text == "-")
                {
                    return;
                }

                double value;
                if (!ParseHelper.TryParse(newTxtValueBox.Text, out value))
                {
                    MessageBoxEx.Show("Error: Invalid input.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                strNewValue = newTxtValueBox.Text;
            }
        }

        /// <summary>
        /// Lets backspace, '-', '.' and digits through. Any other character is marked Handled so it
        /// is not inserted, and a message tells the user to enter numbers.
        /// </summary>
        private void prolinkTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\b':
                case '-':
                case '.':
                    break;

                default:
                    if (!Char.IsNumber(e.KeyChar))
                    {
                        e.Handled = true;
                        MessageBoxEx.Show("Enter numeric values.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    break;
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard, enables both buttons, and clears the box, the pending
        /// value and the status, so each entry starts fresh.
        /// </summary>
        private void prolinkTextBox1_Click(object sender, EventArgs e)
        {
            Keyboard.Show(newTxtValueBox, InputType.AlphaNumeric);
            QuitButtonEnabled = true;
            StartButtonEnabled = true;
            newTxtValueBox.Text = string.Empty;
            strNewValue = string.Empty;
            labelStatusText.Text = string.Empty;
        }

        /// <summary>
        /// Unsubscribes the listed datapoints while the visible rows are changing.
        /// </summary>
        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            if (UnsubscribeAssociatedDatapoints != null)
            {
                UnsubscribeAssociatedDatapoints(this, e);
            }
        }

        /// <summary>
        /// Subscribes again once scrolling stops, when GetDatapointsToSubscribe reports the new
        /// visible range.
        /// </summary>
        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            if (SubscribeAssociatedDataPoints != null)
            {
                SubscribeAssociatedDataPoints(this, e);
            }
        }

        private void Info_Click(object sender, EventArgs e)
        {
            if (ShowInfoText != null)
            {
                ShowInfoText(this, new EventArgs());
            }
        }
    }
}
