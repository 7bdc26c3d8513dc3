using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for viewing reports
    /// </summary>
    public interface IManageReportsView : IProlinkView
    {
        /// <summary>
        /// Event fired when the user selects the delete command
        /// </summary>
        event System.EventHandler Delete;

        /// <summary>
        /// Event fired when the user selects the move to storage card command
        /// </summary>
        event System.EventHandler MoveToStorageCard;

        /// <summary>
        /// Event fired when the user selects the view command
        /// </summary>
        event System.EventHandler Preview;

        /// <summary>
        /// Event fired when the user selects the print command
        /// </summary>
        event System.EventHandler Print;

        /// <summary>
        /// Event fired when the user chooses to sort by name, date, or vehicle name.
        /// </summary>
        event System.EventHandler<GenericEventArgs<SortBy>> Sort;

        /// <summary>
        /// Gets or sets the selected report items
        /// </summary>
        IEnumerable<ReportItem> SelectedReportItems { get; set; }

        /// <summary>
        /// Gets or sets the selected sort order
        /// </summary>
        SortByItem SelectedSortByItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if a storage card is attached
        /// </summary>
        bool StorageCardAttached { get; set; }

        /// <summary>
        /// Sets the displayed report items
        /// </summary>
        /// <param name="reportItems">The report items to display</param>
        void SetDisplayedReportItems(IEnumerable<ReportItem> reportItems);

        /// <summary>
        /// Sets the displayed sort by items
        /// </summary>
        /// <param name="sortByItems">The sort by items to display</param>
        void SetDisplayedSortByItems(IEnumerable<SortByItem> sortByItems);
    }
}
