using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Dorvodor.IQ.Xvds
{
	/// <summary>
	/// The Module class represents an ECU that we can communicate with in a vehicle.
	/// </summary>
	public class Module
	{
		/// <summary>
		/// Invalid module handle.
		/// </summary>
		public const int InvalidHandle = 0;

		/// <summary>
		/// Set only by the AutoIdItem constructor. The other constructors leave it empty, so
		/// Register, ClearFaultCodes and the Fallback, Family, Parent and UsageCount properties
		/// need a module built from an AutoIdItem.
		/// </summary>
		private readonly AutoIdItem autoIdItem;
		private readonly int moduleId;

		private readonly int ecuId = 0;
		private int handle = InvalidHandle;
		private int vehicleCount = 0;

		private bool canClearAllFaults = false;
		private bool critical = true;
		private bool runningIoCommand = false;
		private bool needsGuiSupport = false;
		private bool visible = true;

		private string applicationName = string.Empty;
		private string language = string.Empty;
		private string name = string.Empty;
		private string shortName = string.Empty;

		private int registrationResult = 0;
		private uint busSpeed = 0;
		private short channel = 0;

		private Category selectedCategory = null;
		private XvdsClient xvdsClient = null;
		private ConnectionStatus connectionStatus = ConnectionStatus.VehicleDisconnected;
		private RegistrationStatus registrationStatus = RegistrationStatus.NotRegistered;

		private List<int> eventGroups = new List<int>();
		private List<int> extendedFaultInfoGroups = new List<int>();
		private List<FaultCodeGroup> listFaultCodeGroups = new List<FaultCodeGroup>();
		internal List<FaultCode> listFaultCodes = new List<FaultCode>();
		internal List<Datapoint> listSubscribedDatapoints = new List<Datapoint>();

		private Protocol protocol = Protocol.None;
		private UnitType unitType = UnitType.English;

		/// <summary>
		/// This constructor takes the ECU and module IDs directly. Names, protocol and bus settings
		/// keep their defaults.
		/// </summary>
		internal Module(XvdsClient xvdsClient, int moduleId, int ecuId)
		{
			this.xvdsClient = xvdsClient;
			this.critical = true;
			this.ecuId = ecuId;
			this.moduleId = moduleId;
			this.visible = true;
			this.language = this.xvdsClient.Language;
		}

		internal Module(XvdsClient xvdsClient, AutoIdItem autoIdItem)
		{
			this.xvdsClient = xvdsClient;
			this.autoIdItem = autoIdItem;

			applicationName = autoIdItem.ApplicationName;
			busSpeed = autoIdItem.BusSpeed;
			channel = autoIdItem.Channel;
			critical = autoIdItem.IsCritical;
			ecuId = autoIdItem.EcuId;
			moduleId = autoIdItem.ModuleId;
			name = autoIdItem.EcuLongName;
			protocol = autoIdItem.Protocol;
			registrationStatus = autoIdItem.RegistrationStatus;
			shortName = autoIdItem.EcuShortName;
			visible = autoIdItem.IsVisible;
			language = this.xvdsClient.Language;
		}

		internal Module(XvdsClient xvdsClient, PlaybackModule playbackModule)
		{
			this.xvdsClient = xvdsClient;
			critical = true;
			visible = true;
			// The handle must be assigned before the command below, because RunVehicleAppCommand
			// sends this handle to the API.
			handle = playbackModule.Handle;
			moduleId = playbackModule.ModuleId;

			StringBuilder param = new StringBuilder(1024);
			this.RunVehicleAppCommand(VehicleAppCommand.CommandGetAddrProto, param);
			if (param != null)
			{
				// Field 0 of the reply is the ECU ID and field 1 is the protocol. If field 0 does
				// not parse, ecuId stays 0.
				string[] parts = XvdsClient.SplitXvdsMessage(param.ToString());
				if (parts != null)
				{
					if (parts.Length > 0)
					{
						try
						{
							ecuId = int.Parse(parts[0]);
						}
						catch (FormatException)
						{
						}
					}

					if (parts.Length > 1)
					{
						protocol = XvdsClient.GetProtocolFromString(parts[1]);
					}
				}
			}

			// The names are looked up only after parsing, because the lookup is keyed by protocol
			// and ECU ID. The AutoId instance is registered only for this lookup and is disposed
			// by the using block.
			using (AutoId autoId = new AutoId(xvdsClient.Language))
			{
				autoId.Register();
				name = autoId.GetLongEcuName(protocol, ecuId);
				shortName = autoId.GetShortEcuName(protocol, ecuId);
				autoId.Unregister();
			}
			language = this.xvdsClient.Language;
		}

		/// <summary>
		/// Gets the application name of the module.
		/// </summary>
		public string ApplicationName
		{
			get { return applicationName; }
		}

		/// <summary>
		/// Gets the bus speed of the module.
		/// </summary>
		public uint BusSpeed
		{
			get { return busSpeed; }
		}

		/// <summary>
		/// Determines whether the module supports clearing all fault codes.
		/// </summary>
		public bool CanClearAllFaults
		{
			get { return canClearAllFaults; }
		}

		/// <summary>
		/// Gets the channel that we can use to communicate with the module.
		/// </summary>
		public short Channel
		{
			get { return channel; }
		}

		/// <summary>
		/// Called when the connection/communication status with the module changes.
		/// </summary>
		public event ConnectionStatusReceivedEventHandler ConnectionStatusReceived;

		/// <summary>
		/// Gets the connection status of the module.
		/// </summary>
		public ConnectionStatus ConnectionStatus
		{
			get { return connectionStatus; }
			internal set { connectionStatus = value; }
		}

		/// <summary>
		/// Determines whether the module is a critical module.
		/// </summary>
		public bool Critical
		{
			get { return critical; }
		}

		/// <summary>
		/// Called when the module receives a data input message.
		/// </summary>
		public event DataInputMessageReceivedEventHandler DataInputMessageReceived;

		/// <summary>
		/// Called when the module receives a datapoint value.
		/// </summary>
		public event DatapointReceivedEventHandler DatapointReceived;

		/// <summary>
		/// Gets the ECU ID of the module.
		/// </summary>
		public int EcuId
		{
			get { return ecuId; }
		}

		/// <summary>
		/// Called when the module receives a fault code.
		/// </summary>
		public event FaultCodeReceivedEventHandler FaultCodeReceived;

		/// <summary>
		/// Gets a list of the module's event groups.
		/// </summary>
		public List<int> EventGroups
		{
			get { return eventGroups; }
		}

		/// <summary>
		/// Gets a list of the module's extended fault info groups.
		/// </summary>
		public List<int> ExtendedFaultInfoGroups
		{
			get { return extendedFaultInfoGroups; }
		}

		/// <summary>
		/// Called when the module receives extended fault information.
		/// </summary>
		public event FaultInformationReceivedEventHandler FaultInformationReceived;

		/// <summary>
		/// Gets the module ID of the module used for fallback if communication fails.
		/// </summary>
		public int FallbackModuleId
		{
			get { return autoIdItem.FallbackModuleId; }
		}

		/// <summary>
		/// Gets the application name to be used as a fallback if we are unable to communicate with the module.
		/// </summary>
		public string FallbackApplicationName
		{
			get { return autoIdItem.FallbackApplicationName; }
		}

		/// <summary>
		/// Gets the family index of the module.
		/// </summary>
		public int FamilyIndex
		{
			get { return autoIdItem.FamilyIndex; }
		}

		/// <summary>
		/// Gets an array of the module's fault codes.
		/// </summary>
		public FaultCode[] FaultCodes
		{
			get
			{
				FaultCode[] faults = null;
				// The copy is taken under the lock so callers can iterate over it while fault
				// codes are added or removed.
				lock (listFaultCodes)
				{
					faults = listFaultCodes.ToArray();
				}
				return faults;
			}
		}

		/// <summary>
		/// Gets the language associated with the module.
		/// </summary>
		public string Language
		{
			get { return language; }
		}

		/// <summary>
		/// Gets the handle that has been used to register the module.
		/// </summary>
		public int Handle
		{
			get { return handle; }
		}

		/// <summary>
		/// Gets the module ID of the module.
		/// </summary>
		public int ModuleId
		{
			get { return moduleId; }
		}

		/// <summary>
		/// Gets the name of the module.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Called when the module receives gauge values.
		/// </summary>
		public event GaugeMessageReceivedEventHandler GaugeMessageReceived;

		/// <summary>
		/// Called when the module receives information.
		/// </summary>
		public event GeneralMessageReceivedEventHandler GeneralMessageReceived;

		/// <summary>
		/// Determines whether the ECU needs GUI support to function properly.
		/// </summary>
		public bool NeedsGuiSupport
		{
			get { return needsGuiSupport; }
		}

		/// <summary>
		/// Gets the parent module ID of the module.
		/// </summary>
		public int ParentModuleId
		{
			get { return autoIdItem.ParentModuleId; }
		}

		/// <summary>
		/// Gets the protocol of the module.
		/// </summary>
		public Protocol Protocol
		{
			get { return protocol; }
		}

		/// <summary>
		/// Determines whether the module has been registered.
		/// </summary>
		public bool Registered
		{
			get { return handle > 0; }
		}

		/// <summary>
		/// Gets the module's registration result.
		/// </summary>
		public int RegistrationResult
		{
			get { return registrationResult; }
		}

		/// <summary>
		/// Gets the module's registration status.
		/// </summary>
		public RegistrationStatus RegistrationStatus
		{
			get { return registrationStatus; }
		}

		/// <summary>
		/// Determines whether a module is running a process I/O.
		/// </summary>
		public bool RunningIOCommand
		{
			get { return runningIoCommand; }
		}

		/// <summary>
		/// Gets the selected category of the module.
		/// </summary>
		public Category SelectedCategory
		{
			get { return selectedCategory; }
			internal set { selectedCategory = value; }
		}

		/// <summary>
		/// Gets or sets the short name of the ECU.
		/// </summary>
		public string ShortName
		{
			get { return shortName; }
			set { shortName = value; }
		}

		/// <summary>
		/// Gets an array of the datapoints that have been subscribed to.
		/// </summary>
		public Datapoint[] SubscribedDatapoints
		{
			get
			{
				return listSubscribedDatapoints.ToArray();
			}
		}

		/// <summary>
		/// Gets or sets the unit type.
		/// </summary>
		public UnitType UnitType
		{
			get { return unitType; }
			// The value is validated first, and an unchanged value makes no API call. The local
			// value changes and the event fires only when WI_ChangeUnit returns zero; a failure is
			// silent and the old unit stays.
			set
			{
				if (!Enum.IsDefined(typeof(UnitType), value))
				{
					throw new ArgumentOutOfRangeException("unitType");
				}

				if (value == unitType)
				{
					return;
				}

				short result = XvdsApi.WI_ChangeUnit(handle, value);
				if (result != 0)
				{
					return;
				}

				unitType = value;
				xvdsClient.OnUnitTypeChanged(new UnitTypeChangedEventArgs(this, unitType));
			}
		}

		/// <summary>
		/// Gets the Module ID used for usage count purposes.
		/// </summary>
		public int UsageCountModuleId
		{
			get { return autoIdItem.UsageCountModuleId; }
		}

		/// <summary>
		/// Gets the vehicle count of the module.
		/// </summary>
		public int VehicleCount
		{
			get { return vehicleCount; }
		}

		/// <summary>
		/// Determines whether the module is visible.
		/// </summary>
		public bool Visible
		{
			get { return visible; }
		}

		/// <summary>
		/// Clears the module's fault codes.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool ClearFaultCodes()
		{
			short result = XvdsApi.WI_ClearControllerFaultCodes(handle, string.Empty, true);
			if (result != 0)
			{
				return false;
			}

			int i;
			FaultCode faultCode;
			lock (listFaultCodes)
			{
				// The loop runs backwards so that RemoveAt does not shift entries that have not
				// been visited yet.
				for (i = listFaultCodes.Count - 1; i >= 0; i--)
				{
					faultCode = listFaultCodes[i];
					// Codes whose module has no parent (ParentModuleId 0) are removed whichever
					// module reported them. Codes from a child module are removed only when this
					// module is its parent and both share a family index.
					if (faultCode.Module.ParentModuleId == 0)
					{
						listFaultCodes.RemoveAt(i);
					}
					else if (faultCode.Module.ParentModuleId == moduleId)
					{
						if (faultCode.Module.FamilyIndex == autoIdItem.FamilyIndex)
						{
							listFaultCodes.RemoveAt(i);
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Creates a new Category instance.
		/// </summary>
		public Category CreateCategory(
			string name, string symbolicName, short vehicleIndex, short categoryIndex,
			int categoryId, CategoryType categoryType)
		{
			return new Category(this, name, symbolicName, vehicleIndex, categoryIndex, categoryId, categoryType);
		}

		/// <summary>
		/// Creates a new Datapoint instance.
		/// </summary>
		public Datapoint CreateDatapoint(uint id)
		{
			return new Datapoint(this, id);
		}

		/// <summary>
		/// Determines whether the specified object instance is a module and
		/// is equal to the current instance.
		/// </summary>
		/// <param name="obj">The object to compare with the current instance.</param>
		/// <returns>true if object is a module and equal to the current 
		/// instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			Module module = obj as Module;
			// This uses the overloaded == operator, which compares module ID, ECU ID and handle
			// rather than references.
			return (module != null && module == this);
		}

		/// <summary>
		/// Determines whether the specified module is equal to the current instance.
		/// </summary>
		/// <param name="module">The module to compare with the current instance.</param>
		/// <returns>true if module is equal to the current instance; otherwise, false.</returns>
		public bool Equals(Module module)
		{
			if (module == null)
			{
				return false;
			}

			// The handle is part of identity, so a module compares unequal to itself as it was
			// before Register or Unregister.
			return (this.moduleId == module.moduleId && this.ecuId == module.ecuId && this.handle == module.handle);
		}

		/// <summary>
		/// Gets a list of the module's categories.
		/// </summary>
		public IList<Category> GetCategories(CategoryType categoryType)
		{
			return GetCategories(categoryType, true);
		}

		/// <summary>
		/// Gets a list of the module's categories.
		/// </summary>
		/// <param name="categoryType">The category type of the categories that will be returned.</param>
		/// <param name="visibleOnly">Whether to only return visible categories.</param>
		public IList<Category> GetCategories(CategoryType categoryType, bool visibleOnly)
		{
			short vehicleCount;
			short categoryCount;
			// This local hides the field of the same name and holds the visibility of each
			// category.
			bool visible;
			string symbolicName;
			CategoryType tempCategoryType;
			StringBuilder binInfo = new StringBuilder(XvdsApi.LongTextLength);
			List<Category> ret = new List<Category>();

			if (!Enum.IsDefined(typeof(CategoryType), categoryType))
			{
				throw new ArgumentOutOfRangeException("categoryType");
			}

			// vehicleCount is filled in only by UpdateModuleInformation. Until that call it is 0
			// and the result is an empty list.
			for (short vehicleIndex = 0; vehicleIndex < this.vehicleCount; vehicleIndex++)
			{
				short result = XvdsApi.WI_GetCategoryCount(handle, vehicleIndex, out categoryCount);
				if (result == 0)
				{
					for (short categoryIndex = 0; categoryIndex < categoryCount; categoryIndex++)
					{
						result = XvdsApi.WI_GetCategoryType(handle, vehicleIndex, categoryIndex, out tempCategoryType);
						// A failing API call skips only that category, so the list may be shorter
						// than the category count without any error being reported.
						if (result != 0)
						{
							continue;
						}

						if (tempCategoryType != categoryType)
						{
							continue;
						}

						result = XvdsApi.WI_GetCategoryVisibility(handle, vehicleIndex, categoryIndex, out visible);
						if (result != 0)
						{
							continue;
						}

						if (!visible && visibleOnly)
						{
							continue;
						}

						result = XvdsApi.WI_GetCategoryBinInfo(
							handle, vehicleIndex, categoryIndex, DescriptionType.Long,
							binInfo, (short)binInfo.Capacity, out symbolicName, (short)XvdsApi.LongTextLength);
						if (result != 0)
						{
							continue;
						}

						// These categories carry ID -1; they are identified by their vehicle and
						// category indexes instead.
						Category category = CreateCategory(
							binInfo.ToString(), symbolicName, vehicleIndex, categoryIndex, -1,
							tempCategoryType);

						ret.Add(category);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Gets a category by its category ID.
		/// </summary>
		public Category GetCategoryById(int categoryId)
		{
			string symbolicName;
			StringBuilder binInfo = new StringBuilder(XvdsApi.LongTextLength);
			CategoryType categoryType = CategoryType.None;

			// The API result is not checked. A failed lookup still returns a Category, with empty
			// text and CategoryType.None.
			XvdsApi.WI_GetCategoryBinInfoByID(
				handle, (short)0, (short)categoryId, ref categoryType, DescriptionType.Long,
				binInfo, (short)binInfo.Capacity, out symbolicName, (short)XvdsApi.LongTextLength);

			return new Category(this, binInfo.ToString(), symbolicName, 0, -1, categoryId,
				categoryType);
		}

		/// <summary>
		/// Gets the current hash code.
		/// </summary>
		/// <returns>A hash code for the current instance.</returns>
		public override int GetHashCode()
		{
			// Each field is shifted into its own bit range before the XOR. For example, moduleId
			// 2, ecuId 3 and handle 5 give 131072 ^ 768 ^ 5 = 131845. Because the handle is
			// included, the hash changes on Register and Unregister, so a module should not stay
			// in a hashed collection across those calls.
			return (moduleId << 16) ^ (ecuId << 8) ^ (handle);
		}

		/// <summary>
		/// Gets a datapoint by UDI.
		/// </summary>
		public Datapoint GetDatapoint(Udi udi)
		{
			return this.GetDatapoint((int)udi);
		}

		/// <summary>
		/// Gets a datapoint by UDI.
		/// </summary>
		public Datapoint GetDatapoint(int udi)
		{
			int[] udis = new int[] { udi };
			uint[] ids = new uint[udis.Length];
			uint idsLength = (uint)ids.Length;
			short result = XvdsApi.WI_GetVdsIdsFromUdiList(handle, udis, (uint)udis.Length, ids, ref idsLength);
			if (result != 0)
			{
				return null;
			}

			if (idsLength > 0)
			{
				// An ID of 0 means the UDI has no datapoint, so null is returned the same way as
				// for an API failure.
				if (ids[0] != 0)
				{
					return CreateDatapoint(ids[0]);
				}
			}

			return null;
		}

		/// <summary>
		/// Gets a list of datapoints by UDI list.
		/// </summary>
		public IList<Datapoint> GetDatapoints(IList<Udi> udis)
		{
			if (udis == null)
			{
				throw new ArgumentNullException("ids");
			}

			int[] convertedArray = new int[udis.Count];
			for (int i = 0; i < udis.Count; i++)
			{
				convertedArray[i] = (int)udis[i];
			}
			return this.GetDatapoints(convertedArray);
		}

		/// <summary>
		/// Gets a list of datapoints by UDI list.
		/// </summary>
		public IList<Datapoint> GetDatapoints(IList<int> udis)
		{
			if (udis == null)
			{
				throw new ArgumentNullException("ids");
			}

			List<Datapoint> datapoints = new List<Datapoint>();
			int[] udisArray = new List<int>(udis).ToArray();
			uint[] ids = new uint[udis.Count];
			uint length = (uint)ids.Length;
			short result = XvdsApi.WI_GetVdsIdsFromUdiList(
				handle, udisArray, (uint)udis.Count, ids, ref length);
			if (result != 0)
			{
				return datapoints.ToArray();
			}

			// Entries with ID 0 are kept as null so that positions match the input list. On API
			// failure an empty array is returned instead.
			for (int i = 0; i < length; ++i)
			{
				uint udi = ids[i];
				Datapoint dp = null;
				if (ids[i] != 0)
				{
					dp = CreateDatapoint(udi);
				}
				datapoints.Add(dp);
			}

			return datapoints;
		}

		/// <summary>
		/// Registers the module.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool Register()
		{
			// Registers with device ID 0, no discovery string and product ID 0.
			return Register(0, null, 0);
		}

		/// <summary>
		/// Registers the module.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool Register(
			short rp1210DeviceId, string rp1210DiscoveryString, int productId)
		{
			int tempHandle;

			ModuleInformation moduleInformation = new ModuleInformation();
			moduleInformation.BusSpeed = autoIdItem.BusSpeed;
			moduleInformation.Channel = autoIdItem.Channel;
			moduleInformation.EcuAddress = autoIdItem.EcuId;
			moduleInformation.ModuleId = moduleId;
			moduleInformation.Protocol = (short)autoIdItem.Protocol;
			moduleInformation.CanHeaderType = autoIdItem.CanHeaderType;
			moduleInformation.ScanMode = (short)autoIdItem.ScanMode;
			moduleInformation.Rp1210DeviceId = rp1210DeviceId;
			moduleInformation.Rp1210DiscoveryString = rp1210DiscoveryString;
			moduleInformation.ReceivedMake = autoIdItem.ReceivedMake;
			moduleInformation.ReceivedModel = autoIdItem.ReceivedModel;
			moduleInformation.ReceivedSerialNumber = autoIdItem.ReceivedSerialNumber;
			moduleInformation.ProductId = productId;

			byte[] moduleInformationBytes = moduleInformation.Data;

			registrationResult = XvdsApi.WI_RegisterWithModuleInfo(
				out tempHandle, moduleId, language, null, moduleInformationBytes);
			// Only result 93 from the module-info call leads to a second attempt through
			// WI_RegisterModule, which takes the ECU ID as invariant-culture text. Any other
			// non-zero result fails at once and leaves the handle unchanged.
			if (registrationResult == 93)
			{
				registrationResult = XvdsApi.WI_RegisterModule(
					out tempHandle, moduleId, language, ecuId.ToString(CultureInfo.InvariantCulture));
				if (registrationResult != 0)
				{
					return false;
				}
			}
			else if (registrationResult != 0)
			{
				return false;
			}

			if (registrationResult == 0)
			{
				// The handle is stored before the module is added because the client's module list
				// is keyed by it. The connection event is raised only after the module is in that
				// list.
				handle = tempHandle;
				lock (xvdsClient.listModules)
				{
					xvdsClient.listModules.Add(handle, this);
				}
				connectionStatus = ConnectionStatus.VehicleConnected;
				xvdsClient.OnConnectionStatusReceived(new ConnectionStatusReceivedEventArgs(this, connectionStatus));
				return true;
			}

			return false;
		}

		/// <summary>
		/// Unregisters the module.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool Unregister()
		{
			// Subscriptions are cleared while the handle is still valid, because both unsubscribe
			// calls pass it to the API. Doing this after WI_UnregisterModule would target a
			// released handle.
			SelectedCategory = null;
			UnsubscribeFaultCodeGroups();
			UnsubscribeDatapoints();

			short result = XvdsApi.WI_UnregisterModule(handle);
			// If unregistering fails, the handle, the module-list entry and the local lists stay
			// as they are, so the module still counts as registered.
			if (result != 0)
			{
				return false;
			}

			lock (listFaultCodeGroups)
			{
				listFaultCodeGroups.Clear();
			}

			lock (listFaultCodes)
			{
				listFaultCodes.Clear();
			}

			lock (listSubscribedDatapoints)
			{
				listSubscribedDatapoints.Clear();
			}

			// The entry must be removed before the handle is reset, since the list is keyed by the
			// handle.
			lock (xvdsClient.listModules)
			{
				xvdsClient.listModules.Remove(handle);
			}
			handle = InvalidHandle;
			registrationResult = 0;

			// The event is raised only on an actual change, so unregistering a module that is
			// already disconnected stays silent.
			if (connectionStatus != ConnectionStatus.VehicleDisconnected)
			{
				connectionStatus = ConnectionStatus.VehicleDisconnected;
				xvdsClient.OnConnectionStatusReceived(new ConnectionStatusReceivedEventArgs(this, connectionStatus));
			}

			// Registered is true only for a handle above zero, so once the handle is reset this is
			// always true.
			return (!this.Registered);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command)
		{
			bool result = false;
			return RunVehicleAppCommand(command, null, null, ref result);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioResult">The result of the IO when it returned true.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, ref bool ioResult)
		{
			return RunVehicleAppCommand(command, null, null, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioResult">The result of the API function.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, ref int ioResult)
		{
			return RunVehicleAppCommand(command, null, null, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		/// <remarks>The StringBuilder will be populated with the return data of the command.</remarks>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder ioParam)
		{
			bool result = false;
			return RunVehicleAppCommand(command, ioParam, null, ref result);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, byte[] ioParamRaw)
		{
			bool result = false;
			return RunVehicleAppCommand(command, null, ioParamRaw, ref result);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioResult">The result of the IO when it returned true.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder ioParam, ref bool ioResult)
		{
			return RunVehicleAppCommand(command, ioParam, null, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioResult">The result of the API function.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder ioParam, ref int ioResult)
		{
			return RunVehicleAppCommand(command, ioParam, null, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(
			VehicleAppCommand command, StringBuilder ioParam, byte[] ioParamRaw)
		{
			bool result = false;
			return RunVehicleAppCommand(command, ioParam, ioParamRaw, ref result);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <param name="ioResult">The result of the IO when it returned true.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(
			VehicleAppCommand command, StringBuilder ioParam, byte[] ioParamRaw, ref bool ioResult)
		{
			// A null raw array is sent with a size of 0.
			short parametersRawSize = (ioParamRaw == null ? (short)0 : (short)ioParamRaw.Length);
			return RunVehicleAppCommand(command, ioParam, ioParamRaw, ref parametersRawSize, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <param name="ioResult">The result of the API function.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(
			VehicleAppCommand command, StringBuilder ioParam, byte[] ioParamRaw, ref int ioResult)
		{
			short parametersRawSize = (ioParamRaw == null ? (short)0 : (short)ioParamRaw.Length);
			return RunVehicleAppCommand(command, ioParam, ioParamRaw, ref parametersRawSize, ref ioResult);
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <param name="ioParamRawSize">The size of the raw data.</param>
		/// <param name="ioResult">The result of the IO when it returned true.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(
			VehicleAppCommand command, StringBuilder ioParam, byte[] ioParamRaw,
			ref short ioParamRawSize, ref bool ioResult)
		{
			XvdsResult results;
			int tempResult = 0;
			results = RunVehicleAppCommand(
				command, ioParam, ioParamRaw, ref ioParamRawSize, ref tempResult);
			// Any non-zero value from the API becomes true.
			ioResult = Convert.ToBoolean(tempResult);
			return results;
		}

		/// <summary>
		/// Runs an application command on the module.
		/// </summary>
		/// <param name="command">The application command to execute.</param>
		/// <param name="ioParam">The parameters to be sent in the command.</param>
		/// <param name="ioParamRaw">The raw data to be sent in the command.</param>
		/// <param name="ioParamRawSize">The size of the raw data.</param>
		/// <param name="ioResult">The result of the API function.</param>
		/// <returns>An XvdsResult value indicating the success or failure of the command.</returns>
		public XvdsResult RunVehicleAppCommand(
			VehicleAppCommand command, StringBuilder ioParam, byte[] ioParamRaw,
			ref short ioParamRawSize, ref int ioResult)
		{
			// This flag is set only for the duration of the API call, which RunningIOCommand
			// reports.
			runningIoCommand = true;
			XvdsResult retCode;
			// The StringBuilder capacity is sent as the buffer size, so callers must size the
			// builder for the reply. Capacities are cast to short, so they must stay within the
			// short range.
			short parametersCapacity = (ioParam == null ? (short)0 : (short)ioParam.Capacity);
			// Any size the caller passed in is replaced with the array length, or with 0 when
			// there is no array. On return the variable holds whatever the API writes back.
			ioParamRawSize = (ioParamRaw == null ? (short)0 : (short)ioParamRaw.Length);

			retCode = (XvdsResult)XvdsApi.WI_RunVehicleAppCommand(
				this.handle, command, ioParam, ref parametersCapacity, ioParamRaw,
				ref ioParamRawSize, ref ioResult);

			runningIoCommand = false;

			return retCode;
		}

		/// <summary>
		/// Sends a message response to the module.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool SendMessageResponse(short selection, string data)
		{
			short results = XvdsApi.WI_SendUIMsgResp(handle, selection, data);
			if (results != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets the abort flag on the module.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool SetAbortFlag(bool abort)
		{
			short result = XvdsApi.WI_SetAbort(handle, abort);
			if (result != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the application command CommandStartQueryThread.
		/// </summary>
		public void StartVehicleApplicationQueryThread()
		{
			RunVehicleAppCommand(VehicleAppCommand.CommandStartQueryThread);
		}

		/// <summary>
		/// Subscribes to a list of datapoints.
		/// </summary>
		/// <param name="datapoints">An array of datapoints to subscribe to.</param>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool SubscribeDatapoints(IList<Datapoint> datapoints)
		{
			return this.SubscribeDatapoints(datapoints, false);
		}

		/// <summary>
		/// Subscribes to a list of datapoints.
		/// </summary>
		/// <param name="datapoints">An array of datapoints to subscribe to.</param>
		/// <param name="notifyCurrentValue">
		/// Whether to call OnDatapointReceivedEvent() with the MostRecentValue of the datapoint
		/// after the datapoint has been subscribed.
		/// </param>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool SubscribeDatapoints(IList<Datapoint> datapoints, bool notifyCurrentValue)
		{
			short result;
			List<uint> ids = new List<uint>();
			List<Datapoint> tempSubscribedDatapoints = new List<Datapoint>();

			if (datapoints == null)
			{
				throw new ArgumentNullException("datapoints");
			}

			if (datapoints.Count == 0)
			{
				return true;
			}

			// Ownership is checked before any API call, so a foreign datapoint throws with nothing
			// subscribed. Datapoints that are already subscribed are skipped, and if none remain
			// the call returns true without reaching the API.
			foreach (Datapoint datapoint in datapoints)
			{
				if (datapoint.Module != this)
				{
					throw new ArgumentException("The datapoint doesn't belong to the module.");
				}

				if (!listSubscribedDatapoints.Contains(datapoint))
				{
					ids.Add(datapoint.Id);
					tempSubscribedDatapoints.Add(datapoint);
				}
			}

			if (ids.Count == 0)
			{
				return true;
			}

			result = XvdsApi.WI_SubscribeForDPNotifications(
				handle, ids.ToArray(), (short)ids.Count, NotificationType.ChangedValue, false,
				notifyCurrentValue);

			if (result != 0)
			{
				return false;
			}

			// Membership is checked again under the lock, so a datapoint added by another caller
			// since the first check is not added twice.
			lock (listSubscribedDatapoints)
			{
				foreach (Datapoint datapoint in tempSubscribedDatapoints)
				{
					if (!listSubscribedDatapoints.Contains(datapoint))
					{
						listSubscribedDatapoints.Add(datapoint);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Unsubscribes from all datapoints.
		/// </summary>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool UnsubscribeDatapoints()
		{
			// SubscribedDatapoints returns a copy, so removing from the list while iterating over
			// that copy is allowed.
			return UnsubscribeDatapoints(SubscribedDatapoints);
		}

		/// <summary>
		/// Unsubscribes from a list of datapoints.
		/// </summary>
		/// <param name="datapoints">An array of datapoints to unsubscribe from.</param>
		/// <returns>True if the command executed successfully; otherwise false.</returns>
		public bool UnsubscribeDatapoints(IList<Datapoint> datapoints)
		{
			if (datapoints == null)
			{
				throw new ArgumentNullException("datapoints");
			}

			if (datapoints.Count == 0)
			{
				return true;
			}

			short result;
			List<uint> ids = new List<uint>();
			List<Datapoint> tempListSubscribedDatapoints = new List<Datapoint>();

			foreach (Datapoint datapoint in datapoints)
			{
				if (datapoint.Module != this)
				{
					throw new ArgumentException("The datapoint doesn't belong to the module.");
				}

				// Only datapoints this module has subscribed are sent for clearing. The others are
				// ignored without error.
				if (listSubscribedDatapoints.Contains(datapoint))
				{
					ids.Add(datapoint.Id);
					tempListSubscribedDatapoints.Add(datapoint);
				}
			}

			result = XvdsApi.WI_ClearDPNotifyEx(handle, ids.ToArray(), (short)ids.Count);
			if (result != 0)
			{
				return false;
			}

			lock (listSubscribedDatapoints)
			{
				foreach (Datapoint datapoint in tempListSubscribedDatapoints)
				{
					listSubscribedDatapoints.Remove(datapoint);
				}
			}

			return true;
		}

		/// <summary>
		/// Subscribes to fault code groups.
		/// </summary>
		public void SubscribeFaultCodeGroups()
		{
			short result;
			short componentCount;
			short faultGroupCount;
			uint faultGroupId;
			int notifyCookieNumber;
			string symbolicName;
			StringBuilder binInfoText = new StringBuilder(XvdsApi.LongTextLength);

			// Return codes from these calls are not checked. The loops depend on vehicleCount, so
			// nothing is subscribed before UpdateModuleInformation has run.
			for (short vehicleIndex = 0; vehicleIndex < vehicleCount; vehicleIndex++)
			{
				result = XvdsApi.WI_GetComponentCount(handle, vehicleIndex, out componentCount);

				for (short componentIndex = 0; componentIndex < componentCount; componentIndex++)
				{
					result = XvdsApi.WI_GetFaultGroupCount(handle, vehicleIndex, componentIndex, out faultGroupCount);

					for (short faultGroupIndex = 0; faultGroupIndex < faultGroupCount; faultGroupIndex++)
					{
						result = XvdsApi.WI_GetFaultGroupBinInfo(
							handle, vehicleIndex, componentIndex, faultGroupIndex, DescriptionType.Long,
							out faultGroupId, binInfoText, (short)binInfoText.Capacity,
							out symbolicName, (short)XvdsApi.LongTextLength);

						result = XvdsApi.WI_SetFaultNotify(
							handle, faultGroupId, NotificationType.ChangedValue, false, out notifyCookieNumber);

						FaultCodeGroup faultCodeGroup = new FaultCodeGroup(faultGroupId, notifyCookieNumber);
						lock (listFaultCodeGroups)
						{
							if (!listFaultCodeGroups.Contains(faultCodeGroup))
							{
								listFaultCodeGroups.Add(faultCodeGroup);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Unsubscribes from fault code groups.
		/// </summary>
		public void UnsubscribeFaultCodeGroups()
		{
			short result;
			int i;
			FaultCodeGroup faultCodeGroup;
			lock (listFaultCodeGroups)
			{
				// The loop runs backwards so that RemoveAt keeps the remaining indexes valid.
				// Groups whose notify cookie fails to clear stay in the list and are tried again
				// on the next call.
				for (i = listFaultCodeGroups.Count - 1; i >= 0; i--)
				{
					faultCodeGroup = listFaultCodeGroups[i];
					result = XvdsApi.WI_ClearFaultNotify(faultCodeGroup.Cookie);
					if (result == 0)
					{
						listFaultCodeGroups.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Gets a string that represents the current instance.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}: Handle = {1}, Name = {2}, ApplicationName = {3}",
			                     base.ToString(), handle, Name, applicationName);
		}

		/// <summary>
		/// Queries the module for information.
		/// </summary>
		public void UpdateModuleInformation()
		{
			short retCode;
			short numberOfVehicles;
			bool result = false;
			StringBuilder appName = new StringBuilder(256);

			// Each query reuses result, and every call overwrites it before it is read.
			RunVehicleAppCommand(VehicleAppCommand.CommandGetClearAllDtc, ref result);
			canClearAllFaults = result;

			// Both group lists are cleared before they are refilled. Parts that do not parse as
			// integers are dropped, and for event groups negative values are dropped too.
			extendedFaultInfoGroups.Clear();
			StringBuilder param = new StringBuilder(1024);
			RunVehicleAppCommand(VehicleAppCommand.CommandGetExtendedFaultInfoGroups, param, null, ref result);
			if (param != null)
			{
				int extendedFaultInfoGroup = 0;
				string[] parts = XvdsClient.SplitXvdsMessage(param.ToString());
				if (parts != null && parts.Length > 0)
				{
					foreach (string part in parts)
					{
						if (Util.TryParse(part, out extendedFaultInfoGroup))
						{
							extendedFaultInfoGroups.Add(extendedFaultInfoGroup);
						}
					}
				}
			}

			param = new StringBuilder(1024);
			eventGroups.Clear();
			RunVehicleAppCommand(VehicleAppCommand.CommandGetEventGroups, param, null, ref result);
			if (param != null)
			{
				int eventGroup = 0;
				string[] parts = XvdsClient.SplitXvdsMessage(param.ToString());
				if (parts != null && parts.Length > 0)
				{
					foreach (string part in parts)
					{
						if (Util.TryParse(part, out eventGroup))
						{
							if (eventGroup >= 0)
							{
								eventGroups.Add(eventGroup);
							}
						}
					}
				}
			}

			result = false;
			RunVehicleAppCommand(VehicleAppCommand.CommandGetGuiSupport, ref result);
			needsGuiSupport = result;

			// Return codes are ignored. On failure the application name stays empty and the
			// vehicle count stays at whatever the API leaves in the out value.
			retCode = XvdsApi.WI_GetApplicationDesc(
				handle, appName, (short)appName.Capacity, DescriptionType.Short);
			applicationName = appName.ToString();

			retCode = XvdsApi.WI_GetVehicleCount(handle, out numberOfVehicles);
			// This count bounds the loops in GetCategories and SubscribeFaultCodeGroups, so it
			// must be set before either of them is used.
			vehicleCount = numberOfVehicles;
		}

		internal virtual void OnConnectionStatusReceived(ConnectionStatusReceivedEventArgs e)
		{
			if (ConnectionStatusReceived != null)
			{
				ConnectionStatusReceived(this, e);
			}
		}

		internal virtual void OnDataInputMessageReceived(DataInputMessageReceivedEventArgs e)
		{
			if (DataInputMessageReceived != null)
			{
				DataInputMessageReceived(this, e);
			}
		}

		internal virtual void OnDatapointReceived(DatapointReceivedEventArgs e)
		{
			if (DatapointReceived != null)
			{
				DatapointReceived(this, e);
			}
		}

		internal virtual void OnFaultCodeReceived(FaultCodeReceivedEventArgs e)
		{
			if (FaultCodeReceived != null)
			{
				FaultCodeReceived(this, e);
			}
		}

		internal virtual void OnFaultInformationReceived(FaultInformationReceivedEventArgs e)
		{
			if (FaultInformationReceived != null)
			{
				FaultInformationReceived(this, e);
			}
		}

		internal virtual void OnGaugeMessageReceived(GaugeMessageReceivedEventArgs e)
		{
			if (GaugeMessageReceived != null)
			{
				GaugeMessageReceived(this, e);
			}
		}

		internal virtual void OnGeneralMessageReceived(GeneralMessageReceivedEventArgs e)
		{
			if (GeneralMessageReceived != null)
			{
				GeneralMessageReceived(this, e);
			}
		}

		/// <summary>
		/// Determines whether the two modules are equal.
		/// </summary>
		/// <param name="module1">The first module.</param>
		/// <param name="module2">The second module.</param>
		/// <returns>True if the two modules are equal; otherwise false.</returns>
		public static bool operator ==(Module module1, Module module2)
		{
			if (object.ReferenceEquals(module1, module2))
			{
				return true;
			}

			// The casts to object keep this check from calling the operator recursively.
			if ((object)module1 == null || (object)module2 == null)
			{
				return false;
			}

			return (module1.moduleId == module2.moduleId &&
				module1.ecuId == module2.ecuId &&
				module1.handle == module2.handle);
		}

		/// <summary>
		/// Determines whether the two modules are not equal.
		/// </summary>
		/// <param name="module1">The first module.</param>
		/// <param name="module2">The second module.</param>
		/// <returns>True if the two modules are not equal; otherwise false.</returns>
		public static bool operator !=(Module module1, Module module2)
		{
			return !(module1 == module2);
		}
	}
}
