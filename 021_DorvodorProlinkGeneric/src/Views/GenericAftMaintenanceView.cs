/*
 * Drives the AFT maintenance screen: a combo box of reset options, a log table of past
 * maintenances and a list of associated parameters with live values. Starting the test passes the
 * selected option's Tag to the base handler inside MultiTestEventArgs. When the parameter list
 * starts scrolling, the view raises UnsubscribeAssociatedDatapoints. When scrolling ends, it
 * raises SubscribeAssociatedDataPoints, so a listener can ask GetDatapointsToSubscribe for the
 * rows now visible and feed values back through UpdateDatapoint.
 */
namespace Dorvodor.Prolink.Generic.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dorvodor.IQ.TouchControls;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Presenter.Generic.Views;
    using Dorvodor.Presenter.Plugin.Base.Model;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Ultra.Plugin.Base.Views;

    public partial class GenericAftMaintenanceView : GenericView, IAftMaintenanceView
    {
        public GenericAftMaintenanceView()
        {
            this.InitializeComponent();
            this.Info.Visible = true;
        }

        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            MultiTestEventArgs args = new MultiTestEventArgs();
            // Relies on an item being selected; SetOptions selects the first option it adds.
            args.Add(this.comboBoxResetOptions.SelectedItem.Tag.ToString());
            base.buttonStartTest_Click(sender, args);
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            // The sender passed is this view, not the list control.
            SubscribeAssociatedDataPoints(this, e);
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            UnsubscribeAssociatedDatapoints(this, e);
        }

        public event EventHandler SubscribeAssociatedDataPoints;
        public event EventHandler UnsubscribeAssociatedDatapoints;

        private void Info_Click(object sender, EventArgs e)
        {
            this.OnShowInfoText();
        }

        public void SetOptions(List<MaintenanceOption> options)
        {
            this.comboBoxResetOptions.BeginUpdate();
            foreach (MaintenanceOption option in options)
            {
                ProlinkListItem lvi = new ProlinkListItem();
                lvi.Text = option.Description;
                lvi.Tag = option.Value;
                this.comboBoxResetOptions.Items.Add(lvi);
                // Only the first item added is selected and focused; the list is not cleared
                // first, so a second call appends to the existing options.
                if (this.comboBoxResetOptions.Items.Count == 1)
                {
                    this.comboBoxResetOptions.SelectedIndex = 0;
                    this.comboBoxResetOptions.Focus();
                }
            }

            this.comboBoxResetOptions.EndUpdate();
        }

        public void ShowParameters(IList<Datapoint> datapoints)
        {
            this.AssociatedParameters.BeginUpdate();
            // Duplicates, by Datapoint equality, are dropped. Each row's Tag holds its Datapoint
            // for UpdateDatapoint and GetDatapointsToSubscribe.
            foreach (Datapoint dp in datapoints.Distinct())
            {
                ProlinkListItem li = new ProlinkListItem(dp.LongDescription) { ShowSeparator = true, Tag = dp };
                ProlinkListSubItem subItem = new ProlinkListSubItem() { Text = dp.ValueWithUnit };
                li.SubItems.Add(subItem);

                this.AssociatedParameters.Items.Add(li);
            }

            this.AssociatedParameters.EndUpdate();
        }

        public void SetMaintenanceLog(List<Datapoint> datapoints)
        {
            string[] descriptions = { "run", "real", "component" };

            // Three datapoints make one log row, so 7 datapoints give 2 rows labelled "001" and
            // "002".
            int maintenances = datapoints.Count / 3;
            this.MaintenanceLog.BeginUpdate();
            this.MaintenanceLog.Items.Clear();
            for (int i = 0; i < maintenances; i++)
            {
                string maintenanceIndex = (i + 1).ToString("000");
                ProlinkListItem newMaintenance = new ProlinkListItem(maintenanceIndex) { ShowSeparator = true, Tag = maintenanceIndex };
                for (int j = 0; j < 3; j++)
                {
                    // One empty cell for each of the three columns after Occurrence, filled in the
                    // loop below.
                    ProlinkListSubItem subItem = new ProlinkListSubItem() { Text = string.Empty };
                    newMaintenance.SubItems.Add(subItem);
                }

                this.MaintenanceLog.Items.Add(newMaintenance);
            }

            // Declared outside the loop, so a datapoint matching no row number or keyword reuses
            // the previous datapoint's position.
            int maintenanceIndexFound = 0;
            int descriptionIndexFound = 0;
            foreach (Datapoint dp in datapoints)
            {
                dp.UpdateAttributes(DatapointAttributes.AliasDescription | DatapointAttributes.Name);
                for (int i = 0; i < maintenances; i++)
                {
                    // For example, a description containing "002" maps to row 1; the first row
                    // number found wins.
                    if (dp.LongDescription.Trim().ToLower().Contains((i + 1).ToString("000")))
                    {
                        maintenanceIndexFound = i;
                        break;
                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    // Keywords are tried in order, so text containing both "run" and "real" goes
                    // to sub-item 1.
                    if (dp.LongDescription.Trim().ToLower().Contains(descriptions[i]))
                    {
                        descriptionIndexFound = i + 1;
                        break;
                    }
                }

                // With fewer than three datapoints there are no rows to write into.
                if (maintenances > 0)
                {
                    this.MaintenanceLog.Items[maintenanceIndexFound].SubItems[descriptionIndexFound].Text = dp.Value;
                }
            }

            this.MaintenanceLog.EndUpdate();
        }

        public void UpdateDatapoint(Datapoint datapoint)
        {
            // The cast assumes every row's Tag is a Datapoint, as ShowParameters sets it; sub-item
            // 1 is the Value column.
            TouchListItem item = this.AssociatedParameters.Items.FirstOrDefault(i => ((Datapoint)i.Tag).Id == datapoint.Id);
            if (item != null)
            {
                item.BaseSubItems[1].Text = datapoint.ValueWithUnit;
            }
        }

        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> dataPointsList = new List<Datapoint>();
            int startIndex = this.AssociatedParameters.TopIndex;
            int endIndex = this.AssociatedParameters.BottomIndex;
            // TopIndex to BottomIndex inclusive covers the rows currently on screen.
            for (int i = startIndex; i <= endIndex; i++)
            {
                dataPointsList.Add(this.AssociatedParameters.Items[i].Tag as Datapoint);
            }

            return dataPointsList;
        }
    }
}
