using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace Dorvodor.IQ.Xvds
{

    /// <summary>Represents a Fault Code.</summary>
    public class FaultCode
    {

        /// <summary>
        /// Defines the maximum number of associated datapoints a fault code may have.
        /// </summary>
        private const int MaxAssociatedDatapoints = 128;


        /// <summary>Module that this Fault Code is defined for.</summary>
        private readonly Module module;

        //
        // All faults should have the following attributes (Name, AttributeID, ShortDescription).
        //
        private readonly int groupId;                       // GroupID
        private readonly long faultId;                      // ID + FaultID + BinaryNumber
        private readonly int key;                           // Key

        //
        // All faults should have the following attributes. However, the attribute IDs must be obtained from the
        // module's "bin file".
        //
        private FaultCodeAttribute occurrences;             // Occurrences
        private FaultCodeAttribute flashCode;               // FlashCode
        private FaultCodeAttribute fmi;                     // FMI
        private FaultCodeAttribute fmiDescription;          // FMI_Description
        private FaultCodeAttribute group;                   // Group
        private FaultCodeAttribute id;                      // ID
        private FaultCodeAttribute idType;                  // ID_Type
        private FaultCodeAttribute status;                  // Status
        private FaultCodeAttribute firstOccurrence;         // FirstOccurrence
        private FaultCodeAttribute lastOccurrence;          // LastOccurrence
        private FaultCodeAttribute securityLevel;           // Security_Level
        private FaultCodeAttribute ftb;                     // FTB
        private FaultCodeAttribute ftbDescription;          // FTB_Description
        private FaultCodeAttribute reportingEcuProtocol;    // ReportingEcuProtocol
        private FaultCodeAttribute repairConnectProtocol;    // RepairConnectProtocol
        private FaultCodeAttribute reportingEcuSourceAddress;    // ReportingEcuAddress

        //
        // Fields that are based on the FaultCodeAttribute objects.
        //
        private bool isActive;
        private bool isPid;
        private bool showAssociatedParameter;

        //
        // Required values that should be obtained from the Rosetta file using the fault's GroupID. The
        // GetIndexInformation method must be called to populate these fields.
        //
        private short componentIndex;
        private short faultGroupIndex;
        private short faultIndex;
        private short vehicleIndex;

        //
        // Additional data that may be obtained. The GetBasicInformation method must be called to populate these
        // fields.
        //
        private long binNumber;						// Binary number for the fault code.
        private int readAccessLevel;				// Required Read access level.
        private int writeAccessLevel;				// Required Write access level.
        private bool isDefined;                     // Can the fault be found in the bin file.
        private string description;                 // Fault code description.
        private string name;						// XML Node name.
        private string referenceUrl;				// Reference URL, in XML or HTML format.

        //
        // Fault data used when accessing an undefined fault, for which the bin file could not be found.
        //
        private byte[] faultData;

        //
        // Associated Datapoints Array
        //
        private List<Datapoint> listAssociatedDatapoints;


        /// <summary>
        /// Initializes a new instance of the <see cref="FaultCode"/> class.
        /// </summary>
        /// <param name="module">Module that the fault is defined for.</param>
        /// <param name="groupId">The fault code group identifier.</param>
        /// <param name="faultId">The fault code identifier.</param>
        /// <param name="key">The fault code key.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="module"/> parameter is null.</exception>
        internal FaultCode(Module module, int groupId, long faultId, int key)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            this.module = module;
            this.groupId = groupId;
            this.faultId = faultId;
            this.key = key;

            // -1 marks each index as not yet obtained. The index, attribute and datapoint methods
            // read these fields directly.
            componentIndex = -1;
            faultGroupIndex = -1;
            faultIndex = -1;
            vehicleIndex = -1;

            // The list is created here so AssociatedDatapoints returns an empty array, rather than
            // failing, before GetAssociatedDatapoints is called.
            listAssociatedDatapoints = new List<Datapoint>();
        }

        /// <summary>
        /// Gets the Fault Code's associated datapoints, as reported by the module. The
        /// <see cref="GetAssociatedDatapoints"/> method must be called to retrieve this data.
        /// </summary>
        /// <returns>An array of Datapoint Objects.</returns>
        public Datapoint[] AssociatedDatapoints
        {
            get
            {
                // ToArray returns a new array, so callers cannot change the internal list. An
                // array already handed out is not altered by a later GetAssociatedDatapoints call.
                return this.listAssociatedDatapoints.ToArray();
            }
        }

        /// <summary>
        /// Gets the BIN file number for this Fault Code. The BIN file number is used when accessing data from the
        /// module. The <see cref="GetBasicInformation"/> method must be called to retrieve this data.
        /// </summary>
        public long BinNumber
        {
            get
            {
                return this.binNumber;
            }
        }

        /// <summary>
        /// Gets a value indicating whether extended information can be displayed for this Fault Code.
        /// </summary>
        public bool CanDisplayExtendedInfo
        {
            get
            {
                // Extended information depends only on whether this fault's group is listed by the
                // module. It does not depend on the fault itself.
                return this.module.ExtendedFaultInfoGroups.Contains(this.groupId);
            }
        }

        /// <summary>Gets a value indicating whether faults can be self-cleared.</summary>
        public bool CanSelfClear
        {
            get
            {
                // This is the inverse of the module's CanClearAllFaults flag. A module that clears
                // all faults at once does not allow faults to be cleared one at a time here.
                return !this.module.CanClearAllFaults;
            }
        }

        /// <summary>
        /// Gets the Fault Code Component Index, required to access module fault code extended data.
        /// </summary>
        /// <remarks>Read only property.</remarks>
        public short ComponentIndex
        {
            get
            {
                return this.componentIndex;
            }
        }

        /// <summary>Gets the Fault Code Occurrences attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Occurrences
        {
            get
            {
                return this.occurrences;
            }
        }

        /// <summary>Fault Code description.</summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// Gets undefined fault code data as returned by the module.
        /// </summary>
        /// <value>
        /// Returns a byte array of the data if it has been obtained by calling
        /// <see cref="UpdateAttributesUndefined"/>; otherwise, this property returns null.
        /// </value>
        public byte[] FaultData
        {
            get
            {
                return this.faultData;
            }
            internal set
            {
                this.faultData = value;
            }
        }

        /// <summary>
        /// Gets the Fault Code's Group Index, required to access module fault code extended data.
        /// </summary>
        /// <remarks>Read only property.</remarks>
        public short FaultGroupIndex
        {
            get
            {
                return this.faultGroupIndex;
            }
        }

        /// <summary>Gets the fault code's identification number.</summary>
        /// <value>Returns a Long Integer value.</value>
        public long FaultId
        {
            get
            {
                return this.faultId;
            }
        }

        /// <summary>
        /// Gets the Fault Code's Index, required to access module fault code extended data.
        /// </summary>
        /// <remarks>Read only property.</remarks>
        public short FaultIndex
        {
            get
            {
                return this.faultIndex;
            }
        }

        /// <summary>Gets the Fault Code FirstOccurrence attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute FirstOccurrence
        {
            get
            {
                return this.firstOccurrence;
            }
        }

        /// <summary>Gets the Fault Code FlashCode attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute FlashCode
        {
            get
            {
                return this.flashCode;
            }
        }

        /// <summary>Fault Code FMI attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Fmi
        {
            get
            {
                return this.fmi;
            }
        }

        /// <summary>Fault Code FMI Description attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute FmiDescription
        {
            get
            {
                return this.fmiDescription;
            }
        }

        /// <summary>Fault Code group (for example, ECU, TCU, ABS, etc.) attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Group
        {
            get
            {
                return this.group;
            }
        }

        /// <summary>Gets fault code group identifier.</summary>
        /// <value>Returns an Integer value.</value>
        public int GroupId
        {
            get
            {
                return this.groupId;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated data should be displayed to the user.
        /// </summary>
        public bool ShowAssociatedParameter
        {
            get
            {
                return this.showAssociatedParameter;
            }
        }

        /// <summary>Gets the Fault Code Identification Number attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>Gets the Fault Code Identification Number (ID) Type attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute IdType
        {
            get
            {
                return this.idType;
            }
        }

        /// <summary>Gets fault code Identification Number ID is Active flag attribute.</summary>
        /// <remarks>
        /// If the Identification Number ID is active, then "Current" should be displayed; otherwise, "Past" should
        /// be displayed.
        /// </remarks>
        /// <value>Returns a boolean value.</value>
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        /// <summary>Specifies if fault is defined (found in Bin File).</summary>
        public bool IsDefined
        {
            get
            {
                return this.isDefined;
            }
        }

        /// <summary>Specifies if fault is actually an Event.</summary>
        public bool IsEvent
        {
            get
            {
                return this.module.EventGroups.Contains(this.groupId);
            }
        }

        /// <summary>Gets a value indicating whether fault code Parameter or Code.</summary>
        /// <value>Returns a Boolean value.</value>
        public bool IsPid
        {
            get
            {
                return this.isPid;
            }
        }

        /// <summary>
        /// Gets the fault code key. The value of the returned integer is 0 for active codes and 1 for past codes.
        /// </summary>
        public int Key
        {
            get
            {
                return this.key;
            }
        }

        /// <summary>Gets the Fault Code LastOccurrence attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute LastOccurrence
        {
            get
            {
                return this.lastOccurrence;
            }
        }

        /// <summary>Gets module code is being retrieved from.</summary>
        public Module Module
        {
            get
            {
                return this.module;
            }
        }

        /// <summary>
        /// Gets the Fault Code name. The name is provided only when the fault code is defined. Undefined faults
        /// return null.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>Gets the Fault Code Security Level attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute SecurityLevel
        {
            get
            {
                return this.securityLevel;
            }
        }

        /// <summary>Gets the Fault Code Status attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Status
        {
            get
            {
                return this.status;
            }
        }

        /// <summary>
        /// Gets the Fault Code VDS Index, required to access module fault code extended data.
        /// </summary>
        /// <remarks>Read only property.</remarks>
        public short VehicleIndex
        {
            get
            {
                return this.vehicleIndex;
            }
        }

        /// <summary>Gets the Fault Code FTB attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute Ftb
        {
            get
            {
                return this.ftb;
            }
        }

        /// <summary>Fault Code FTB Description attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute FtbDescription
        {
            get
            {
                return this.ftbDescription;
            }
        }

        /// <summary>Gets the required Read access level.</summary>
        public int ReadAccessLevel
        {
            get
            {
                return this.readAccessLevel;
            }
        }

        /// <summary>Gets the required Write access level.</summary>
        public int WriteAccessLevel
        {
            get
            {
                return this.writeAccessLevel;
            }
        }

        /// <summary>Gets the Fault Code Reference URL.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public string ReferenceUrl
        {
            get
            {
                return this.referenceUrl;
            }
        }

        /// <summary>Gets the Fault Code Reporting ECU Protocol attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute ReportingEcuProtocol
        {
            get
            {
                return this.reportingEcuProtocol;
            }
        }

        /// <summary>Gets the Fault Code Repair Connect Protocol attribute.</summary>
        /// <remarks>
        /// May be null.
        /// 
        /// Use the <see cref="ReportingEcuProtocol"/> property instead.
        /// </remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        [Obsolete("use property ReportingEcuProtocol")]
        public FaultCodeAttribute RepairConnectProtocol
        {
            get
            {
                return this.repairConnectProtocol;
            }
        }

        /// <summary>Gets the Reporting ECU Source Address attribute.</summary>
        /// <remarks>May be null.</remarks>
        /// <value>Returns an object, or null if the module does not support this attribute.</value>
        public FaultCodeAttribute ReportingEcuSourceAddress
        {
            get
            {
                return this.reportingEcuSourceAddress;
            }
        }

        /// <summary>Clears the module's fault code.</summary>
        /// <returns>boolean indicating if the clear was successful (true) or not (false). </returns>
        /// <remarks>May not be able to clear every module so don't expect this will always be successful.</remarks>
        public bool Clear()
        {
            // On a failed clear the module's fault list is left untouched, so the code stays
            // listed.
            short ret = XvdsApi.WI_ClearControllerFaultCode(this.module.Handle, (uint)this.groupId, this.faultId, this.key);
            if (ret != (short)XvdsResult.Success)
            {
                return false;
            }

            // List.Remove finds the entry through Equals, which uses the == operator. It therefore
            // removes the first entry with the same module, group ID, fault ID and key, which need
            // not be this instance. The list belongs to the module, so the removal is done under
            // the list's lock.
            lock (this.module.listFaultCodes)
            {
                this.module.listFaultCodes.Remove(this);
            }

            return true;
        }

        /// <summary>
        /// Determines if two Objects are equal by checking the Module, Group ID, Fault ID and Key properties.
        /// </summary>
        /// <param name="obj"><see cref="FaultCode"/> object to compare against.</param>
        /// <returns>A boolean value indicating if the two Fault Code Objects are equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            FaultCode faultCode = obj as FaultCode;
            if (faultCode == null)
            {
                return false;
            }

            // Delegating to the == operator keeps Equals(object), Equals(FaultCode) and == in
            // agreement.
            return (faultCode == this);
        }

        /// <summary>
        /// Determines if two Objects are equal by checking the Module, Group ID, Fault ID and Key properties.
        /// </summary>
        /// <param name="faultCode"><see cref="FaultCode"/> object to compare against.</param>
        /// <returns>A boolean value indicating if the two Fault Code Objects are equal.</returns>
        public bool Equals(FaultCode faultCode)
        {
            if (faultCode == null)
            {
                return false;
            }

            return (
                this.module == faultCode.module &&
                this.groupId == faultCode.groupId &&
                this.faultId == faultCode.faultId &&
                this.key == faultCode.key);
        }

        /// <summary>
        /// Gets all of the fault code attributes, other than the binary number, required read, and required write
        /// access levels, from the module.
        /// </summary>
        /// <returns>A boolean value indicating if the properties were updated.</returns>
        /// <remarks>
        /// The <see cref="GetBasicInformation"/> method must be called before calling this method.
        ///
        /// Accesses all fault code attributes contained in the attributes file (bin file).
        /// </remarks>
        public bool UpdateAttributes()
        {
            short ret, attributesCount, attributeId;
            bool flagIdTypeFlag = false;
            bool flagStatusFlag = false;

            StringBuilder sbDescription = new StringBuilder(256);
            StringBuilder sbValue = new StringBuilder(256);
            string attributeName;

            // Get the number of attributes for the fault code.
            ret = XvdsApi.WI_GetFaultCodeAttributeCount(
                this.module.Handle,
                this.vehicleIndex,
                this.componentIndex,
                this.faultGroupIndex,
                this.faultIndex,
                out attributesCount);
            // The count and name calls are keyed by the four indexes from GetIndexInformation,
            // which stay -1 until it succeeds. The ID and value calls below are keyed by binNumber
            // from GetBasicInformation, which is 0 until that succeeds.
            if (ret != (int)XvdsResult.Success)
            {
                return false;
            }

            // Read all the attributes for an identified fault code (actually its bin number).
            for (short attributeIndex = 0; attributeIndex < attributesCount; attributeIndex++)
            {
                // Get the fault code attribute's description and name.
                ret = XvdsApi.WI_GetFaultCodeAttributeBinInfo(
                    this.module.Handle,
                    this.vehicleIndex,
                    this.componentIndex,
                    this.faultGroupIndex,
                    this.faultIndex,
                    attributeIndex,
                    DescriptionType.Long,
                    sbDescription,
                    (short)sbDescription.Capacity,
                    out attributeName,
                    256);
                // Any failure returns at once. Attributes read in earlier iterations keep their
                // new values, so a false result can leave the object partly updated.
                if (ret != (int)XvdsResult.Success)
                {
                    return false;
                }

                // Get the fault attribute's attribute identification number.
                ret = XvdsApi.WI_GetFaultCodeAttributeIDByIndex(
                    this.module.Handle,
                    this.groupId,
                    this.binNumber,
                    attributeIndex,
                    out attributeId);
                if (ret != (int)XvdsResult.Success)
                {
                    return false;
                }

                // Get the fault attribute's value.
                ret = XvdsApi.WI_GetScaledAttributeByID(
                    this.module.Handle,
                    this.groupId,
                    this.binNumber,
                    DescriptionType.Short,
                    attributeId,
                    sbValue,
                    this.key);
                if (ret != (int)XvdsResult.Success)
                {
                    return false;
                }

                // The name is upper-cased with the invariant culture so the ordinal prefix tests
                // below match however the module cases it. The order of those tests matters. A
                // name is claimed by the first prefix it starts with, so each longer name must be
                // tested before any shorter name it begins with: FMI_DESCRIPTION before FMI,
                // ID_TYPE_FLAG before ID_TYPE before ID, and STATUS_FLAG before STATUS. For
                // example, "ID_TYPE_FLAG" also starts with "ID_TYPE" and "ID", so moving either of
                // those tests earlier would store the flag as the ID_Type or ID attribute.
                string attributeDescription = sbDescription.ToString();
                string attributeNameUpper = attributeName.ToUpper(CultureInfo.InvariantCulture);
                string attributeValue = sbValue.ToString();

                //
                // Unfortunately there is no enumeration of attribute names that a module could return, so comparing
                // attribute names is the only way to determine what the attribute represents.
                //

                if (attributeNameUpper.StartsWith("FLASH_CODE", StringComparison.Ordinal))
                {
                    this.flashCode = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("FMI_DESCRIPTION", StringComparison.Ordinal))
                {
                    this.fmiDescription = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("FMI", StringComparison.Ordinal))
                {
                    this.fmi = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("ID_TYPE_FLAG", StringComparison.Ordinal))
                {
                    // We want the ID boolean flag, so value must be inverted.
                    flagIdTypeFlag = true;

                    // Ensure we have a boolean value before attempting to use Convert.ToBoolean().
                    try
                    {
                        // The flag counts as found before the value is parsed. A non-numeric value
                        // leaves isPid unchanged and still blocks the ID_Type fallback after the
                        // loop.
                        int idBoolean = Convert.ToInt32(attributeValue, CultureInfo.InvariantCulture);
                        // The flag is inverted: a value of 1 makes isPid false and 0 makes it
                        // true. Convert.ToBoolean treats any non-zero integer as true, so "2" also
                        // gives false here.
                        this.isPid = !Convert.ToBoolean(idBoolean);
                    }
                    catch (FormatException)
                    {
                        ;
                    }
                }
                else if (attributeNameUpper.StartsWith("ID_TYPE", StringComparison.Ordinal))
                {
                    this.idType = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("ID", StringComparison.Ordinal))
                {
                    // Any name starting with "ID" that was not already claimed as ID_TYPE_FLAG or
                    // ID_TYPE ends up here.
                    this.id = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("OCCURRENCES", StringComparison.Ordinal))
                {
                    this.occurrences = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("SHOWASSOCIATEDPARAMETER", StringComparison.Ordinal))
                {
                    // Only one value is possible, so if this attribute is found, its value is TRUE.
                    this.showAssociatedParameter = true;
                }
                else if (attributeNameUpper.StartsWith("STATUS_FLAG", StringComparison.Ordinal))
                {
                    // Give this higher priority than the Status attribute, so set the flag.
                    flagStatusFlag = true;

                    // Ensure we have a boolean value before attempting to use Convert.ToBoolean().
                    try
                    {
                        // As with ID_TYPE_FLAG, a non-numeric value leaves isActive unchanged but
                        // still blocks the Status text fallback after the loop, whichever of the
                        // two attributes came first.
                        int statusBoolean = Convert.ToInt32(attributeValue, CultureInfo.InvariantCulture);
                        this.isActive = Convert.ToBoolean(statusBoolean);
                    }
                    catch (FormatException)
                    {
                        ;
                    }
                }
                else if (attributeNameUpper.StartsWith("STATUS", StringComparison.Ordinal))
                {
                    this.status = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("GROUP", StringComparison.Ordinal))
                {
                    this.group = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("FIRST_OCCURRENCE", StringComparison.Ordinal))
                {
                    this.firstOccurrence = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("LAST_OCCURRENCE", StringComparison.Ordinal))
                {
                    this.lastOccurrence = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("SECURITY_LEVEL", StringComparison.Ordinal))
                {
                    this.securityLevel = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("FTB_DESCRIPTION", StringComparison.Ordinal))
                {
                    this.ftbDescription = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.Equals("FTB", StringComparison.Ordinal))
                {
                    // This is an exact match, so only the bare "FTB" name is stored here.
                    // FTB_DESCRIPTION is caught above, and any other name beginning with FTB is
                    // ignored.
                    this.ftb = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("REPORTINGECUPROTOCOL", StringComparison.Ordinal))
                {
                    this.reportingEcuProtocol = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.Equals("REPAIRCONNECTPROTOCOL", StringComparison.Ordinal))
                {
                    // Exact match only. This field is reported through the obsolete
                    // RepairConnectProtocol property.
                    this.repairConnectProtocol = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
                else if (attributeNameUpper.StartsWith("REPORTINGECUADDRESS", StringComparison.Ordinal) ||
                         attributeNameUpper.Equals("REPAIRCONNECT_SOURCE_ADDRESS", StringComparison.Ordinal))
                {
                    // Two different attribute names map to the same field. If both are present,
                    // the one read later wins.
                    this.reportingEcuSourceAddress = new FaultCodeAttribute(attributeDescription, attributeNameUpper, attributeValue);
                }
            }

            // Fall back on the ID_Type and Status attributes when no flag attribute was found.
            if (!flagIdTypeFlag && !string.IsNullOrEmpty(this.idType.Value))
            {
                // An ID_Type value of "PID" in any case means a parameter. Any other non-empty
                // value means a code.
                this.isPid = string.Compare(this.idType.Value, "PID", StringComparison.OrdinalIgnoreCase) == 0;
            }

            if (!flagStatusFlag && !string.IsNullOrEmpty(this.status.Value))
            {
                // Only ACTIVE or CURRENT, in any case, set isActive. Other status text leaves the
                // existing value, which is false unless set earlier. This fallback never sets it
                // back to false.
                if (string.Compare(this.status.Value, "ACTIVE", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.isActive = true;
                }
                else if (string.Compare(this.status.Value, "CURRENT", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.isActive = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the fault code's associated datapoints, if any, and populates the AssociatedDatapoints array.
        /// You must call <see cref="UpdateAttributes"/> before calling this method.
        /// </summary>
        /// <returns>A boolean value indicating whether this fault code contains any associated data points (true)
        /// and if they have been updated or not (false).</returns>
        /// <remarks>
        /// When using this method, if the module is unable to read the associated data, the nack code of the
        /// <see cref="XvdsException"/> thrown will be <see cref="XvdsResult.ErrorNoDataForSensor"/>.
        /// </remarks>
        public bool GetAssociatedDatapoints()
        {
            short ret, pidCount;
            // At most 128 IDs can be returned. The array length is passed so the service knows the
            // limit.
            uint[] listPids = new uint[MaxAssociatedDatapoints];

            // The list is cleared before the query, so a failed query leaves AssociatedDatapoints
            // empty rather than holding stale entries.
            this.listAssociatedDatapoints.Clear();

            // Get the number of associated datapoint IDs.
            ret = XvdsApi.WI_GetFaultRelatedVDSIDs(this.module.Handle, (uint)this.binNumber, (short)listPids.Length, listPids, out pidCount);
            // binNumber is set by GetBasicInformation and is 0 before that call succeeds.
            if (ret != (int)XvdsResult.Success)
            {
                return false;
            }

            // Instantiate a Datapoint object for each of the PIDs returned.
            for (short i = 0; i < pidCount; i++)
            {
                // Each ID gets its own Datapoint bound to this fault's module.
                Datapoint datapoint = new Datapoint(this.module, listPids[i]);

                // Don't check the results of the next two calls because we may still be able to display the
                // datapoint.
                datapoint.UpdateDescriptions();
                datapoint.UpdateAttributes(DatapointAttributes.ValueWithUnits);

                this.listAssociatedDatapoints.Add(datapoint);
            }

            // True means the query succeeded, not that datapoints exist. It is also returned when
            // pidCount is 0.
            return true;
        }

        /// <summary>
        /// Gets the Fault Code tips.
        /// </summary>
        /// <returns>Returns a System.String object or null if the Code Tip could not be retrieved.</returns>
        /// <remarks>May return null.</remarks>
        public string GetCodeTips()
        {
            // The buffer starts at zero capacity, so the first call normally reports
            // ErrorBufferSize along with the size actually needed.
            short bufferSize = 0;

            // Create a temporary Stringbuilder for the pass-by-reference call.
            StringBuilder sb = new StringBuilder(bufferSize);

            // XVDS supplies an accurate buffer size in the "bufferSz" parameter if the supplied buffer is not large
            // enough, so keep reading while the buffer size error is returned.
            XvdsResult ret = XvdsResult.ErrorBufferSize;
            // Any result other than Success or ErrorBufferSize ends the loop, and the method then
            // returns null.
            while (ret == XvdsResult.ErrorBufferSize)
            {
                ret = (XvdsResult)XvdsApi.WI_GetFaultCodeTips(this.module.Handle, this.groupId, this.binNumber, sb, out bufferSize);
                switch (ret)
                {
                    case XvdsResult.Success:                // Read the code tips.
                        return sb.ToString();

                    case XvdsResult.ErrorBufferSize:        // Supplied buffer is not large enough.

                        // Allocate the buffer size requested and try again.
                        sb = new StringBuilder(bufferSize);
                        break;
                }
            }

            return null;
        }

        /// <summary>Hash function.</summary>
        /// <returns>A 32-bit signed integer hash value.</returns>
        /// <remarks>Required when overriding Equals.</remarks>
        public override int GetHashCode()
        {
            // The hash is built only from members that equality compares, with the module
            // represented by its Handle, so equal fault codes always hash alike. faultId is cut to
            // its low 32 bits and the shifted parts overlap, so different codes can share a hash.
            // Example: Handle 1, groupId 2, faultId 3, key 0 gives 0x01000000 ^ 0x00020000 ^
            // 0x00000300 = 0x01020300.
            return (this.module.Handle << 24) ^ (this.groupId << 16) ^ ((int)this.faultId << 8) ^ this.key;
        }

        /// <summary>
        /// Gets the fault code attribute indexes. These are required to acquire any extended fault code information
        /// from the module.
        /// </summary>
        /// <returns>A boolean value indicating if the index properties were updated.</returns>
        /// <remarks>
        /// This method must be called before calling the <see cref="GetBasicInformation"/> or
        /// <see cref="GetAssociatedDatapoints"/> methods.
        /// </remarks>
        public bool GetIndexInformation()
        {
            short ret, vdsIndex, componentIndex, groupIndex, faultIndex;

            // Query the fault code indexes.
            ret = XvdsApi.WI_GetIndexValuesForFaultGroupByID(
                    this.module.Handle,
                    (uint)this.groupId,
                    out vdsIndex,
                    out componentIndex,
                    out groupIndex
                    );
            if (ret != (int)XvdsResult.Success)
            {
                return false;
            }

            // The group indexes are stored before the fault lookup, so they stay set even when the
            // fault is not found.
            this.vehicleIndex = vdsIndex;
            this.componentIndex = componentIndex;
            this.faultGroupIndex = groupIndex;

            // Query fault code index.
            short modFaultIndex;
            ret = XvdsApi.WI_GetFaultCodeIndexByBinaryNumber(
                    this.module.Handle,
                    vdsIndex,
                    componentIndex,
                    groupIndex,
                    this.faultId,
                    out modFaultIndex
                    );
            // A failed lookup is not treated as an error. The method still returns true with
            // isDefined false, and faultIndex keeps its previous value, which is -1 on the first
            // call.
            if (ret != (int)XvdsResult.Success)
            {
                // If this fails, there is no fault in the bin file corresponding to this fault code.
                this.isDefined = false;
            }
            else
            {
                this.faultIndex = modFaultIndex;
                this.isDefined = true;
            }

            // False is returned only when the group lookup fails. In that case no index field is
            // changed.
            return true;
        }

        /// <summary>
        /// Gets basic information for a fault code that is defined in the module's attribute file (bin file).
        /// </summary>
        /// <returns>A boolean value indicating if the basic fault code information properties were updated.</returns>
        /// <remarks>
        /// The <see cref="GetIndexInformation"/> method must be called before calling this method.
        ///
        /// This method is more efficient than the <see cref="UpdateAttributes"/> method for defined fault codes.
        /// </remarks>
        public bool GetBasicInformation()
        {
            const short MaxDescriptionSz = 256;

            // Read basic information about the fault code.
            StringBuilder sbDescription = new StringBuilder(MaxDescriptionSz);
            // This call is keyed by the four index fields. name, binNumber, the two access levels
            // and referenceUrl are written directly through the out parameters.
            short ret = XvdsApi.WI_GetFaultCodeBinExtendedInfo(
                        this.module.Handle,
                        this.vehicleIndex,
                        this.componentIndex,
                        this.faultGroupIndex,
                        this.faultIndex,
                        DescriptionType.Long,
                        sbDescription,
                        (short)sbDescription.Capacity,
                        out this.name,
                        256,
                        out this.binNumber,
                        out this.readAccessLevel,
                        out this.writeAccessLevel,
                        out this.referenceUrl,
                        MaxDescriptionSz);
            if (ret != (int)XvdsResult.Success)
            {
                return false;
            }

            // The description is only taken on success. On failure the earlier description is
            // kept.
            this.description = sbDescription.ToString();

            return true;
        }

        /// <summary>
        /// Gets basic information for a fault code that is not defined in the module's attribute file (bin file);
        /// for example, a UDS fault codes.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the fault code's summary information was updated; otherwise, <c>false</c> if no fault code
        /// information was returned.
        /// </returns>
        /// <remarks>
        /// This method is used when a module contains a fault code that cannot found in the module's attribute file
        /// (bin file). For example, self-code UDS fault codes. This method must be called before the properties will
        /// return valid data.
        /// </remarks>
        public bool UpdateAttributesUndefined()
        {
            // Buffer that receives the command results.
            StringBuilder sb = new StringBuilder(1024);

            // Get the fault code's raw data.
            byte[] faultData = this.faultData;

            // Request the fault code's data from the module.
            this.module.RunVehicleAppCommand(VehicleAppCommand.GetFaultCodeData, sb, faultData);

            if (sb != null)
            {
                // Split the results string and check if there are any errors.
                string[] fIDSplit = XvdsClient.SplitXvdsMessage(sb.ToString());
                // An empty reply yields false with no field changed.
                if (fIDSplit != null && fIDSplit.Length > 0)
                {
                    int serviceCommand;
                    bool flagIsActive = false;

                    // Field 0 of the reply selects the service. The layout of the remaining fields
                    // depends on it.
                    Util.TryParse(fIDSplit[0], out serviceCommand);
                    switch (serviceCommand)
                    {
                        // UDS layout: 1 = ID type, 2 = ID, 3 = description, 4 = status. Optional
                        // fields follow: 5 = FMI, 6 = occurrences, 7 = active flag.
                        case 1:     // Only UDS service supported for now.
                            this.idType = new FaultCodeAttribute(null, null, fIDSplit[1]);
                            this.id = new FaultCodeAttribute(null, null, fIDSplit[2]);
                            this.description = fIDSplit[3];
                            this.status = new FaultCodeAttribute(null, null, fIDSplit[4]);

                            // The optional fields are nested, so each one is only read when every
                            // earlier optional field is present. For example, occurrences are
                            // never read from a reply that lacks an FMI field.
                            if (fIDSplit.Length > 5)
                            {
                                this.fmi = new FaultCodeAttribute(null, null, fIDSplit[5]);
                                if (fIDSplit.Length > 6)
                                {
                                    this.occurrences = new FaultCodeAttribute(null, null, fIDSplit[6]);
                                    if (fIDSplit.Length > 7)
                                    {
                                        int flagActive;
                                        if (Util.TryParse(fIDSplit[7], out flagActive))
                                        {
                                            flagIsActive = true;
                                            // Convert.ToBoolean treats any non-zero integer as
                                            // true. For example, "2" gives true and "0" gives
                                            // false.
                                            this.isActive = Convert.ToBoolean(flagActive);
                                        }
                                    }
                                }
                            }
                            break;

                        // J1939 layout: 1 = group, 2 = ID, 3 = description, 4 = status, with an
                        // optional 5 = active flag.
                        case 2:     // Service that supports J1939.
                            this.group = new FaultCodeAttribute(null, null, fIDSplit[1]);
                            this.id = new FaultCodeAttribute(null, null, fIDSplit[2]);
                            this.description = fIDSplit[3];
                            this.status = new FaultCodeAttribute(null, null, fIDSplit[4]);
                            if (fIDSplit.Length > 5)
                            {
                                int flagActive;
                                if (Util.TryParse(fIDSplit[5], out flagActive))
                                {
                                    flagIsActive = true;
                                    this.isActive = Convert.ToBoolean(flagActive);
                                }
                            }
                            break;

                        default:
                            // An unknown service number returns false before any field is changed.
                            return false;
                    }

                    // Check for a status flag now.
                    if (!flagIsActive && !string.IsNullOrEmpty(this.status.Value))
                    {
                        // The status text is only consulted when no numeric active flag was read.
                        // Only ACTIVE or CURRENT set isActive, and other text leaves it unchanged.
                        if (string.Compare(this.status.Value, "ACTIVE", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            this.isActive = true;
                        }
                        else if (string.Compare(this.status.Value, "CURRENT", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            this.isActive = true;
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>Provides information about the Fault Code.</summary>
        /// <returns>Returns a <see cref="String"/> that contains the Fault Code Object's properties.</returns>
        public override string ToString()
        {
            string message = "{0}: ModuleName={1}, GroupID={2}, FaultID={3}, Key={4}";

            // base.ToString() supplies the full type name as the leading label.
            return string.Format(
                message,
                base.ToString(),
                this.module.Name,
                this.groupId,
                this.faultId,
                this.key);
        }

        /// <summary>Determines if two Objects are equal.</summary>
        /// <param name="faultCode1"><see cref="FaultCode"/> object to compare against left.</param>
        /// <param name="faultCode2"><see cref="FaultCode"/> object to compare against right.</param>
        /// <returns>A <see cref="bool"/> value indicating if the two Fault Code Objects are equal.</returns>
        public static bool operator ==(FaultCode faultCode1, FaultCode faultCode2)
        {
            // This covers the same instance and also both operands being null, which compare
            // equal.
            if (object.ReferenceEquals(faultCode1, faultCode2))
            {
                return true;
            }

            // The casts force a reference comparison with null. Without them, this line would call
            // this operator again and never return.
            if ((object)faultCode1 == null || (object)faultCode2 == null)
            {
                return false;
            }

            return (
                faultCode1.module == faultCode2.module &&
                faultCode1.groupId == faultCode2.groupId &&
                faultCode1.faultId == faultCode2.faultId &&
                faultCode1.key == faultCode2.key);
        }

        /// <summary>Determines if two Objects are not equal.</summary>
        /// <param name="faultCode1"><see cref="FaultCode"/> object to compare against left.</param>
        /// <param name="faultCode2"><see cref="FaultCode"/> object to compare against right.</param>
        /// <returns>
        /// A <see cref="bool"/> value indicating if the two Fault Code Objects are not equal.
        /// </returns>
        public static bool operator !=(FaultCode faultCode1, FaultCode faultCode2)
        {
            return !(faultCode1 == faultCode2);
        }
    }
}
