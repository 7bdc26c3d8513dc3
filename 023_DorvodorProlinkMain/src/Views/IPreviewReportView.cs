using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using System.Drawing;
using System;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for previewing reports
    /// </summary>
    public interface IPreviewReportView : IProlinkView
    {
        /// <summary>
        /// Event fired when the user selected the print command
        /// </summary>
        event System.EventHandler Print;
        /// <summary>
        /// Event fired when the user chooses to change the visible page
        /// </summary>
        event EventHandler<GenericEventArgs<int>> ShowPage;

        /// <summary>
        /// Gets or sets the current page number
        /// </summary>
        int CurrentPage { get; set; }

        /// <summary>
        /// Gets or sets the image of the current page
        /// </summary>
        Image PageImage { get; set; }

        /// <summary>
        /// Gets or sets the page count
        /// </summary>
        int PageCount { get; set; }

        /// <summary>
        /// Gets or sets the report name
        /// </summary>
        string ReportName { get; set; }
    }
    
}
