/*
 * Prints a fault report through the assigned PrintController. It draws a header from the print
 * file name, VIN, vehicle id and owner, then optional vehicle datapoints, the fault text, and
 * freeze-frame data or a no-data line. All properties are expected to be set before Print, and
 * PrintController must be set because its Filename is read first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Reports
{
	internal class FaultInfoReport : IReport
	{
		public FaultInfoReport()
		{
		}

		public string FaultText
		{
			get;
			set;
		}

		public IList<FreezeFrame> FreezeFrame
		{
			get;
			set;
		}

		public Owner Owner
		{
			get;
			set;
		}

		public IList<Datapoint> VehicleInfo
		{
			get;
			set;
		}

		public string VehicleId
		{
			get;
			set;
		}

		public string Vin
		{
			get;
			set;
		}

		public IPrintController PrintController
		{
			get;
			set;
		}

		public void Print()
		{
			// Only the file-name part of the controller's Filename goes into the header, so a path
			// such as \Reports\fault.txt prints as fault.txt.
			string filename = Path.GetFileName( PrintController.Filename );

			PrintCommon.DrawHeaderText( PrintController, filename, Vin, VehicleId, Owner );

			// The vehicle information section is skipped only when the list is null; an empty list
			// is still passed to the drawing helper.
			if ( VehicleInfo != null )
				PrintCommon.DrawDatapointsText( PrintController, Strings.ReportVehicleInformation, VehicleInfo );

			PrintController.DrawText( String.Empty, PrintCommon.BodyTextFont );
			PrintController.DrawText( Strings.ReportFaultInformation, PrintCommon.Heading2Font );

			if ( !String.IsNullOrEmpty( FaultText ) )
			{
				// Trailing carriage returns and line feeds are removed before the text is flowed;
				// null or empty text leaves the section with just its heading.
				string reportFaultText = FaultText.TrimEnd( new char[] { '\r', '\n' } );
				PrintController.DrawTextFlow( reportFaultText, PrintCommon.BodyTextFont );
			}

			PrintController.DrawText( String.Empty, PrintCommon.BodyTextFont );
			PrintController.DrawText( Strings.ReportFreezeFrameData, PrintCommon.Heading2Font );

			// A null list and an empty list both print the no-data message.
			if ( FreezeFrame == null || FreezeFrame.Count == 0 )
				PrintController.DrawText( Strings.ReportNoFreezeFrameDataAvailable, PrintCommon.BodyTextFont );
			else
				PrintCommon.DrawFreezeFrameText( PrintController, FreezeFrame );
		}
	}
}
