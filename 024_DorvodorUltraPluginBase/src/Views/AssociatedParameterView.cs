/*
 * Shows a list of datapoint names with their values and units, and keeps values live only for the
 * rows currently on screen. Setting Datapoints fills the list and takes the module from the first
 * entry. Activation hooks the module's DatapointReceived event and subscribes the visible rows. A
 * scroll start unsubscribes those rows, a scroll end subscribes the new visible range, and
 * deactivation unhooks the event and unsubscribes. dpsToSubscribe is the shared state here: it
 * holds only the datapoints this view itself subscribed, so those are the only ones it later
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpenNETCF.IoC.UI;
using OpenNETCF.IoC;

using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;

using Dorvodor.Prolink.Controls;
using Dorvodor.Presenter.Plugin.Base.Views;

using Dorvodor.Presenter.Plugin.Base;

namespace Dorvodor.Ultra.Plugin.Base.Views
{
    public partial class AssociatedParameterView : GenericView, IAssociatedParameterView
    {
        /// <summary>
        /// Datapoints this view subscribed on its last pass over the visible rows; each pass clears
        /// or replaces the list, and deactivation sets it to null.
        /// </summary>
        private IList<Datapoint> dpsToSubscribe = new List<Datapoint>();

        // Support for lazy subscribe and update
        private Module module;

        public AssociatedParameterView()
        {
            InitializeComponent();
            Activated += new EventHandler<GenericEventArgs<ISmartPart>>(AssociatedParameterView_Activated);
            Deactivated += new EventHandler<GenericEventArgs<ISmartPart>>(AssociatedParameterView_Deactivated);
        }

        public List<Datapoint> Datapoints
        {
            get
            {
                // Returns only the rows from TopIndex to BottomIndex inclusive, not the whole
                // list: with TopIndex 3 and BottomIndex 10 it walks eight rows and skips any row
                // whose Tag is not a Datapoint.
                List<Datapoint> result = new List<Datapoint>();

                int endIndex = listDatapoints.BottomIndex;

                // Collect the datapoints of the visible items
                for (int i = listDatapoints.TopIndex; i <= endIndex; i++)
                {
                    Datapoint dp = listDatapoints.Items[i].Tag as Datapoint;

                    if (dp != null)
                    {
                        result.Add(dp);
                    }
                }

                return result;
            }

            set
            {
                if (value == null)
                {
                    throw new NullReferenceException();
                }

                List<Datapoint> list = value as List<Datapoint>;
                // The list must hold at least one entry; the module of the first datapoint is used
                // for all of them.
                module = list[0].Module;

                // List updates are suspended while the rows are added; new rows are appended after
                // any rows already present.
                listDatapoints.BeginUpdate();

                foreach (Datapoint dp in list)
                {
                    // Descriptions and units are refreshed first so that LongDescription and
                    // ValueWithUnit are current for the row text; the datapoint goes in Tag, which
                    // every other method reads back.
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.Descriptions | DatapointAttributes.Units);
                    ProlinkListItem item = new ProlinkListItem(dp.LongDescription);
                    item.SubItems.Add(dp.ValueWithUnit);
                    item.Tag = dp;
                    listDatapoints.Items.Add(item);
                }

                listDatapoints.EndUpdate();
            }
        }

        /// <summary>
        /// Re-reads descriptions and units for each visible row and rewrites its value column,
        /// SubItems[1], which is the subitem added after the name.
        /// </summary>
        private void PullVisibleDatapoints()
        {
            int endIndex = listDatapoints.BottomIndex;

            for (int i = listDatapoints.TopIndex; i <= endIndex; i++)
            {
                Datapoint dp = listDatapoints.Items[i].Tag as Datapoint;
                if (dp != null)
                {
                    dp.UpdateAttributes(DatapointAttributes.Descriptions | DatapointAttributes.Units);
                    listDatapoints.Items[i].SubItems[1].Text = dp.ValueWithUnit;
                }
            }
        }

        private void SubscribeVisibleDatapoints()
        {
            // Lazily clean the dpsToSubscribe out
            if (dpsToSubscribe != null)
            {
                dpsToSubscribe.Clear();
            }
            else
            {
                // Deactivation can leave the list null, so it is recreated here before reuse.
                dpsToSubscribe = new List<Datapoint>();
            }

            // An empty list is skipped so TopIndex and BottomIndex are never used to index into no
            // items.
            if ((listDatapoints != null) && (listDatapoints != null) && (listDatapoints.Items.Count > 0))
            {
                // Here we go through each visible item to see if they need subscribing to.
                for (int i = listDatapoints.TopIndex; i <= listDatapoints.BottomIndex; i++)
                {
                    Datapoint dp = listDatapoints.Items[i].Tag as Datapoint;
                    // Datapoints the module already has subscribed are left out, so a later
                    // unsubscribe of this list does not remove subscriptions this view did not
                    // make.
                    if ((dp != null) && !module.SubscribedDatapoints.Contains(dp))
                    {
                        dpsToSubscribe.Add(listDatapoints.Items[i].Tag as Datapoint);
                    }
                }
            }

            // If we have any, then subscribe to them.
            if ((dpsToSubscribe != null) && (dpsToSubscribe.Count > 0))
            {
                module.SubscribeDatapoints(dpsToSubscribe);
            }
        }

        private void listDatapoints_VerticalScrollEnded(object sender, EventArgs e)
        {
            SubscribeVisibleDatapoints();
        }

        private void listDatapoints_VerticalScrollStarted(object sender, EventArgs e)
        {
            // Drops the subscriptions made for the range that is about to scroll away; the scroll
            // end then subscribes whatever becomes visible.
            if (dpsToSubscribe.Count > 0)
            {
                module.UnsubscribeDatapoints(dpsToSubscribe);
                dpsToSubscribe.Clear();
            }
        }

        public string PreviousView { get; set; }

        void injectorCutoutView_OnProgressLabelChanged(object sender, EventArgs e)
        {
            // The sender itself is taken as the text, so a sender that is not a string sets the
            // label to null.
            ProgressLabel = sender as string;
        }

        /// <summary>
        /// The module event is hooked before subscribing, so values that arrive for the newly
        /// subscribed rows are shown.
        /// </summary>
        void AssociatedParameterView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Attach to the events when we are activated ...
            module.DatapointReceived += module_DatapointReceived;

            // Subscribe for any visible datapoints automatically.
            SubscribeVisibleDatapoints();
        }

        void AssociatedParameterView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Detach from events ...
            module.DatapointReceived -= module_DatapointReceived;

            // Attempt to unsubscribe any subscribed datapoints
            if ((dpsToSubscribe != null) && (dpsToSubscribe.Count > 0))
            {
                // Only this view's own subscriptions are released; the list is then nulled, and
                // the next SubscribeVisibleDatapoints rebuilds it.
                module.UnsubscribeDatapoints(dpsToSubscribe);
                dpsToSubscribe.Clear();

                dpsToSubscribe = null;
            }
        }

        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            Action act = () =>
            {
                // Updates happen only when the datapoint sits in a visible row, because Datapoints
                // returns just those rows; the loop then checks every row, so each row tagged with
                // that datapoint gets its value column rewritten.
                if (!this.Datapoints.Contains(e.Datapoint))
                {
                    return;
                }

                foreach (ProlinkListItem item in listDatapoints.Items)
                {
                    Datapoint dp = item.Tag as Datapoint;
                    if ((dp != null) && (dp == e.Datapoint))
                    {
                        // Update just the subitem for value
                        item.SubItems[1].Text = e.Datapoint.ValueWithUnit;
                    }
                }
            };

            // The update is handed to RootWorkItem.Invoke instead of touching the list directly
            // from the event's sender.
            RootWorkItem.Invoke(act);
        }

        public string ProgressLabel
        {
            set
            {
                lblProgress.Text = value;
            }
        }

        private void AssociatedParameterView_QuitTestButtonClicked(object sender, EventArgs e)
        {
            // A set PreviousView names the target view; a null or empty value falls back to
            // navigating back.
            if (!String.IsNullOrEmpty(PreviousView))
            {
                ApplicationController.NavigateTo(PreviousView);
            }
            else
            {
                ApplicationController.NavigateBack();
            }
        }   
    }
}
