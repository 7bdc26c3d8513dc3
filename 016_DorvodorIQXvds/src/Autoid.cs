using System;
using System.Collections.Generic;
using System.Text;

namespace Dorvodor.IQ.Xvds
{
	/// <summary>
	/// Wrapper of the XVDS AutoId module, which scans the in-vehicle modules.
	/// </summary>
	public class AutoId : IAutoId, IDisposable
	{
		/// <summary>
		/// Module as a reserved value.
		/// </summary>
		public const int GhostModule	= -50;

		///If modules supported is set to 255, all available modules 
		/// for the requested application will be loaded.
		public const int AllMidsSupported = 255;
		///If addresses supported is set to 255, all available 
		/// addresses for any module requested will be loaded.
		public const int MaxAddresses = 255;
		/// <summary>
		/// Table file handed to the native library when the module is registered.
		/// </summary>
		private const string AutoIdBinFile = "AutoID.bin";
		
		//Internal attributes
		private int handle;
		/// <summary>
		/// Filled only by Scan; guarded by locking on the list itself.
		/// </summary>
		private List<AutoIdItem> listAutoIdItems; // track all the auto id item that has been scaned.
		private AutoIdScanMode scanMode;
		private string language = null;

		/// <summary>
		/// Default constructor of AutoId wrapper class.
		/// </summary>
		public AutoId()
		{
			listAutoIdItems = new List<AutoIdItem>();
		}
        public AutoId(string language)
        {
            this.language = language;
            listAutoIdItems = new List<AutoIdItem>();
        }
		/// <summary>
		/// Returns a collection of all AutoId items found during the in-vehicle module scan.
		/// </summary>
		/// <returns>Array of AutoID Items that were found during a scan.</returns>
		public AutoIdItem[] AutoIdItems
		{
			// Returns a copy, so callers never see the list change during a later Scan.
			get { return listAutoIdItems.ToArray(); }
		}
		
		/// <summary>
		/// Gets and sets the language for the AutoId.
		/// </summary>
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        public AutoIdScanMode ScanMode
        {
            get { return scanMode; }
        }

		#region Public functions

		/// <summary>
		/// Gets the secondary auto id items associated with the given module information.
		/// </summary>
		/// <param name="moduleInformation">Returned module information of AutoIdItem.</param>
		/// <returns></returns>
		public AutoIdItem[] GetAdditionalAutoIdItems(ModuleInformation moduleInformation)
		{
			VerifyAutoIdRegistered();

			//create a buffer for being filled up by method call
			AutoIdItem[] items = new AutoIdItem[ 5 ];
			// Capacity going in; the native call overwrites it with the count actually written,
			// and only that many entries are copied.
			Int16 arraySize = (Int16)items.Length;

			List<AutoIdItem> additionalAutoIdItems = new List<AutoIdItem>();

			//Gets list of secondary auto-ID items that are associated with a AutoIdItem from the loaded modules.
			Int16 res = XvdsApi.WI_AutoIDGetSecondaryModulesByModuleInformation(moduleInformation.Data, items, ref arraySize);
			// On any error the result is an empty array, not an exception.
			if ( res == (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				//fill up the list with the returned items, and return it to caller code eventually.
				for ( int i = 0; i < arraySize; i++ )
				{
					additionalAutoIdItems.Add( items[ i ] );
				}
			}
            return additionalAutoIdItems.ToArray();
		}

		/// <summary>
		/// Gets long ecu name for a loaded module on the current application by given in-vehicle module id.
		/// </summary>
		/// <param name="protocol">Protocol of module.</param>
		/// <param name="ecuId">In-vehicle module id.</param>
		/// <returns>Long ECU name of module.</returns>
		public string GetLongEcuName(Protocol protocol, int ecuId)
		{
			VerifyAutoIdRegistered();

			//create a buffer for being filled up by method call
			StringBuilder sb = new StringBuilder(256);

			// The return code is not checked; on failure the result is whatever the buffer holds,
			// possibly an empty string.
			Int16 ret = XvdsApi.WI_AutoIDGetEcuName((Int16)protocol, ecuId, false, sb, sb.Capacity);

			return sb.ToString();
		}

		/// <summary>
		/// Gets the short ECU Name from the table that is associated 
		/// to the module from the loaded AutoId list.
		/// </summary>
		/// <param name="protocol">Protocol of module.</param>
		/// <param name="ecuId">In-vehicle module id.</param>
		/// <returns>Short ECU name of module.</returns>
		public string GetShortEcuName(Protocol protocol, int ecuId)
		{
			VerifyAutoIdRegistered();

			//create a buffer for being filled up by method call
			StringBuilder sb = new StringBuilder(21);

			Int16 ret = XvdsApi.WI_AutoIDGetEcuName((Int16)protocol, ecuId, true, sb, sb.Capacity);

			return sb.ToString();
		}

		/// <summary>
		/// Gets all of the supported addresses for a given in-vehicle module id.
		/// </summary>
		/// <param name="moduleId">ID of the in-vehicle module to search for supported addresses.</param>
		/// <param name="protocol">Current application's protocol.</param>
		/// <returns>Address array.</returns>
		public Int16[] GetSupportedAddresses(Int16 moduleId, Protocol protocol)
		{
			VerifyAutoIdRegistered();

			//create a buffer for being filled up by method call
			Int16[] items = new Int16[ AutoId.MaxAddresses ];
			// 255 fits in Int16; the native call replaces it with the number of addresses
			// returned.
			Int16 arraySize = (Int16)items.Length;

			List<Int16> supportedAddresses = new List<Int16>();

			short res = XvdsApi.WI_AutoIDGetAddressesForModuleID(moduleId, protocol, items, ref arraySize);
			if ( res == (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				// Fill up the list with the returned addresses, and return it to caller code eventually.
				for ( int i = 0; i < arraySize; i++ )
				{
					supportedAddresses.Add( items[ i ] );
				}

			}

			return supportedAddresses.ToArray();
		}

		/// <summary>
		/// Validates cable id.
		/// </summary>
		/// <returns>true if the cable Id is valid; otherwise, false.</returns>
		public bool ValidateCableId()
		{
			VerifyAutoIdRegistered();

			short res = XvdsApi.WI_AutoIDValidateCableID();
			return ( res == (Int16)XvdsResult.VDS_APIRES_NO_ERROR );
		}

		/// <summary>
		/// Determines whether the given application is supported by according to XVDS AutoId.
		/// </summary>
		/// <param name="applicationId">Application Id.</param>
		/// <returns>true if the given applicationId is valid; otherwise, false.</returns>
		public bool IsApplicationValid(Int16 applicationId)
		{
			VerifyAutoIdRegistered();

			short res = XvdsApi.WI_AutoIDIsApplicationValid(applicationId);
			return ( res == (Int16)XvdsResult.VDS_APIRES_NO_ERROR );
		}

		/// <summary>
		/// Examines the physical in-vehicle modules according to the given scan mode.
		/// </summary>
		/// <param name="scanMode">Scan mode of the auto id.</param>
		/// <returns>true if scan successfully; otherwise, false.</returns>
		public bool Scan(AutoIdScanMode scanMode)
		{
			VerifyAutoIdRegistered();

			// Recorded before the scan, so ScanMode reports the last requested mode even when the
			// scan fails.
			this.scanMode = scanMode;

			short res;
			lock (listAutoIdItems)
			{
				// Clearing first means a failed scan leaves no items from the previous scan.
				listAutoIdItems.Clear();
			}

			// re-fresh auto id list
			res = XvdsApi.WI_RefreshAutoIDList(scanMode);
			if ( res != (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				return false;
			}

			//get count of auto id items
			short count;
			res = XvdsApi.WI_GetAutoIDListCount(out count);
			if ( res != (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				return false;
			}

			// fill item messages to each auto id items
			for ( short i = 0; i < count; i++ )
			{
				AutoIdItem item = new AutoIdItem();
				// Items that fail to load are skipped, so the list can hold fewer than count
				// entries while Scan still returns true.
				res = XvdsApi.WI_GetAutoIDListItemInfo(i, ref item);
				if ( res == (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
				{
					lock (listAutoIdItems)
					{
						// track the auto id item
						listAutoIdItems.Add(item);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Register the AutoId item.
		/// </summary>
		public void Register()
		{
			// Registers only while handle is 0, so repeated calls do nothing once registered.
			if ( handle == (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				// register auto id
				Int16 vdsRes = XvdsApi.WI_RegisterModule(out handle, 1049, language, AutoId.AutoIdBinFile);

				if ( vdsRes != (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
				{
					throw new XvdsException(vdsRes, "Failed to register AutoID");
				}
			}
		}

		/// <summary>
		///  Unregister the AutoID item.
		/// </summary>
		public void Unregister()
		{
			// Only a positive handle is unregistered; zero means not registered.
			if ( handle > (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
			{
				Int16 vdsRes = XvdsApi.WI_UnregisterModule( handle );

				if ( vdsRes != (Int16)XvdsResult.VDS_APIRES_NO_ERROR )
				{
					throw new XvdsException(vdsRes, "Failed to unregister AutoID");
				}

				// Resetting to 0 lets Register run again and makes later calls to Unregister or
				// Dispose do nothing.
				handle = (Int16)XvdsResult.VDS_APIRES_NO_ERROR;
			}
		}

		/// <summary>
		/// Gets the vehicle identification number from vehicle
		/// </summary>
		/// <param name="isValid">true if the vin number is valid; otherwise, false.</param>
		/// <returns>The vehicle identification number.</returns>
		public string GetVin(out bool isValid)
		{
			VerifyAutoIdRegistered();
			// Set to false before the call so it has a defined value even if the native call never
			// sets it.
			isValid = false;
			//create a buffer for being filled up by method call
			StringBuilder sb = new StringBuilder(20);
			// The return code is ignored; check isValid instead.
			Int16 res = XvdsApi.WI_AutoIDGetVehicleVinInfo(sb, (Int16)sb.Capacity, ref isValid);

			return sb.ToString();
		}

		/// <summary>
		/// Verifies that autoid is registered.
		/// </summary>
		private void VerifyAutoIdRegistered()
		{
			// Handle 0 is the unregistered state; every public operation except Register and
			// Unregister calls this first.
			if ( handle == 0 )
			{
				throw new InvalidOperationException("Call the Register method before using AutoID");
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Implementation of IDisposable.dispose()
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// An unregister failure throws from Dispose, and the handle stays set, so a later call
			// retries.
			Unregister();
		}

		#endregion
	}

	public class UnitTypeChangedEventArgs : EventArgs
	{
		private Module module;
		private UnitType unitType;

		public UnitTypeChangedEventArgs(Module module, UnitType unitType)
		{
			this.module = module;
			this.unitType = unitType;
		}

        public Module Module
		{
			get { return module; }
		}

        public UnitType UnitType
		{
			get { return unitType; }
		}
	}
}
