namespace Dorvodor.IQ.Xvds {
	using System;
	using System.IO;
	using System.Globalization;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Field order, types and fixed string sizes mirror the native record layout byte for byte;
	/// reordering fields or changing a SizeConst shifts every later field when marshalled.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct AutoIdItem
	{
		/// <summary>
		/// ByValTStr with SizeConst 256 is a fixed inline buffer of 256 UTF-16 chars including the
		/// terminator, so at most 255 characters survive marshalling and longer values are cut.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string applicationName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		private string associatedMake;
		private short ecuAddress;
		private Protocol protocol;
		private short moduleId;
		private short parentModuleId;
		private short usageCountModuleId;
		private short fallbackModuleId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string fallbackApplicationName;
		private RegistrationStatus registrationStatus;
		/// <summary>
		/// Marshalled as a single byte rather than the default four-byte Win32 BOOL, so the native
		/// side must declare this member one byte wide.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		private bool isVisible;
		[MarshalAs(UnmanagedType.U1)]
		private bool isCritical;
		private short familyIndex;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string ecuNameLongText;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string ecuNameShortText;
		private short channel;
		private uint busSpeed;
		private short canHeaderType;
		/// <summary>
		/// Room for 17 characters plus the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
		private string vin;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		private string receivedMake;
		/// <summary>
		/// Stored as short to keep the native width; the ScanMode property casts to and from
		/// AutoIdScanMode, so enum values outside the short range would be truncated.
		/// </summary>
		private short scanMode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string receivedModel;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string receivedSerialNumber;

		public string ApplicationName {
			get { return applicationName; }
			set { applicationName = value; }
		}
		public uint BusSpeed {
			get { return busSpeed; }
			set { busSpeed = value; }
		}
		public short Channel {
			get { return channel; }
			set { channel = value; }
		}
		/// <summary>
		/// Exposes the ecuAddress field under a different name.
		/// </summary>
		public short EcuId {
			get { return ecuAddress; }
			set { ecuAddress = value; }
		}
		public string EcuLongName {
			get { return ecuNameLongText; }
			set { ecuNameLongText = value; }
		}
		public string EcuShortName {
			get { return ecuNameShortText; }
			set { ecuNameShortText = value; }
		}
		public string FallbackApplicationName {
			get { return fallbackApplicationName; }
			set { fallbackApplicationName = value; }
		}
		public short FallbackModuleId {
			get { return fallbackModuleId; }
			set { fallbackModuleId = value; }
		}
		public short FamilyIndex {
			get { return familyIndex; }
			set { familyIndex = value; }
		}
		public bool IsCritical {
			get { return isCritical; }
			set { isCritical = value; }
		}
		public bool IsVisible {
			get { return isVisible; }
			set { isVisible = value; }
		}
		public short ModuleId {
			get { return moduleId; }
			set { moduleId = value; }
		}
		public short ParentModuleId {
			get { return parentModuleId; }
			set { parentModuleId = value; }
		}
		public Protocol Protocol {
			get { return protocol; }
			set { protocol = value; }
		}
		public RegistrationStatus RegistrationStatus {
			get { return registrationStatus; }
			set { registrationStatus = value; }
		}
		public short UsageCountModuleId {
			get { return usageCountModuleId; }
			set { usageCountModuleId = value; }
		}
		public short CanHeaderType {
			get { return canHeaderType; }
			set { canHeaderType = value; }
		}
		public string Vin {
			get { return vin; }
			set { vin = value; }
		}
		public string ReceivedMake {
			get { return receivedMake; }
			set { receivedMake = value; }
		}
		/// <summary>
		/// Any short read back is cast to the enum even when no member has that value.
		/// </summary>
		public AutoIdScanMode ScanMode {
			get { return (AutoIdScanMode) scanMode; }
			set { scanMode = (short) value; }
		}
		public string ReceivedModel {
			get { return receivedModel; }
			set { receivedModel = value; }
		}
		public string ReceivedSerialNumber {
			get { return receivedSerialNumber; }
			set { receivedSerialNumber = value; }
		}
	}

	/// <summary>
	/// Writes tab-separated validation files, one per module and record kind, each with a header
	/// line when the file starts empty.
	/// </summary>
	internal static class Log {
		internal static LogSettings Settings {
			get {
				return settings;
			}
		}

		/// <summary>
		/// Field values are concatenated as they are, so a tab inside a value adds a column in the
		/// output.
		/// </summary>
		private const char LogFileDelimiter			= '\t';
		private const string LogFileExtension		= ".tab";
		private static LogSettings settings			= new LogSettings();

		/// <summary>
		/// Same row layout and header as LogDatapoint, only the file name differs, so both files
		/// can be read with one parser.
		/// </summary>
		internal static void LogCalibrationDatapoint(global::Dorvodor.IQ.Xvds.Datapoint datapoint) {
			if (datapoint == null) {
				throw new ArgumentNullException("datapoint");
			}

			string filename = string.Format("{0}_CalibrationDatapointOutput{1}", datapoint.Module.Name, LogFileExtension);
			string logEntry = null;

			uint pid;
			// The return code is not checked; pid is the only value used from this call.
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_GetPIDForVDSID(datapoint.Module.Handle, datapoint.Id, out pid);

			string datapointValue = datapoint.Value;

            // Column order must match the DataPoint header written in WriteToValidationLog: PID,
            // Category, VDSID, Name, Unit System, Value, Units.
            logEntry = pid.ToString(CultureInfo.InvariantCulture) +
					   LogFileDelimiter +
					   datapoint.Category.Description +
					   LogFileDelimiter +
					   datapoint.Id.ToString(CultureInfo.InvariantCulture) +
					   LogFileDelimiter +
					   datapoint.LongDescription +
					   LogFileDelimiter +
					   datapoint.Module.UnitType +
					   LogFileDelimiter +
					   datapointValue +
					   LogFileDelimiter +
					   datapoint.Units;

			WriteToValidationLog(LogFileType.DataPoint, filename, logEntry);
        }

		/// <summary>
		/// Appends one row to "&lt;module name&gt;_DatapointOutput.tab" under the configured log
		/// path.
		/// </summary>
		internal static void LogDatapoint(global::Dorvodor.IQ.Xvds.Datapoint datapoint) {
			if (datapoint == null) {
				throw new ArgumentNullException("datapoint");
			}

			string filename = string.Format("{0}_DatapointOutput{1}", datapoint.Module.Name, LogFileExtension);
			string logEntry = null;

			uint pid;
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_GetPIDForVDSID(datapoint.Module.Handle, datapoint.Id, out pid);

			string datapointValue = datapoint.Value;

			logEntry = pid.ToString(CultureInfo.InvariantCulture) +
					   LogFileDelimiter+
					   datapoint.Category.Description +
					   LogFileDelimiter +
					   datapoint.Id.ToString(CultureInfo.InvariantCulture) +
					   LogFileDelimiter +
					   datapoint.LongDescription +
					   LogFileDelimiter +
					   datapoint.Module.UnitType +
					   LogFileDelimiter +
					   datapointValue +
                       LogFileDelimiter +
					   datapoint.Units;

			WriteToValidationLog(LogFileType.DataPoint, filename, logEntry);
		}

		/// <summary>
		/// Modules with a null or empty name are skipped without writing anything.
		/// </summary>
		internal static void LogFaultCode(global::Dorvodor.IQ.Xvds.FaultCode faultCode)
		{
            if (faultCode == null)
			{
				throw new ArgumentNullException("faultCode");
			}

			if (!string.IsNullOrEmpty(faultCode.Module.Name))
			{
				LogFileType logType = LogFileType.FaultCode;
				string filename = string.Format("{0}_FaultCodeOutput{1}", faultCode.Module.Name, LogFileExtension);
				string logEntry = string.Empty;

				// The module named exactly "ECU" (ordinal, case-sensitive) gets the shorter OBD2
				// layout and its own header; every other module uses the full fault code layout.
				if (faultCode.Module.Name.Equals("ECU"))
				{
					logType = LogFileType.FaultCodeOBD2;
					string faultCodeStatus = faultCode.IsActive ? "Active" : "Inactive";

					// Column order must match the OBD2 header: ECU, ID, Description, Status, Mode.
					logEntry = faultCode.Group.Value + LogFileDelimiter +
							   faultCode.Id.Value + LogFileDelimiter +
							   faultCode.Description + LogFileDelimiter +
							   faultCodeStatus + LogFileDelimiter +
							   faultCode.Status.Value;
				}
				else
				{
					string faultCodeStatus;
					FaultCodeAttribute occurrencesAttrib = faultCode.Occurrences;
					int occurrences;
					// The parse result is not checked, so an unparsable occurrence value leaves
					// occurrences at 0 and the status reads "No Count".
					Util.TryParse(occurrencesAttrib.Value, out occurrences);

					if (occurrences > 0)
					{
						// Example: a status formatting as "Active" with IdType "SPN" gives Active
						// w/Count "SPN".
						faultCodeStatus = string.Format("{0} w/Count \"{1}\"", faultCode.Status, faultCode.IdType);
					}
					else
					{
						faultCodeStatus = string.Format("{0} No Count \"{1}\"", faultCode.Status, faultCode.IdType);
					}

					// Eleven columns in the same order as the FaultCode header.
					logEntry = faultCode.IdType.Value + LogFileDelimiter +
							   faultCode.Id.Value + LogFileDelimiter +
							   faultCode.Description + LogFileDelimiter +
							   faultCode.FlashCode.Value + LogFileDelimiter +
							   faultCode.Fmi.Value + LogFileDelimiter +
							   faultCode.FmiDescription.Value + LogFileDelimiter +
							   faultCodeStatus + LogFileDelimiter +
							   faultCode.Occurrences.Value + LogFileDelimiter +
							   faultCode.FirstOccurrence.Value + LogFileDelimiter +
							   faultCode.LastOccurrence.Value + LogFileDelimiter +
							   faultCode.SecurityLevel.Value;
				}

				WriteToValidationLog(logType, filename, logEntry);
			}
		}

		/// <summary>
		/// Files larger than MaxLogFileSize are deleted before appending, so one file grows to at
		/// most about the cap plus one entry before starting over.
		/// </summary>
		private static void WriteToValidationLog(LogFileType logType, string fileName, string message) {
			try {
				// A null LogPath makes Path.Combine throw ArgumentNullException, which the catch
				// below turns into a silent no-op.
				string fileNamePath = Path.Combine(settings.LogPath, fileName);
				FileInfo fileInfo = new FileInfo(fileNamePath);
				if (!Directory.Exists(settings.LogPath)) {
					Directory.CreateDirectory(settings.LogPath);
				}
				// FileInfo is created before the directory check; Exists and Length reflect the
				// state when they are first read.
				if (fileInfo.Exists && fileInfo.Length > settings.MaxLogFileSize) {
					fileInfo.Delete();
				}
				using (StreamWriter fileStream = new StreamWriter(fileNamePath, true)) {
					// Opened in append mode, so the length is zero only for a new or just-deleted
					// file, which is when the header is due.
					if (fileStream.BaseStream.Length == 0) {
						// Write the header line
						switch (logType) {
							case LogFileType.DataPoint:
								fileStream.WriteLine("PID" +
													 LogFileDelimiter +
													 "Category" +
													 LogFileDelimiter +
													 "VDSID" +
													 LogFileDelimiter +
													 "Name" +
													 LogFileDelimiter +
													 "Unit System" +
													 LogFileDelimiter +
													 "Value" +
													 LogFileDelimiter +
													 "Units");
								break;
							case LogFileType.FaultCode:
								fileStream.WriteLine("Type" +
													 LogFileDelimiter +
													 "ID" +
													 LogFileDelimiter +
													 "Description" +
													 LogFileDelimiter +
													 "Flash Code" +
													 LogFileDelimiter +
													 "FMI" +
													 LogFileDelimiter +
													 "FMI Description" +
													 LogFileDelimiter +
													 "Fault Code Status" +
										             LogFileDelimiter +
										             "Occurrences" +
										             LogFileDelimiter +
										             "First Occurrence" +
										             LogFileDelimiter +
										             "Last Occurrence" +
										             LogFileDelimiter +
										             "Security Level");
								break;
							case LogFileType.FaultCodeOBD2:
								fileStream.WriteLine("ECU" +
													 LogFileDelimiter +
													 "ID" +
													 LogFileDelimiter +
													 "Description" +
													 LogFileDelimiter +
													 "Status" +
													 LogFileDelimiter +
													 "Mode");
								break;
						}
					}
					// For all log files, write the formatted message
					fileStream.WriteLine(message);
				}
			}
			catch (ArgumentNullException) {
				// Only ArgumentNullException is swallowed; IO and access errors still reach the
				// caller.
				return;
			}
		}
	}
}
