/*
 * Prints a fault report through the assigned IPrintController. The output has a header built from
 * the output file name, VIN, vehicle id and owner, then an optional vehicle specifications block,
 * then the fault heading, the flowing fault text and a freeze frame section. PrintController must
 * be set before Print is called.
 */
using System.Collections.Generic;
using System.IO;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.Prolink.Shell
{
    class FaultReport : IReport
    {
        #region Properties

        public Owner Owner { get; set; }

        public string FaultHeading { get; set; }

        public string FaultInfo { get; set; }

        public IList<Datapoint> FreezeFrameData { get; set; }

        public IList<Datapoint> VehicleInfo { get; set; }

        public string VehicleId { get; set; }

        public string Vin { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Empty DrawText calls act as blank spacer lines between the sections.
        /// </summary>
        private void DrawFaultInformationText(string heading, string faultInfo, IList<Datapoint> freezeFrameData)
        {
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            PrintController.DrawText(heading, PrintCommon.Heading2Font);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
            PrintController.DrawTextFlow(faultInfo, PrintCommon.BodyTextFont);
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            PrintController.DrawText(Strings.FaultInfoReport_FreezeFrameData, PrintCommon.Heading3Font);
            // A null or empty freeze frame list prints a "no freeze frame data" line instead of
            // the datapoint block, so the section heading is never left bare.
            if (freezeFrameData == null || freezeFrameData.Count == 0)
            {
                PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);
                PrintController.DrawText(Strings.FaultInfoReport_NoFreezeFrameData, PrintCommon.BodyTextFont);
            }
            else
            {
                PrintCommon.DrawDatapointsText(PrintController, freezeFrameData);
            }
        }

        #endregion

        #region IReport Members

        public IPrintController PrintController { get; set; }

        public void Print()
        {
            // Only the file name part of the controller's output path goes into the header.
            string filename = Path.GetFileName(PrintController.Filename);

            PrintCommon.DrawHeaderText(PrintController, filename, Vin, VehicleId, Owner);

            // The vehicle specifications block is skipped entirely when VehicleInfo is null. An
            // empty but non-null list still goes to DrawDatapointsText.
            if (VehicleInfo != null)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReport_VehicleSpecsHeading, VehicleInfo);
            }
            
            DrawFaultInformationText(FaultHeading, FaultInfo, FreezeFrameData);
        }

        #endregion
    }
}
