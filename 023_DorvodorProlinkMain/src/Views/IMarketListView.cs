using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using System;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The base interface for displaying a list of items
    /// that can be driven from the server.
    /// </summary>
    public interface IMarketListView : IProlinkView
    {
        /// <summary>
        /// The event which is fired when the user selects an application.
        /// </summary>
        event EventHandler<GenericEventArgs<ICabItem>> ApplicationSelected;

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        string ErrorText { get; set; }

        /// <summary>
        /// Gets or sets the no items message.
        /// </summary>
        string NoItemsText { get; set; }

        /// <summary>
        /// Gets or sets the text that is shown while the task runs in the background.
        /// </summary>
        string TaskMessage { get; set; }

        /// <summary>
        /// Gets or sets whether a background task is running
        /// </summary>
        bool TaskRunning { get; set; }

        /// <summary>
        /// Displays a list of applications.
        /// </summary>
        /// <param name="cabItems">The applications to display</param>
        void ShowApplications(IEnumerable<ICabItem> cabItems);
    }
}
