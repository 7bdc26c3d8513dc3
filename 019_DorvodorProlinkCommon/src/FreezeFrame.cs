using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Freeze Frame object to be filled out by the Freeze Frame view.
    /// </summary>
    public class FreezeFrame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreezeFrame"/> class.
        /// </summary>
        public FreezeFrame()
        {
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public Category Category { get; set; }
        /// <summary>
        /// Gets or sets the category text.
        /// </summary>
        /// <value>
        /// The category text.
        /// </value>
        public string CategoryText { get; set; }
        /// <summary>
        /// Gets or sets the datapoints.
        /// </summary>
        /// <value>
        /// The datapoints.
        /// </value>
        public IList<Datapoint> Datapoints { get; set; }

    }
}
