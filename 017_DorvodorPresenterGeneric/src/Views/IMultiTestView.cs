using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for this type of display
    /// </summary>
    public interface IMultiTestView : IGenericView, ISmartPart, IDisposable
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
        #endregion

        /// <summary>
        /// Method to all combobox items.
        /// </summary>
        /// <param name="text">Text to be added.</param>
        /// <param name="key">Key associated with the text.</param>
        void ComboBoxAddItem(string text, short key);

        /// <summary>
        /// Method to process workitem.
        /// </summary>
        /// <param name="command">Command number.</param>
        /// <param name="data">Data associated with the command.</param>
        /// <returns>an integer representing a status code</returns>
        int ProcessWorkItem(short command, string[] data);

        /// <summary>
        /// Set the test status lebel.
        /// </summary>
        /// <param name="text">text label to be displayed.</param>
        void SetLabelTestStatus(string text);

        /// <summary>
        /// Method to do final control changes.
        /// </summary>
        void DoFinalControlChanges();

        /// <summary>
        /// Update the values in the view for the datapoints.
        /// </summary>
        /// <param name="datapoint">Datapoint whose values are updated.</param>
        void UpdateDatapointValues(Datapoint datapoint);

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();

        /// <summary>
        /// Shows the parameters on the display
        /// </summary>
        /// <param name="dps">Datapoints whose associated parameters has to be displayed.</param>
        void ShowParameters(List<Datapoint> dps);
    }
}
