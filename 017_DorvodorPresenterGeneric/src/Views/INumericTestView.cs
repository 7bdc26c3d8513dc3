using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using System;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for the "Mini Wizard" display
    /// </summary>
    public interface INumericTestView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events
        /// <summary>
        /// Event handler for new value
        /// </summary>
        event EventHandler<GenericEventArgs<string>> NewVaule;

        /// <summary>
        /// Event handler for user cancelled.
        /// </summary>
        event EventHandler UserCancel;

        /// <summary>
        /// Event handler for subscription of datapoints
        /// </summary>
        event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event handler for un-subscribing the datapoints
        /// </summary>
        event EventHandler UnsubscribeAssociatedDatapoints;
        #endregion

        #region public properites
        /// <summary>
        /// Gets or sets the test status
        /// </summary>
        string TestStatus { get; set; }
        #endregion

        /// <summary>
        /// Do Final Control changes
        /// </summary>
        void DoFinalControlChanges();

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoint">datapoint that has the associated parameters.</param>
        void ShowParameters(Datapoint datapoint);

        /// <summary>
        /// Updates main datapoint and other datapoints in the window with the new values.
        /// </summary>
        /// <param name="datapoint">Datapoint with new values.</param>
        void UpdateDatapointValues(Datapoint datapoint);

        /// <summary>
        /// Updates datapoint that has to be displayed as new value.
        /// </summary>
        /// <param name="datapoint">Datapoint with new value.</param>
        void UpdateCurrentValue(Datapoint datapoint);

        /// <summary>
        /// Updates range for the new value.
        /// </summary>
        /// <param name="minVal">minimum value.</param>
        /// <param name="maxVal">maximum value.</param>
        /// <param name="units">Range unit.</param>
        void UpdateMinMaxValues(string minVal, string maxVal, string units);

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();
    }
}
