/*
 * Shows the faults of a recorded snapshot in two lists, active and inactive, kept in step with the
 * snapshot player's current timestamp. The constructor wires the player's fault and playback
 * events for the page's whole lifetime, and these events add, move, update or prune FaultItems.
 * Settings and parameter events are wired only while the tab is selected. On selection the page
 * catches up by walking the reader's faults up to the current timestamp and then refreshing
 * parameter values. Each FaultItem carries its SnapshotFault in Tag, which is how items are found
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.TabPages
{
    internal class SnapshotFaultPage : SideTabPage
    {
        /// <summary>
        /// Resolved once from the service container and shared by every instance of the page.
        /// </summary>
        private static readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();
        private SnapshotPlayer snapshotPlayer;
        /// <summary>
        /// Last unit setting seen, so that Settings_PropertyChanged refreshes values only when the
        /// units actually change and not on every other property change.
        /// </summary>
        private UnitOfMeasure unitOfMeasure;

        #region Constructors

        public SnapshotFaultPage()
        {
            InitializeComponent();

            if (!CustomResourceManager.Instance.IsDefaultCulture)
                CustomResourceManager.Instance.UpdateControls(this);

            snapshotPlayer = RootWorkItem.Services.Get<SnapshotPlayer>();
            // These two handlers stay attached until Dispose, even while the tab is not selected.
            snapshotPlayer.PlaybackStateChanged += snapshotPlayer_PlaybackStateChanged;
            snapshotPlayer.SnapshotFaultReceived += snapshotPlayer_SnapshotFaultReceived;

            unitOfMeasure = Settings.Units;

            // Sets the tab's count text before any fault item has been added.
            UpdateView();
        }

        #endregion

        #region Methods

        #region View Control

        private void AddFaultItem(SnapshotFault fault)
        {
            // For example, a module named "Engine" with application name "ECM" gives "Engine -
            // ECM".
            string title = string.Format("{0} - {1}", fault.Module.Name, fault.Module.ApplicationName);
            // Tag keeps the SnapshotFault so GetFaultItem and the refresh methods can map the item
            // back to its fault.
            FaultItem item = new FaultItem
            {
                BackColor = Color.White,
                CanDisplayExtendedInfo = false,
                CanSelfClear = false,
                ControllerName = title,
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

            // Only the first associated parameter is shown. Its value is the latest sample at or
            // before the player's current timestamp, or empty if none has been reached yet.
            if (fault.AssociatedParameters.Count > 0)
            {
                SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];
                SnapshotParameter currentParameter = GetCurrentSnapshotParameter(parameterDetail);         
                
                item.ParameterDescription = parameterDetail.Description;
                item.ParameterValue = GetParameterDisplayValue(currentParameter);
            }
            else
            {
                item.ParameterDescription = Strings.FaultPage_NoAssociatedParameter;
            }

            // The list is chosen by IsActive; RemoveFaultItem later relies on the item's IsActive
            // to find the same list again.
            if (fault.IsActive)
            {
                faultListActive.FaultItems.Add(item);
                faultListActive.VScrollChange = item.Height;
            }
            else
            {
                faultListInactive.FaultItems.Add(item);
                faultListInactive.VScrollChange = item.Height;
            }
        }

        /// <summary>
        /// Searches the active list and then the inactive list, comparing each Tag with == against
        /// the fault. Returns null when neither list holds it.
        /// </summary>
        private FaultItem GetFaultItem(SnapshotFault fault)
        {
            foreach (FaultItem item in faultListActive.FaultItems)
            {
                if ((SnapshotFault)item.Tag == fault)
                    return item;
            }

            foreach (FaultItem item in faultListInactive.FaultItems)
            {
                if ((SnapshotFault)item.Tag == fault)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Looks only in the list that matches the item's current IsActive, so the item must not
        /// have its IsActive changed before it is removed. An item that is not in that list is left
        /// alone.
        /// </summary>
        private void RemoveFaultItem(FaultItem faultItem)
        {
            if (faultItem.IsActive)
            {
                if (faultListActive.FaultItems.Contains(faultItem))
                    faultListActive.FaultItems.Remove(faultItem);
            }
            else
            {
                if (faultListInactive.FaultItems.Contains(faultItem))
                    faultListInactive.FaultItems.Remove(faultItem);
            }
        }

        public void RemoveFaultItems()
        {
            // Walks backwards so that removing an item does not shift the indices still to be
            // visited. Each removed item is also disposed.
            for (int i = faultListActive.FaultItems.Count - 1; i >= 0; i--)
            {
                FaultItem item = faultListActive.FaultItems[i];
                RemoveFaultItem(item);
                item.Dispose();
            }

            for (int i = faultListInactive.FaultItems.Count - 1; i >= 0; i--)
            {
                FaultItem item = faultListInactive.FaultItems[i];
                RemoveFaultItem(item);
                item.Dispose();
            }

            UpdateView();
        }

        /// <summary>
        /// Refreshes the identity and status fields but not the description or parameter. It is
        /// called only when IsActive is unchanged, so the item stays in the list it is already in.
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
            // Text2 is formatted with the active count first and the inactive count second, using
            // the resource manager's culture.
            Text2 = string.Format(CustomResourceManager.Instance.Culture, Strings.FaultPage_TabText2, faultListActive.FaultItems.Count, faultListInactive.FaultItems.Count);
        }

        #endregion

        #region OnDeselecting

        /// <summary>
        /// Detaches the settings and parameter handlers so that a deselected page stops refreshing
        /// parameter values.
        /// </summary>
        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            Settings.PropertyChanged -= Settings_PropertyChanged;
            snapshotPlayer.SnapshotParameterReceived -= snapshotPlayer_SnapshotParameterReceived;

            base.OnDeselecting(caller, e);
        }

        #endregion

        #region OnSelecting

        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            Settings.PropertyChanged += Settings_PropertyChanged;
            snapshotPlayer.SnapshotParameterReceived += snapshotPlayer_SnapshotParameterReceived;

            SnapshotReader snapshotReader = RootWorkItem.Services.Get<SnapshotReader>();

            // This loop stops at the first fault whose timestamp is past the playback position, so
            // any faults listed after it are not visited at all.
            foreach (SnapshotFault fault in snapshotReader.Faults)
            {
                // skip events, only displaying faults
                if (fault.IsEvent)
                    continue;

                if (fault.Timestamp > snapshotPlayer.CurrentTimestamp)
                    break;

                // Same reconcile as in snapshotPlayer_SnapshotFaultReceived: add an unknown fault,
                // rebuild an item whose active state flipped, otherwise update it in place.
                FaultItem item = GetFaultItem(fault);

                if (item == null)
                {
                    // new, add to current list
                    AddFaultItem(fault);
                }
                else if (item.IsActive != fault.IsActive)
                {
                    // has moved to a new list. re-add it
                    RemoveFaultItem(item);
                    // The old item is disposed and a fresh one is built, so that the fault lands
                    // in the other list.
                    item.Dispose();
                    AddFaultItem(fault);
                }
                else
                {
                    UpdateFaultItem(item, fault);
                }
            }

            UpdateView();

            // Runs after the reconcile so every active item, including newly added ones, shows the
            // value at the current timestamp.
            RefreshParameterValues();

            base.OnSelecting(caller, e);
        }

        #endregion

        #region OnResize

        protected override void OnResize(EventArgs e)
        {
            // Places the two lists side by side, with 10 px margins and a 10 px gap, leaving 94 px
            // free below them. For example, a 630 by 400 page gives lists 300 wide and 296 tall,
            // at x 10 and x 320.
            int halfWidth = (Width - 30) / 2;
            int height = Height - 104;

            SuspendLayout();
            
            faultListActive.Bounds = new Rectangle(10, 10, halfWidth, height);
            faultListInactive.Bounds = new Rectangle(halfWidth + 20, 10, halfWidth, height);

            ResumeLayout();

            base.OnResize(e);
        }

        #endregion

        #region Other
        
        /// <summary>
        /// Returns the last parameter whose timestamp is not after the current timestamp, or null
        /// if the list is empty or its first entry is already later. For samples at 1, 5 and 9 with
        /// the player at 6, the result is the one at 5. The early break assumes ascending
        /// timestamps.
        /// </summary>
        private SnapshotParameter GetCurrentSnapshotParameter(SnapshotParameterDetail parameterDetail)
        {
            SnapshotParameter currentParameter = null;

            for (int i = 0; i < parameterDetail.Parameters.Count; i++)
            {
                SnapshotParameter parameter = parameterDetail.Parameters[i];

                if (parameter.Timestamp > snapshotPlayer.CurrentTimestamp)
                    break;

                currentParameter = parameter;
            }

            return currentParameter;
        }

        /// <summary>
        /// Reads Settings.Units at call time and formats the value and its unit separated by a
        /// space. A null parameter gives an empty string.
        /// </summary>
        private static string GetParameterDisplayValue(SnapshotParameter currentParameter)
        {
            if (currentParameter == null)
                return string.Empty;

            if (Settings.Units == UnitOfMeasure.Metric)
                return string.Format("{0} {1}", currentParameter.MetricValue, currentParameter.ParameterDetail.MetricUnits);

            return string.Format("{0} {1}", currentParameter.EnglishValue, currentParameter.ParameterDetail.EnglishUnits);
        }

        /// <summary>
        /// Only items in the active list are refreshed; items in the inactive list keep whatever
        /// value they last showed.
        /// </summary>
        private void RefreshParameterValues()
        {
            foreach (FaultItem item in faultListActive.FaultItems)
            {
                SnapshotFault fault = (SnapshotFault)item.Tag;

                if (fault.AssociatedParameters.Count > 0)
                {
                    SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];
                    SnapshotParameter currentParameter = GetCurrentSnapshotParameter(parameterDetail);

                    item.ParameterValue = GetParameterDisplayValue(currentParameter);
                }
            }
        }

        #endregion
        
        #endregion

        #region Events

        #region Settings

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler fires for any settings property, so it compares against the cached units
            // and does nothing unless they differ.
            if (Settings.Units != unitOfMeasure)
            {
                unitOfMeasure = Settings.Units;
                // Invoke runs the refresh on the control's thread and blocks until it finishes.
                Invoke((Action)RefreshParameterValues);
            }
        }

        #endregion

        #region SnapshotPlayer

        private void snapshotPlayer_PlaybackStateChanged(object sender, EventArgs e)
        {
            Invoke(
                (Action)
                    delegate
                        {
                            // On a start of playback, items whose fault timestamp lies past the
                            // current position are taken out of both lists. The loops run
                            // backwards because they remove as they go.
                            if (snapshotPlayer.PlaybackState == SnapshotPlayerState.Started)
                            {
                                for (int i = faultListActive.FaultItems.Count - 1; i >= 0; i--)
                                {
                                    FaultItem item = faultListActive.FaultItems[i];
                                    SnapshotFault fault = (SnapshotFault)item.Tag;

                                    if (fault.Timestamp > snapshotPlayer.CurrentTimestamp)
                                    {
                                        faultListActive.FaultItems.Remove(item);
                                    }
                                }

                                for (int i = faultListInactive.FaultItems.Count - 1; i >= 0; i--)
                                {
                                    FaultItem item = faultListInactive.FaultItems[i];
                                    SnapshotFault fault = (SnapshotFault)item.Tag;

                                    if (fault.Timestamp > snapshotPlayer.CurrentTimestamp)
                                    {
                                        faultListInactive.FaultItems.Remove(item);
                                    }
                                }
                            }

                            // The tab counts are updated on every playback state change, not only
                            // on start.
                            UpdateView();
                        });
        }

        private void snapshotPlayer_SnapshotFaultReceived(object sender, SnapshotFaultReceivedEventArgs e)
        {
            // Events are filtered out before Invoke, so they cause no call onto the control's
            // thread.
            if (e.Fault.IsEvent)
                return;

            Invoke(
                (Action)
                    delegate
                        {
                            FaultItem item = GetFaultItem(e.Fault);

                            if (item == null)
                            {
                                // new, add to current list
                                AddFaultItem(e.Fault);
                            }
                            else if (item.IsActive != e.Fault.IsActive)
                            {
                                // has moved to a new list. re-add it
                                RemoveFaultItem(item);
                                item.Dispose();
                                AddFaultItem(e.Fault);
                            }
                            else
                            {
                                UpdateFaultItem(item, e.Fault);
                            }

                            UpdateView();
                        });
        }

        /// <summary>
        /// Updates only the active items whose first associated parameter detail is the same object
        /// as the received parameter's detail. These items show the received sample directly,
        /// without a timestamp lookup.
        /// </summary>
        private void snapshotPlayer_SnapshotParameterReceived(object sender, SnapshotParameterReceivedEventArgs e)
        {
            try
            {
                Invoke(
                    (Action)
                        delegate
                        {
                            foreach (FaultItem item in faultListActive.FaultItems)
                            {
                                SnapshotFault fault = (SnapshotFault)item.Tag;

                                if (fault.AssociatedParameters.Count > 0)
                                {
                                    SnapshotParameterDetail parameterDetail = fault.AssociatedParameters[0];

                                    if (parameterDetail == e.Parameter.ParameterDetail)
                                    {
                                        item.ParameterValue = GetParameterDisplayValue(e.Parameter);
                                    }
                                }
                            }
                        });
            }
            catch (ObjectDisposedException)
            {
                // ignore
            }
        }

        #endregion

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the player handlers attached in the constructor. The settings and
                // parameter handlers are detached only in OnDeselecting.
                snapshotPlayer.PlaybackStateChanged -= snapshotPlayer_PlaybackStateChanged;
                snapshotPlayer.SnapshotFaultReceived -= snapshotPlayer_SnapshotFaultReceived;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        private System.ComponentModel.IContainer components = null;
        private FaultList faultListActive;
        private FaultList faultListInactive;

        /// <summary>
        /// Creates the red active list and the grey inactive list and applies their localized
        /// resources. It also marks the page as a Tab2 tab. OnResize later overrides the list
        /// bounds.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotFaultPage));
            this.faultListActive = new Dorvodor.Prolink.Controls.FaultList();
            this.faultListInactive = new Dorvodor.Prolink.Controls.FaultList();
            this.SuspendLayout();
            // 
            // faultListActive
            // 
            this.faultListActive.BackColor = System.Drawing.Color.OrangeRed;
            resources.ApplyResources(this.faultListActive, "faultListActive");
            this.faultListActive.ForeColor = System.Drawing.Color.White;
            this.faultListActive.Name = "faultListActive";
            // 
            // faultListInactive
            // 
            this.faultListInactive.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.faultListInactive, "faultListInactive");
            this.faultListInactive.ForeColor = System.Drawing.Color.White;
            this.faultListInactive.Name = "faultListInactive";
            // 
            // SnapshotFaultPage
            // 
            this.Controls.Add(this.faultListActive);
            this.Controls.Add(this.faultListInactive);
            resources.ApplyResources(this, "$this");
            this.Name = "SnapshotFaultPage";
            this.TabType = Dorvodor.Prolink.Controls.TabType.Tab2;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
