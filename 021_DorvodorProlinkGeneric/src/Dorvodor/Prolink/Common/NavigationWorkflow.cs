/*
 * Turns string view keys such as "view:lampTestView" into a view plus its presenter, and shows
 * that view in the workspace given to the constructor. Each request goes first to
 * BaseNavigationWorkflow.NavigateTo, and the local switch runs only when that call returns false.
 * Views and presenters are kept in the shared RootWorkItem.SmartParts and RootWorkItem.Items
 * collections. They are keyed by the view key, and by the same suffix under "presenter:", so both
 * are built on the first visit and reused afterwards. NavigateBack treats the workspace's
 * SmartParts as a stack: it closes the last one and shows the one before it again.
 */
using System;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Prolink.Generic.Views;
using Dorvodor.Ultra.Plugin.Base;
using System.Linq;
using Dorvodor.Presenter.Generic.Views;
using System.Diagnostics;
using System.Text;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Presenter.Generic.Presenters;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Keeps no navigation history of its own. The back stack is the workspace's SmartParts list,
    /// and the view and presenter caches are the static RootWorkItem collections. So a presenter
    /// built by one instance keeps that instance's Module for every later navigation from any
    /// instance.
    /// </summary>
    public class NavigationWorkflow : INavigationWorkflow
    {
        #region Constructors
        /// <summary>
        /// workspace is required because NavigateTo and NavigateBack call Show and Close on it.
        /// module is stored unchecked and only forwarded to BaseNavigationWorkflow and to presenter
        /// constructors, so a null module reaches them as it is.
        /// </summary>
        public NavigationWorkflow(IWorkspace workspace, Dorvodor.IQ.Xvds.Module module)
        {
            if (workspace == null) throw new ArgumentNullException();

            this.Workspace = workspace;
            this.Module = module;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every Show and Close in this class goes to this workspace, which the constructor sets
        /// once.
        /// </summary>
        IWorkspace Workspace { get; set; }

        /// <summary>
        /// Passed to the base handler on every call, but to a presenter only when that presenter is
        /// first created.
        /// </summary>
        private Dorvodor.IQ.Xvds.Module Module { get; set; }
        #endregion

        #region INavigationWorkflow Members
        /// <summary>
        /// Gives the same result as NavigateTo(view, null).
        /// </summary>
        public void NavigateTo(String view)
        {
            this.NavigateTo(view, null);
        }

        /// <summary>
        /// argument reaches only BaseNavigationWorkflow.NavigateTo, and none of the local cases
        /// reads it. A key that the base handler declines and no case matches leaves smartPart
        /// null, so nothing is shown and no exception is raised here.
        /// </summary>
        public void NavigateTo(String view, object argument)
        {
            ISmartPart smartPart = null;

            // Order matters: the base handler gets first refusal. If it claims a key that also
            // appears below, the local case never runs for that key.
            if (BaseNavigationWorkflow.NavigateTo(this.Module, this.Workspace, view, argument)) return;

            // Each case must spell three strings in step: the case label, the key passed to
            // GetOrCreate and the "presenter:" key. Nothing checks them against each other, and a
            // mismatch quietly creates a second view or presenter.
            switch (view)
            {
                case "view:aftHistory":
                {
                    // Despite its name, previousView holds the view being navigated to.
                    // GetOrCreate returns the view already registered under this key, or creates
                    // and registers one, so repeated visits reuse a single view instance.
                    GenericAftHistoryView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericAftHistoryView>("view:aftHistory");
                    Dorvodor.Presenter.Generic.Presenters.AftHistoryPresenter history = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.AftHistoryPresenter>("presenter:aftHistory");

                    // The presenter is built only on the first visit and then stored under its
                    // key. Later visits find it and skip construction, so it keeps the view,
                    // HtmlInfoText and AssociatedParameterDatapoints it was given at that moment.
                    // Every case below follows this same get-or-create pattern.
                    if (history == null)
                    {
                        history = new Dorvodor.Presenter.Generic.Presenters.AftHistoryPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(history, "presenter:aftHistory");
                    }

                    smartPart = previousView;
                    break;
                }

                // Trace: on the first visit GetOrCreate makes the view, Items.Get returns null,
                // and the presenter is constructed and added. On the second visit both lookups
                // hit, and only the final Show runs.
                case "view:aftMaintenance":
                    {
                        GenericAftMaintenanceView previousview = RootWorkItem.SmartParts.GetOrCreate<GenericAftMaintenanceView>("view:aftMaintenance");
                        Dorvodor.Presenter.Generic.Presenters.AftMaintenancePresenter presenter = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.AftMaintenancePresenter>("presenter:aftMaintenance");

                        if (presenter == null)
                        {
                            presenter = new Dorvodor.Presenter.Generic.Presenters.AftMaintenancePresenter(this.Module, previousview, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                            RootWorkItem.Items.Add(presenter, "presenter:aftMaintenance");
                        }
                        smartPart = previousview;
                        break;
                    }

                case "view:compressionPerformanceTest":
                {
                    GenericCompressionPerformanceView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericCompressionPerformanceView>("view:compressionPerformanceTest");
                    Dorvodor.Presenter.Generic.Presenters.CompressionPerformancePresenter performance = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.CompressionPerformancePresenter>("presenter:compressionPerformanceTest");

                    if (performance == null)
                    {
                        performance = new Dorvodor.Presenter.Generic.Presenters.CompressionPerformancePresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(performance, "presenter:compressionPerformanceTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericEnumerationTest":
                {
                    GenericEnumerationTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericEnumerationTestView>("view:genericEnumerationTest");
                    Dorvodor.Presenter.Generic.Presenters.EnumerationTestPresenter enumCmdTest = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.EnumerationTestPresenter>("presenter:genericEnumerationTest");

                    if (enumCmdTest == null)
                    {
                        enumCmdTest = new Dorvodor.Presenter.Generic.Presenters.EnumerationTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(enumCmdTest, "presenter:genericEnumerationTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:gearCommandTest":
                {
                    GenericGearCommandView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericGearCommandView>("view:gearCommandTest");
                    Dorvodor.Presenter.Generic.Presenters.GearCommandedViewPresenter gearPresenter = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GearCommandedViewPresenter>("presenter:gearCommandTest");

                    if (gearPresenter == null)
                    {
                        gearPresenter = new Dorvodor.Presenter.Generic.Presenters.GearCommandedViewPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(gearPresenter, "presenter:gearCommandTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:enumerationCalibView":
                {
                    GenericEnumCalibrationView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericEnumCalibrationView>("view:enumerationCalibView");
                    Dorvodor.Presenter.Generic.Presenters.GenericEnumCalibrationPresenter calibration = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericEnumCalibrationPresenter>("presenter:enumerationCalibView");

                    if (calibration == null)
                    {
                        calibration = new Dorvodor.Presenter.Generic.Presenters.GenericEnumCalibrationPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(calibration, "presenter:enumerationCalibView");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:numericCalibrationView":
                {
                    GenericNumericCalibrationView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericNumericCalibrationView>("view:numericCalibrationView");
                    Dorvodor.Presenter.Generic.Presenters.GenericNumericCalibrationPresenter numerical = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericNumericCalibrationPresenter>("presenter:numericCalibrationView");

                    if (numerical == null)
                    {
                        numerical = new Dorvodor.Presenter.Generic.Presenters.GenericNumericCalibrationPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(numerical, "presenter:numericCalibrationView");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:changePassword":
                {
                    GenericPasswordCalibrationView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericPasswordCalibrationView>("view:changePassword");
                    Dorvodor.Presenter.Generic.Presenters.GenericPasswordCalibrationPresenter passwordcalibration = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericPasswordCalibrationPresenter>("presenter:changePassword");

                    if (passwordcalibration == null)
                    {
                        passwordcalibration = new Dorvodor.Presenter.Generic.Presenters.GenericPasswordCalibrationPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(passwordcalibration, "presenter:changePassword");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:enterPassword":
                {
                    GenericEnterPasswordView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericEnterPasswordView>("view:enterPassword");
                    Dorvodor.Presenter.Generic.Presenters.GenericEnterPasswordPresenter passwordEntry = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericEnterPasswordPresenter>("presenter:enterPassword");

                    if (passwordEntry == null)
                    {
                        passwordEntry = new Dorvodor.Presenter.Generic.Presenters.GenericEnterPasswordPresenter(this.Module, previousView, CommonRoot.HtmlInfoText,CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(passwordEntry, "presenter:enterPassword");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericProgressBar":
                {
                    GenericProgressBarTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericProgressBarTestView>("view:genericProgressBar");
                    Dorvodor.Presenter.Generic.Presenters.GenericProgressBarTestPresenter progreesBar = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericProgressBarTestPresenter>("presenter:genericProgressBar");

                    if (progreesBar == null)
                    {
                        progreesBar = new Dorvodor.Presenter.Generic.Presenters.GenericProgressBarTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(progreesBar, "presenter:genericProgressBar");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:changeStringParameter":
                {
                    GenericStringCalibrationView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericStringCalibrationView>("view:changeStringParameter");
                    Dorvodor.Presenter.Generic.Presenters.GenericStringCalibrationPresenter stringChange = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.GenericStringCalibrationPresenter>("presenter:changeStringParameter");
                    if (stringChange == null)
                    {
                        stringChange = new Dorvodor.Presenter.Generic.Presenters.GenericStringCalibrationPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(stringChange, "presenter:changeStringParameter");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericCylinderCutout":
                {
                    GenericInjectorCutoutView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericInjectorCutoutView>("view:genericCylinderCutout");
                    Dorvodor.Presenter.Generic.Presenters.InjectorCutoutPresenter injectorCutout = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.InjectorCutoutPresenter>("presenter:genericCylinderCutout");
                    if (injectorCutout == null)
                    {
                        injectorCutout = new Dorvodor.Presenter.Generic.Presenters.InjectorCutoutPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(injectorCutout, "presenter:genericCylinderCutout");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:lampTestView":
                {
                    GenericLampTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericLampTestView>("view:lampTestView");
                    Dorvodor.Presenter.Generic.Presenters.LampTestPresenter lampTest = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.LampTestPresenter>("presenter:lampTestView");
                    if (lampTest == null)
                    {
                        lampTest = new Dorvodor.Presenter.Generic.Presenters.LampTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(lampTest, "presenter:lampTestView");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericMultiTest":
                {
                    GenericMultiTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericMultiTestView>("view:genericMultiTest");
                    Dorvodor.Presenter.Generic.Presenters.MultiTestPresenter multi = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.MultiTestPresenter>("presenter:genericMultiTest");

                    if (multi == null)
                    {
                        multi = new Dorvodor.Presenter.Generic.Presenters.MultiTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(multi, "presenter:genericMultiTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericNumericTest":
                {
                    GenericNumericTickTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericNumericTickTestView>("view:genericNumericTest");
                    Dorvodor.Presenter.Generic.Presenters.NumericTickTestPresenter numerical = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.NumericTickTestPresenter>("presenter:genericNumericTest");

                    if (numerical == null)
                    {
                        numerical = new Dorvodor.Presenter.Generic.Presenters.NumericTickTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(numerical, "presenter:genericNumericTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:genericProceduralTest":
                {
                    GenericProceduralTestsView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericProceduralTestsView>("view:genericProceduralTest");
                    Dorvodor.Presenter.Generic.Presenters.ProceduralTestsPresenter procedural = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.ProceduralTestsPresenter>("presenter:genericProceduralTest");

                    if (procedural == null)
                    {
                        procedural = new Dorvodor.Presenter.Generic.Presenters.ProceduralTestsPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(procedural, "presenter:genericProceduralTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:compressionGraphTest":
                {
                    GenericRelativeCompressionView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericRelativeCompressionView>("view:compressionGraphTest");
                    Dorvodor.Presenter.Generic.Presenters.RelativeCompressionPresenter relativeGraph = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.RelativeCompressionPresenter>("presenter:compressionGraphTest");
                    if (relativeGraph == null)
                    {
                        // Unlike most cases, this presenter is built without
                        // CommonRoot.AssociatedParameterDatapoints.
                        relativeGraph = new Dorvodor.Presenter.Generic.Presenters.RelativeCompressionPresenter(this.Module, previousView, CommonRoot.HtmlInfoText);
                        RootWorkItem.Items.Add(relativeGraph, "presenter:compressionGraphTest");
                    }

                    smartPart = previousView;
                    break;
                }

                case "view:variableArgumentListTest":
                {
                    GenericVariableArgumentListView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericVariableArgumentListView>("view:variableArgumentListTest");
                    Dorvodor.Presenter.Generic.Presenters.VariableArgumentListPresenter varTest = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.VariableArgumentListPresenter>("presenter:variableArgumentListTest");

                    if (varTest == null)
                    {
                        varTest = new Dorvodor.Presenter.Generic.Presenters.VariableArgumentListPresenter(this.Module, previousView, CommonRoot.HtmlInfoText, CommonRoot.AssociatedParameterDatapoints);
                        RootWorkItem.Items.Add(varTest, "presenter:variableArgumentListTest");
                    }
                    
                    smartPart = previousView;
                    break;
                }

                case "view:genericSequenceTest":
                {
                    GenericWheelSequenceTestView previousView = RootWorkItem.SmartParts.GetOrCreate<GenericWheelSequenceTestView>("view:genericSequenceTest");
                    // The handler is removed before it is added because the cached view survives
                    // between visits. Removing a handler that is not attached does nothing, so
                    // after three visits PluginRoot.view_StartTestButtonClicked is attached once,
                    // not three times.
                    previousView.StartTestButtonClicked -= new EventHandler(PluginRoot.view_StartTestButtonClicked);
                    previousView.StartTestButtonClicked += new EventHandler(PluginRoot.view_StartTestButtonClicked);

                    Dorvodor.Presenter.Generic.Presenters.MirabexWheelSequenceTestPresenter testPresenter = RootWorkItem.Items.Get<Dorvodor.Presenter.Generic.Presenters.MirabexWheelSequenceTestPresenter>("presenter:genericSequenceTest");

                    if (testPresenter == null)
                    {
                        // Like the relative compression case, this constructor takes no
                        // AssociatedParameterDatapoints.
                        testPresenter = new Dorvodor.Presenter.Generic.Presenters.MirabexWheelSequenceTestPresenter(this.Module, previousView, CommonRoot.HtmlInfoText);
                        RootWorkItem.Items.Add(testPresenter, "presenter:genericSequenceTest");
                    }

                    smartPart = previousView;
                    break;
                }
            }

            // Runs only when a local case matched. A base-handled key has already returned, and an
            // unknown key leaves smartPart null.
            if (smartPart != null) this.Workspace.Show(smartPart);
        }

        /// <summary>
        /// Acts only when at least two smart parts are open, so the last remaining view is never
        /// closed this way.
        /// </summary>
        public void NavigateBack()
        {
            if (Workspace.SmartParts.Count > 1)
            {
                // Despite its name, previous is the currently shown part: the last entry of
                // SmartParts.
                var previous = Workspace.SmartParts.Last();
                Workspace.Close(previous);

                // Select previous SmartPart after closing current SmartPart.
                var visible = Workspace.SmartParts.Last();
                // With open parts A, B, C: C is closed, and then the new last entry, B, is shown.
                Workspace.Show(visible);
            }
        }

        /// <summary>
        /// Looks through RootWorkItem.Workspaces for the entry whose value is this exact workspace
        /// object. IWorkspace is an interface, so == here compares references. The first match
        /// wins.
        /// </summary>
        string FindWorkspaceId(IWorkspace workspace)
        {
            string result = null;

            foreach (var ws in RootWorkItem.Workspaces)
            {
                if (ws.Value == workspace)
                {
                    result = ws.Key;
                    break;
                }
            }

            // null when the workspace was never registered in RootWorkItem.Workspaces.
            return result;
        }

        /// <summary>
        /// Calls to this method are removed when DEBUG is not defined, so it costs nothing in other
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        void OutputBackStack(IWorkspace workspace)
        {
            var workspaceId = this.FindWorkspaceId(workspace);
            var builder = new StringBuilder();

            // A null id from FindWorkspaceId formats as empty, giving "BackStack []: ".
            builder.AppendFormat("BackStack [{0}]: ", workspaceId);
            // Lists parts oldest first, each followed by ", ". For A and B this gives "BackStack
            // [id]: A, B, ", including the trailing separator.
            foreach (var smartPart in workspace.SmartParts)
            {
                builder.Append(smartPart.ToString());
                builder.Append(", ");
            }
        }
        #endregion

        #region Navigation Item
        /// <summary>
        /// Pairs a view key with an optional argument. Equality and hashing use only the view key,
        /// so two items for the same view with different arguments count as equal.
        /// </summary>
        private class NavigationItem
        {
            string view;
            object argument;

            public NavigationItem(String view) : this(view, null)
            {
            }

            public NavigationItem(String view, object argument)
            {
                // A null view is refused because GetHashCode calls view.GetHashCode and would
                // otherwise throw later.
                if (view == null) throw new ArgumentNullException();

                this.view = view;
                this.argument = argument;
            }

            public String View
            {
                get
                {
                    return this.view;
                }
            }

            public object Argument
            {
                get
                {
                    return this.argument;
                }
            }

            /// <summary>
            /// An object that is not a NavigationItem is never equal. argument is ignored, to match
            /// GetHashCode.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null) return false;

                NavigationItem navigationItem = obj as NavigationItem;
                if (navigationItem == null) return false;

                return navigationItem.view == this.view;
            }

            /// <summary>
            /// Hashes the view key alone, which keeps equal items (same view) in the same hash
            /// bucket whatever their arguments.
            /// </summary>
            public override int GetHashCode()
            {
                return this.view.GetHashCode();
            }

            /// <summary>
            /// A null argument formats as empty, for example "View = view:lampTestView, Argument =
            /// ".
            /// </summary>
            public override String ToString()
            {
                return String.Format("View = {0}, Argument = {1}", this.view, this.argument);
            }

            /// <summary>
            /// ReferenceEquals first makes two nulls equal. The casts to object then test for null
            /// without calling this operator again, which would recurse forever.
            /// </summary>
            public static bool operator==(NavigationItem item1, NavigationItem item2)
            {
                if (Object.ReferenceEquals(item1, item2)) return true;

                if ((object)item1 == null || (object)item2 == null) return false;

                return item1.view == item2.view;
            }

            /// <summary>
            /// Defined through == so the two operators can never disagree.
            /// </summary>
            public static bool operator!=(NavigationItem item1, NavigationItem item2)
            {
                return !(item1 == item2);
            }
        }
        #endregion
    }
}
