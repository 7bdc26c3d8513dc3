using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for the "Mini Wizard" display
    /// </summary>
    public interface IGenericPasswordCalibrationView :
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
        /// Event handler for disable password feature
        /// </summary>
        event EventHandler DisablePassword;
        #endregion

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoints">Datapoint that has the associated parameters.</param>
        void ShowParameters(IList<Datapoint> datapoints);

        /// <summary>
        /// Updates all datapoints displayed with the received datapoint.
        /// Assumes the datapoints in the list that match the given datapoint and updates them.
        /// </summary>
        /// <param name="datapoint">Datapoint with new values.</param>
        void UpdateDatapointValue(Datapoint datapoint);

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();

        /// <summary>
        /// Write-only limit on how many characters the password entry accepts; the view cannot
        /// report it back, so the presenter must keep its own copy if it needs the value.
        /// </summary>
        int SetCharacterLimit { set; }

        /// <summary>
        /// Restricts which keys the password entry accepts, using the KeyPressType values from the
        /// plugin base model.
        /// </summary>
        void SetAllowableKeys(KeyPressType allowableKeys);

    }
}
