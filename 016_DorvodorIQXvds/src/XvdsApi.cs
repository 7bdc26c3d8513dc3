/*
 * Bridges managed code to the native GUIAPI.dll and writes tab-separated diagnostic rows. XvdsApi
 * declares the native entry points, callback delegate types and text-length constants; every
 * import returns a short status, and a set of wrappers turns fixed-size ASCII byte buffers into
 * trimmed strings. AutoIdItem mirrors one native auto-ID record so it can be passed by reference
 * or in arrays. Log formats Datapoint and FaultCode objects into delimited rows, asks XvdsApi for
 * each datapoint's PID, and appends the rows to per-module files under the path held in one shared
 * LogSettings, adding a header when a file is empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dorvodor.IQ.Xvds {
	using System;
	using System.IO;
	using System.Globalization;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The order, types and MarshalAs sizes of the fields define the native record layout, so
	/// adding, removing or reordering a field shifts every offset after it. Because of
	/// CharSet.Unicode, each ByValTStr string is an inline array of SizeConst UTF-16 characters
	/// inside the record, not a pointer to separate text.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct AutoIdItem
	{
		/// <summary>
		/// The four long-text fields all reserve 256 characters inline, so each one adds 512 bytes
		/// to the record.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string applicationName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		private string associatedMake;
		/// <summary>
		/// This field is read and written through the EcuId property; no property carries the
		/// field's own name.
		/// </summary>
		private short ecuAddress;
		/// <summary>
		/// Enum fields such as this one and registrationStatus take the size of their underlying
		/// type, which has to match the width of the native field.
		/// </summary>
		private Protocol protocol;
		private short moduleId;
		private short parentModuleId;
		private short usageCountModuleId;
		private short fallbackModuleId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		private string fallbackApplicationName;
		private RegistrationStatus registrationStatus;
		/// <summary>
		/// U1 stores each bool as one byte in the layout instead of the four-byte Win32 BOOL that
		/// bool gets by default.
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
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
		private string vin;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		private string receivedMake;
		/// <summary>
		/// Kept as a short so the record keeps a 16-bit field here; the ScanMode property converts
		/// it to and from AutoIdScanMode.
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
		/// Enum casts do no range check, so any 16-bit value the native side writes becomes an
		/// AutoIdScanMode, even a number that matches no named member.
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
	/// Formats one Datapoint or FaultCode as a tab-separated row and appends it to a per-module
	/// .tab file. Each public method throws ArgumentNullException for a null argument and otherwise
	/// passes the row to WriteToValidationLog, which picks the header by LogFileType.
	/// </summary>
	internal static class Log {
		/// <summary>
		/// Returns the single shared LogSettings instance; no setter is exposed, so callers change
		/// logging by setting properties on this object.
		/// </summary>
		internal static LogSettings Settings {
			get {
				return settings;
			}
		}

		/// <summary>
		/// Both the header rows and the data rows join their columns with this tab, and every file
		/// name built below ends with the .tab extension.
		/// </summary>
		private const char LogFileDelimiter			= '\t';
		private const string LogFileExtension		= ".tab";
		/// <summary>
		/// Created once with the LogSettings defaults, so LogPath starts as null and MaxLogFileSize
		/// starts at 1 MiB until a caller changes them.
		/// </summary>
		private static LogSettings settings			= new LogSettings();

		/// <summary>
		/// Writes the same seven columns as LogDatapoint, in the same order and under the same
		/// DataPoint header, but into a separate calibration file for each module.
		/// </summary>
		internal static void LogCalibrationDatapoint(global::Dorvodor.IQ.Xvds.Datapoint datapoint) {
			if (datapoint == null) {
				throw new ArgumentNullException("datapoint");
			}

			// Example: a module named ECU gives ECU_CalibrationDatapointOutput.tab inside LogPath.
			string filename = string.Format("{0}_CalibrationDatapointOutput{1}", datapoint.Module.Name, LogFileExtension);
			string logEntry = null;

			uint pid;
			// The PID column comes from the native lookup of this datapoint's Id, using its
			// module's handle as ModHandle.
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_GetPIDForVDSID(datapoint.Module.Handle, datapoint.Id, out pid);

			string datapointValue = datapoint.Value;

            // Columns are PID, category description, Id, long description, module unit type, value
            // and units, lining up position by position with the seven header names written for
            // LogFileType.DataPoint. Both numbers are formatted with the invariant culture, so
            // their text does not change with the machine's regional settings.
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
		/// Builds a row in the same layout as LogCalibrationDatapoint and appends it to the
		/// module's _DatapointOutput file.
		/// </summary>
		internal static void LogDatapoint(global::Dorvodor.IQ.Xvds.Datapoint datapoint) {
			if (datapoint == null) {
				throw new ArgumentNullException("datapoint");
			}

			// Example: a module named ECU gives ECU_DatapointOutput.tab inside LogPath.
			string filename = string.Format("{0}_DatapointOutput{1}", datapoint.Module.Name, LogFileExtension);
			string logEntry = null;

			uint pid;
			// Same PID lookup as in the calibration method: the datapoint Id is resolved through
			// the module's handle.
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_GetPIDForVDSID(datapoint.Module.Handle, datapoint.Id, out pid);

			string datapointValue = datapoint.Value;

			// Seven columns, in the same order as the DataPoint header.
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
		/// Writes one fault code row, choosing between two layouts by module name. A fault code
		/// whose module name is null or empty writes nothing and raises no error.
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
				// Because the layout depends only on the module name, every row in one module's
				// _FaultCodeOutput.tab file uses the same layout, and the header that file gets
				// matches its rows.
				string filename = string.Format("{0}_FaultCodeOutput{1}", faultCode.Module.Name, LogFileExtension);
				string logEntry = string.Empty;

				// Only an exact, case-sensitive match of ECU selects the five-column OBD2 layout;
				// any other non-empty name, including ecu, takes the eleven-column layout.
				if (faultCode.Module.Name.Equals("ECU"))
				{
					logType = LogFileType.FaultCodeOBD2;
					// The fourth column is the word Active or Inactive, taken from IsActive, and
					// the fifth column is the Value of the Status attribute.
					string faultCodeStatus = faultCode.IsActive ? "Active" : "Inactive";

					// Written under the header ECU, ID, Description, Status, Mode, position by
					// position: group value, id value, description, the Active or Inactive word,
					// status value.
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
					// The count is parsed from the Occurrences attribute's text only to choose the
					// wording of the status column; the raw text still gets its own column further
					// along.
					Util.TryParse(occurrencesAttrib.Value, out occurrences);

					// A positive count gives w/Count and zero or less gives No Count; both forms
					// put the IdType in double quotes after the Status. Example: a parsed count of
					// 2 with Status S and IdType T produces S w/Count "T".
					if (occurrences > 0)
					{
						faultCodeStatus = string.Format("{0} w/Count \"{1}\"", faultCode.Status, faultCode.IdType);
					}
					else
					{
						faultCodeStatus = string.Format("{0} No Count \"{1}\"", faultCode.Status, faultCode.IdType);
					}

					// Eleven columns matching the FaultCode header: type, ID, description, flash
					// code, FMI, FMI description, the status text built above, occurrences, first
					// occurrence, last occurrence and security level.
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

				// logType is still FaultCode here unless the ECU branch set it to FaultCodeOBD2.
				WriteToValidationLog(logType, filename, logEntry);
			}
		}

		/// <summary>
		/// Appends one line to a file under LogPath, creating the directory when needed and
		/// starting the file over once it has grown past MaxLogFileSize. A header row is written
		/// only when the opened file is empty, so a deleted or emptied file gets its header again
		/// on the next write.
		/// </summary>
		private static void WriteToValidationLog(LogFileType logType, string fileName, string message) {
			try {
				// Path.Combine throws ArgumentNullException when LogPath is null, and the catch
				// below swallows it, so no file is written until a path is set.
				string fileNamePath = Path.Combine(settings.LogPath, fileName);
				FileInfo fileInfo = new FileInfo(fileNamePath);
				// The directory must exist before the StreamWriter opens the file, because
				// StreamWriter throws DirectoryNotFoundException for a missing directory.
				if (!Directory.Exists(settings.LogPath)) {
					Directory.CreateDirectory(settings.LogPath);
				}
				// The size is checked before this write, so a file can end up a little past the
				// cap. A file over the cap is deleted rather than rotated, and its earlier rows
				// are lost. Example: with the 1,048,576-byte default, a file of 1,048,577 bytes is
				// deleted and the next row starts a fresh file with a header, while a file of
				// exactly 1,048,576 bytes is kept.
				if (fileInfo.Exists && fileInfo.Length > settings.MaxLogFileSize) {
					fileInfo.Delete();
				}
				// The true argument opens the file for appending and creates it when it does not
				// exist.
				using (StreamWriter fileStream = new StreamWriter(fileNamePath, true)) {
					// A new or just-deleted file has length zero here, so it receives the header
					// for this logType before the row is written.
					if (fileStream.BaseStream.Length == 0) {
						// Write the header line
						switch (logType) {
							// Seven names matching the rows built by LogDatapoint and
							// LogCalibrationDatapoint.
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
							// Eleven names matching the non-ECU layout of LogFaultCode.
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
							// Five names matching the ECU layout of LogFaultCode.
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
				// Only ArgumentNullException ends the write quietly; other I/O exceptions, such as
				// an access failure, propagate to whoever called the Log method.
				return;
			}
		}
	}
}

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Every DllImport here sets CharSet.Unicode except the three that take no strings. Strings
    /// therefore pass as UTF-16 pointers, and each StringBuilder passes as a UTF-16 buffer sized
    /// from the builder's capacity. Where a length argument comes with a StringBuilder, it should
    /// not exceed that capacity; where none comes, the native buffer is only as large as that
    /// capacity. Arrays of plain numeric or enum elements are pinned for the call, so values the
    /// native side writes into them can be read afterwards.
    /// </summary>
    internal static class XvdsApi
    {
        //String lengths in chars
        public const int ShortTextLength = 21;																				//20 + 1 NULL termination	
        public const int AlternateTextLength = 51;																				//50 + 1 NULL termination	
        /// <summary>
        /// Also sizes the byte buffer in the WI_GetDPEnumGroupItemInfo wrapper, where the 256
        /// counts bytes rather than characters.
        /// </summary>
        public const int LongTextLength = 256;																				//255 + 1 NULL termination	
        public const int MaxStringParamLength = 1024;

        /// <summary>
        /// The scan mode is passed as the enum's underlying integer, and the result is only the
        /// short status.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RefreshAutoIDList(AutoIdScanMode scanMode);

        /// <summary>
        /// Count is a short, so the reported count cannot exceed 32767.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetAutoIDListCount(out short Count);

        /// <summary>
        /// Item is passed by reference, so the struct is copied to native memory, filled there and
        /// copied back; its field layout has to match the native record exactly.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetAutoIDListItemInfo(short Index, ref AutoIdItem Item);

        /// <summary>
        /// Addresses is a caller-allocated short array, pinned during the call. AddressLength goes
        /// in as its size and comes back with whatever value the native side writes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDGetAddressesForModuleID(short ModuleID, Protocol Protocol, short[] Addresses, ref short AddressLength);

        /// <summary>
        /// AutoIdItem contains strings, so an array of it is not blittable and is marshaled by
        /// copying; [In, Out] copies the native changes back into the managed elements after the
        /// call. AutoIdItemsLength passes the array size in and receives a value back.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDGetSecondaryModulesForModuleID(short ModuleID, [In, Out, MarshalAs(UnmanagedType.LPArray)] AutoIdItem[] AutoIdItems, ref short AutoIdItemsLength);

        /// <summary>
        /// Same array handling as the call above; the module information is passed in as a pinned
        /// byte array instead of a module ID.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDGetSecondaryModulesByModuleInformation(
            byte[] pModuleInfo,
            [In, Out, MarshalAs(UnmanagedType.LPArray)] AutoIdItem[] autoIdItems,
            ref short autoIdItemsLength);

        /// <summary>
        /// bool parameters without MarshalAs, like getShortVersion, marshal as four-byte Win32 BOOL
        /// values.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDGetEcuName(short protocol, int ecuId, bool getShortVersion, StringBuilder appDescription, long symbolicNameLength);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDValidateCableID();

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDIsApplicationValid(short applicationId);

        /// <summary>
        /// vinBufferLength should match the builder's capacity; isValid is passed by reference as a
        /// four-byte BOOL that the native side can change.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_AutoIDGetVehicleVinInfo(StringBuilder vin, short vinBufferLength, ref bool isValid);

        /// <summary>
        /// Both strings are passed as UTF-16 pointers; the call returns only a status.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_Initialize(string Transport, string Language);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_Destroy();

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_UnregisterModule(int ModHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_UnregisterModules();

        /// <summary>
        /// The three registration imports identify a module in different ways: by index and file
        /// name, by module ID with a bin file and an RP1210 name, or by index with an RP1210 name
        /// and a module-info byte array. Each one returns a handle through out ModHandle.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RegisterModule(out int ModHandle, int Index, string Language, string FileName);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RegisterModuleEx(out int ModHandle, int ModuleID, string Language, string BinFileName, string RP1210Name);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RegisterWithModuleInfo(out int ModHandle, int Index, string Language, string RP1210Name, byte[] pModuleInfo);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetNumModules(out int NumModules);

        /// <summary>
        /// ModNameBufferSize should not exceed ModName's capacity. ModuleID is returned alongside
        /// the name.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetModuleName(int Index, StringBuilder ModName, int ModNameBufferSize, out int ModuleID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ShutdownServer(int Code);

        /// <summary>
        /// Size is a uint here, while most other buffer sizes in this class are short or int; it
        /// should not exceed ReturnValue's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetProfileString(int ModHandle, string SectionName, string KeyName, string DefaultValue, StringBuilder ReturnValue, uint Size);

        /// <summary>
        /// KeySet comes back as an int rather than a bool.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetProfileString(int ModHandle, string SectionName, string KeyName, string Value, out int KeySet);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetEnumType(int ModHandle, short EnumType);

        /// <summary>
        /// Unit is passed as the UnitType enum, the same type WI_GetDatapointValue takes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ChangeUnit(int ModHandle, UnitType Unit);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SendUIMsgResp(int ModHandle, short Selection, string Data);

        /// <summary>
        /// Length goes in as the buffer size and comes back with the value the native side writes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetRP1210Implementations(StringBuilder RP1210Implementations, ref short Length);

        /// <summary>
        /// No length comes with RP1210ImplName, so the native buffer is only as large as the
        /// builder's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetModuleRP1210Implementation(int ModHandle, StringBuilder RP1210ImplName);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetModIndexFromDLLName(string DllName, out int ModIndex);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetGlobalTLAListCount(out int Count);

        /// <summary>
        /// None of the three builders has a length argument, so each needs enough capacity for its
        /// field; Connected comes back as a four-byte BOOL.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetGlobalTLAListInfo(int Index, StringBuilder TLA, StringBuilder TLADescription, StringBuilder SrcAddress, out bool Connected);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RefreshGlobalTLAList(int ModHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDefaultVehicleAdapter(short Adapter);

        /// <summary>
        /// The getter and setter for the adapter and bus use the same short values, out for reading
        /// and by value for writing.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDefaultVehicleAdapter(out short Adapter);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDefaultBus(short Bus);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDefaultBus(out short Bus);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDefaultRPAppProtocol(string AppName, StringBuilder Protocol);

        /// <summary>
        /// ModNameSize should not exceed ModName's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetModuleNameFromHandle(int ModHandle, StringBuilder ModName, int ModNameSize);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultNotifySupport(int ModHandle, FaultNotifySupport SupportStatus);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_CategorySelectionNotify(int ModHandle, string CategoryName);

        /// <summary>
        /// Carries a text parameter (IOParam with IOParamBufSize) and a raw byte parameter
        /// (IOParamRaw with IOParamRawBufSize). Both sizes and Result are passed by reference, so
        /// the native side can change all three.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RunVehicleAppCommand(int ModHandle, VehicleAppCommand Command, StringBuilder IOParam, ref short IOParamBufSize, byte[] IOParamRaw, ref short IOParamRawBufSize, ref int Result);

        /// <summary>
        /// MaxLen is a short, so the language buffer is limited to 32767 characters.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetLanguage(int ModHandle, StringBuilder Language, short MaxLen);

        /// <summary>
        /// adwUdisIn holds dwUdisInCount input IDs. adwVdsIdsOut is a caller-allocated array whose
        /// size goes in through dwVdsIdsOutCount, and that count comes back with the value the
        /// native side writes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetVdsIdsFromUdiList(int lModHandle, int[] adwUdisIn, uint dwUdisInCount, uint[] adwVdsIdsOut, ref uint dwVdsIdsOutCount);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetApplicationDesc(int ModHandle, StringBuilder ApplicationDesc, short DescrLen, DescriptionType TextType);

        /// <summary>
        /// The explicit Bool marshaling gives the same four-byte BOOL that a bool would get by
        /// default.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDPStatus(int ModHandle, uint VdsId, [MarshalAs(UnmanagedType.Bool)] out bool Visible, [MarshalAs(UnmanagedType.Bool)] out bool Enabled);

        /// <summary>
        /// UserInfoBufferSize should not exceed the builder's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDeviceInfo(StringBuilder UserInfo, short UserInfoBufferSize);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDeviceInfo(string UserInfo);

        /// <summary>
        /// The four bytes and SystemBundle are passed by reference so the native side can write
        /// them. GenericPtr is passed as a raw pointer with no marshaling.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetSystemBundleInfo(ref short SystemBundle, ref byte Major, ref byte Minor, ref byte Revision, ref byte GenericParam, IntPtr GenericPtr);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetSystemBundleInfo(short SystemBundle, byte Major, byte Minor, byte Revision, byte GenericParam);

        /// <summary>
        /// nBuffSize should not exceed Value's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDictionaryValue(string Key, StringBuilder Value, short nBuffSize);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDictionaryValue(string Key, string Value);

        /// <summary>
        /// The native call writes the name as ASCII into a byte array, while Description is a
        /// UTF-16 StringBuilder. The extern is private, so callers use the overload below that
        /// returns the name as a string.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetVehicleBinInfo(int ModHandle, short VehicleIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Allocates MaxASCIINameLength bytes, lets the native call fill them, decodes every byte
        /// as ASCII and drops the trailing NULs. Example: a 16-byte buffer holding ABC followed by
        /// thirteen zero bytes gives ABC. The native status is returned unchanged.
        /// </summary>
        public static short WI_GetVehicleBinInfo(int ModHandle, short VehicleIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            // new byte[] throws OverflowException for a negative length; a length of zero gives an
            // empty name.
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetVehicleBinInfo(ModHandle, VehicleIndex, DescriptionType, Description, DescriptionLength, byteName, MaxASCIINameLength);

            // Encoding.ASCII turns each byte above 0x7F into a question mark. TrimEnd removes only
            // trailing NULs, so any bytes after an interior NUL stay in the string.
            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// Same byte-buffer pattern as WI_GetVehicleBinInfo, with a component index added.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetComponentBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Decodes the name the same way the vehicle wrapper does and returns the native status
        /// unchanged.
        /// </summary>
        public static short WI_GetComponentBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetComponentBinInfo(ModHandle, VehicleIndex, ComponentIndex, DescriptionType, Description, DescriptionLength, byteName, MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// Same byte-buffer pattern, addressed by vehicle and category index.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetCategoryBinInfo(int ModHandle, short VehicleIndex, short CategoryIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Same decode and trim as the other bin-info wrappers.
        /// </summary>
        public static short WI_GetCategoryBinInfo(int ModHandle, short VehicleIndex, short CategoryIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetCategoryBinInfo(ModHandle, VehicleIndex, CategoryIndex, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }


        /// <summary>
        /// CatType is passed by reference, so its value goes in and the native side can change it.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetCategoryBinInfoByID(int ModHandle, short VehicleIndex, short CategoryID, ref CategoryType CatType, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// CatType flows straight through to the private extern by reference; the name is decoded
        /// as in the other wrappers.
        /// </summary>
        public static short WI_GetCategoryBinInfoByID(int ModHandle, short VehicleIndex, short CategoryID, ref CategoryType CatType, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetCategoryBinInfoByID(ModHandle, VehicleIndex, CategoryID, ref CatType, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// Adds an out VDSID that the wrapper below passes straight through from the native call.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetFaultGroupBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, DescriptionType DescriptionType, out uint VDSID, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Only the name goes through the ASCII decode; VDSID and Description come back directly
        /// from the native call.
        /// </summary>
        public static short WI_GetFaultGroupBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, DescriptionType DescriptionType, out uint VDSID, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetFaultGroupBinInfo(ModHandle, VehicleIndex, ComponentIndex, GroupIndex, DescriptionType, out VDSID, Description, DescriptionLength, byteName, MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// BinNumber is a C# long, which is 64 bits.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetFaultCodeBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength, out long BinNumber);

        /// <summary>
        /// BinNumber passes straight through as out; only the name is decoded from bytes.
        /// </summary>
        public static short WI_GetFaultCodeBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength, out long BinNumber)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetFaultCodeBinInfo(ModHandle, VehicleIndex, ComponentIndex, GroupIndex, FaultIndex, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength, out BinNumber);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// Two ASCII byte buffers here, the name and ReferenceUrl. MaxASCIINameLength is an int in
        /// this import, while ReferenceUrlLength is a short.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetFaultCodeBinExtendedInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, int MaxASCIINameLength, out long BinNumber, out int ReadAccessLevel, out int WriteAccessLevel, byte[] ReferenceUrl, short ReferenceUrlLength);

        /// <summary>
        /// Allocates one buffer for the name and one for the URL, each with exactly the length
        /// given for it, and decodes and trims both the same way. The access levels and BinNumber
        /// pass straight through as out values.
        /// </summary>
        public static short WI_GetFaultCodeBinExtendedInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, int MaxASCIINameLength, out long BinNumber, out int ReadAccessLevel, out int WriteAccessLevel, out string ReferenceUrl, short ReferenceUrlLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            byte[] byteRefUrl = new byte[ReferenceUrlLength];
            result = WI_GetFaultCodeBinExtendedInfo(ModHandle, VehicleIndex, ComponentIndex, GroupIndex, FaultIndex, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength, out BinNumber, out ReadAccessLevel, out WriteAccessLevel, byteRefUrl, ReferenceUrlLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            ReferenceUrl = Encoding.ASCII.GetString(byteRefUrl, 0, (byteRefUrl.Length));
            ReferenceUrl = ReferenceUrl.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// Same buffer rule as WI_GetVDSIDsForPID: VDSIDList is caller-allocated with BufSize
        /// entries, CountVDSID filled.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetExtendedFaultCodeInfo(int ModHandle, long BinNumber, bool IsPidID, int PidSidID, short FMI, short BufSize, int[] VDSIDList, out short CountVDSID);

        /// <summary>
        /// Same byte-buffer pattern, one level deeper, at the index of an attribute within a fault
        /// code.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetFaultCodeAttributeBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, short AttributeIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Same decode and trim as the other bin-info wrappers.
        /// </summary>
        public static short WI_GetFaultCodeAttributeBinInfo(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex, short FaultIndex, short AttributeIndex, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetFaultCodeAttributeBinInfo(ModHandle, VehicleIndex, ComponentIndex, GroupIndex, FaultIndex, AttributeIndex, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// The count imports report through out short, so counts are limited to 32767, and the
        /// indexes that address vehicles, components, groups and faults are short as well.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetComponentCount(int ModHandle, short VehicleIndex, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryCount(int ModHandle, short VehicleIndex, out short CategoryCount);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultGroupCount(int ModHandle, short VehicleIndex, short ComponentIndex, out short GroupCount);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultGroupFaultCodeCount(int ModHandle, short VehicleIndex, short ComponentIndex, short FaultGroupIndex, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeAttributeCount(int ModHandle, short VehicleIndex, short ComponentIndex, short FaultGroupIndex, short FaultIndex, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryDatapointCount(int ModHandle, short VehicleIndex, short CategoryIndex, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetComponentDatapointCount(int ModHandle, short VehicleIndex, short ComponentIndex, out short Count);

        /// <summary>
        /// VdsID comes back as a uint; the datapoint imports elsewhere take VDSIDs as uint too.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetComponentDatapointID(int ModHandle, short VehicleIndex, short ComponentIndex, short DatapointIndex, out uint VdsID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryDatapointID(int ModHandle, short VehicleIndex, short CategoryIndex, short DatapointIndex, out uint VdsID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetComponentVisibility(int ModHandle, short VehicleIndex, short ComponentIndex, out bool Visible);

        /// <summary>
        /// Unlike the neighbouring visibility calls, this one addresses the component by vehicle
        /// and component name rather than by index.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetComponentEnabledState(int ModHandle, string VehicleName, string ComponentName, out bool Enabled);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryVisibility(int ModHandle, short VehicleIndex, short CategoryIndex, out bool Visible);

        /// <summary>
        /// FaultIndex comes back as a short that can be used as the FaultIndex argument of the
        /// fault-code bin-info calls.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeIndexByBinaryNumber(int ModHandle, short VehicleIndex, short ComponentIndex, short FaultGroupIndex, long BinNumber, out short FaultIndex);

        /// <summary>
        /// BufSize is out only, so no size goes in; the native buffer is only as large as Value's
        /// capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeTips(int ModHandle, int GroupID, long BinNumber, StringBuilder Value, out short BufSize);

        /// <summary>
        /// Returns the three indexes that the index-based fault-group calls take, from one
        /// FaultGroupID.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetIndexValuesForFaultGroupByID(int ModHandle, uint FaultGroupID, out short VehicleIndex, out short ComponentIndex, out short FaultGroupIndex);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeAttributeIDByIndex(int ModHandle, int FaultGroupID, long BinNumber, short AttrIndex, out short AttributeID);

        /// <summary>
        /// AttrName has no length argument, so its capacity alone sizes the native buffer.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeAttributeNameByIndex(int ModHandle, short VehicleIndex, short ComponentIndex, short GroupIndex,
          short FaultIndex, short AttrIndex,
          StringBuilder AttrName);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryType(int ModHandle, short VehicleIndex, short CategoryIndex, out CategoryType CategoryType);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetVehicleCount(int ModHandle, out short VehicleCount);

        /// <summary>
        /// Same byte-buffer pattern, addressed by a single VDSID rather than by indexes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetDatapointBinInfo(int ModHandle, uint VDSID, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, byte[] ASCIIName, short MaxASCIINameLength);

        /// <summary>
        /// Same decode and trim as the other bin-info wrappers.
        /// </summary>
        public static short WI_GetDatapointBinInfo(int ModHandle, uint VDSID, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength, out string ASCIIName, short MaxASCIINameLength)
        {
            short result = 0;
            byte[] byteName = new byte[MaxASCIINameLength];
            result = WI_GetDatapointBinInfo(ModHandle, VDSID, DescriptionType, Description, DescriptionLength, byteName,
              MaxASCIINameLength);

            ASCIIName = Encoding.ASCII.GetString(byteName, 0, (byteName.Length));
            ASCIIName = ASCIIName.TrimEnd(new[] { '\0' });

            return result;
        }

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDatapointCount(int ModHandle, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDatapointID(int ModHandle, short Index, out uint VdsID);

        /// <summary>
        /// VDSIDs is a caller-allocated uint array of MaxBufSize entries, pinned during the call,
        /// and VDSIDCount is written by the native side.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetVDSIDsForPID(int ModHandle, uint PID, short MaxBufSize, uint[] VDSIDs, out short VDSIDCount);

        /// <summary>
        /// Same buffer rule as WI_GetVDSIDsForPID, keyed by a 64-bit BinNumber.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultRelatedVDSIDs(int ModHandle, long BinNumber, short MaxBufSize, uint[] VDSIDs, out short VDSIDCount);

        /// <summary>
        /// Takes a Context where the neighbouring calls take ModHandle. ValLen should not exceed
        /// ValStr's capacity; ValueType and ReturnLength come back from the native side.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDatapointValue(int Context, uint VdsID, UnitType UnitType, out NotificationType ValueType, StringBuilder ValStr, int ValLen, out int ReturnLength);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDatapointVisibility(int ModHandle, uint VdsID, out bool Visible);

        /// <summary>
        /// HistoryID and AttributeMask are passed by value as XvdsTime and XvdsAttribute, and
        /// ReturnLen comes back from the native side.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDatapointAttribute(int ModHandle, uint DatapointID, XvdsTime HistoryID, XvdsAttribute AttributeMask, ReturnType returnType, StringBuilder ValStr, int ValLen, out int ReturnLen);

        /// <summary>
        /// MaxCountVDSIDs goes in as the size of VDSIDs and comes back with the value the native
        /// side writes; CategoryIndex is returned alongside.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryDPs(int ModHandle, short VehicleIndex, int CategoryID, uint[] VDSIDs, ref short MaxCountVDSIDs, out short CategoryIndex);
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCategoryDPIDsByIndex(int Context, short VehicleIndex, short CategoryIndex, uint[] VDSIDs, ref short DPCount);
        /// <summary>
        /// OutCatIDBufSize is in/out like the other ref sizes, for an int array of category IDs.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDPContainerCategoriesID(int ModHandle, uint VDSID, int[] OutCatIDBuff, ref short OutCatIDBufSize);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDPEnumGroupCount(int ModHandle, uint VDSID, out short GroupCount);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDPEnumGroupInfo(int ModHandle, uint VDSID, short GroupIndex, out int GroupID, out int GroupResID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetDPEnumGroupItemCount(int ModHandle, uint VDSID, short GroupIndex, out short ItemCount);

        /// <summary>
        /// The Format text comes back as ASCII bytes, so the extern is private and the overload
        /// below converts it.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetDPEnumGroupItemInfo(int ModHandle, uint VDSID, short GroupIndex, short ItemIndex, out int ItemID, out int ItemResID, out int ItemValue, byte[] Format);

        /// <summary>
        /// Unlike the other byte-buffer wrappers, this one takes no length: Format is fixed at
        /// LongTextLength bytes, and the native call is not told that size. The decode and trim are
        /// the same as elsewhere.
        /// </summary>
        public static short WI_GetDPEnumGroupItemInfo(int ModHandle, uint VDSID, short GroupIndex, short ItemIndex, out int ItemID, out int ItemResID, out int ItemValue, out string Format)
        {
            short result = 0;
            byte[] byteFormat = new byte[LongTextLength];
            result = WI_GetDPEnumGroupItemInfo(ModHandle, VDSID, GroupIndex, ItemIndex, out ItemID, out ItemResID, out ItemValue, byteFormat);

            Format = Encoding.ASCII.GetString(byteFormat, 0, (byteFormat.Length));
            Format = Format.TrimEnd(new[] { '\0' });

            return result;
        }

        /// <summary>
        /// ResID can come from the GroupResID and ItemResID values returned by the enum-group calls
        /// above; DescriptionLength should not exceed the builder's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_LoadResourceString(int ModHandle, int ResID, DescriptionType DescriptionType, StringBuilder Description, short DescriptionLength);

        /// <summary>
        /// Log calls this for every datapoint row, passing Module.Handle and the datapoint Id, and
        /// writes the returned PID in the first column.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetPIDForVDSID(int ModHandle, uint VDSID, out uint PID);

        /// <summary>
        /// IsSuite is marshaled as a single byte (U1) rather than the default four-byte BOOL.
        /// Status uses the same RegistrationStatus enum that AutoIdItem stores.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetExtendedModuleDefinitionByIndex(short Index, out short AppID, out int ModuleID, StringBuilder AppDesc, short AppDescSize, out byte Major, out byte Minor, out byte Revision, out byte Build, [MarshalAs(UnmanagedType.U1)] out bool IsSuite, out RegistrationStatus Status, out short UsageCount, out short MaxEvaluationCount);

        /// <summary>
        /// No CharSet is given here, which matters only for string parameters, and this call has
        /// none.
        /// </summary>
        [DllImport("GUIAPI.dll")]
        public static extern short WI_GetInstalledModulesCount(out short Count);

        /// <summary>
        /// All the numeric results are passed by reference rather than as out, so their starting
        /// values also reach the native side.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetModuleDefinitionByIndex(
        short index,
        ref short appId,
        ref int moduleId,
        StringBuilder appDescription,
        short appDescriptionLength,
        ref byte major,
        ref byte minor,
        ref RegistrationStatus registrationStatus,
        ref short usageCount,
        ref short maxEvaluationCount);

        [DllImport("GUIAPI.dll")]
        public static extern short WI_GetSuiteSubModulesCount(short SuiteID, out short Count);

        /// <summary>
        /// Takes the suite ID from a module definition flagged as a suite, together with an index
        /// below the count from WI_GetSuiteSubModulesCount.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetSuiteSubModuleDefinitionByIndex(short Index, short SuiteID, out int ModuleID, StringBuilder AppDesc, short AppDescSize, out byte Major, out byte Minor, out byte Revision, out byte Build);

        [DllImport("GUIAPI.dll")]
        public static extern short WI_IncrementUsageCount(int ModuleID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCodeCount(int ModHandle, out short Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCodeCountEx(int ModHandle, FaultType faultType, out short Count);

        /// <summary>
        /// The two overloads bind to the same export, because DllImport takes the entry point from
        /// the method name; the second also passes a pointer for Key.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCode(int ModHandle, short FaultIndex, out uint GroupID, out long BinNumber, out uint TimeStamp, out bool Cleared);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCode(int ModHandle, short FaultIndex, out uint GroupID, out long BinNumber, out uint TimeStamp, out bool Cleared, out int Key);

        /// <summary>
        /// Same overload pair as WI_GetReceivedFaultCode, filtered by a FaultType.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCodeEx(int ModHandle, FaultType faultType, short FaultIndex, out uint GroupID, out long BinNumber, out uint TimeStamp, out bool Cleared);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetReceivedFaultCodeEx(int ModHandle, FaultType faultType, short FaultIndex, out uint GroupID, out long BinNumber, out uint TimeStamp, out bool Cleared, out int Key);


        /// <summary>
        /// ClearAll is marshaled as a four-byte BOOL; ComponentName is a UTF-16 string.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearControllerFaultCodes(int ModHandle, string ComponentName, bool ClearAll);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RetrieveFaultCodes(int ModHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetFaultGroupCleared(int ModHandle, uint FaultGroupID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetAllFaultsCleared(int ModHandle);

        /// <summary>
        /// As with the received-fault-code pair, both overloads call the same export, and the
        /// second adds Key by value. Value has no length argument.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetScaledAttributeByID(int ModHandle, int GroupID, long BinNumber, DescriptionType FormatType, int AttributeID, StringBuilder Value);
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetScaledAttributeByID(int ModHandle, int GroupID, long BinNumber, DescriptionType FormatType, int AttributeID, StringBuilder Value, int Key);

        /// <summary>
        /// Same overload pair as the ByID form, with the attribute chosen by name.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetScaledAttributeByName(int ModHandle, int GroupID, long BinNumber, DescriptionType FormatType, string AttributeName, StringBuilder Value);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetScaledAttributeByName(int ModHandle, int GroupID, long BinNumber, DescriptionType FormatType, string AttributeName, StringBuilder Value, int Key);

        /// <summary>
        /// MaxValueLen should not exceed Value's capacity.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetFaultCodeAttributeValue(int ModHandle, short VehicleIndex, short ComponentIndex, short FaultGroupIndex, short FaultIndex, short AttributeIndex, StringBuilder Value, short MaxValueLen);

        /// <summary>
        /// GroupID is a uint here, while the fault-code callback and the scaled-attribute calls
        /// pass it as an int.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearControllerFaultCode(int ModHandle, uint GroupID, long BinNumber, int Key);

        /// <summary>
        /// eAuthorsArray is a pinned array of LogAuthor values, and lMaxLen comes back as an out
        /// int.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetLoggedAuthors(LogAuthor[] eAuthorsArray, out int lMaxLen);

        /// <summary>
        /// XvdsLogger.Start passes its authors array here, with the array's Length as lMaxLen.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetLoggedAuthors(LogAuthor[] eAuthorsArray, int lMaxLen);

        /// <summary>
        /// plBuffLen is out only, so pzFileName's capacity alone sizes the native buffer.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCurrentFileName(StringBuilder pzFileName, out int plBuffLen);

        /// <summary>
        /// Called by XvdsLogger.Start, which stores lMaxFileSize and the file name only after this
        /// returns zero.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_StartSingleFileLogging(string pzFileName, int lMaxFileSize, LogFileOptions eFileOpts);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_StopSingleFileLogging();

        /// <summary>
        /// XvdsLogger.Write passes the managed thread ID as sourceThreadId.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_WriteMsgToLog(int sourceThreadId, LogSeverity severity, LogEntryOptions options, LogAuthor author, string message);

        /// <summary>
        /// Native code keeps the function pointer made from this delegate, so the delegate instance
        /// has to stay referenced from managed code until WI_ClearNotifyHandler is called.
        /// Otherwise the garbage collector can reclaim it while native code can still call it. The
        /// same rule applies to every callback type registered below.
        /// </summary>
        public delegate void NotifyCallback(IntPtr Message, object Context);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetNotifyHandler(NotifyCallback Func, object Context);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearNotifyHandler();

        /// <summary>
        /// Each call carries the module handle, VDSID and timestamp, with the value as raw text
        /// plus English, metric and alternate text; keep the delegate referenced until
        /// WI_ClearDatapointCallBack.
        /// </summary>
        public delegate void DatapointCallback(int ModHandle, uint VDSID, uint Timestamp, string RawData, string EnglishData, string MetricData, string AlternateData);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDatapointCallBack(DatapointCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearDatapointCallBack();

        /// <summary>
        /// Same shape as DatapointCallback, with a NotificationType reason code inserted after the
        /// timestamp.
        /// </summary>
        public delegate void DatapointWithReasonCallback(int lModHandle, uint VDSID, uint ulTimestamp, NotificationType ulReasonCode, string szRawData, string szEnglishData, string szMetricData, string szAltData);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDPNotifyWithReasonCallBack(DatapointWithReasonCallback func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearDPNotifyWithReasonCallBack();

        /// <summary>
        /// FaultData arrives as an unmarshaled IntPtr with FaultLen beside it, so a handler reads
        /// the bytes through Marshal methods such as Marshal.Copy. FaultID is a 64-bit long, the
        /// same type as the BinNumber parameters.
        /// </summary>
        public delegate void FaultCodeCallback(int ModHandle, int GroupID, uint Timestamp, long FaultID, IntPtr FaultData, uint FaultLen, int Key);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetFaultCodeCallBack(FaultCodeCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearFaultCodeCallBack();

        /// <summary>
        /// Reports a short status code per module handle; keep the delegate referenced until
        /// WI_ClearConnectionStatusCallBack.
        /// </summary>
        public delegate void ConnectionStatusCallback(int ModHandle, short StatusCode);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetConnectionStatusCallBack(ConnectionStatusCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearConnectionStatusCallBack();

        /// <summary>
        /// Num and Choices come together with the title and message; a response can be sent back
        /// through WI_SendUIMsgResp, which takes a short Selection and a string.
        /// </summary>
        public delegate void GeneralMsgCallback(int ModHandle, string Title, string Msg, short Num, string Choices, int Reason);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetGeneralMsgCallBack(GeneralMsgCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearGeneralMsgCallBack();

        /// <summary>
        /// Max, Min and Data arrive as strings rather than numbers, and Type is a short.
        /// </summary>
        public delegate void DataInputMsgCallback(int ModHandle, string Title, string Msg, short Type, string Max, string Min, string Data, int Reason);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDataInputMsgCallBack(DataInputMsgCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearDataInputMsgCallBack();

        /// <summary>
        /// Its arguments line up with GaugeMessageReceivedEventArgs: title, message, high range,
        /// low range, value, units and reason, with the high limit before the low one.
        /// </summary>
        public delegate void GaugeMsgCallback(int ModHandle, string Title, string Msg, int RangeHi, int RangeLo, int Value, string Units, int Reason);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetGaugeMsgCallBack(GaugeMsgCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearGaugeMsgCallBack();

        /// <summary>
        /// Session matches the handle returned by WI_PlaybackStartSession, and Position is an int.
        /// </summary>
        public delegate void PlaybackStatusCallback(int Session, int Position);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetPlaybackStatusCallBack(PlaybackStatusCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearPlaybackStatusCallBack();

        /// <summary>
        /// Session matches the handle from WI_RecordStartSession.
        /// </summary>
        public delegate void RecordingCompleteCallback(int Session);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetRecordingCompleteCallBack(RecordingCompleteCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearRecordingCompleteCallBack();

        /// <summary>
        /// Takes no arguments, so a handler learns only that a heartbeat occurred.
        /// </summary>
        public delegate void HeartbeatCallback();

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetHeartBeatStatusCallBack(HeartbeatCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearHeartBeatStatusCallBack();

        /// <summary>
        /// Delegates set through the imports above need to stay referenced until they are cleared,
        /// either one by one or here.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearAllCallbacks();

        /// <summary>
        /// Cookie comes back as an int, the same type that WI_ClearDPNotify takes.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDPNotify(int ModHandle, uint VDSID, NotificationType NotifType, bool OneShot, out int Cookie);

        /// <summary>
        /// VDSIDs is pinned and read as VDSIDCount entries. This form returns no cookie, and
        /// WI_ClearDPNotifyEx takes a VDSID array in the same way.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetDPNotifyEx(int ModHandle, uint[] VDSIDs, short VDSIDCount, NotificationType NotifType, bool OneShot);
        
        /// <summary>
        /// Both flags use explicit four-byte Bool marshaling, the same as the default for bool;
        /// count is an Int16, like the short counts elsewhere.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SubscribeForDPNotifications(
            int lModHandle,
            uint[] ulVDSID,
            Int16 count,
            NotificationType entType,
            [MarshalAs(UnmanagedType.Bool)] bool bOneShot,
            [MarshalAs(UnmanagedType.Bool)] bool bCurrentValueNotifyEnabled);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearDPNotify(int Cookie);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearDPNotifyEx(int ModHandle, uint[] VDSIDs, short VDSIDBufSize);

        /// <summary>
        /// Same cookie pattern as WI_SetDPNotify, paired with WI_ClearFaultNotify.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetFaultNotify(int ModHandle, uint VDSID, NotificationType NotifType, bool OneShot, out int Cookie);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearFaultNotify(int Cookie);

        /// <summary>
        /// Takes only the module handle; WI_ClearModNotify takes the same handle.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetModNotify(int ModHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearModNotify(int ModHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetAbort(int ModHandle, bool AbortFlag);

        /// <summary>
        /// Result is passed by reference so the handler can hand a value back. ResponseMsgText is a
        /// raw pointer of BufSize and is not marshaled, so any text has to be written through
        /// Marshal methods; PasswordChar arrives as a char.
        /// </summary>
        public delegate void GenericDataInputMsgCallback(string Msg, int ButtonReason, int IconReason, ref int Result, IntPtr ResponseMsgText, int BufSize, char PasswordChar);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetGenericDataInputMsgCallBack(GenericDataInputMsgCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearGenericDataInputMsgCallBack();

        /// <summary>
        /// Same as the data-input form, without the response buffer; Result is by reference so the
        /// handler can set it.
        /// </summary>
        public delegate void GenericMsgCallback(string Msg, int ButtonReason, int IconReason, ref int Result);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetGenericMsgCallBack(GenericMsgCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearGenericMsgCallBack();

        /// <summary>
        /// FreezeFrameCategoryName arrives as a raw IntPtr, while HeaderText and FaultInfo arrive
        /// as strings.
        /// </summary>
        public delegate void FaultInfoCallback(int ModHandle, string HeaderText, string FaultInfo, bool FreezeFrameAvailable, int FreezeFrameCategoryID, IntPtr FreezeFrameCategoryName);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SetFaultInfoCallBack(FaultInfoCallback Func);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ClearFaultInfoCallBack();

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetClientFnCount(int ModHandle, out int Count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetClientFnCmdIDs(int ModHandle, out int[] CmdIDs, ref int MaxLen);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetClientFnDesc(int ModHandle, int CmdID, StringBuilder Descr, int MaxLen);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetClientFnParamCount(int ModHandle, int CmdID, out int Count);

        /// <summary>
        /// ParamType comes back as a Param value and MaxLen is passed by reference.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetClientFnParams(int ModHandle, int CmdID, out Param ParamType, ref int MaxLen);

        /// <summary>
        /// SessionHandle from this call is the first argument of every other Record import. The two
        /// WI_RecordStart overloads bind to the same export, one passing TriggerTime as an int and
        /// the other as an XvdsTime.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordStartSession(short TriggerPos, int RecordLength, out int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordStart(int SessionHandle, int TriggerTime, bool FromTrigger);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordStart(int SessionHandle, XvdsTime TriggerTime, bool FromTrigger);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordStop(int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordEndSession(int SessionHandle, string DataFilePath);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordUpdateSession(int SessionHandle, int Length, short TriggerPos);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_RecordBookMark(int SessionHandle, short BookMarkType);

        /// <summary>
        /// Returns TotalRecTime and a SessionHandle, which the other Playback imports take as their
        /// first argument.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackStartSession(string PackagePath, string Language, out int TotalRecTime, out int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackGetModuleCount(int SessionHandle, out short Count);

        /// <summary>
        /// ModuleInfo is passed by reference, so the struct is copied in and copied back after the
        /// native side fills it.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackGetModuleInfo(int SessionHandle, short Index, ref PlaybackModuleInfo ModuleInfo);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackEndSession(int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackPlay(int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackPause(int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackStep(int SessionHandle, int TimeLine);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackStop(int SessionHandle);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackLoop(int SessionHandle, bool Loop);

        /// <summary>
        /// The interval is a uint in milliseconds; position updates reach the delegate set through
        /// WI_SetPlaybackStatusCallBack.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackSetNotify(int SessionHandle, uint Milliseconds);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackSetDelayMultiplier(int SessionHandle, DelayMultiplier DelayMulID);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackGetBookMarkCount(int SessionHandle, out short Count);

        /// <summary>
        /// Index should be below the count from WI_PlaybackGetBookMarkCount; the type and timestamp
        /// come back as out values.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_PlaybackGetBookMarkInfo(int SessionHandle, short Index, out short BookMarkType, out int TimeStamp);

        /// <summary>
        /// The source and battery status come back as enums, and the charge percentage as a uint.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_GetCurrentPowerState(out PowerSource Power_Source, out BatteryStatus Battery_Flag, out uint Battery_Charge_Percent);

        /// <summary>
        /// Keep this delegate referenced until WI_UnsubscribePowerNotifications is called with the
        /// cookie from the subscription.
        /// </summary>
        public delegate void PowerNotificationCallback(IntPtr Param, PowerSource PowerSource, BatteryStatus BatteryStatus, int BatteryChargeValue);

        /// <summary>
        /// Cookie is a short here, unlike the int cookies of the notification imports, and it is
        /// the value WI_UnsubscribePowerNotifications takes. Param is passed by reference as a
        /// pointer-sized value.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SubscribePowerNotifications(out short Cookie, PowerNotificationCallback Func, ref IntPtr Param);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_UnsubscribePowerNotifications(short Cookie);

        /// <summary>
        /// FaultNumber is an int across the snapshot imports, and snapshotType picks the kind of
        /// snapshot.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_IsSnapshotDataAvailable(int ModHandle, int FaultNumber, SnapshotType snapshotType);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SnapshotCreateFile(int ModHandle, int FaultNumber, SnapshotType snapshotType);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SnapshotGetDataFromController(int ModHandle, int FaultNumber);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SnapshotGetVDSIDs(int ModHandle, int FaultNumber, SnapshotType snapshotType, out int[] VdsIDs, out short VdsIDCount);

        /// <summary>
        /// ReturnValue is passed by reference, so the native side can write a short result back.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_SnapshotPlayback(int ModHandle, int FaultNumber, SnapshotCommand snapshotCommand, ref short ReturnValue);

        /// <summary>
        /// Both paths are UTF-16 strings and the format is chosen by the ExportFormat enum.
        /// </summary>
        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        public static extern short WI_ExportRecordingPkg(string PackagePath, string ExportPath, ExportFormat exportFormat);

    }
}
