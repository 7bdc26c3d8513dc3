/*
 * Declares the view contracts for generic test screens, plus the cutout mode enum. Each interface
 * extends IGenericView. Views raise events toward their presenter, such as a chosen item, a new
 * value or gear, or a request to subscribe or unsubscribe associated datapoints. The presenter in
 * turn calls setters and methods to push datapoint values, labels and option lists back. The
 * subscribe pair tells the presenter when the extra datapoints a view shows need live updates, and
 * GetDatapointsToSubscribe returns which ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// The short names share values with the long ones, so Automatic equals AutomaticMode (0) and
    /// Manual equals ManualMode (1).
    /// </summary>
    public enum CutoutMode
    {
        AutomaticMode,
        ManualMode,
        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the member above whose meaning it shares.
        Automatic = AutomaticMode,
        Manual = ManualMode,
    }

    public interface IGenericNumericCalibrationView : IGenericView
    {
        event EventHandler<GenericEventArgs<string>> NewValue;
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;

        //associated datapoints
        void ShowParameters(IList<Datapoint> datapoints);
        void UpdateDatapointValues(Datapoint datapoint);
        void UpdateCurrentValue(Datapoint datapoint);
        void UpdateMinMaxValues(string minVal, string maxVal, string units);
        IList<Datapoint> GetDatapointsToSubscribe();
        void UpdateTextBoxWidth(int length);
    }

    /// <summary>
    /// The enum calibration presenter handles ItemSelected and answers the subscribe and
    /// unsubscribe events. It calls GetDatapointsToSubscribe inside RootWorkItem.Invoke and reads
    /// the returned list right afterwards.
    /// </summary>
    public interface IGenericEnumCalibrationView : IGenericView
    {
        event EventHandler<GenericEventArgs<EnumItem>> ItemSelected;
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;

        // Tattle Tale Description
        string DatapointValue { get; set; }
        /// <summary>
        /// The presenter sets this to the tattletale datapoint's long description followed by its
        /// value with units.
        /// </summary>
        string TattletaleDescription { get; set; }
        string TattletaleValue { get; set; }

        /// <summary>
        /// Receives the start message's items with any whose text is NA or N/A already removed.
        /// </summary>
        void SetDisplayedItems(IEnumerable<EnumItem> items);
        
        //associated datapoints
        void ShowParameters(IList<Datapoint> datapoints);
        /// <summary>
        /// Called for each received datapoint other than the main one while its value is displayed,
        /// and for each newly subscribed associated datapoint.
        /// </summary>
        void UpdateDatapoint(Datapoint datapoint);
        IList<Datapoint> GetDatapointsToSubscribe();
    }

    public interface IEnumerationTestView : IGenericView
    {
        event EventHandler<GenericEventArgs<EnumItem>> ItemSelected;
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;
        string DatapointDescription { get; set; }
        string TestStatus { get; set; }
        event EventHandler StopPreconditionHandlingAfterEnteringTheTest;

        int ProcessWorkItem(short command, string[] data);
        void StopPreconditionHandling();
        void SetDisplayedItems(IEnumerable<EnumItem> items);

        //associated datapoints
        void ShowParameters(IList<Datapoint> datapoints);
        void UpdateDatapointValues(Datapoint datapoint);
        IList<Datapoint> GetDatapointsToSubscribe();

        string CurrentValueText { get; set; }
        string CurrentValueHeaderText { get; set; }
        string NewValueText { get; set; }
        bool CurrentValueVisibility { get; set; }
        bool CurrentValueHeaderVisibility { get; set; }
        bool NewValueVisibility { get; set; }
    }

    public interface ICompressionPerformanceView : IGenericView
    {
        /// <summary>
        /// Because this is a CancelEventHandler, a handler can set Cancel on the event args to stop
        /// the back navigation.
        /// </summary>
        event CancelEventHandler NavigateBack;

        /// <summary>
        /// Write-only, like Information on the password view: a presenter can set it but cannot
        /// read it back.
        /// </summary>
        bool TestAcceptingInput { set; }
        void SetResults(List<string> compressionTest, List<string> performanceTest);
        string ProgressText { get; set; }
        string TimeRemaining { get; set; }
        void SetHeaders(List<string> headers);
    }

    /// <summary>
    /// Unlike the other views, ShowParameters here takes a single datapoint rather than a list.
    /// </summary>
    public interface IGearCommandView : IGenericView
    {
        event EventHandler<GenericEventArgs<int>> NewGear;
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;

        int GearSelected { get; set; }
        int GearCommanded { get; set; }
        int NumGearsSupported { get; set; }
        string ProgressLabel { get; set; }
        int CurrentGear { get; set; }
        void PositionGearBtns();
        void DisplayGearColor(int gear, Color BackColor, Color ForeColor);
        void SetGearLabel(int index);
        void EnableDisableGears(int gearnum, bool val);

        //associated datapoints
        void ShowParameters(Datapoint datapoint);
        void UpdateDatapointValues(Datapoint datapoint);
        IList<Datapoint> GetDatapointsToSubscribe();
    }

    public interface IAftMaintenanceView : IGenericView
    {
        void ShowParameters(IList<Datapoint> datapoints);
        void UpdateDatapoint(Datapoint datapoint);
        IList<Datapoint> GetDatapointsToSubscribe();
        void SetOptions(List<MaintenanceOption> options);
        void SetMaintenanceLog(List<Datapoint> dps);
    }

    public interface IEnterPasswordView : IGenericView
    {
        string Information { set; }
        void SetPasswordEntries(IList<Model.PasswordEntry> passwordEntries);
    }

    public interface IAftHistoryView : IGenericView
    {
        event CancelEventHandler NavigateBack;
        event EventHandler SubscribeAssociatedDataPoints;
        event EventHandler UnsubscribeAssociatedDatapoints;

        void ShowParameters(IList<Datapoint> datapoints);
        void UpdateDatapointValues(Datapoint datapoint);
        IList<Datapoint> GetDatapointsToSubscribe();
    }
}
