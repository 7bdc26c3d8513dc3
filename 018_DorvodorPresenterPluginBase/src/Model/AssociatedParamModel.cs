using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Pairs a test name with the datapoints listed for it on the view; both start as null until
    /// assigned.
    /// </summary>
    public class AssociatedParamModel
    {
		/// <summary>
		/// List of datapoints that shown on view.
		/// </summary>
        public List<Datapoint> Datapoints { get; set; }
		/// <summary>
		/// Test name
		/// </summary>
		public string TestName { get; set; }
    }
}
