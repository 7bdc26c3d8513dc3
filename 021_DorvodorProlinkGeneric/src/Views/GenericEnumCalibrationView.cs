/*
 * Shows a datapoint's current value, a combo box of allowed enum values, and an optional list of
 * associated parameters with live values. The Update button is enabled only when the chosen item's
 * text differs from the current value. Pressing it raises ItemSelected with the EnumItem stored in
 * the item's Tag. While the parameter list scrolls, UnsubscribeAssociatedDatapoints is raised.
 * When scrolling ends, SubscribeAssociatedDataPoints is raised, and GetDatapointsToSubscribe then
 * reports the rows now on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Ultra.Plugin.Base.Views;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericEnumCalibrationView : GenericView, IGenericEnumCalibrationView
    {
        public event EventHandler SubscribeAssociatedDataPoints;
        public event EventHandler UnsubscribeAssociatedDatapoints;
        public event EventHandler<GenericEventArgs<EnumItem>> ItemSelected;

        public GenericEnumCalibrationView()
        {
            InitializeComponent();
            // The list stays hidden until ShowParameters first supplies rows.
            AssociatedParameters.Visible = false;
        }

        /// <summary>
        /// For example, with current value "Off" and "Off" selected, the button is disabled.
        /// Selecting "On" enables it. With no selection it is always disabled.
        /// </summary>
        private void UpdateView()
        {
            if (comboBoxValues.SelectedItem != null)
            {
                buttonStartTest.Enabled = comboBoxValues.SelectedItem.ToString() != labelCurrentValue.Text;
            }
            else
            {
                buttonStartTest.Enabled = false;
            }
        }

        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            if (comboBoxValues.SelectedItem != null)
            {
                ProlinkListItem item = comboBoxValues.SelectedItem;
                // The Tag holds the EnumItem placed there by SetDisplayedItems.
                var itemToSelect = item.Tag as EnumItem;

                if (ItemSelected != null)
                {
                    ItemSelected(this, new GenericEventArgs<EnumItem>(itemToSelect));
                }
            }
        }

        private void comboBoxValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        /// <summary>
        /// Rows are appended without clearing existing ones. Distinct drops datapoints that are
        /// equal under Datapoint's equality before rows are built. Each row's Tag keeps the
        /// datapoint so UpdateDatapoint can find it by Id.
        /// </summary>
        public void ShowParameters(IList<Datapoint> datapoints)
        {
            if (!AssociatedParameters.Visible)
            {
                AssociatedParameters.Visible = true;
            }

            AssociatedParameters.BeginUpdate();

            foreach (Datapoint datapoint in datapoints.Distinct())
            {
                var listItem = new ProlinkListItem(datapoint.LongDescription)
                {
                    ShowSeparator = true,
                    Tag = datapoint
                };

                var value = new ProlinkListSubItem {Text = datapoint.ValueWithUnit};
                listItem.SubItems.Add(value);
                AssociatedParameters.Items.Add(listItem);
            }

            AssociatedParameters.EndUpdate();
        }

        public void UpdateDatapoint(Datapoint datapoint)
        {
            // Every item's Tag is cast to Datapoint, so all rows must come from ShowParameters.
            // Datapoints with no matching Id are ignored.
            var parameter =
                AssociatedParameters.Items.FirstOrDefault(item => ((Datapoint)item.Tag).Id == datapoint.Id);

            if (parameter != null)
            {
                parameter.BaseSubItems[1].Text = datapoint.ValueWithUnit;
            }
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            if (SubscribeAssociatedDataPoints != null)
            {
                SubscribeAssociatedDataPoints(this, e);
            }
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            if (UnsubscribeAssociatedDatapoints != null)
            {
                UnsubscribeAssociatedDatapoints(this, e);
            }
        }

        public string DatapointDescription
        {
            get { return specialTestPanel1.Text; }
            set { specialTestPanel1.Text = value; }
        }

        public string DatapointValue
        {
            get { return labelCurrentValue.Text; }
            // The button state is rechecked because the comparison in UpdateView depends on this
            // label's text.
            set
            {
                labelCurrentValue.Text = value;
                UpdateView();
            }
        }

        public string TattletaleDescription
        {
            get { return labelTattletaleHeader.Text; }
            set
            {
                labelTattletaleHeader.Visible = true;
                labelTattletaleHeader.Text = value;
            }
        }

        public string TattletaleValue
        {
            get { return labelTattletaleValue.Text; }
            set
            {
                labelTattletaleValue.Visible = true;
                labelTattletaleValue.Text = value;
            }
        }

        /// <summary>
        /// Passing null leaves the combo box empty, and so the Update button stays disabled.
        /// </summary>
        public void SetDisplayedItems(IEnumerable<EnumItem> items)
        {
            comboBoxValues.BeginUpdate();
            comboBoxValues.Items.Clear();

            if (items != null)
            {
                foreach (EnumItem item in items)
                {
                    var listItem = new ProlinkListItem(item.Value)
                    {
                        Tag = item
                    };

                    comboBoxValues.Items.Add(listItem);
                }
            }

            comboBoxValues.EndUpdate();
        }

        /// <summary>
        /// Both indexes are inclusive. For example, with TopIndex 3 and BottomIndex 7, the five
        /// datapoints at rows 3 through 7 are returned.
        /// </summary>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            var datapoints = new List<Datapoint>();
            int topIndex = AssociatedParameters.TopIndex;
            int bottomIndex = AssociatedParameters.BottomIndex;

            for (int i = topIndex; i <= bottomIndex; i++)
            {
                datapoints.Add(AssociatedParameters.Items[i].Tag as Datapoint);
            }

            return datapoints;
        }
    }
}
