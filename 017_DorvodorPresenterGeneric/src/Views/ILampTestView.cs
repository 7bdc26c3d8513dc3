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
    public interface ILampTestView
        : IGenericView,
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
        /// Event handler for quit test has been clicked.
        /// </summary>
        event EventHandler ButtonQuitTestClicked;

        /// <summary>
        /// Event handler for lamp button clicked.
        /// </summary>
        event EventHandler<GenericEventArgs<int>> ButtonLampClicked;
        #endregion

        /// <summary>
        /// Sets number of lamsp attribute.
        /// </summary>
        /// <param name="receivedNumberOfLamp">received number of lamps attribute as string.</param>
        void SetNumberOfLamp(int receivedNumberOfLamp);

        /// <summary>
        /// Sets name of lamp attribute.
        /// </summary>
        /// <param name="receivedLampName">received name of lamp attribute as string.</param>
        /// <param name="indexLamp">lamp index to set the attribute.</param>
        void SetLampDescription(int indexLamp, string receivedLampName);

        /// <summary>
        /// sets status of lamp attribute.
        /// </summary>
        /// <param name="receivedLampStatus">received status of lamp attribute as string.</param>
        /// <param name="indexLamp">lamp index to set the attribute.</param>
        void SetLampStatusAndLampImage(int indexLamp, string receivedLampStatus);

        /// <summary>
        /// Generate the controls dynamically in grid based on the number of lamps available.
        /// </summary>
        void GenerateLamps();

        /// <summary>
        /// Assing image for lamp button.
        /// </summary>
        /// <param name="imageString">image string.</param>
        /// <param name="indexLamp">index lamp.</param>
        /// <returns>true if image can be assigned else false.</returns>        
        bool AssignImageForButton(string imageString, int indexLamp);

        /// <summary>
        /// Does final control changes.
        /// </summary>
        void DoFinalControlChanges();

        /// <summary>
        /// Get a list of datatpoints to subscribe.
        /// </summary>
        /// <returns>Datapoint List to Subscribe.</returns>
        IList<Datapoint> GetDatapointsToSubscribe();

        /// <summary>
        /// Update the datapoint in the associated parameter.
        /// </summary>
        /// <param name="datapoint">Datapoint to get the values from.</param>
        void UpdateDatapointValueInAssociatedParameter(Datapoint datapoint);

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoint">Datapoint that has the associated parameters.</param>
        void ShowParameters(Datapoint datapoint);

        /// <summary>
        /// Method to process data from VMRS or plugin.
        /// </summary>
        /// <param name="command">command number.</param>
        /// <param name="data">Data to be processesd.</param>
        /// <returns>an integer representing a status code</returns>
        int ProcessWorkItem(short command, string[] data);
    }
}
