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
    public interface IProceduralTestsView :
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
        #endregion

        #region properites
        /// <summary>
        /// Flag the presenter sets and reads to track whether the view's timer is under its
        /// control.
        /// </summary>
        bool TimerHandling { get; set; }

        /// <summary>
        /// Timer text as shown on screen, kept as a string rather than a number.
        /// </summary>
        string TimerValue { get; set; }
        #endregion

        /// <summary>
        /// Shows or hides the timer; UpdateTimer starts or stops it, so the two calls are
        /// independent of each other.
        /// </summary>
        void ShowTimer(bool showTimer);

        void UpdateTimer(bool startTimer);

        void UpdateStatus(string text);

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoints">Associated Campadata parameters</param>
        void ShowParameters(IList<Datapoint> datapoints);

        /// <summary>
        /// Pushes one live datapoint value to the view at a time.
        /// </summary>
        void UpdateDatapointValues(Datapoint datapoint);

        IList<Datapoint> GetDatapointsToSubscribe();

        void SetPinWheelVisible(bool state);

        void UpdatePinWheel(bool startAnimation);

        void DoFinalControlChanges();

        /// <summary>
        /// Clears the datapoints already on show, so ShowParameters can then refill the list
        /// without mixing in stale entries.
        /// </summary>
        void ClearAllAssociatedDatapoints();

        /// <summary>
        /// Sets the datapoints that supply the injector status display.
        /// </summary>
        void SetInjectorstatusDatapoints(IList<Datapoint> statusDps);

        void SetPrintDataPoints(IList<Datapoint> printList);

        void EnablePrintButton(bool enabled);
        /// <summary>
        /// Test identifier as an int, passed to the view before it shows a test.
        /// </summary>
        void SetTestId(int testId);

        void AddFaultCodes(List<string> faultNames);
        /// <summary>
        /// Updates one fault code, looked up by the same name given to AddFaultCodes.
        /// </summary>
        void UpdateFaultCode(string name, bool state);
    }
}
