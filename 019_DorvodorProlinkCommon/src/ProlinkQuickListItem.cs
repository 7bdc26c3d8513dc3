using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// ECU is now a module and ID is a datapoint id
    /// to support displaying the selected filter ecu 
    /// name in the header.
    /// </summary>
    public class ProlinkQuickListItem : QuickListItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProlinkQuickListItem"/> class.
        /// </summary>
        /// <param name="datapoint">provides ECU</param>
        public ProlinkQuickListItem(Datapoint datapoint) : base(datapoint.Module.Handle, (int)datapoint.Id)
        {
            this.Datapoint = datapoint;
        }

        /// <summary>
        /// Gets or sets the datapoint.
        /// </summary>
        public Datapoint Datapoint { get; private set; }
    }
}
