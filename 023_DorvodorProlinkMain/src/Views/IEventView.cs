using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// Defines the interface that is to be implemented by a view on which
    /// Event data is delivered to the user and optionally printed
    /// </summary>
    public interface IEventView : IProlinkView
    {
        /// <summary>
        /// Event associated with binding to the Print button
        /// </summary>
        event System.EventHandler Print;

        /// <summary>
        /// Fault Title Id associated with the document to be displayed.
        /// The combination of this and the OEM number must be unique.
        /// </summary>
        string FaultTitleId { get; set; }

        /// <summary>
        /// Fault Title Description
        /// </summary>
        string FaultTitleDescription { get; set; }

        /// <summary>
        /// Shows the fault description as HTML; the text is rendered as markup, so callers pass
        /// HTML rather than plain text.
        /// </summary>
        void ShowFaultDescription(string html);
    }
}
