using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for the mode controlled cutout display
    /// </summary>
    public interface IInjectorCutoutView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events

        /// <summary>
        /// Defines an event that is raised when the user changes the selected datapoint 
        /// by clicking on a different parameter in the list of parameters
        /// </summary>
        event EventHandler UserSelectedDatapointChanged;

        /// <summary>
        /// Raised with plain EventArgs, so the handler gets no cylinder data and must read the
        /// view's properties itself.
        /// </summary>
        event EventHandler EnableAllCylinders;

        #endregion

        #region properties

        /// <summary>
        /// Count of cylinders the view offers; SelectedCylinder, SetProgress and the per-cylinder
        /// setters take cylinder numbers that should stay within this count.
        /// </summary>
        int NumCylindersSupported { get; set; }

        int SelectedCylinder { get; set; }

        /// <summary>
        /// Read-only here, so the presenter takes the cutout time from the user's entry;
        /// MinCutoutTime and MaxCutoutTime give the range the view offers.
        /// </summary>
        int CutoutTime { get; }

        CutoutMode Mode { get; }

        /// <summary>
        /// Write-only label text, so the presenter cannot read back what is shown.
        /// </summary>
        string ProgressLabel { set; }

        /// <summary>
        /// A write-only property despite its Set prefix; assign a string rather than calling it.
        /// </summary>
        string SetInjectorHeaderLabel { set; }

        bool AutoCutoutRunning { get; set; }
        #endregion

        /// <summary>
        /// Takes a cylinder number, not a percentage; the view works out the progress shown from
        /// it.
        /// </summary>
        void SetProgress(int currentCylinder);

        int MinCutoutTime { get; set; }

        int MaxCutoutTime { get; set; }

        bool QuickListButtonEnabled { get; set; }

        /// <summary>
        /// Read-only state of the user's disable-cylinder choice, read by the presenter rather than
        /// pushed to it.
        /// </summary>
        bool DisableCylinder { get; }

        /// <summary>
        /// Prepares the view for use by populating with the given parameters
        /// </summary>
        /// <param name="datapoints">The parameters</param>
        void SetDatapoints(IList<Datapoint> datapoints);

        /// <summary>
        /// Update the view with a new value from the datapoint.
        /// </summary>
        /// <param name="datapoint">Datapoint to get the value for.</param>
        void UpdateDatapoint(Datapoint datapoint);

        /// <summary>
        /// Gets or sets the user selected datapoint.
        /// </summary>
        Datapoint UserSelectedDatapoint { get; set; }

        /// <summary>
        /// Set the accepting input property.
        /// </summary>
        bool TestAcceptingInput { set; }


        bool HasAssociatedParameters { set; }

        /// <summary>
        /// Blocks until the user answers; returns the user's yes or no choice as a bool.
        /// </summary>
        bool ShowQuestionBox(string prompt);

        bool TestAllowsMultiCylinderCutout { set; }

        void SetCutCylinder(int cylinder);
        /// <summary>
        /// Values arrive as preformatted strings, so the view shows them as given and does no
        /// numeric formatting.
        /// </summary>
        void SetCylinderAttributes(int cylinder, string average, string min, string max);
        void SetCylinderLabels(string[] newLabels);
        string GetCylinderLabel(int i);
        void SetFixedCutoutTime(string time);
        void UpdatePinWheel(bool startAnimation);
        void ShowPinWheel(bool value);
    }
}
