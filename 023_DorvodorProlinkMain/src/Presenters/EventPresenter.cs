/*
 * Shows one fault event as formatted HTML and prints it as a report. FaultInformation must be set
 * before the view is activated. Its header text becomes the title, and its fault text is converted
 * and styled before display. Printing hands the print service a callback that builds the report
 * from the fault text, the owner settings and vehicle data from the module service.
 */
namespace Dorvodor.Prolink.Main.Presenters {
    using System;
    using System.Text;
    using Dorvodor.IQ.Reporting;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Main;
    using Dorvodor.Prolink.Main.Reports;
    using Dorvodor.Prolink.Main.Views;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Strings = Dorvodor.Prolink.Main.Strings;

    public class EventPresenter {
        public EventPresenter(IEventView view) {
            this.IEventView = view;

            this.IEventView.Activated += this.IEventView_Activated;
            this.IEventView.Disposed += this.IEventView_Disposed;
            this.IEventView.NavigateBack += this.IEventView_NavigateBack;

            this.IEventView.Print += this.IEventView_Print;
        }

        public FaultInformationReceivedEventArgs FaultInformation { get; set; }
        
        IEventView IEventView { get; set; }

        [ServiceDependency]
        IModuleService ModuleService { get; set; }

        [ServiceDependency]
        IOwnerSettings OwnerSettings { get; set; }

        [ServiceDependency]
        IPrintReportService PrintReportService { get; set; }

        [ServiceDependency]
        IRepairConnectService RepairConnectService { get; set; }

        private void IEventView_Activated(object sender, GenericEventArgs<ISmartPart> e) {
            if(this.FaultInformation == null) {
                throw new InvalidOperationException();
            }

            this.IEventView.FaultTitleId = this.FaultInformation.HeaderText;
            if(!string.IsNullOrEmpty(this.FaultInformation.FaultText)) {
                // Line breaks become <br>, the text is wrapped in a size-22 span, and then the
                // RepairConnect CSS is applied. For "P0300\r\nMisfire" the markup before CSS is
                // <span style="font-size: 22;">P0300<br>Misfire</span>. Null or empty fault text
                // leaves the description area untouched.
                string htmlFaultText = this.FaultInformation.FaultText.Replace("\r\n", "<br>");
                var sb = new StringBuilder();
                sb.Append("<span style=\"font-size: 22;\">");
                sb.Append(htmlFaultText);
                sb.Append("</span>");

                // Apply RepairConnect CSS to the displayed text
                var description = sb.ToString();
                description = this.RepairConnectService.ApplyCss(description);

                this.IEventView.ShowFaultDescription(description);
            }
        }

        private void IEventView_Disposed(object sender, EventArgs e) {
            RootWorkItem.Items.Remove(this);
        }

        private void IEventView_NavigateBack(object sender, EventArgs e) {
            ApplicationController.NavigateBack(this.IEventView.Workspace);
        }

        private void IEventView_Print(object sender, EventArgs e) {
            // GetReport is passed as a delegate, so the report data is gathered when the print
            // service calls it, not when Print is raised.
            this.PrintReportService.Start(this.GetReport, true);
        }

        IReport GetReport() {
            var report = new FaultInfoReport {
                FaultText = this.FaultInformation.FaultText,
                Owner = this.OwnerSettings.Owner,
                VehicleId = this.ModuleService.VehicleId,
                VehicleInfo = ModuleService.GetVehicleInfoDatapoints(),
                Vin = this.ModuleService.Vin
            };
            return report;
        }
    }
}
