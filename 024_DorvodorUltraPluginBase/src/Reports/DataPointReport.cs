/*
 * Prints a datapoint report through the assigned print controller: a header, then a vehicle
 * information section and a trip data section, with a blank body-text line between them. Callers
 * set the properties before calling Print.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Common;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Ultra.Plugin.Base.Reports
{
    internal class DataPointReport : IReport
    {
        public Owner Owner { get; set; }
        public IList<Datapoint> VehicleInfo { get; set; }
        public string VehicleId { get; set; }
        public string Vin { get; set; }
        public string TestName { get; set; }
        public IPrintController PrintController { get; set; }
        public IList<Datapoint> reportDataPoints { get; set; }
            
        public DataPointReport()
        {
            TestName = string.Empty;
        }

		/// <summary>
		/// Sets only the trip datapoints, so TestName stays null here rather than empty.
		/// </summary>
		public DataPointReport(IList<Datapoint> dataPoints)
		{			
			reportDataPoints = dataPoints;
		}

        public void Print()
        {
            // The header shows just the file name from the controller's path, so "C:\out\trip.pdf"
            // becomes "trip.pdf".
            string altFileName = Path.GetFileName(PrintController.Filename);
            PrintCommon.DrawHeaderText(PrintController, altFileName, Vin, VehicleId, Owner);

            // Sub-section with vehicle information
            PrintCommon.DrawDatapointsText(PrintController, "VEHICLE INFORMATION", VehicleInfo);            
            // An empty line in body font separates the two sections.
            PrintController.DrawText(string.Empty, PrintCommon.BodyTextFont);

            // Sub-section with trip datapoints
            PrintCommon.DrawDatapointsText(PrintController, "TRIP DATA", reportDataPoints); 
        }
    }
}
