/*
 * Shows two lists of cab items, available and installed, on separate tabs and keeps them in step
 * with the status changes pushed in through the IApplicationsView members.
 * ShowAvailableApplications and ShowInstalledApplications rebuild a list from scratch.
 * UpdateAvailableApplication and UpdateInstalledApplication instead find an existing row by its
 * cab item and refresh it in place through UpdateListItem. The SearchingAvailableApplications and
 * TaskRunning flags are shared state read by UpdateView, which swaps the available list for an
 * animated pin wheel and disables the back button. Activating a row in either list raises
 * ApplicationSelected with that row's cab item, and the back button raises navigation back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Common;
using Dorvodor.IQ.Platform;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.CabSupport;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class ApplicationsView : ProlinkView, IApplicationsView, IProlinkView
    {
        #region Fields

        /// <summary>
        /// While true, UpdateView hides the available list and shows the animated pin wheel in its
        /// place.
        /// </summary>
        private bool searchAvailableApplications;

        /// <summary>
        /// While true, UpdateView disables the back button, so RaiseNavigateBack cannot be
        /// triggered from this view.
        /// </summary>
        private bool taskRunning;

        #endregion

        #region Constructors

        public ApplicationsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Called when the view is activated.
        /// </summary>
        public override void OnActivated()
        {
            // Reapplies the flag-driven state before the base activation runs, restarting the pin
            // wheel animation if a search is still in progress.
            UpdateView();

            base.OnActivated();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// An application has been selected.  Raise the appropriate event and let 
        /// another object handle the application logic.
        /// </summary>
        public event EventHandler<GenericEventArgs<ICabItem>> ApplicationSelected;

        #endregion

        #region Helpers

        /// <summary>
        /// Scans the rows in order and returns the first whose Tag matches cabItem with ==, or null
        /// when none does; the Update methods treat null as nothing to refresh.
        /// </summary>
        private ProlinkApplicationListItem GetListItem(ICabItem cabItem, ProlinkApplicationList list)
        {
            foreach (ProlinkApplicationListItem item in list.Items)
            {
                if (item.Tag == cabItem)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Every row is built this way, so a row's Tag always holds the cab item it was created
        /// from.
        /// </summary>
        private ProlinkApplicationListItem CreateListItem(ICabItem cabItem)
        {
            ProlinkApplicationListItem result = new ProlinkApplicationListItem();
            // The logo is loaded at the fixed 48 by 48 size used for list rows.
            result.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
            // Tag must be set before UpdateListItem runs, because UpdateListItem reads the cab
            // item back from Tag to fill in every other field.
            result.Tag = cabItem;
            UpdateListItem(result);

            return result;
        }

        /// <summary>
        /// Copies the cab item's current state onto the row and ignores null. It serves both new
        /// rows and refreshes of existing rows, so each call overwrites the row's previous values.
        /// </summary>
        private void UpdateListItem(ProlinkApplicationListItem item)
        {
            if (item != null)
            {
                ICabItem cabItem = (ICabItem)item.Tag;

                item.CabStatus = cabItem.Status;
                // A corrupted item loses its check mark and can be neither enabled nor selected;
                // any other status keeps whatever check state the row already had.
                item.Checked = cabItem.Status != CabStatus.Corrupted && item.Checked;
                item.Enabled = cabItem.Status != CabStatus.Corrupted;
                item.Selectable = cabItem.Status != CabStatus.Corrupted;
                item.TaskText = CabItemStatusHelper.GetStatusDescription(cabItem);
                // Without a manifest item the row keeps its existing text, which for a newly
                // created row is the text it starts with.
                item.Text = cabItem.ManifestItem != null ? cabItem.ManifestItem.Description : item.Text;
                if (cabItem.VehicleApplication != null)
                {
                    item.MaxUsageCount = cabItem.VehicleApplication.MaxUsageCount;
                    item.UsageCount = cabItem.VehicleApplication.UsageCount;
                    item.Version = cabItem.VehicleApplication.Version;

                    // This one application id always shows an Unknown registration status instead
                    // of the status reported by the vehicle application.
                    if (cabItem.VehicleApplication.ApplicationId == ActivationCodeDecoder.ApplicationId.IQBusSpyKWPSnapshotControl)
                    {
                        item.RegistrationStatus = Dorvodor.IQ.Xvds.RegistrationStatus.Unknown;
                    }
                    else
                    {
                        item.RegistrationStatus = cabItem.VehicleApplication.RegistrationStatus;
                    }
                }
                // This runs after the vehicle application block, so when both are present the
                // manifest version replaces the vehicle version.
                if (cabItem.ManifestItem != null)
                {
                    item.Version = cabItem.ManifestItem.Version;
                }

                // Chooses the row's task indicator from the status; a status with no case here
                // leaves the previous TaskType in place.
                switch (cabItem.Status)
                {
                    case CabStatus.Delaying:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.None;
                            break;
                        }
                    case CabStatus.Downloading:
                    case CabStatus.Preparing:
                        {
                            // Percentage of bytes transferred, truncated toward zero: 512 of 2048
                            // gives 25. A length of zero or less shows 0 instead of dividing by
                            // it.
                            item.ProgressPercent = cabItem.Length > 0 ? (int)((double)cabItem.Transferred / cabItem.Length * 100) : 0;
                            item.TaskType = ProlinkApplicationListItemTaskType.ProgressBar;
                            break;
                        }
                    case CabStatus.Installing:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.PinWheel;
                            break;
                        }
                    case CabStatus.InstallFailed:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Error;
                            break;
                        }
                    case CabStatus.Corrupted:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Error;
                            break;
                        }
                    case CabStatus.Downloaded:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.None;
                            break;
                        }
                    case CabStatus.Installed:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Text;
                            break;
                        }
                    case CabStatus.ManifestReceived:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.None;
                            break;
                        }
                    case CabStatus.ManifestRequested:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Text;
                            break;
                        }
                    case CabStatus.ManifestRequesting:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Text;
                            break;
                        }
                    case CabStatus.NotInstalled:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.None;
                            break;
                        }
                    case CabStatus.Updated:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.Text;
                            break;
                        }
                    case CabStatus.Updating:
                        {
                            item.TaskType = ProlinkApplicationListItemTaskType.PinWheel;
                            break;
                        }
                }
            }
        }

        #endregion

        #region IApplicationsView

        public string ErrorMessage
        {
            get
            {
                return this.labelErrorMessage.Text;
            }
            set
            {
                this.labelErrorMessage.Text = value;
            }
        }

        /// <summary>
        /// Assigning the same value again does nothing; only an actual change triggers UpdateView.
        /// </summary>
        public bool SearchingAvailableApplications
        {
            get
            {
                return this.searchAvailableApplications;
            }
            set
            {
                if (this.searchAvailableApplications != value)
                {
                    this.searchAvailableApplications = value;
                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// As with SearchingAvailableApplications, only an actual change refreshes the view, here
        /// enabling or disabling the back button.
        /// </summary>
        public bool TaskRunning
        {
            get
            {
                return this.taskRunning;
            }
            set
            {
                if (this.taskRunning != value)
                {
                    this.taskRunning = value;
                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// Replaces the whole available list and treats null as empty, which leaves the list
        /// cleared. BeginUpdate and EndUpdate group the clear and all the adds into one batch.
        /// </summary>
        public void ShowAvailableApplications(IEnumerable<ICabItem> cabItems)
        {
            this.prolinkApplicationListAvailable.BeginUpdate();
            this.prolinkApplicationListAvailable.Items.Clear();

            if (cabItems != null)
            {
                foreach (ICabItem cabItem in cabItems)
                {
                    ProlinkApplicationListItem listItem = CreateListItem(cabItem);
                    this.prolinkApplicationListAvailable.Items.Add(listItem);
                }
            }

            this.prolinkApplicationListAvailable.EndUpdate();
            // Called after the rebuild so the list's visibility still follows the search flag.
            this.UpdateView();
        }

        /// <summary>
        /// Works the same way as ShowAvailableApplications, but for the installed tab's list.
        /// </summary>
        public void ShowInstalledApplications(IEnumerable<ICabItem> cabItems)
        {
            this.prolinkApplicationListInstalled.BeginUpdate();
            this.prolinkApplicationListInstalled.Items.Clear();

            if (cabItems != null)
            {
                foreach (ICabItem cabItem in cabItems)
                {
                    ProlinkApplicationListItem listItem = CreateListItem(cabItem);
                    this.prolinkApplicationListInstalled.Items.Add(listItem);
                }
            }

            this.prolinkApplicationListInstalled.EndUpdate();
            this.UpdateView();
        }

        /// <summary>
        /// Refreshes one available row in place; a cab item that is not in the list is ignored
        /// without error.
        /// </summary>
        public void UpdateAvailableApplication(ICabItem cabItem)
        {
            ProlinkApplicationListItem item = GetListItem(cabItem, this.prolinkApplicationListAvailable);

            if (item != null)
            {
                UpdateListItem(item);
            }
        }

        /// <summary>
        /// Works the same way as UpdateAvailableApplication, but looks only in the installed list.
        /// </summary>
        public void UpdateInstalledApplication(ICabItem cabItem)
        {
            ProlinkApplicationListItem item = GetListItem(cabItem, this.prolinkApplicationListInstalled);

            if (item != null)
            {
                UpdateListItem(item);
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Derives control state from the two flags. It runs after every flag change, list rebuild,
        /// activation and tab switch.
        /// </summary>
        private void UpdateView()
        {
            this.buttonBack.Enabled = !this.taskRunning;
            this.prolinkPinWheelAvailable.Visible = this.searchAvailableApplications;
            this.prolinkApplicationListAvailable.Visible = !this.searchAvailableApplications;
            // Starting or stopping the animation to match visibility stops the pin wheel from
            // animating while it is hidden.
            if (this.prolinkPinWheelAvailable.Visible == true)
            {
                this.prolinkPinWheelAvailable.StartAnimation();
            }
            else
            {
                this.prolinkPinWheelAvailable.StopAnimation();
            }
       }

        #endregion

        #region Events

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        /// <summary>
        /// Passes the activated row's cab item on to subscribers; with no subscriber, activation
        /// has no effect.
        /// </summary>
        private void prolinkApplicationListAvailable_ItemActivate(object sender, EventArgs e)
        {
            if (ApplicationSelected != null)
            {
                // The as cast yields null in the event arguments if the row's Tag is not an
                // ICabItem.
                ApplicationSelected(this, new GenericEventArgs<ICabItem>(this.prolinkApplicationListAvailable.SelectedItem.Tag as ICabItem));
            }
        }

        /// <summary>
        /// Installed rows raise the same ApplicationSelected event as available rows, so
        /// subscribers get the cab item from either tab.
        /// </summary>
        private void prolinkApplicationListInstalled_ItemActivate(object sender, EventArgs e)
        {
            if (ApplicationSelected != null)
            {
                ApplicationSelected(this, new GenericEventArgs<ICabItem>(this.prolinkApplicationListInstalled.SelectedItem.Tag as ICabItem));
            }
        }

        /// <summary>
        /// Reapplies UpdateView on each tab switch, which starts or stops the pin wheel animation
        /// according to the search flag.
        /// </summary>
        private void prolinkTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        #endregion
    }
}
