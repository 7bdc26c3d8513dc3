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
    public interface INumericTickTestView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events
        /// <summary>
        /// Event handler for decrementing value.
        /// </summary>
        event EventHandler DecrementValue;

        /// <summary>
        /// Event handler for incrementing value.
        /// </summary>
        event EventHandler IncrementValue;

        /// <summary>
        /// Event handler to get new value.
        /// </summary>
        event EventHandler<GenericEventArgs<string>> NewVaule;

        /// <summary>
        /// Event handler for subscription of datapoints
        /// </summary>
        event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event handler for un-subscribing the datapoints
        /// </summary>
        event EventHandler UnsubscribeAssociatedDatapoints;
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the test status
        /// </summary>
        string TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the test run status.
        /// </summary>
        bool TestRunning { get; set; }

        /// <summary>
        /// Get or sets the text box status.
        /// </summary>
        bool TextBoxEnabled { get; set; }

        /// <summary>
        /// Gets or sets the plus button.
        /// </summary>
        bool PlusButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets the minus button.
        /// </summary>
        bool MinusButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets the text box label.
        /// </summary>
        string TextBoxText { get; set; }
        #endregion

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoint">datapoint that has the associated parameters.</param>
        void ShowParameters(Datapoint datapoint);

        /// <summary>
        /// Updates main datapoint an other datapoints in the window with the new values.
        /// </summary>
        /// <param name="datapoint">Datapoint with new values fr main datapoint and othr datapoints.</param>
        void UpdateDatapointValues(Datapoint datapoint);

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
