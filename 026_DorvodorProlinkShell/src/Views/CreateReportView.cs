/*
 * Lets the user tick which report sections to include, keeps datapoints subscribed for the
 * selected category and the quick list, and builds a DefaultReport when Print is pressed.
 * OnActivated re-subscribes only when the module service's selected category has changed, and it
 * records when it did so. GetReport is handed to the print service as a callback. It reads the
 * checkboxes through IsChecked, which marshals to the UI thread when needed, and shows progress
 * text through Invoke. Before reading live values it waits in DelayBeforeUpdate until five seconds
 * after the last subscription.
 */
using OpenNETCF.IoC;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Reports;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CheckBoxEx = Dorvodor.CE.Windows.Forms.CheckBoxEx;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class CreateReportView : ProlinkView
    {
        /// <summary>
        /// Matches IsChecked's signature, so IsChecked can pass itself to Control.Invoke.
        /// </summary>
        private delegate Boolean IsCheckedDelegate(CheckBoxEx control);
        /// <summary>
        /// Milliseconds, compared against Environment.TickCount in DelayBeforeUpdate.
        /// </summary>
        private const Int32 ParameterUpdateDelay = 5000;
        /// <summary>
        /// Environment.TickCount taken at the end of SubscribePrintDatapoints, and zero before the
        /// first subscription.
        /// </summary>
        private Int32 subscribedStartTime;
        /// <summary>
        /// Category last copied from ModuleService in OnActivated; while it is null the Parameters
        /// checkbox cannot stay checked.
        /// </summary>
        private Category selectedCategory;
        /// <summary>
        /// One bitmap instance is shared by all eight checkboxes and disposed once in Dispose.
        /// </summary>
        private Bitmap checkBoxCheckedImage;
        private Bitmap checkBoxUncheckedImage;

        public CreateReportView() : base()
        {
            this.InitializeComponent();

            // Controls keep their designer resources unless the culture is not the default one.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            // Each checkbox shows the unchecked bitmap as its background and uses the checked
            // bitmap as its FlatAppearance checked image.
            this.checkBoxCheckedImage = Properties.Resources.Checkbox_Checked;
            this.checkBoxUncheckedImage = Properties.Resources.Checkbox_Unchecked;
            checkBoxExCalibrations.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExCalibrations.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExEvents.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExEvents.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExFaults.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExFaults.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExParameters.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExParameters.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExQuickList.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExQuickList.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExSystemDetails.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExSystemDetails.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExTripData.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExTripData.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
            checkBoxExVehicleInfo.BackgroundImage = this.checkBoxUncheckedImage;
            checkBoxExVehicleInfo.FlatAppearance.CheckedImage = this.checkBoxCheckedImage;
        }

        /// <summary>
        /// These properties are filled by the IoC container after construction, so the constructor
        /// cannot use them.
        /// </summary>
        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private Common.IOwnerSettings OwnerSettings { get; set; }

        [ServiceDependency]
        private IPrintReportService PrintReportService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        [ServiceDependency]
        private Dorvodor.IQ.Xvds.XvdsClient XvdsClient { get; set; }

        #region IView

        /// <summary>
        /// Execute when the form is activated
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            // This is a reference comparison. When the user returns with the same category, the
            // subscriptions and subscribedStartTime stay as they were, so DelayBeforeUpdate does
            // not wait again.
            if (this.selectedCategory != ModuleService.SelectedDataCategory)
            {
                this.selectedCategory = ModuleService.SelectedDataCategory;
                // Unsubscribe all the current datapoints
                UnsubscribeCurrentDatapoints();
                //Subscribe to new datapoints
                SubscribePrintDatapoints();
            }

            // Runs on every activation, so the Events availability and the parameters label are
            // refreshed even when the category is unchanged.
            UpdateView();
        }

        #endregion

        /// <summary>
        /// Called from a thread other than the control's, this re-enters itself on the UI thread
        /// through Invoke and unboxes the result; on the UI thread it reads Checked directly.
        /// </summary>
        private Boolean IsChecked(CheckBoxEx control)
        {
            if (control.InvokeRequired)
            {
                IsCheckedDelegate checkedDelegate = new IsCheckedDelegate(IsChecked);
                return (Boolean)this.Invoke(checkedDelegate, control);
            }
            else return control.Checked;
        }

        private void UpdateView()
        {
            // Disabling the Events checkbox does not clear its Checked state, and GetReport reads
            // only Checked.
            Boolean containsEvents = ContainsEvents();
            this.checkBoxExEvents.Enabled = containsEvents;
            this.labelExEvents.Enabled = containsEvents;
            // Print is enabled as soon as any checkbox on the view is checked.
            this.buttonPrint.Enabled = SelectionsMade();

            String categoryDescription = String.Empty;

            // Only a Normal category produces the module-and-description text; a null category or
            // any other type falls back to the default string, which is then formatted into
            // Print_Parameters.
            if (this.selectedCategory != null && selectedCategory.Type == CategoryType.Normal)
            {
                categoryDescription = String.Format(CustomResourceManager.Instance.Culture, Strings.Print_CategorySelected, selectedCategory.Module.Name, selectedCategory.Description);
            }
            else
            {
                categoryDescription = Strings.Print_CategoryDefault;
            }

            this.labelExParameters.Text = String.Format(CustomResourceManager.Instance.Culture, Strings.Print_Parameters, categoryDescription);
        }

        #region Control Events

        private void buttonBack_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The print service decides when the GetReport callback runs.
            PrintReportService.Start(GetReport);
        }

        private void buttonSelectParams_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("SelectCategory");
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Shared handler for all eight checkboxes. Parameters is forced back off with a
            // message while no category is selected.
            if (this.checkBoxExParameters.Checked && this.selectedCategory == null)
            {
                this.checkBoxExParameters.Checked = false;
                MessageBoxEx.Show(Strings.Print_MustSelectCategory, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            UpdateView();
        }

        /// <summary>
        /// Each label click flips its paired checkbox, so the label also acts as a tap target for
        /// that box.
        /// </summary>
        private void labelExVehicleInfo_Click(object sender, EventArgs e)
        {
            this.checkBoxExVehicleInfo.Checked = !this.checkBoxExVehicleInfo.Checked;
        }

        private void labelExFaults_Click(object sender, EventArgs e)
        {
            this.checkBoxExFaults.Checked = !this.checkBoxExFaults.Checked;
        }

        private void labelExEvents_Click(object sender, EventArgs e)
        {
            this.checkBoxExEvents.Checked = !this.checkBoxExEvents.Checked;
        }

        private void labelExParameters_Click(object sender, EventArgs e)
        {
            this.checkBoxExParameters.Checked = !this.checkBoxExParameters.Checked;
        }

        private void labelExQuickList_Click(object sender, EventArgs e)
        {
            this.checkBoxExQuickList.Checked = !this.checkBoxExQuickList.Checked;
        }

        private void labelExSystemDetails_Click(object sender, EventArgs e)
        {
            this.checkBoxExSystemDetails.Checked = !this.checkBoxExSystemDetails.Checked;
        }

        private void labelExTripData_Click(object sender, EventArgs e)
        {
            this.checkBoxExTripData.Checked = !this.checkBoxExTripData.Checked;
        }

        private void labelExCalibrations_Click(object sender, EventArgs e)
        {
            this.checkBoxExCalibrations.Checked = !this.checkBoxExCalibrations.Checked;
        }

        #endregion

        /// <summary>
        /// This is a workaround to ensure that we give the first call enough time to update any parameters.
        /// It also allows the other parameters to update in the background.
        /// </summary>
        private void DelayBeforeUpdate()
        {
            // The delay is the current time minus the deadline. For example, with a subscription
            // at 10,000 and a call at 12,000, the delay is 12,000 − 15,000 = −3,000, so the thread
            // sleeps 3,000 ms. A call at 16,000 gives +1,000 and no sleep.
            Int32 delay = Environment.TickCount - (this.subscribedStartTime + ParameterUpdateDelay);
            if (delay < 0)
            {
                System.Threading.Thread.Sleep(delay * -1);
            }
        }

        private IReport GetReport()
        {
            // Sections are filled in a fixed order. Each checked section first shows its progress
            // text on the UI thread and then fetches its data.
            DefaultReport report = new DefaultReport();

            if ( IsChecked( checkBoxExCalibrations) )
            {
                List<Datapoint> calibrations = new List<Datapoint>();


                // Only modules with NeedsGuiSupport are asked for calibration data.
                IEnumerable<Module> modulesThatNeedCalData = this.XvdsClient.Modules.Where(o => o.NeedsGuiSupport);

                foreach(Module module in modulesThatNeedCalData)
                {
                    base.Invoke(new Action(() => this.TaskDialogService.Show(String.Format(Strings.Print_GettingCalibrationData, module.Name))));

                    // An ApplicationException from one module is only logged, so the remaining
                    // modules are still collected; other exception types propagate out of
                    // GetReport.
                    try
                    {
                        IList<Datapoint> calData = ModuleService.GetCalibrationDatapoints(module);
                        calibrations.AddRange(calData);
                    }
                    catch (ApplicationException exception)
                    {
                        System.Diagnostics.Debug.WriteLine("This module probably doesn't support retrieval of calibration data. Exception:\n" + exception);
                    }
                }

                report.Calibrations = calibrations;
            }

            // "Other" statements
            base.Invoke(new Action(() =>
                this.TaskDialogService.Show(Strings.Print_GettingDeviceInformation)
                ));

            // Owner, vehicle id and VIN are set whatever the checkboxes say.
            report.Owner = this.OwnerSettings.Owner;
            report.VehicleId = this.ModuleService.VehicleId;
            report.Vin = this.ModuleService.Vin;

            if (IsChecked(checkBoxExVehicleInfo))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingVehicleInformation)
                ));

                report.VehicleInfo = this.ModuleService.GetVehicleInfoDatapoints();
            }

            if (IsChecked(checkBoxExFaults))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingFaultCodes)
                ));

                // Faults and events come from the same FaultCodes lists, split by IsEvent, and are
                // gathered from every module, not only NeedsGuiSupport ones.
                List<FaultCode> faults = new List<FaultCode>();
                foreach (Module module in this.XvdsClient.Modules)
                {
                    IEnumerable<FaultCode> moduleFaults = module.FaultCodes.Where(f => !f.IsEvent);
                    faults.AddRange(moduleFaults);
                }

                report.Faults = faults;
            }

            if (IsChecked(checkBoxExEvents))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingEventCodes)
                ));

                List<FaultCode> events = new List<FaultCode>();
                foreach (Module module in this.XvdsClient.Modules)
                {
                    IEnumerable<FaultCode> moduleEvents = module.FaultCodes.Where(f => f.IsEvent);
                    events.AddRange(moduleEvents);
                }

                report.Events = events;
            }

            if (IsChecked(checkBoxExParameters))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingParameters)
                ));

                // The checkbox handler keeps this box unchecked while selectedCategory is null.
                // The read asks for current values and units, with the same arguments as
                // SubscribeCategoryDatapoints.
                DelayBeforeUpdate();
                IList<Datapoint> datapoints = this.selectedCategory.GetDatapoints(DatapointAttributes.CurrentValue | DatapointAttributes.Units, true, true);

                report.Parameters = datapoints;
            }

            if (IsChecked(checkBoxExQuickList))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingQuickListParameters)
                ));

                // If the Parameters section already waited past the deadline, this second call
                // returns at once.
                DelayBeforeUpdate();
                // Every quick-list item is cast to ProlinkQuickListItem; any other item type
                // throws InvalidCastException here. Each datapoint's current value is then
                // refreshed before it goes into the report.
                IList<Datapoint> quickListDatapoints = QuickList.Instance.Select(i => ((ProlinkQuickListItem)i).Datapoint).ToList();
                UpdateParameterValues(quickListDatapoints);
                report.QuickListParameters = quickListDatapoints;
            }

            if (IsChecked(checkBoxExTripData))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingTripData)
                ));

                report.TripData = this.ModuleService.GetTripDatapoints();
            }

            if (IsChecked(checkBoxExSystemDetails))
            {
                base.Invoke(new Action(() =>
                    this.TaskDialogService.Show(Strings.Print_GettingSystemDetails)
                ));

                report.SystemDetails = this.ModuleService.GetSystemDetails();
                // Installed applications are ordered by VehicleApplicationComparer before they are
                // stored.
                List<VehicleApplication> apps = ActivationCodeManager.GetInstalledApplications().ToList();
                apps.Sort( new VehicleApplicationComparer() );
                report.InstalledApplications = apps;
            }

            return report;
        }

        #region Datapoint Subscription

        /// <summary>
        /// Subscribe to provided category datapoints
        /// </summary>
        /// <param name="category">Category to subscribe</param>
        private void SubscribeCategoryDatapoints(Category category)
        {            
            // Null and non-Normal categories subscribe nothing. For a Normal category, Select is
            // called before its module subscribes the list.
            if (category != null && category.Type == CategoryType.Normal)
            {
                IList<Datapoint> datapoints = category.GetDatapoints(DatapointAttributes.CurrentValue | DatapointAttributes.Units, true, true);
                category.Select();
                category.Module.SubscribeDatapoints(datapoints);
            }
        }

        /// <summary>
        /// Subscribe to datapoints needed for printing
        /// </summary>
        private void SubscribePrintDatapoints()
        {
            SubscribeCategoryDatapoints(this.selectedCategory);

            // This is the same projection GetReport uses, so the subscribed quick-list datapoints
            // are the ones later printed.
            IList<Datapoint> quickListDatapoints = QuickList.Instance.Select(i => ((ProlinkQuickListItem)i).Datapoint).ToList();

            foreach (Datapoint datapoint in quickListDatapoints)
            {
                datapoint.Subscribe();
            }

            // Stamped after all subscriptions are issued; DelayBeforeUpdate measures its five
            // seconds from here.
            this.subscribedStartTime = Environment.TickCount;
        }

        /// <summary>
        /// Unsubscribe all module datapoints
        /// </summary>
        private void UnsubscribeCurrentDatapoints()
        {
            // Clears every module's subscriptions, including quick-list ones, which
            // SubscribePrintDatapoints restores. Dispose also calls this.
            foreach (Module module in this.XvdsClient.Modules)
            {
                module.UnsubscribeDatapoints();
            }
        }
        #endregion

        private Boolean SelectionsMade()
        {
            // Scans only the view's direct children and stops at the first checked CheckBoxEx.
            foreach (Control control in this.Controls)
            {           
                CheckBoxEx checkbox = control as CheckBoxEx;

                if (checkbox != null && checkbox.Checked)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateParameterValues(IList<Datapoint> datapoints)
        {
            // A null list is ignored rather than iterated.
            if (datapoints == null) return;

            foreach (Datapoint datapoint in datapoints)
            {
                datapoint.UpdateAttributes(DatapointAttributes.CurrentValue);
            }
        }

        private Boolean ContainsEvents()
        {
            foreach (Module module in this.XvdsClient.Modules)
            {
                // Modules whose Handle is zero are skipped. Events count only for a module with
                // NeedsGuiSupport and at least one event group.
                if (module.Handle == 0) continue;

                if( module.NeedsGuiSupport && module.EventGroups.Count > 0 )
                    return true;
            }

            return false;

        }
    }
}
