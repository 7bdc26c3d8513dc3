using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for this type of display
    /// </summary>
    public interface IGenericProgressBarTestView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events
        /// <summary>
        /// Event handler for subscription of datapoints
        /// </summary>
        event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event handler for un-subscribing the datapoints
        /// </summary>
        event EventHandler UnsubscribeAssociatedDatapoints;

        /// <summary>
        /// Event handler for navigate back.
        /// </summary>
        event CancelEventHandler NavigateBack;
        #endregion

        /// <summary>
        /// Method to set the value for message in DisplayTestDataOnExit.
        /// </summary>
        /// <param name="message">Message to be displayed on exit.</param>
        /// <param name="time">Time the message is displayed.</param>
        void SetDisplayOnExit(string message, int time);

        /// <summary>
        /// Process work item in the mobile base class. 
        /// </summary>
        /// <param name="commandID">command ID to be processed.</param>
        /// <param name="data">data to be processed.</param>
        /// <returns>an integer representing a status code</returns>
        int ProcessWorkItem(short commandID, string[] data);

        /// <summary>
        /// Sets up the view to display parameters, the conditions and displays the parameter table.
        /// </summary>
        /// <param name="datapoints">Datapoint List having associated parameters.</param>
        void ShowParameters(IList<Datapoint> datapoints);

        /// <summary>
        /// Updates main datapoint and other datapoints in the window with the new values.
        /// </summary>
        /// <param name="datapoint">Datapoint with new values.</param>
        void UpdateDatapointValues(Datapoint datapoint);

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();
    }
}
