using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using System;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for displaying available applications to the user
    /// </summary>
    public interface IComingSoonApplicationsView : IMarketListView
    {
        /// <summary>
        /// The event which is fired when the user selects an application.
        /// </summary>
        event EventHandler<GenericEventArgs<ManifestItem>> ManifestItemSelected;

        /// <summary>
        /// Displays application guides in the list.
        /// </summary>
        /// <param name="manifestItems">The manifest items to display</param>
        void ShowApplicationGuides(IEnumerable<ManifestItem> manifestItems);
    }
}
