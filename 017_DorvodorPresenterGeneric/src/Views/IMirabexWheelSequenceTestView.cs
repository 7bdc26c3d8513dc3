using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;


namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for this type of display
    /// </summary>
    public interface IMirabexWheelSequenceTestView
        : IGenericView,
        ISmartPart,
        IDisposable
    {     

        /// <summary>
        /// Process a workitem from the host.
        /// </summary>
        /// <param name="command">Command Number</param>
        /// <param name="data">data anssociated with command.</param>
        /// <returns>an integer representing a status code</returns>
        int ProcessWorkItem(short command, string[] data);

        /// <summary>
        /// Sets the number of wheel datapoints.
        /// Before this, ther are no wheel datapoints available to set the values.
        /// </summary>
        /// <param name="wheels">wheel data points.</param>
        void SetWheelDatapoints(List<Datapoint> wheels);

        /// <summary>
        /// Update text/string datapoint.
        /// </summary>
        /// <param name="dp">string datapoint.</param>
        void UpdateDatapointValue(Datapoint dp);       
    }
}
