using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Reports;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Presenter for the saved-reports view. File work (refresh, delete, move) runs on thread-pool
    /// threads and marshals back through RootWorkItem.Invoke, so view and dialog calls stay on the
    /// UI thread. The sort order survives re-activation because it lives in this instance.
    /// </summary>
    public class ManageReportsPresenter
    {

        #region Sub Classes

        /// <summary>
        /// Used to classify the items in this list.
        /// </summary>
        private class ReportItemComparer : IComparer<ReportItem>
        {
            /// <summary>
            /// Construct the comparer with a starting SortBy value.
            /// </summary>
            /// <param name="sortBy"></param>
            public ReportItemComparer(SortBy sortBy)
            {
                SortBy = sortBy;
            }

            /// <summary>
            /// The sorting method.
            /// </summary>
            public SortBy SortBy { get; set; }

            /// <summary>
            /// Determines the order of two different report items.
            /// </summary>
            /// <param name="x">The first report item to compare.</param>
            /// <param name="y">The second report item to compare.</param>
            /// <returns>
            /// 0 if the values are the same.  Less than 0 if x is less 
            /// than y.  Greater than 0 is x is greater than y.
            /// </returns>
            public int Compare(ReportItem x, ReportItem y)
            {
                switch (SortBy)
                {
                    case SortBy.NameAscending:
                        return String.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);

                    case SortBy.NameDescending:
                        // Multiplying by -1 reverses the order. String.Compare returns only -1, 0
                        // or 1 here, so there is no overflow risk.
                        return String.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase) * -1;

                    case SortBy.CreationDateAscending:
                        return DateTime.Compare(x.CreationTime, y.CreationTime);

                    case SortBy.CreationDateDescending:
                        return DateTime.Compare(x.CreationTime, y.CreationTime) * -1;

                    default:
                        // Any SortBy value not listed above falls back to name A to Z.
                        return String.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        #endregion

        #region Fields

        private List<ReportItem> reportItems;
        private List<SortByItem> sortByItems;

        private SortBy sortBy;
        private ReportItemComparer reportItemComparer;

        private IEnumerable<ReportItem> selectedReportItems;

        #endregion

        #region Constructors

        /// <summary>
        /// Create the presenter for the specified view.
        /// </summary>
        /// <param name="view"></param>
        public ManageReportsPresenter(IManageReportsView view)
        {
            IManageReportsView = view;
            IManageReportsView.Activated += IManageReportsView_Activated;
            IManageReportsView.Deactivated += IManageReportsView_Deactivated;
            IManageReportsView.Delete += IManageReportsView_Delete;
            IManageReportsView.Disposed += IManageReportsView_Disposed;
            IManageReportsView.MoveToStorageCard += IManageReportsView_MoveToStorageCard;
            IManageReportsView.NavigateBack += IManageReportsView_NavigateBack;
            IManageReportsView.Preview += IManageReportsView_Preview;
            IManageReportsView.Print += IManageReportsView_Print;
            IManageReportsView.Sort += IManageReportsView_Sort;

            sortBy = SortBy.NameAscending;
            reportItems = new List<ReportItem>();
            reportItemComparer = new ReportItemComparer(sortBy);

            sortByItems = new List<SortByItem>(new SortByItem[] {
                new SortByItem(SortBy.NameAscending, Strings.NameAtoZ),
                new SortByItem(SortBy.NameDescending, Strings.NameZtoA), 
                new SortByItem(SortBy.CreationDateAscending, Strings.CreationDateOldToNew),
                new SortByItem(SortBy.CreationDateDescending, Strings.CreationDateNewToOld)
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// The view for this presenter.
        /// </summary>
        IManageReportsView IManageReportsView { get; set; }

        /// <summary>
        /// The storage card service.
        /// </summary>
        [ServiceDependency]
        IStorageCardService StorageCardService { get; set; }

        /// <summary>
        /// The service for displaying task dialogs.
        /// </summary>
        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        /// <summary>
        /// The print report service.
        /// </summary>
        [ServiceDependency]
        IPrintReportService PrintReportService { get; set; }

        /// <summary>
        /// The service for displaying the generic dialog.
        /// </summary>
        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// The path to the Reports subdirectory (where reports are saved).
        /// </summary>
        string ReportsPath
        {
            get
            {
                return Path.Combine(Paths.ApplicationDirectory, "Reports");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the displayed reports and hides the task dialog.
        /// This method is called upon completion of the deleting thread in
        /// DeleteReportsThread.
        /// </summary>
        private void DeleteReportsCompleted()
        {
            UpdateDisplayedReports();
            TaskDialogService.Hide();
        }

        /// <summary>
        /// Delete the reports from the file system.
        /// </summary>
        /// <param name="state"></param>
        private void DeleteReportsThread(object state)
        {
            // A file that cannot be deleted ends the loop, but the Invoke below still runs, so
            // the task dialog is hidden in that case too.
            try
            {
                foreach (ReportItem reportElem in selectedReportItems)
                {
                    File.Delete(reportElem.Path);
                    // Keeps the in-memory list matching the disk, so no directory rescan is needed
                    // after deleting.
                    reportItems.Remove(reportElem);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // DeleteReportsCompleted touches the view and hides the task dialog, so it must run on
            // the UI thread, not on this pool thread.
            RootWorkItem.Invoke(new Action(() =>
            {
                DeleteReportsCompleted();
            }));
        }

        /// <summary>
        /// Delegate event of the GetReportHandler.
        /// </summary>
        /// <returns>IReport Retrieved from previously saved PDF.</returns>
        private IReport GetReport()
        {
            // Print goes through PrintReportService, which calls back later; only the first
            // selected report is printed. An empty selection makes the [0] index throw.
            ReportItem reportElem = IManageReportsView.SelectedReportItems.ToList()[0];

            IReport report = new PdfReport(reportElem.Path);
            return report;
        }

        /// <summary>
        /// Updates the displayed reports and hides the task dialog.  This
        /// method will be called when the thread containing the
        /// MoveReportsThread method is complete.
        /// </summary>
        /// <param name="success">
        /// True indicates that the action was successful.  False 
        /// indicates there was an error.
        /// </param>
        private void MoveReportsCompleted(bool success)
        {
            UpdateDisplayedReports();
            TaskDialogService.Hide();

            if (!success)
            {
                MessageDialogService.ShowDialog(Strings.ErrorMovingReports);
            }
        }

        /// <summary>
        /// Moves a report from its current location to the specified
        /// destination.
        /// </summary>
        /// <param name="state">The destination for the moved reports.</param>
        private void MoveReportsThread(object state)
        {
            // The state is the path chosen in OnDestinationSelected. A non-string here throws
            // InvalidCastException before any file is touched.
            string destination = (string)state;
            bool success = true;

            try
            {
                foreach (ReportItem reportElem in selectedReportItems)
                {
                    // The file keeps its name at the destination. For example, "Reports\a.pdf"
                    // moved to a card folder "X" becomes "X\a.pdf". An existing file of that name
                    // makes File.Move throw IOException.
                    string destinationPath = Path.Combine(destination, reportElem.Name);
                    File.Move(reportElem.Path, destinationPath);
                    // An item is removed only after its move succeeds. On failure, files already
                    // moved are gone from the list, while the rest remain and are shown again.
                    reportItems.Remove(reportElem);
                }
            }
            catch (DirectoryNotFoundException)
            {
                success = false;
            }
            catch (IOException)
            {
                success = false;
            }
            catch (UnauthorizedAccessException)
            {
                success = false;
            }

            // success is captured by the lambda after the loop ends, so the UI thread sees its
            // final value.
            RootWorkItem.Invoke(new Action(() =>
            {
                MoveReportsCompleted(success);
            }));
        }

        /// <summary>
        /// When a destination has been selected this thread is
        /// invoked to move the selected reports to the new location.
        /// </summary>
        /// <param name="destination">Path to destination.</param>
        private void OnDestinationSelected(string destination)
        {
            // Leaves the destination picker first, so the task dialog shows over this view.
            // Returning here also meets the guard in the Activated handler.
            ApplicationController.NavigateBack();
            TaskDialogService.Show(Strings.MovingReports);
            // Takes a snapshot reference of the selection before queuing, because the worker
            // thread must not read the view.
            selectedReportItems = IManageReportsView.SelectedReportItems;

            ThreadPool.QueueUserWorkItem(MoveReportsThread, destination);
        }

        /// <summary>
        /// This method is called when the thread which gets the reports is
        /// complete.  It updates the displayed report items and hides the
        /// task dialog.
        /// </summary>
        private void RefreshReportsComplete()
        {
            UpdateDisplayedReports();
            TaskDialogService.Hide();
        }

        /// <summary>
        /// Refresh the reports to be displayed on the view.
        /// </summary>
        /// <param name="state">State object for ThreadPool.QueueUserWorkItem.</param>
        private void RefreshReportsThread(object state)
        {
            if (Directory.Exists(ReportsPath))
            {
                // Only *.pdf files in the Reports folder are listed; subfolders are not searched.
                List<string> files = new List<string>(Directory.GetFiles(ReportsPath, "*.pdf"));
                // A new list is built rather than cleared, so the UI thread never sees a
                // half-filled list. If the folder is missing, the previous list stays as it is.
                reportItems = new List<ReportItem>(files.Count);

                foreach (string file in files)
                {
                    FileInfo info = new FileInfo(file);
                    reportItems.Add(new ReportItem(info.FullName, info.Name, info.CreationTime));
                }

                // Sorts with the current comparer so a refresh keeps the user's chosen order.
                SortReports();
            }

            RootWorkItem.Invoke(new Action(() =>
            {
                RefreshReportsComplete();
            }));
        }

        /// <summary>
        /// Sorts the report items.
        /// </summary>
        private void SortReports()
        {
            // List.Sort is not stable, so items that compare equal, such as two reports with the
            // same creation time, may swap places between sorts.
            reportItems.Sort(reportItemComparer);
        }

        /// <summary>
        /// Pass the reports to be displayed to the view.
        /// </summary>
        private void UpdateDisplayedReports()
        {
            IManageReportsView.SetDisplayedReportItems(reportItems);
        }

        /// <summary>
        /// Update the view to see if a storage card is currently attached.
        /// </summary>
        private void UpdateStorageCardAttached()
        {
            // Any attached card counts. Detaching one of two cards still leaves this true.
            IManageReportsView.StorageCardAttached = (StorageCardService.AttachedStorageCards.Count > 0);
        }

        #endregion

        #region View Event Handlers

        /// <summary>
        /// Event raised when the view is activated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Subscribed on activation and removed on deactivation, so card events only update the
            // view while it is on screen. The guard below does not skip this subscription, so each
            // activation is paired with a deactivation.
            StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttached;
            StorageCardService.StorageCardDetached += StorageCardService_StorageCardDetached;

            IWorkspace bodyWorkspace = RootWorkItem.Workspaces.Get("workspace:Body");

            // Returning from preview, printer or destination selection or this same view must not
            // reload the list. Without this check the list would rebuild, the sort selection would
            // reset in the view, a refresh dialog would flash each time those views close, and a
            // move would read a selection the refresh replaces.
            if (bodyWorkspace.PreviousActiveSmartPart is IPreviewReportView
                || bodyWorkspace.PreviousActiveSmartPart is ISelectPrinterView
                || bodyWorkspace.PreviousActiveSmartPart is ISelectDestinationView
                || bodyWorkspace.PreviousActiveSmartPart is IManageReportsView)
            {
                // The order of events that can cause this to get called is:
                // 1. This view is activated.  This code is called and should be executed.
                // 2. This view is deactivated and the next view is activated.  This conditional
                // is run to make sure the code below is not executed.
                return;
            }

            IManageReportsView.SetDisplayedSortByItems(sortByItems);
            // Single throws if sortBy matches no entry or more than one entry. Every SortBy value
            // used in this class has exactly one entry in sortByItems.
            IManageReportsView.SelectedSortByItem = sortByItems.Single(s => s.SortBy == sortBy);

            IManageReportsView.StorageCardAttached = (StorageCardService.AttachedStorageCards.Count > 0);

            TaskDialogService.Show(Strings.RefreshingReports);
            ThreadPool.QueueUserWorkItem(RefreshReportsThread);
        }

        /// <summary>
        /// Event raised when the view is deactivated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttached;
            StorageCardService.StorageCardDetached -= StorageCardService_StorageCardDetached;
        }

        /// <summary>
        /// Event raised when the view should delete a report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Delete(object sender, EventArgs e)
        {
            if (MessageDialogService.ShowDialog(Strings.PromptDeleteReports, MessageDialogButtons.YesNo) == MessageDialogResult.Yes)
            {
                TaskDialogService.Show(Strings.DeletingReports);
                // The selection is captured on the UI thread. The worker only reads this field and
                // must not query the view.
                selectedReportItems = IManageReportsView.SelectedReportItems;

                ThreadPool.QueueUserWorkItem(DeleteReportsThread);
            }
        }

        /// <summary>
        /// Event raised when the view should be disposed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Disposed(object sender, EventArgs e)
        {
            // Lets the root work item release this presenter once its view is gone.
            RootWorkItem.Items.Remove(this);
        }

        /// <summary>
        /// Event raised when the report should be moved to the storage card.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_MoveToStorageCard(object sender, EventArgs e)
        {
            SelectDestinationOptions options = new SelectDestinationOptions();
            options.OnDestinationSelected = OnDestinationSelected;
            // A move keeps each file's existing name, and the internal destination is hidden
            // because the reports already live in internal storage.
            options.PromptForFilename = false;
            options.ShowInternalDestination = false;
            ApplicationController.NavigateTo("SelectDestination", options);
        }

        /// <summary>
        /// Event raised when the view should navigate back.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Event raised when the view should preview the selected report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Preview(object sender, EventArgs e)
        {
            List<ReportItem> reportItems = IManageReportsView.SelectedReportItems.ToList();

            if (reportItems.Count > 0)
            {
                ApplicationController.NavigateTo("PreviewReport", reportItems[0].Path);
            }
        }

        /// <summary>
        /// Event raised when the view should print the selected report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Print(object sender, EventArgs e)
        {
            PrintReportService.Start(GetReport, false, false);
        }

        /// <summary>
        /// Event raised when the view changes the sort by.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IManageReportsView_Sort(object sender, GenericEventArgs<SortBy> e)
        {
            // Re-selecting the current order does nothing, so there is no pointless re-sort or
            // redraw.
            if (sortBy != e.Value)
            {
                sortBy = e.Value;
                // The comparer is shared and changed in place, so the next refresh also uses the
                // new order.
                reportItemComparer.SortBy = sortBy;

                SortReports();
                UpdateDisplayedReports();
            }
        }

        #endregion

        #region Service Event Handlers

        /// <summary>
        /// Event raised when a storage card is attached.
        /// (used to update the 'data card present' icon).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StorageCardService_StorageCardAttached(object sender, GenericEventArgs<string> e)
        {
            // Card events may arrive on a service thread, so the view update is marshalled to the
            // UI thread.
            RootWorkItem.Invoke(new Action(() =>
            {
                UpdateStorageCardAttached();
            }));
        }

        /// <summary>
        /// Event raised when a storage card is detached.
        /// (used to update the 'data card present' icon).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StorageCardService_StorageCardDetached(object sender, GenericEventArgs<string> e)
        {
            // Same marshalling as for attach; the count is read again instead of trusting the
            // event.
            RootWorkItem.Invoke(new Action(() =>
            {
                UpdateStorageCardAttached();
            }));
        }

        #endregion

    }
}
