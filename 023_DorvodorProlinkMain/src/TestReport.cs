/*
 * Prints a printer test page through the assigned PrintController. It draws a bold success line,
 * then the printer's name, driver, port and location. A system information block follows with the
 * device serial number, system bundle version, OS, bootloader and firmware versions. Printer and
 * PrintController must both be set before Print, since each line reads from them.
 */
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Platform.UsbDev;
using Dorvodor.IQ.Common;
using System.Drawing;
using Dorvodor.Prolink.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Main
{
	internal class TestReport : IReport
	{
		private Printer printer;

		public TestReport()
		{
		}

		/// <summary>
		/// Backed by the printer field, which Print reads directly.
		/// </summary>
		public Printer Printer
		{
			get
			{
				return printer;
			}
			set
			{
				printer = value;
			}
		}

		public IPrintController PrintController
		{
			get;
			set;
		}

		public void Print()
		{
			// Both fonts are Arial at size 10 and differ only in weight: bold for the two
			// headings, regular for every detail line.
			Font regularFont = new Font( "Arial", 10, FontStyle.Regular );
			Font boldFont = new Font( "Arial", 10, FontStyle.Bold );

			PrintController.DrawText( Strings.TestPageSuccessful, boldFont );
			PrintController.DrawText( string.Format( Strings.Name, printer.Name ), regularFont );
			// Driver and Port are cast to the PrinterType and Port enums, so the text shows the
			// member name, or the bare number when no member matches.
			PrintController.DrawText( string.Format( Strings.Driver, ( PrinterType )printer.Driver ), regularFont );
			PrintController.DrawText( string.Format( Strings.Port, ( Port )printer.Port ), regularFont );
			PrintController.DrawText( string.Format( Strings.Location, printer.Location ), regularFont );

			// An empty line separates the printer block from the system information block.
			PrintController.DrawText( string.Empty, regularFont );
			PrintController.DrawText( Strings.SystemInformation, boldFont );
			PrintController.DrawText( string.Format( Strings.DeviceSerialNumber, ActivationCodeManager.SerialNumber ), regularFont );
			PrintController.DrawText( string.Format( Strings.SystemBundleVersion, ActivationCodeManager.SystemBundleInformation.Version ), regularFont );
			PrintController.DrawText( string.Format( Strings.OsVersion, IqRegistry.OsVersion ), regularFont );
			PrintController.DrawText( string.Format( Strings.BootloaderVersion, IqRegistry.BootLoaderVersion ), regularFont );
			PrintController.DrawText( string.Format( Strings.ColdfireVersion, UsbDevManager.FirmwareVersion ), regularFont );
		}
	}
}
