using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for the "Mini Wizard" display
    /// </summary>
    public interface IGenericStringCalibrationView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events
        /// <summary>
        /// Event handler for new value
        /// </summary>
        event EventHandler<GenericEventArgs<string>> NewValue;

        /// <summary>
        /// Event handler for subscription of datapoints
        /// </summary>
        event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event handler for un-subscribing the datapoints
        /// </summary>
        event EventHandler UnsubscribeAssociatedDatapoints;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the test status
        /// </summary>
        string TestStatus { get; set; }
        #endregion

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoint">Datapoint that has the associated parameters.</param>
        void ShowParameters(Datapoint datapoint);

        /// <summary>
        /// Updates main datapoint an other datapoints in the window with the new values.
        /// </summary>
        /// <param name="datapoint">Datapoint with new values fr main datapoint and othr datapoints.</param>
        void UpdateDatapointValues(Datapoint datapoint);

        /// <summary>
        /// Updates datapoint that is to displayed as a new value.
        /// </summary>
        /// <param name="datapoint">Datapoint with new value.</param>
        void UpdateCurrentValue(Datapoint datapoint);

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();

        /// <summary>
        /// Write-only limit on how many characters the new string value may hold; nothing here
        /// reads it back, so the presenter must set it again whenever the limit changes.
        /// </summary>
        int SetCharacterLimit { set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show  the hide the status row.
        /// </summary>
        bool StatusRowVisible { get; set; }

        /// <summary>
        /// Paired with StatusRowVisible and TestStatus, but kept as a separate flag, so hiding the
        /// status row and setting this flag are independent steps the presenter must both perform.
        /// </summary>
        bool NewValueStatus { get; set; }

    }
}
