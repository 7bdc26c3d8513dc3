/*
 * Adapts the shared CommonRoot plugin base to this module family, and each override handles one
 * step of setting up a test. GetAssociatedCategoryId reads a category id from a parsed record, and
 * SetupAssociatedParameterDatapoints uses that id to build the datapoint list for the test.
 * CreateTest validates its control id, registers a NavigationWorkflow, opens the matching view and
 * stores that view's presenter in the inherited presenter field. A later call removes that
 * presenter before it fetches the next one. SetPreconditions turns a semicolon-separated token
 * string into AddPrecondition calls on the current Module.
 */
#region Using Directives
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.Ultra.Plugin.Base;
using Dorvodor.Presenter.Generic;
using Dorvodor.Presenter.Generic.Presenters;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using OpenNETCF.IoC;
using OpenNETCF.IoC.CE;
using OpenNETCF.IoC.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
#endregion

namespace Dorvodor.Prolink.Common
{
    public class PluginRoot : CommonRoot
    {

        /// <summary>
        /// Ignores the record's fields and always sets the inherited testId to 0.
        /// </summary>
        public override void GetTestID(ref string[] fields) {
            // Common fields
            testId = 0;
        }



        /// <summary>
        /// Returns 0 to mean "no associated category". Index 3 must exist, or the array access
        /// throws. A null entry throws at Trim.
        /// </summary>
        public override int GetAssociatedCategoryId(int controlId, ref string[] fields)
        {
            // MIRABEX does not use 'null'
            if (string.IsNullOrEmpty(fields[3].Trim()))
                return 0;
            int assocCatId;
            // A value TryParse accepts, such as "12", is returned as 12; otherwise the result is
            // 0, like the blank case above.
            if (ParseHelper.TryParse(fields[3], out assocCatId))
                return assocCatId;
            else
                return 0;
        }

        /// <summary>
        /// Never returns null. When neither the category nor the quick list supplies anything, the
        /// empty list created first is returned.
        /// </summary>
        public override List<Datapoint> SetupAssociatedParameterDatapoints(int controlId, int assocCatId)
        {
            var datapoints = new List<Datapoint>();

            IEnumerable<Datapoint> list = null;

            // An id of 0, as returned by GetAssociatedCategoryId for blank or unparsable input,
            // skips the category lookup entirely.
            if (assocCatId != 0)
            {
                list = Module.GetCategoryById(assocCatId).GetDatapoints();
            }

            // Lazy query: it runs only when the list is enumerated. That happens at Any() and
            // again at ToList(), so CreateDatapoint can run on each pass for matching QuickList
            // items. Only items whose ModuleHandle equals the current module's handle are kept.
            var quickListDatapoints = QuickList.Instance
                                 .Where(item => item.ModuleHandle == Module.Handle)
                                 .Select(quickListItem =>
                                     Module.CreateDatapoint((uint)quickListItem.VdsId));

            if (list != null)
            {
                // Union keeps category datapoints first and drops quick-list datapoints that
                // Datapoint's equality treats as already present.
                list = list.Union(quickListDatapoints);
            }
            else
            {
                list = quickListDatapoints;
            }

            if (list.Any())
            {
                datapoints = list.ToList();
            }

            return datapoints;
           
        }
        /// <summary>
        /// The testId argument is not read here. Validation happens before any state changes, so a
        /// bad module or control id leaves the previous presenter in place.
        /// </summary>
        public override void CreateTest(Module module, int controlId, uint testId)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            // Only values declared in ControlId pass. A declared value with no case below still
            // clears the old presenter and registers a workflow, but leaves presenter null.
            if (!Enum.IsDefined(typeof(ControlId), controlId))
                throw new ArgumentOutOfRangeException("controlId");

            // The earlier presenter is taken out of RootWorkItem.Items so that only the presenter
            // of the latest test stays registered.
            if (presenter != null)
            {
                RootWorkItem.Items.Remove(presenter);
                presenter = null;
            }

            // A new NavigationWorkflow is built and registered on every call. If Parent is not an
            // IWorkspace, the "as" cast passes null.
            var navController = new NavigationWorkflow(this.Parent as IWorkspace, module);
            ApplicationController.Register(navController);

            var ctrl = (ControlId)controlId;
            switch (ctrl)
            {
                // Each case follows the same pattern: navigate to "view:x", then fetch the
                // presenter stored under "presenter:x". The two keys must stay paired when a case
                // is added.
                case ControlId.AftHistoricalActiveCodeTest:
                    ApplicationController.NavigateTo("view:aftHistory");
                    presenter = RootWorkItem.Items.Get<AftHistoryPresenter>("presenter:aftHistory");
                    break;
                case ControlId.AftMaintenanceTest:
                    ApplicationController.NavigateTo("view:aftMaintenance");
                    presenter = RootWorkItem.Items.Get<AftMaintenancePresenter>("presenter:aftMaintenance");
                    break;
                case ControlId.CompressionPerformanceTest:
                    ApplicationController.NavigateTo("view:compressionPerformanceTest");
                    presenter = RootWorkItem.Items.Get<CompressionPerformancePresenter>("presenter:compressionPerformanceTest");
                    break;
                case ControlId.EnumerationTest:
                    ApplicationController.NavigateTo("view:genericEnumerationTest");
                    presenter = RootWorkItem.Items.Get<EnumerationTestPresenter>("presenter:genericEnumerationTest");
                    break;
                case ControlId.GearCommandTest:
                    ApplicationController.NavigateTo("view:gearCommandTest");
                    presenter = RootWorkItem.Items.Get<GearCommandedViewPresenter>("presenter:gearCommandTest");
                    break;				
                case ControlId.EnumCalibration:
                    ApplicationController.NavigateTo("view:enumerationCalibView");
                    presenter = RootWorkItem.Items.Get<GenericEnumCalibrationPresenter>("presenter:enumerationCalibView");
                    break;              
                case ControlId.IntegerCalibration:
                    ApplicationController.NavigateTo("view:numericCalibrationView");
                    presenter = RootWorkItem.Items.Get<GenericNumericCalibrationPresenter>("presenter:numericCalibrationView");
                    break;
                case ControlId.PassWordCalibration:
                    ApplicationController.NavigateTo("view:changePassword");
                    presenter = RootWorkItem.Items.Get<GenericPasswordCalibrationPresenter>("presenter:changePassword");
                    break;
                case ControlId.EnterPassword:
                    ApplicationController.NavigateTo("view:enterPassword");
                    presenter = RootWorkItem.Items.Get<GenericEnterPasswordPresenter>("presenter:enterPassword");
                    break;
                case ControlId.GenericProgressBarTest:
                    ApplicationController.NavigateTo("view:genericProgressBar");
                    presenter = RootWorkItem.Items.Get<GenericProgressBarTestPresenter>("presenter:genericProgressBar");
                    break;                                 
                case ControlId.StringCalibration:
                    ApplicationController.NavigateTo("view:changeStringParameter");
                    presenter = RootWorkItem.Items.Get<GenericStringCalibrationPresenter>("presenter:changeStringParameter");
                    break;
                case ControlId.CylinderCutout:
                    ApplicationController.NavigateTo("view:genericCylinderCutout");
                    presenter = RootWorkItem.Items.Get<InjectorCutoutPresenter>("presenter:genericCylinderCutout");
                    break;
                case ControlId.MultiTest:
                    ApplicationController.NavigateTo("view:genericMultiTest");
                    presenter = RootWorkItem.Items.Get<MultiTestPresenter>("presenter:genericMultiTest");
                    break;
                case ControlId.LightingTest:
                    ApplicationController.NavigateTo("view:lampTestView");
                    presenter = RootWorkItem.Items.Get<LampTestPresenter>("presenter:lampTestView");
                    break;
                // Both numeric control ids open the same view and presenter.
                case ControlId.NumericTest:
                case ControlId.GenericNumericTest:
                    ApplicationController.NavigateTo("view:genericNumericTest");
                    presenter = RootWorkItem.Items.Get<NumericTickTestPresenter>("presenter:genericNumericTest");
                    break;
                case ControlId.ProceduralTest:
                    ApplicationController.NavigateTo("view:genericProceduralTest");
                    presenter = RootWorkItem.Items.Get<ProceduralTestsPresenter>("presenter:genericProceduralTest");
                    break;
                case ControlId.CompressionGraphTest:
                    ApplicationController.NavigateTo("view:compressionGraphTest");
                    presenter = RootWorkItem.Items.Get<RelativeCompressionPresenter>("presenter:compressionGraphTest");
                    break;
                case ControlId.GenericSequenceTest:
                    ApplicationController.NavigateTo("view:genericSequenceTest");
                    presenter = RootWorkItem.Items.Get<MirabexWheelSequenceTestPresenter>("presenter:genericSequenceTest");
                    break;
                // The plain and extended variable argument list ids share one view and presenter.
                case ControlId.VariableArgumentList:                   
                case ControlId.VariableArgumentListEx:
                    ApplicationController.NavigateTo("view:variableArgumentListTest");
                    presenter = RootWorkItem.Items.Get<VariableArgumentListPresenter>("presenter:variableArgumentListTest");
                    break;
            }

        }
       

        
        /// <summary>
        /// Static handler that only sets the hidePreconditionService flag to true. Nothing in this
        /// class sets it back to false.
        /// </summary>
        public static void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            hidePreconditionService = true;
        }


        // Sets up global preconditions
        public override void SetPreconditions(string preconditions) {
            // Tokens are matched exactly and case-sensitively, with no trimming. For "KOEO; KOER"
            // only "KOEO" applies, because " KOER" matches no case. Unknown tokens are ignored,
            // and a repeated token calls AddPrecondition again. A null string throws at Split.
            string[] configurations = preconditions.Split(';');
            foreach (string config in configurations) {
                switch (config) {
                    case "KOEO":                      
                        // Key on, engine off: engine speed must equal 0.
                        AddPrecondition(Udi.Rpm, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Equal, "0");
                        break;
                    case "KOER":
                        // Key on, engine running: engine speed must be at least 400.
                        AddPrecondition(Udi.Rpm, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.GreaterEqual, "400");
                        break;
                    case "VehicleNotMoving":
                        // Both speed datapoints get the same check, each with two "0.0" values.
                        AddPrecondition(Udi.VehicleSpeed, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Equal, "0.0", "0.0");
                        AddPrecondition(Udi.VehicleSpeed2, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Equal, "0.0", "0.0");
                        break;
                    case "VehicleStopped":
                        AddPrecondition(Udi.ParkingBrakeSwitch, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Equal, "0");
                        break;
                    case "VehicleSpeedLess5mph":
                        // Default threshold: with units other than RPM, KPH or MPH, it stays 0 and
                        // the Less check uses "0".
                        double value5Mph = 0;
                        // The datapoint is looked up on the current Module by its Udi id.
                        Datapoint vehicleSpeed = Module.GetDatapoint(Udi.VehicleSpeed);
                        // A missing vehicle speed datapoint skips only this token; tokens after
                        // this one in the list are still processed.
                        if (vehicleSpeed == null)
                            break;
                        // Units are refreshed before they are compared, so the threshold follows
                        // the datapoint's current units.
                        vehicleSpeed.UpdateAttributes(DatapointAttributes.Units);
                        // The comparison ignores case, so "mph" and "Mph" both match.
                        if (vehicleSpeed.Units.ToUpper() == "RPM")
                            value5Mph = 15;   
                        else
                        {  if (vehicleSpeed.Units.ToUpper() == "KPH" || vehicleSpeed.Units.ToUpper() == "MPH")
                        {
                            // Example: KPH units with a non-SAE module gives 8.45, so both speed
                            // datapoints must be less than "8.45". MPH units with SAE gives 5.
                            if (Module.UnitType == UnitType.SAE)
                                value5Mph = 5;
                            else
                                value5Mph = 8.45;
                        }
                        }
                        // The same threshold string is applied to both speed datapoints.
                        AddPrecondition(Udi.VehicleSpeed, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Less, value5Mph.ToString());
                        AddPrecondition(Udi.VehicleSpeed2, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Less, value5Mph.ToString());
                        break;
                    case "VehCheckStatusPositive":
                        // The raw datapoint id is passed as written, with the value compared as
                        // the text "True".
                        AddPrecondition(3506, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Equal, "True");
                        break;
                    case "CoolantTempAbove176":
                        // Two threshold values are passed, "176" and "80"; AddPrecondition
                        // receives both.
                        AddPrecondition(Udi.CoolantTemp, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.GreaterEqual, "176", "80");
                        break;
                    case "AirCoolerOutletTempAbove61":
                        // Like the coolant case, this uses the raw id 3507 with two values, "61"
                        // and "16".
                        AddPrecondition(3507, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.GreaterEqual, "61", "16");
                        break;
                    case "RPMbelow400":
                        // Inverse of KOER: engine speed must stay below 400.
                        AddPrecondition(Udi.Rpm, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.Less, "400");
                        break;
                    case "SystemVoltageHi":
                        // System voltage must be at least 9.
                        AddPrecondition(Udi.SystemVoltage, Dorvodor.Presenter.Plugin.Base.Model.TriggerType.GreaterEqual, "9");
                        break;
                }
            }
        }


  /// <summary>
  /// Empty override: nothing is shown when a caution dialog command arrives, whatever its fields
  /// contain.
  /// </summary>
  public override void HandleShowCautionDialogCommand(string[] fields)
        {
            /* No Caution dialogs in the MIRABEX implementation */
        }

}


}
