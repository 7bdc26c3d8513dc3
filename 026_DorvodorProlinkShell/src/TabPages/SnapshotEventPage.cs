/*
 * Shows snapshot event faults that occurred up to the snapshot player's current playback position,
 * split into an active list and an inactive list, with both counts in the tab's second caption
 * line. The constructor subscribes to the player's playback-state and fault events for the page's
 * whole life, and Dispose removes them. Settings changes and parameter updates are subscribed only
 * while the tab is selected. On selection the reader's faults are replayed up to the current
 * timestamp to bring the lists in line. Each item shows the value of its fault's first associated
 * parameter, in the units chosen in settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using OpenNETCF.IoC;
using Dorvodor.IQ.Snapshot;
using System.Resources;

namespace Dorvodor.Prolink.Shell.TabPages
{
    partial class SnapshotEventPage : SideTabPage
    {
        #region Private Members

        /// <summary>
        /// Static, so it is fetched from the service container once for the class, not once per
        /// page; GetParameterDisplayValue reads Units from it on every call.
        /// </summary>
        private static readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();

        /// <summary>
        /// Taken from the shared services; the event handlers attached to it in the constructor are
        /// detached in Dispose.
        /// </summary>
        private SnapshotPlayer snapshotPlayer;

        /// <summary>
        /// Last units seen, so Settings_PropertyChanged can tell a change of units from a change to
        /// some other setting.
        /// </summary>
        private UnitOfMeasure unitOfMeasure;

        #endregion

        #region Constructors

        public SnapshotEventPage()
        {
            this.InitializeComponent();
            // Only a non-default culture needs the controls re-texted after InitializeComponent
            // has applied the designer resources.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            this.snapshotPlayer = RootWorkItem.Services.Get<SnapshotPlayer>();
            this.snapshotPlayer.PlaybackStateChanged += new EventHandler(this.snapshotPlayer_PlaybackStateChanged);
            this.snapshotPlayer.SnapshotFaultReceived += this.snapshotPlayer_SnapshotFaultReceived;
            // Baseline for the unit comparison in Settings_PropertyChanged.
            this.unitOfMeasure = Settings.Units;
            this.UpdateView();
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// Builds a fault item and puts it in the list that matches the fault's active state; Tag
        /// keeps the fault so GetFaultItem and the refresh code can map an item back to its fault.
        /// The controller name is "module name - application name", e.g. "A - B".
        /// </summary>
        private void AddFaultItem(SnapshotFault fault)
        {
            String controllerName = String.Format("{0} - {1}", fault.Module.Name, fault.Module.ApplicationName);
            FaultItem faultItem =
                new FaultItem()
                {
                    BackColor = Color.White,

                    CanDisplayExtendedInfo = false,
                    CanSelfClear = false,
                    ControllerName = controllerName,
                    DividerColor = Color.Black,
                    FaultDescription = fault.Description,
                    FlashCode = fault.FlashCode,
                    FlashCodeText = Strings.FaultPage_FlashCode,
                    Fmi = fault.Fmi,
                    FmiText = Strings.FaultPage_Fmi,
                    Id = fault.Id,
                    IdType = fault.IdType,
                    IsActive = fault.IsActive,
                    ModHandle = fault.Module.Id,
                    Tag = fault
                };

            // Only the first associated parameter is shown; its value is the sample at the current
            // playback position, which is empty if no sample has been reached yet.
            if (fault.AssociatedParameters.Count > 0)
            {
                SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];
                SnapshotParameter currentParameter = this.GetCurrentSnapshotParameter(parameterDetail);

                faultItem.ParameterDescription = parameterDetail.Description;
                faultItem.ParameterValue = GetParameterDisplayValue(currentParameter);
            }
            else
            {
                faultItem.ParameterDescription = Strings.FaultPage_NoAssociatedParameter;
            }

            if (fault.IsActive)
            {
                this.faultListActive.FaultItems.Add(faultItem);
                this.faultListActive.VScrollChange = faultItem.Height;
            }
            else
            {
                this.faultListInactive.FaultItems.Add(faultItem);
                this.faultListInactive.VScrollChange = faultItem.Height;
            }
        }

        /// <summary>
        /// Linear search of the active list, then the inactive list, comparing each item's Tag with
        /// the fault by ==; null means the fault has no item yet, which callers take as the cue to
        /// add one.
        /// </summary>
        private FaultItem GetFaultItem(SnapshotFault fault)
        {
            foreach (FaultItem faultItem in this.faultListActive.FaultItems)
            {
                if ((SnapshotFault)faultItem.Tag == fault)
                {
                    return faultItem;
                }
            }

            foreach (FaultItem faultItem in this.faultListInactive.FaultItems)
            {
                if ((SnapshotFault)faultItem.Tag == fault)
                {
                    return faultItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the list from the item's own IsActive flag, so that flag must still match the list
        /// the item is in; callers remove before the active state is changed. The item is not
        /// disposed here.
        /// </summary>
        private void RemoveFaultItem(FaultItem faultItem)
        {
            if (faultItem.IsActive)
            {
                if (this.faultListActive.FaultItems.Contains(faultItem))
                {
                    this.faultListActive.FaultItems.Remove(faultItem);
                }
            
            }
            else
            {
                if (this.faultListInactive.FaultItems.Contains(faultItem))
                {
                    this.faultListInactive.FaultItems.Remove(faultItem);
                }
            
            }
        }

        public void RemoveFaultItems()
        {
            // Walks backwards so removing an item does not shift the index of the ones still to
            // visit.
            for (int i = this.faultListActive.FaultItems.Count - 1; i >= 0; i--)
            {
                FaultItem faultItem = this.faultListActive.FaultItems[i];
                this.RemoveFaultItem(faultItem);
                faultItem.Dispose();
            }
            for (int i = this.faultListInactive.FaultItems.Count - 1; i >= 0; i--)
            {
                FaultItem faultItem = this.faultListInactive.FaultItems[i];
                this.RemoveFaultItem(faultItem);
                faultItem.Dispose();
            }
            this.UpdateView();
        }

        /// <summary>
        /// Updates identifiers and status in place; controller name, description and parameter
        /// fields stay as built. Callers only use this when IsActive is unchanged, so the item
        /// stays in the right list.
        /// </summary>
        private static void UpdateFaultItem(FaultItem faultItem, SnapshotFault fault)
        {
            faultItem.CanSelfClear = false;
            faultItem.Id = fault.Id;
            faultItem.IdType = fault.IdType;
            faultItem.FlashCode = fault.FlashCode;
            faultItem.Fmi = fault.Fmi;
            faultItem.IsActive = fault.IsActive;
            faultItem.Status = fault.Status;
        }

        private void UpdateView()
        {
            // Formats the caption with the active count as the first argument and the inactive
            // count as the second, in the resource manager's culture.
            this.Text2 = string.Format(CustomResourceManager.Instance.Culture, Strings.EventPage_TabText2,
                this.faultListActive.FaultItems.Count, this.faultListInactive.FaultItems.Count);
        }

        #endregion

        #region Protected Methods

        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            // While the page is hidden it stops reacting to unit changes and parameter samples.
            Settings.PropertyChanged -= Settings_PropertyChanged;
            this.snapshotPlayer.SnapshotParameterReceived -= this.snapshotPlayer_SnapshotParameterReceived;
            base.OnDeselecting(caller, e);
        }

        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            // These handlers are attached only for as long as the page is selected.
            Settings.PropertyChanged += Settings_PropertyChanged;
            this.snapshotPlayer.SnapshotParameterReceived += this.snapshotPlayer_SnapshotParameterReceived;

            SnapshotReader reader = RootWorkItem.Services.Get<SnapshotReader>();
            // Stops at the first event fault stamped later than the playback position, so faults
            // after it in the reader's order are not looked at.
            foreach (SnapshotFault fault in reader.Faults)
            {
                if (fault.IsEvent)
                {
                    if (fault.Timestamp > this.snapshotPlayer.CurrentTimestamp)
                    {
                        break;
                    }

                    FaultItem faultItem = this.GetFaultItem(fault);
                    if (faultItem == null)
                    {
                        this.AddFaultItem(fault);
                    }
                    else
                    {
                        // The active state flipped, so the old item is removed and disposed and a
                        // new one is built, which lands in the other list.
                        if (faultItem.IsActive != fault.IsActive)
                        {
                            this.RemoveFaultItem(faultItem);
                            faultItem.Dispose();
                            this.AddFaultItem(fault);
                        }
                        else
                        {
                            UpdateFaultItem(faultItem, fault);
                        }
                    }
                }
            }

            this.UpdateView();
            // Parameter samples were not followed while the page was hidden, so active items are
            // re-read for the current position.
            this.RefreshParameterValues();
            base.OnSelecting(caller, e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Two equal columns with 10 px margins left, between and right: a Width of 330 gives
            // (330 - 30) / 2 = 150, so the active list starts at x 10 and the inactive list at x
            // 170. Height leaves 10 px top and bottom plus 84 px below: a Height of 300 gives 300
            // - 20 - 84 = 196.
            int columnWidth = (Width - 10 - 10 - 10) / 2;
            int columnHeight = Height - (10 + 10) - (10 + 32 + 10 + 32);

            this.SuspendLayout();
            this.faultListActive.Bounds = new Rectangle(10, 10, columnWidth, columnHeight);
            this.faultListInactive.Bounds = new Rectangle(10 + columnWidth + 10, 10, columnWidth, columnHeight);
            this.ResumeLayout();

            base.OnResize(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the samples in order and keeps the last one stamped no later than the playback
        /// position: with timestamps 1, 3, 5 and position 4 it returns the sample at 3. Returns
        /// null if there are no samples or the first one is already later.
        /// </summary>
        private SnapshotParameter GetCurrentSnapshotParameter(SnapshotParameterDetail parameterDetail)
        {
            SnapshotParameter currentParameter = null;

            // Find the current parameter (the latest parameter that is not later than
            // the current timestamp)
            for (int i = 0; i < parameterDetail.Parameters.Count; i++)
            {
                SnapshotParameter parameter = parameterDetail.Parameters[i];
                if (parameter.Timestamp > this.snapshotPlayer.CurrentTimestamp)
                {
                    break;
                }
                else
                {
                    currentParameter = parameter;
                }
            }

            return currentParameter;
        }

        /// <summary>
        /// Null gives an empty string; otherwise "value units", using metric fields when
        /// Settings.Units is Metric and English fields for any other setting.
        /// </summary>
        private static string GetParameterDisplayValue(SnapshotParameter currentParameter)
        {
            if (currentParameter == null)
            {
                return string.Empty;
            }
            else
            {
                if (Settings.Units == UnitOfMeasure.Metric)
                {
                    return string.Format("{0} {1}", currentParameter.MetricValue, currentParameter.ParameterDetail.MetricUnits);
                }
                else
                {
                    return string.Format("{0} {1}", currentParameter.EnglishValue, currentParameter.ParameterDetail.EnglishUnits);
                }
            }
        }

        /// <summary>
        /// Only items in the active list are refreshed; inactive items keep the value they were
        /// built with.
        /// </summary>
        private void RefreshParameterValues()
        {
            foreach (FaultItem faultItem in this.faultListActive.FaultItems)
            {
                SnapshotFault fault = (SnapshotFault)faultItem.Tag;
                if (fault.AssociatedParameters.Count > 0)
                {
                    SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];
                    SnapshotParameter currentParameter = this.GetCurrentSnapshotParameter(parameterDetail);

                    faultItem.ParameterValue = GetParameterDisplayValue(currentParameter);
                }
            }
        }

        #endregion

        #region Settings Methods

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event fires for any setting, so the refresh runs only when the units actually
            // changed.
            if (Settings.Units != this.unitOfMeasure)
            {
                this.unitOfMeasure = Settings.Units;
                // BeginInvoke queues the refresh on the UI thread without making the thread that
                // raised the event wait.
                this.BeginInvoke(
                    new Action(
                        delegate()
                        {
                            this.RefreshParameterValues();
                        }));
            }
        }

        #endregion

        #region Snapshot Event Handling

        /// <summary>
        /// Invoke runs the body on the UI thread and blocks the player's thread until it finishes.
        /// </summary>
        private void snapshotPlayer_PlaybackStateChanged(object sender, EventArgs e)
        {
            this.Invoke(
                new Action(
                    delegate()
                    {
                        // When playback returns to the beginning, items whose fault is stamped
                        // after the current position are taken off both lists, backwards so
                        // indexes stay valid.
                        if (this.snapshotPlayer.PlaybackState == SnapshotPlayerState.Begin)
                        {
                            for (int i = this.faultListActive.FaultItems.Count - 1; i >= 0; i--)
                            {
                                FaultItem faultItem = this.faultListActive.FaultItems[i];
                                SnapshotFault fault = (SnapshotFault)faultItem.Tag;
                                if (fault.Timestamp > this.snapshotPlayer.CurrentTimestamp)
                                {
                                    this.faultListActive.FaultItems.Remove(faultItem);
                                }
                            }
                            for (int i = this.faultListInactive.FaultItems.Count - 1; i >= 0; i--)
                            {
                                FaultItem faultItem = this.faultListInactive.FaultItems[i];
                                SnapshotFault fault = (SnapshotFault)faultItem.Tag;
                                if (fault.Timestamp > this.snapshotPlayer.CurrentTimestamp)
                                {
                                    this.faultListInactive.FaultItems.Remove(faultItem);
                                }
                            }
                        }

                        // The caption counts are refreshed on every state change, not only after a
                        // return to the beginning.
                        this.UpdateView();
                    }));
        }

        private void snapshotPlayer_SnapshotFaultReceived(object sender, SnapshotFaultReceivedEventArgs e)
        {
            // Only event faults are shown on this page; others are dropped before anything is
            // marshalled to the UI thread.
            if (!e.Fault.IsEvent)
            {
                return;
            }

            this.Invoke(
                new Action(
                    delegate()
                    {
                        // Same add, move-between-lists or update-in-place choice as in
                        // OnSelecting, applied to one incoming fault.
                        FaultItem faultItem = this.GetFaultItem(e.Fault);
                        if (faultItem == null)
                        {
                            this.AddFaultItem(e.Fault);
                        }
                        else
                        {
                            if (faultItem.IsActive != e.Fault.IsActive)
                            {
                                this.RemoveFaultItem(faultItem);
                                faultItem.Dispose();
                                this.AddFaultItem(e.Fault);
                            }
                            else
                            {
                                UpdateFaultItem(faultItem, e.Fault);
                            }
                        }

                        this.UpdateView();
                    }));
        }

        /// <summary>
        /// Updates every active item whose first associated parameter detail is the same detail
        /// object as the received sample's.
        /// </summary>
        void snapshotPlayer_SnapshotParameterReceived(object sender, SnapshotParameterReceivedEventArgs e)
        {
            try
            {
                // BeginInvoke throws ObjectDisposedException once the control is disposed, which
                // the catch below handles.
                this.BeginInvoke(
                    new Action(
                        delegate()
                        {
                            foreach (FaultItem faultItem in this.faultListActive.FaultItems)
                            {
                                SnapshotFault fault = (SnapshotFault)faultItem.Tag;
                                if (fault.AssociatedParameters.Count > 0)
                                {
                                    SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];
                                    if (parameterDetail == e.Parameter.ParameterDetail)
                                    {
                                        faultItem.ParameterValue = GetParameterDisplayValue(e.Parameter);
                                    }
                                }
                            }
                        }));
            }
            catch (ObjectDisposedException)
            {
                // Eat this, the UI is being shut down.
            }
        }

        #endregion

        #region Sandbox

        /// <summary>
        /// Re-reads the active items' parameter values at the current playback position.
        /// </summary>
        void go()
        {
            this.RefreshParameterValues();
        }
        
        #endregion

        #region Protected Methods

        /// <summary>
        /// Removes the constructor's player subscriptions; the selection-time subscriptions are
        /// removed in OnDeselecting.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.snapshotPlayer.PlaybackStateChanged -= this.snapshotPlayer_PlaybackStateChanged;
                this.snapshotPlayer.SnapshotFaultReceived -= snapshotPlayer_SnapshotFaultReceived;
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
