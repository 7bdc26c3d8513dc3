using System.Collections.Generic;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// Defines the interface that is to be implemented by a view on which
    /// Fault data is delivered to the user and optionally printed.
    /// </summary>
    public interface IFaultView : IProlinkView
    {
        /// <summary>
        /// Event associated with binding to the Print button
        /// </summary>
        event System.EventHandler Print;

        /// <summary>
        /// Event associated with binding to the Print Code Tips button
        /// </summary>
        event System.EventHandler PrintCodeTips;

        /// <summary>
        /// Account authenticated state
        /// </summary>
        bool Authenticated { get; set; }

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
        /// Offline data loaded state (affects whether Fault Title Description
        /// is shown).
        /// </summary>
        bool OfflineDataLoaded { get; set; }

        /// <summary>
        /// Online data loaded state
        /// </summary>
        bool OnlineDataLoaded { get; set; }

        /// <summary>
        /// Vehicle identified state
        /// </summary>
        bool VehicleIdentified { get; set; }

        /// <summary>
        /// Shows specification data from the given address; dataAvailable tells the view whether
        /// there is any data to show at that address.
        /// </summary>
        void ShowSpecificationData(System.Uri uri, bool dataAvailable);
        /// <summary>
        /// Shows the code tips as HTML; GetCodeTipsReport returns the report built from these tips
        /// for printing.
        /// </summary>
        void ShowCodeTips(string html);
        /// <summary>
        /// Shows the fault description as HTML; per OfflineDataLoaded, whether the title
        /// description appears can also depend on offline data.
        /// </summary>
        void ShowFaultDescription(string html);
        /// <summary>
        /// Shows freeze frame data, one entry per captured frame.
        /// </summary>
        void ShowFreezeFrameData(IList<FreezeFrame> data);

        /// <summary>
        /// Gets the report associated with the displayed Code Tips
        /// </summary>
        /// <returns>The report on which the Code Tips information is displayed</returns>
        Dorvodor.IQ.Reporting.IReport GetCodeTipsReport();
    }
}
