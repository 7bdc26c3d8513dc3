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
    public interface IVariableArgumentListView :
        IGenericView, ISmartPart, IDisposable
    {
        /// <summary>
        /// Raised so the presenter subscribes the datapoints returned by GetDatapointsToSubscribe.
        /// </summary>
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;
        /// <summary>
        /// Raised when the user edits an argument; the handler can call ArgumentsPopulated to
        /// decide whether the save and print buttons should be enabled.
        /// </summary>
        event EventHandler ArgumentsModified;
        /// <summary>
        /// Raised when a list box selection changes; GetEnumControlSelectedText can then read the
        /// selected text.
        /// </summary>
        event EventHandler ListBoxSelectedItemChanged;

        /// <summary>
        /// Sets the arguments to be rendered. Each argument is parsed
        /// as "descriptor:buildstring" into its individual controls.
        /// </summary>
        /// <param name="Arguments">List of descriptor:buildstring argument pairs</param>
        void SetArguments(List<TestArgument> Arguments);

        /// <summary>
        /// Gets the arguments as a list of strings that can be parsed into the
        /// command data.
        /// </summary>
        /// <returns>List of parsing strings for each individual control's value</returns>
        List<string> GetArguments();

        /// <summary>
        /// Sets the state of the progress label
        /// </summary>
        string ProgressLabel { get; set; }

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoints">Associated Campadata parameters</param>
        void ShowParameters(IList<Datapoint> datapoints);

        /// <summary>
        /// Fires for every valid datapoint in our associated collection whose values
        /// we want to update.
        /// </summary>
        /// <param name="datapoint"></param>
        void UpdateDatapoint(Datapoint datapoint);

        /// <summary>
        /// Used by the presenter to alter the editable properties
        /// of the listbox controls - true for edit mode, false for
        /// view mode.
        /// </summary>
        bool ArgumentsEditable { set; }

        /// <summary>
        /// Checks to see if all arglist controls are populated with at least
        /// some value - used for enabling/disabling the save/print buttons.
        /// </summary>
        /// <returns></returns>
        bool ArgumentsPopulated();

        /// <summary>
        /// Gets the value of a control based on the name passed in
        /// </summary>
        /// <param name="controlName">ComboBox name or datapoint descriptor</param>
        /// <returns>Value in control as a string</returns>
        string GetControlValueByName(string controlName);

        /// <summary>
        /// Returns the datapoints that the presenter should subscribe once
        /// SubscribeAssociatedDataPoints is raised. Updates then arrive through UpdateDatapoint,
        /// one datapoint per call, and only for the datapoints in the associated collection shown
        /// by ShowParameters. The list may be empty when no parameters are associated. In that case
        /// the presenter has nothing to subscribe and the view receives no live updates.
        /// </summary>
        IList<Datapoint> GetDatapointsToSubscribe();

        /// <summary>
        /// Used to get the .SelectedText property of a specific ComboBox.
        /// </summary>
        /// <returns>Selected text of given control</returns>
        string GetEnumControlSelectedText();
    }
}
