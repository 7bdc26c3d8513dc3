/*
 * Builds a vehicle report as a sequence of text lines, each with a font, sent to an
 * IPrintController that the caller assigns before calling Print. Callers fill only the data
 * properties they want printed, and Print skips any section whose property is null. Print draws
 * the header first, then the sections in a fixed order. Shared PrintCommon helpers draw the
 * header, datapoint, fault and event sections. This class draws the system details and installed
 * application sections itself, each opened by two blank body-text lines, a heading and a spacing
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Reports
{
    internal class DefaultReport : IReport
    {

        #region IReport Members

        public DefaultReport()
        {
        }

        /// <summary>
        /// A null list or array here makes Print leave out its section; for the two sections this
        /// class draws, an empty one still prints its heading and spacing.
        /// </summary>
        public IList<Datapoint> Calibrations { get; set; }
        public IList<FaultCode> Events { get; set; }
        public IList<FaultCode> Faults { get; set; }
        public IList<VehicleApplication> InstalledApplications { get; set; }
        public IList<Datapoint> Parameters { get; set; }
        public IList<Datapoint> QuickListParameters { get; set; }
        public string[] SystemDetails { get; set; }
        public IList<Datapoint> TripData { get; set; }
        public Owner Owner { get; set; }
        public IList<Datapoint> VehicleInfo { get; set; }
        public string VehicleId { get; set; }
        public string Vin { get; set; }

        private void DrawSystemDetails()
        {
            // space
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            PrintController.DrawText(Strings.DefaultReport_SystemDetailsHeading, PrintCommon.Heading2Font);
            // space
            PrintController.DrawText(string.Empty, PrintCommon.SpacingFont);
            // Each string is drawn as its own line in body font, with no wrapping or trimming
            // here.
            foreach (var line in SystemDetails)
            {
                PrintController.DrawText(line, PrintCommon.BodyTextFont);
            }
        }

        private void DrawVehicleApplications()
        {
            // space
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            //draw apps
            PrintController.DrawText(Strings.DefaultReport_InstalledAppsHeading, PrintCommon.Heading2Font);
            // space
            PrintController.DrawText(string.Empty, PrintCommon.SpacingFont);

            string appEntry;
            foreach (var app in InstalledApplications)
            {
                // Reset for each application so no entry text is carried over from the previous
                // one.
                appEntry = null;

                // otherwise, include remaining usage
                if ((app.RegistrationStatus == RegistrationStatus.SingleBuyUse) ||
                    (app.ApplicationId == ApplicationId.LibraryLite))
                {
                    // Applications registered as single-buy use, and the LibraryLite application
                    // whatever its status, print only description and version; all others also
                    // show their remaining uses.
                    appEntry = string.Format(Strings.DefaultReport_AppRegistered,
                                             app.Description, app.Version);
                }
                else
                {
                    // Remaining uses are MaxUsageCount minus UsageCount, so a limit of 10 with 3
                    // used prints 7; nothing clamps the result, so a count above the limit prints
                    // a negative number.
                    appEntry =
                        string.Format(Strings.DefaultReport_AppNotRegistered,
                                      app.Description, app.Version,
                                      app.MaxUsageCount - app.UsageCount);
                }
                PrintController.DrawText(appEntry, PrintCommon.BodyTextFont);

                // draw carline apps
                if (app.IsSuite)
                {
                    // Suite members follow their parent, indented by four spaces as description
                    // and "v" plus version, e.g. "    Engine v2.1".
                    foreach (var carlineApp in app.SuiteApplications)
                    {
                        appEntry = string.Format("    {0} v{1}",
                                                 carlineApp.Description,
                                                 carlineApp.Version);
                        PrintController.DrawText(appEntry, PrintCommon.BodyTextFont);
                    }
                }
            }
        }

        /// <summary>
        /// Must be assigned before Print, which reads its Filename on the first line and draws
        /// every section through it.
        /// </summary>
        public IPrintController PrintController { get; set; }

        public void Print()
        {
            // Only the file name part of the controller's target is shown, so "reports/truck1.txt"
            // gives "truck1.txt" in the header.
            var reportName = Path.GetFileName(PrintController.Filename);
            PrintCommon.DrawHeaderText(PrintController, reportName, Vin, VehicleId, Owner);

            // Section order here fixes the order on the page; moving a block moves its section in
            // the printed report.
            if (VehicleInfo != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_VehicleSpecsHeading, VehicleInfo);
            }

            // draw faults
            if (Faults != null)
            {
                PrintCommon.DrawFaultCodesText(PrintController, Strings.DefaultReport_FaultsHeading, Faults);
            }

            // draw events
            if (Events != null)
            {
                PrintCommon.DrawEventCodesText(PrintController, Strings.DefaultReport_EventsHeading, Events);
            }

            // draw parameters
            if (Parameters != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_ParametersHeading, Parameters);
            }

            // draw quicklist
            if (QuickListParameters != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_QuickListHeading, QuickListParameters);
            }

            // draw trip data
            if (TripData != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_TripDataHeading, TripData);
            }

            // draw calibrations
            if (Calibrations != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_CalibrationsHeading, Calibrations);
            }

            // draw system detais
            if (SystemDetails != null)
            {
                // Drawn after all the shared sections, just before the application list, which
                // ends the report.
                DrawSystemDetails();
            }

            // draw vehicle application info
            if (InstalledApplications != null)
            {
                DrawVehicleApplications();
            }
        }

        #endregion
    }
}
