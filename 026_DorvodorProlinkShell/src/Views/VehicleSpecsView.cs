/*
 * Shows the vehicle information datapoints from the module service as a two-column read-only list
 * grouped under module headers, and prints them as a report. Each activation rebuilds the list
 * from scratch. The print button hands GetReport to the print service, which builds a report from
 * fresh module-service data plus the owner settings. The service properties are filled by the IoC
 * container rather than set in code.
 */
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Reports;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Common;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// View which shows the vehicle information.
    /// </summary>
    internal partial class VehicleSpecsView : ProlinkView
    {
        public VehicleSpecsView()
        {
            InitializeComponent();

            // Controls are relocalized only when a non-default culture is active; otherwise the
            // designer resources stay as loaded.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }
        }

        #region SmartClient Service Dependencies

        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private IOwnerSettings OwnerSettings { get; set; }

        [ServiceDependency]
        private IPrintReportService PrintReportService { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Fills the list with the vehicle information datapoints, grouped by module.
        /// </summary>
        public override void OnActivated()
        {
            // Tracks the previous header so a new header is added only when the module description
            // changes. Datapoints of one module therefore form a single group only if they arrive
            // consecutively.
            string lastModuleName = null;

            var datapoints = ModuleService.GetVehicleInfoDatapoints();

            list1.BeginUpdate();

            list1.Items.Clear();

            foreach (var datapoint in datapoints)
            {
                string moduleDescription = null;
                // Channel 0 omits the channel part: a module on channel 0 gives "Name - App",
                // while one on channel 2 gives "Name - App - " followed by Strings.Channel
                // formatted with 2.
                if (datapoint.Module.Channel == 0)
                {

                    moduleDescription = string.Format(
                        "{0} - {1}",
                        datapoint.Module.Name,
                        datapoint.Module.ApplicationName);
                }
                else
                {
                    moduleDescription = string.Format(
                        "{0} - {1} - {2}",
                        datapoint.Module.Name,
                        datapoint.Module.ApplicationName,
                        string.Format(Strings.Channel, datapoint.Module.Channel));
                }

                if (moduleDescription != lastModuleName)
                {
                    // Inserts a blank spacer row before every header except the first.
                    if (list1.Items.Count > 0)
                    {
                        list1.Items.Add(string.Empty);
                    }

                    var item = new ListItem
                    {
                        FullWidth = true,
                        Text = moduleDescription.ToUpper(CustomResourceManager.Instance.Culture)
                    };

                    list1.Items.Add(item);

                    lastModuleName = moduleDescription;
                }

                var vehicleInfoItem = new ListItem(datapoint.LongDescription);
                vehicleInfoItem.SubItems.Add(datapoint.ValueWithUnit);

                list1.Items.Add(vehicleInfoItem);
            }

            // With no datapoints at all, a single full-width placeholder message is shown instead
            // of an empty list.
            if (list1.Items.Count == 0)
            {
                var item = new ListItem(Strings.VehicleSpecs_NoInformation);
                item.FullWidth = true;

                list1.Items.Add(item);
            }

            list1.EndUpdate();

            base.OnActivated();
        }

        #endregion

        #region Event handlers

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            PrintReportService.Start(new GetReportHandler(GetReport));
        }

        /// <summary>
        /// Fetches the datapoints again at print time instead of reading the list, so the report
        /// reflects current module data.
        /// </summary>
        private IReport GetReport()
        {
            var report = new DefaultReport
                             {
                                 VehicleId = ModuleService.VehicleId,
                                 VehicleInfo = ModuleService.GetVehicleInfoDatapoints(),
                                 Vin = ModuleService.Vin,
                                 Owner = OwnerSettings.Owner
                             };
            return report;
        }
        
        #endregion
    }
}
