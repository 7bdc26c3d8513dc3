using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;


namespace Dorvodor.IQ.Xvds
{
    public class XvdsClient : IXvdsClient, IDisposable
    {
        /// <summary>
        /// SplitXvdsMessage splits on this character to separate the sections of a native message.
        /// </summary>
        public const char MessageSeparator = '§';

        /// <summary>
        /// These delegates are handed to native code as function pointers, so they are kept in
        /// static fields to stay reachable for as long as native code may call them. Being static,
        /// they are shared by every client: each constructed client adds its own handler, so one
        /// native call reaches every client created so far and not yet disposed.
        /// </summary>
        private static XvdsApi.ConnectionStatusCallback callbackConnectionStatus;
        private static XvdsApi.DataInputMsgCallback callbackDataInputMessage;
        private static XvdsApi.DatapointWithReasonCallback callbackDatapoint;
        private static XvdsApi.FaultCodeCallback callbackFaultCode;
        private static XvdsApi.FaultInfoCallback callbackFaultInformation;
        private static XvdsApi.GaugeMsgCallback callbackGaugeMessage;
        private static XvdsApi.GeneralMsgCallback callbackGeneralMessage;
        private static XvdsApi.GenericDataInputMsgCallback callbackGenericDataInputMessage;
        private static XvdsApi.GenericMsgCallback callbackGenericMessage;
        private static XvdsApi.PowerNotificationCallback callbackPowerNotification;

        private PowerState powerState;
        private short powerNotificationCookie;
        private string language;
        /// <summary>
        /// Keyed by the module handle that native callbacks pass in. Enumeration locks on the list
        /// itself.
        /// </summary>
        internal SortedList<int, Module> listModules;

        private ConnectionStatusReceivedEventHandler connectionStatusReceived;
        private DataInputMessageReceivedEventHandler dataInputMessageReceived;
        private DatapointReceivedEventHandler datapointReceived;
        private FaultCodeReceivedEventHandler faultCodeReceived;
        private FaultInformationReceivedEventHandler faultInformationReceived;
        private GaugeMessageReceivedEventHandler gaugeMessageReceived;
        private GeneralMessageReceivedEventHandler generalMessageReceived;
        private GenericDataInputMessageReceivedEventHandler genericDataInputMessageReceived;
        private GenericMessageReceivedEventHandler genericMessageReceived;
        private PowerNotificationReceivedEventHandler powerNotificationReceived;
        private UnitTypeChangedEventHandler unitTypeChanged;

        public XvdsClient()
        {
            callbackConnectionStatus += CallbackConnectionStatusReceived;
            callbackDatapoint += CallbackDatapointReceived;
            callbackDataInputMessage += CallbackDataInputMessageReceived;
            callbackFaultCode += CallbackFaultCodeReceived;
            callbackFaultInformation += CallbackFaultInformationReceived;
            callbackGaugeMessage += CallbackGaugeMessageReceived;
            callbackGeneralMessage += CallbackGeneralMessageReceived;
            callbackGenericDataInputMessage += CallbackGenericDataInputMessageReceived;
            callbackGenericMessage += CallbackGenericMessageReceived;
            callbackPowerNotification += CallbackPowerNotificationReceived;

            language = "EN";
            listModules = new SortedList<int, Module>();
            // -1 marks "not subscribed"; any value of zero or more is a live cookie.
            powerNotificationCookie = -1;
            // This is the power state reported until the first native power notification arrives.
            powerState = new PowerState(PowerSource.None, BatteryStatus.Unknown, 0);

            // Initialize must succeed before any callback is handed to native code. On failure it
            // throws out of the constructor, so no callbacks are set and no power subscription is
            // made.
            Initialize();

            // The three pre-registration callbacks are set before the post-registration ones.
            // Power notifications are subscribed last, once all messaging callbacks are in place.
            SetPreRegistrationCallbacks();
            SetPostRegistrationCallbacks();
            SubscribePowerNotifications();
        }

        /// <summary>
        /// Fired when communication connection status with the physical device has changed.
        /// </summary>
        public event ConnectionStatusReceivedEventHandler ConnectionStatusReceived
        {
            // Synchronized locks on this instance, so concurrent adds and removes on the same
            // client do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { connectionStatusReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { connectionStatusReceived -= value; }
        }
        /// <summary>
        /// Fired when the Server has a data input message (i.e. VIN) for the user.
        /// </summary>
        public event DataInputMessageReceivedEventHandler DataInputMessageReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { dataInputMessageReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { dataInputMessageReceived -= value; }
        }
        /// <summary>
        /// Fired when a datapoint value has changed. This event is subject to xVDS datapoint subscription rules.
        /// </summary>
        public event DatapointReceivedEventHandler DatapointReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { datapointReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { datapointReceived -= value; }
        }
        /// <summary>
        /// Fired when a fault code has either become active or become inactive.
        /// </summary>
        public event FaultCodeReceivedEventHandler FaultCodeReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { faultCodeReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { faultCodeReceived -= value; }
        }
        /// <summary>
        /// Fired when the Server has fault information to send to the user.
        /// </summary>
        public event FaultInformationReceivedEventHandler FaultInformationReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { faultInformationReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { faultInformationReceived -= value; }
        }
        /// <summary>
        /// Fired when the Server has a gauge message for the user.
        /// </summary>
        public event GaugeMessageReceivedEventHandler GaugeMessageReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { gaugeMessageReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { gaugeMessageReceived -= value; }
        }
        /// <summary>
        /// Fired when the Server has a general message for the user.
        /// </summary>
        public event GeneralMessageReceivedEventHandler GeneralMessageReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { generalMessageReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { generalMessageReceived -= value; }
        }
        /// <summary>
        /// Fired when the server has a message for the xVDS to display as a data input message.
        /// The client should respond with an array of characters, ending in XvdsConstants.DataInputTerminator character.
        /// </summary>
        public event GenericDataInputMessageReceivedEventHandler GenericDataInputMessageReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { genericDataInputMessageReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { genericDataInputMessageReceived -= value; }
        }
        /// <summary>
        /// Fired when the server has a message for the xVDS, but the xVDS does not have a UI for the specified message type.
        /// </summary>
        public event GenericMessageReceivedEventHandler GenericMessageReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { genericMessageReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { genericMessageReceived -= value; }
        }
        /// <summary>
        /// Fired when power status has changed. This will only fire on xVDS objects for which it is in effect on the master object.
        /// </summary>
        public event PowerNotificationReceivedEventHandler PowerNotificationReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { powerNotificationReceived += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { powerNotificationReceived -= value; }
        }
        /// <summary>
        /// Fired when the English-metric unit preference has changed.
        /// </summary>
        public event UnitTypeChangedEventHandler UnitTypeChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { unitTypeChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { unitTypeChanged -= value; }
        }

        /// <summary>
        /// Gets or sets the two-letter language prefix of the client's preferred language (e.g. EN or ES)
        /// </summary>
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// This property provides access to the logging configurations.
        /// Use this to adjust the log settings for this application.
        /// </summary>
        public LogSettings LogSettings
        {
            get { return Log.Settings; }
        }

        /// <summary>
        /// An array of modules created by and registered with the client.
        /// </summary>
        public Module[] Modules
        {
            get
            {
                // The count is read only to size the copy. The array is a snapshot in handle
                // order, so callers can iterate it without holding the lock.
                List<Module> modules = new List<Module>(this.listModules.Count);
                lock (listModules)
                {
                    foreach (KeyValuePair<int, Module> kvp in listModules)
                        modules.Add(kvp.Value);
                }
                return modules.ToArray();
            }
        }

        /// <summary>
        /// Gets the current state of power and battery conditions.
        /// </summary>
        public PowerState PowerState
        {
            // Returns the last reported state, or None, Unknown and 0 before any notification has
            // arrived.
            get { return powerState; }
        }

        /// <summary>
        /// Create a new Module using the given information from the Communication Gateway.
        /// </summary>
        /// <param name="autoIdItem">The AutoIdItem instance created during the device scan operation</param>
        public Module CreateModule(AutoIdItem autoIdItem)
        {
            return new Module(this, autoIdItem);
        }
        /// <summary>
        /// Create a new Module using a specific module type and ECU.
        /// </summary>
        /// <param name="moduleId">Must be set to a value from Protocol</param>
        /// <param name="ecuId">Must be set to a value from ModuleType</param>
        public Module CreateModule(int moduleId, int ecuId)
        {
            return new Module(this, moduleId, ecuId);
        }
        /// <summary>
        /// Create a new playback session.
        /// </summary>
        /// <returns>A new instance of the PlaybackSession</returns>
        public XvdsPlaybackSession CreatePlaybackSession()
        {
            return new XvdsPlaybackSession(this);
        }
        /// <summary>
        /// Create a recording session.
        /// </summary>
        /// <returns>A new instance of RecordingSession</returns>
        public XvdsRecordingSession CreateRecordingSession()
        {
            return new XvdsRecordingSession();
        }

        public void Dispose()
        {
            Dispose(true);
            // This keeps the finalizer from calling Destroy a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }
        public string GetDictionaryValue(string key)
        {
            // The buffer holds at most 256 characters. Any nonzero return code gives an empty
            // string, so a failed call and an empty value look the same to the caller.
            short maxSize = 256;
            System.Text.StringBuilder value = new System.Text.StringBuilder(maxSize);
            short returnCode = XvdsApi.WI_GetDictionaryValue(key, value, maxSize);
            if (returnCode != 0)
                return String.Empty;
            else
                return value.ToString();
        }
        /// <summary>
        /// A helper function to translate a Protocol string to a Protocol value.
        /// Protocol.None will be returned if the Protocol is not recognized.
        /// </summary>
        /// <param name="protocol">The protocol to get the Protocol value for</param>
        /// <returns>The Protocol value that corresponds with the given string</returns>
        public static Protocol GetProtocolFromString(string protocol)
        {
            // Matching is case-sensitive. Both "OBD2" and "OBDII" map to OBDII, and "CAN" maps to
            // CAN500. A null or unknown string falls to default and gives Protocol.None.
            switch (protocol)
            {
                case "J1708": return Protocol.J1708;
                case "J1939": return Protocol.J1939;
                case "OBD2":
                case "OBDII": return Protocol.OBDII;
                case "160BAUD": return Protocol._160BAUD;
                case "J1850PWM": return Protocol.J1850PWM;
                case "J1850VPW": return Protocol.J1850VPW;
                case "CAN": return Protocol.CAN500;
                case "ALDL9600": return Protocol.ALDL9600;
                case "ISO9141": return Protocol.ISO9141;
                case "ISO15765": return Protocol.ISO15765;
                case "FT_ISO15765": return Protocol.FT_ISO15765;
                case "SW_ISO15765": return Protocol.SW_ISO15765;
                case "ALDL8192": return Protocol.ALDL8192;
                case "KWP2000": return Protocol.KWP2000;
                default: return Protocol.None;
            }
        }
        /// <summary>
        /// A helper function that translates a Protocol constant into a string representation.
        /// If the Protocol.None constant is passed in, this method will return NULL.
        /// </summary>
        /// <param name="protocol">The Protocol to get the string value for</param>
        /// <returns>The string equivalent of the given Protocol constant</returns>
        public static string GetStringFromProtocol(Protocol protocol)
        {
            // OBDII always maps back to "OBDII", so "OBD2" does not round-trip. CAN500 maps to
            // "CAN". Values without a case return their enum name, which GetProtocolFromString may
            // not recognise, and then it returns None.
            switch (protocol)
            {
                case Protocol.None: return null;
                case Protocol.J1708: return "J1708";
                case Protocol.OBDII: return "OBDII";
                case Protocol.J1939: return "J1939";
                case Protocol._160BAUD: return "160BAUD";
                case Protocol.J1850PWM: return "J1850PWM";
                case Protocol.J1850VPW: return "J1850VPW";
                case Protocol.CAN500: return "CAN";
                case Protocol.ALDL9600: return "ALDL9600";
                case Protocol.FT_ISO15765: return "FT_ISO15765";
                case Protocol.SW_ISO15765: return "SW_ISO15765";
                case Protocol.ISO9141: return "ISO9141";
                case Protocol.ISO15765: return "ISO15765";
                case Protocol.ALDL8192: return "ALDL8192";
                case Protocol.KWP2000: return "KWP2000";
                default: return protocol.ToString();
            }
        }

        public void SetDictionaryValue(string key, string value)
        {
            // passing string.Empty into this function works, but passing NULL (what you'd get from a blank textbox) fails
            // convert the latter to the former here for a more foolproof interface
            if (value == null)
                value = string.Empty;

            // Unlike GetDictionaryValue, a nonzero return code here throws instead of being
            // hidden.
            short returnCode = XvdsApi.WI_SetDictionaryValue(key, value);
            if (returnCode != 0)
                throw new XvdsException(returnCode);
        }
        /// <summary>
        /// Starts the threads that query ECU information and set up the default datapoint collections.
        /// This method is separate in the client so that vehicle application processes can begin as soon as possible
        /// and do not have to wait for non-essential operations to complete before finishing initialization.
        /// </summary>
        public void StartVehicleApplicationQueryThreads()
        {
            // Only registered modules start query threads; unregistered entries are skipped.
            lock (listModules)
                foreach (KeyValuePair<int, Module> kvp in listModules)
                    if (kvp.Value.Registered)
                        kvp.Value.StartVehicleApplicationQueryThread();
        }

        /// <summary>
        /// Takes an XVDS message containing multiple sections separated by MessageSeparator and
        /// returns the sections as a string array in the given order.
        /// </summary>
        /// <param name="message">The XVDS message to split</param>
        /// <returns>The sections of the message in the same order that they appear in the message.</returns>
        public static string[] SplitXvdsMessage(string message)
        {
            List<string> results = new List<string>();
            // Null or empty input gives an empty array rather than one empty section. Trailing
            // separators still yield empty sections: "A§B§" gives "A", "B", "".
            if (!string.IsNullOrEmpty(message))
                results.AddRange(message.Split(MessageSeparator));
            return results.ToArray();
        }
        /// <summary>
        /// Subscribes the client to all standard fault code groups. This method has no effect if the client is already subscribed to them.
        /// </summary>
        public void SubscribeFaultCodeGroups()
        {
            lock (listModules)
                foreach (KeyValuePair<int, Module> kvp in listModules)
                    if (kvp.Value.Registered)
                        kvp.Value.SubscribeFaultCodeGroups();
        }
        /// <summary>
        /// Unsubscribes the client from all standard fault code groups. This method has no effect if the client is already unsubscribed from them.
        /// </summary>
        public void UnsubscribeFaultCodeGroups()
        {
            lock (listModules)
                foreach (KeyValuePair<int, Module> kvp in listModules)
                    if (kvp.Value.Registered)
                        kvp.Value.UnsubscribeFaultCodeGroups();
        }
        private void SubscribePowerNotifications()
        {
            // A cookie of zero or more means this client is already subscribed, so repeated calls
            // do nothing.
            if (powerNotificationCookie >= 0)
                return;

            if (callbackPowerNotification != null)
            {
                IntPtr value = IntPtr.Zero;
                // The native call writes the cookie through the out parameter, and
                // UnsubscribePowerNotifications later passes it back.
                short returnCode = XvdsApi.WI_SubscribePowerNotifications(out powerNotificationCookie, callbackPowerNotification, ref value);
            }
        }
        private void UnsubscribePowerNotifications()
        {
            if (powerNotificationCookie >= 0)
            {
                short returnCode = XvdsApi.WI_UnsubscribePowerNotifications(powerNotificationCookie);
                // The cookie is reset only on success, so after a failed unsubscribe it stays set
                // and a later call tries again.
                if (returnCode == 0)
                    powerNotificationCookie = -1;
            }
        }
        private void ClearCallbacks()
        {
            short returnCode = XvdsApi.WI_ClearAllCallbacks();
        }
        private void SetPostRegistrationCallbacks()
        {
            // The native API requires that most of the messaging callback functions are set after registration (after the xVDS has created a module)
            // These methods separate the two and allow specific callback function registration for pre- and post-registration events
            short returnCode;

            if (callbackConnectionStatus != null)
                returnCode = XvdsApi.WI_SetConnectionStatusCallBack(callbackConnectionStatus);
            
            if (callbackDatapoint != null)
                returnCode = XvdsApi.WI_SetDPNotifyWithReasonCallBack(callbackDatapoint);

            if (callbackFaultCode != null)
                returnCode = XvdsApi.WI_SetFaultCodeCallBack(callbackFaultCode);

            if (callbackFaultInformation != null)
                returnCode = XvdsApi.WI_SetFaultInfoCallBack(callbackFaultInformation);

            if (callbackGaugeMessage != null)
                returnCode = XvdsApi.WI_SetGaugeMsgCallBack(callbackGaugeMessage);

            if (callbackGeneralMessage != null)
                returnCode = XvdsApi.WI_SetGeneralMsgCallBack(callbackGeneralMessage);
        }
        /// <summary>
        /// Only the messaging callbacks set here are installed before registration. All others wait
        /// for SetPostRegistrationCallbacks.
        /// </summary>
        private void SetPreRegistrationCallbacks()
        {
            short returnCode;

            if (callbackDataInputMessage != null)
                returnCode = XvdsApi.WI_SetDataInputMsgCallBack(callbackDataInputMessage);

            if (callbackGenericDataInputMessage != null)
                returnCode = XvdsApi.WI_SetGenericDataInputMsgCallBack(callbackGenericDataInputMessage);

            if (callbackGenericMessage != null)
                returnCode = XvdsApi.WI_SetGenericMsgCallBack(callbackGenericMessage);
        }
        private void Initialize()
        {
            short returnCode = XvdsApi.WI_Initialize(null, null);
            if (returnCode != 0)
                throw new InvalidOperationException("Failed to initialize xVDS");
        }
        private void Destroy()
        {
            short returnCode = XvdsApi.WI_Destroy();
        }

        // Event handlers
        internal void OnConnectionStatusReceived(ConnectionStatusReceivedEventArgs e)
        {
            if (connectionStatusReceived != null)
                connectionStatusReceived(this, e);
        }
        private void OnDataInputMessageReceived(DataInputMessageReceivedEventArgs e)
        {
            if (dataInputMessageReceived != null)
                dataInputMessageReceived(this, e);
        }
        private void OnDatapointReceived(DatapointReceivedEventArgs e)
        {
            if (datapointReceived != null)
                datapointReceived(this, e);
        }
        private void OnFaultCodeReceived(FaultCodeReceivedEventArgs e)
        {
            if (faultCodeReceived != null)
                faultCodeReceived(this, e);
        }
        private void OnFaultInformationReceived(FaultInformationReceivedEventArgs e)
        {
            if (faultInformationReceived != null)
                faultInformationReceived(this, e);
        }
        private void OnGaugeMessageReceived(GaugeMessageReceivedEventArgs e)
        {
            if (gaugeMessageReceived != null)
                gaugeMessageReceived(this, e);
        }
        private void OnGeneralMessageReceived(GeneralMessageReceivedEventArgs e)
        {
            if (generalMessageReceived != null)
                generalMessageReceived(this, e);
        }
        private void OnGenericDataInputMessageReceived(GenericDataInputMessageReceivedEventArgs e)
        {
            if (genericDataInputMessageReceived != null)
                genericDataInputMessageReceived(this, e);
        }
        private void OnGenericMessageReceived(GenericMessageReceivedEventArgs e)
        {
            if (genericMessageReceived != null)
                genericMessageReceived(this, e);
        }
        private void OnPowerStatusReceived(PowerNotificationReceivedEventArgs e)
        {
            if (powerNotificationReceived != null)
                powerNotificationReceived(this, e);
        }
        internal void OnUnitTypeChanged(UnitTypeChangedEventArgs e)
        {
            if (unitTypeChanged != null)
                unitTypeChanged(this, e);
        }

        // Native code callbacks
        private void CallbackConnectionStatusReceived(int moduleHandle, short statusCode)
        {
            // An undefined status code raises instead of being passed on. This check runs before
            // the module lookup, so it applies even to handles this client does not know.
            if (!Enum.IsDefined(typeof(ConnectionStatus), statusCode))
                throw new ArgumentOutOfRangeException("statusCode");
            // Notifications for handles not in listModules are dropped without raising any event.
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            // The module's status is updated before either event fires, so handlers already read
            // the new status.
            module.ConnectionStatus = (ConnectionStatus)statusCode;

            ConnectionStatusReceivedEventArgs args = new ConnectionStatusReceivedEventArgs(module, (ConnectionStatus)statusCode);
            // The client-level event is always raised before the module-level one.
            OnConnectionStatusReceived(args);
            module.OnConnectionStatusReceived(args);
        }
        private void CallbackDataInputMessageReceived(int moduleHandle, string title, string message, short type, string max, string min, string data, int reason)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            DataInputMessageReceivedEventArgs args = new DataInputMessageReceivedEventArgs(module, title, message, type, max, min, data, reason);
            OnDataInputMessageReceived(args);
            module.OnDataInputMessageReceived(args);
        }
        private void CallbackDatapointReceived(int moduleHandle, uint vdsid, uint timestamp, NotificationType reasonCode, string rawData, string englishData, string metricData, string alternateData)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            // This is a temporary instance used as a lookup key; IndexOf matches it through
            // Datapoint's equality. If the datapoint is subscribed, the stored instance is updated
            // in place, so anyone holding it sees the new values. Otherwise the fresh instance is
            // filled in and raised but never stored.
            Datapoint datapoint = new Datapoint(module, vdsid);

            int indexFound;
            DatapointReceivedEventArgs args;
            lock (module.listSubscribedDatapoints)
            {
                indexFound = module.listSubscribedDatapoints.IndexOf(datapoint);
                if (indexFound >= 0)
                    datapoint = module.listSubscribedDatapoints[indexFound];
            }

            // The values are written outside the lock. Only the lookup in the subscribed list is
            // guarded.
            datapoint.Timestamp = timestamp;
            datapoint.ValueType = reasonCode;
            datapoint.RawValue = rawData;
            datapoint.EnglishValue = englishData;
            datapoint.MetricValue = metricData;
            datapoint.AlternateValue = alternateData;
            args = new DatapointReceivedEventArgs(datapoint);
            OnDatapointReceived(args);
            module.OnDatapointReceived(args);

            if (Log.Settings.LogDatapoints)
            {
                Log.LogDatapoint(datapoint);
            }
        }
        private void CallbackFaultCodeReceived(int moduleHandle, int groupId, uint timestamp, long faultId, IntPtr faultData, uint faultLength, int key)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            // Copy the fault data buffer locally so it persists until after the event handler executes.
            byte[] localFaultData = new byte[faultLength];
            Marshal.Copy(faultData, localFaultData, 0, (int)faultLength);

            FaultCode fault = new FaultCode(module, groupId, faultId, key);
            int indexFound;
            FaultCodeReceivedEventArgs args;
            lock (module.listFaultCodes)
            {
                indexFound = module.listFaultCodes.IndexOf(fault);
                if (indexFound >= 0)
                    fault = module.listFaultCodes[indexFound];
            }

            // Only a fault not yet in the module's list fetches its index and basic information. A
            // known fault reuses what it loaded on its first notification.
            if(indexFound == -1)
            {
                fault.GetIndexInformation();
                if (fault.IsDefined)
                    fault.GetBasicInformation();
            }
            // The fault data is replaced on every notification, so the fault always holds the
            // bytes of the latest report.
            fault.FaultData = localFaultData;

            if (fault.IsDefined)
                fault.UpdateAttributes();
            else
                fault.UpdateAttributesUndefined();

            // update associated datapoint if known
            if (fault.IsActive)
                if (fault.IsPid || fault.ShowAssociatedParameter)
                    fault.GetAssociatedDatapoints();

            // The lock was released while native information was fetched, so the list is checked
            // again here. Contains keeps a second copy of the same fault out of the list if
            // another callback added it in the meantime.
            lock (module.listFaultCodes)
            {
                if (!module.listFaultCodes.Contains(fault))
                    module.listFaultCodes.Add(fault);
            }

            args = new FaultCodeReceivedEventArgs(fault);
            OnFaultCodeReceived(args);
            module.OnFaultCodeReceived(args);

            if (Log.Settings.LogFaultCodes)
            {
                Log.LogFaultCode(fault);
            }
        }
        private void CallbackFaultInformationReceived(int moduleHandle, string headerText, string faultText, bool freezeFrameAvailable, int freezeFrameCategoryID, IntPtr freezeFrameCategoryName)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];

            // Exactly 256 bytes are read from the native pointer. The category name is the ASCII
            // text before the first zero byte. For example, bytes 'E','n','g',0,... give "Eng".
            byte[] ffcn = new byte[256];
            Marshal.Copy(freezeFrameCategoryName, ffcn, 0, ffcn.Length);

            int nullterm = Array.IndexOf<byte>(ffcn, 0x00, 0, ffcn.Length);
            string categoryName = System.Text.Encoding.ASCII.GetString(ffcn, 0, nullterm);

            FaultInformationReceivedEventArgs args = new FaultInformationReceivedEventArgs(module, headerText, faultText, freezeFrameAvailable, freezeFrameCategoryID, categoryName);
            OnFaultInformationReceived(args);
            module.OnFaultInformationReceived(args);
        }
        private void CallbackGaugeMessageReceived(int moduleHandle, string title, string message, int rangeHigh, int rangeLow, int value, string units, int reason)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            GaugeMessageReceivedEventArgs args = new GaugeMessageReceivedEventArgs(module, title, message, rangeHigh, rangeLow, value, units, reason);
            OnGaugeMessageReceived(args);
            module.OnGaugeMessageReceived(args);
        }
        private void CallbackGeneralMessageReceived(int moduleHandle, string title, string message, short number, string choices, int reason)
        {
            if (!listModules.ContainsKey(moduleHandle))
                return;

            Module module = listModules[moduleHandle];
            GeneralMessageReceivedEventArgs args = new GeneralMessageReceivedEventArgs(module, title, message, number, choices, reason);
            OnGeneralMessageReceived(args);
            module.OnGeneralMessageReceived(args);
        }
        /// <summary>
        /// Generic callbacks carry no module handle, so they are raised on the client only and
        /// never on a module.
        /// </summary>
        private void CallbackGenericDataInputMessageReceived(string message, int buttonReason, int iconReason, ref int result, IntPtr responseMessagePtr, int bufferSize, char passwordChar)
        {
            // marshal the contents of the response message pointer into a .net string then construct the message args
            string origResponse = Marshal.PtrToStringUni(responseMessagePtr);
            GenericDataInputMessageReceivedEventArgs e = new GenericDataInputMessageReceivedEventArgs(message, buttonReason, iconReason, result, origResponse, bufferSize, passwordChar);
            OnGenericDataInputMessageReceived(e);

            // copy the response back into the referenced buffer from native code then redefine the response variable
            // Truncate the buffer using what was passed by native code
            char[] buffputfirst = e.ResponseMessage.ToCharArray();
            // bufferSize counts characters, not bytes. The copy is the smaller of the response
            // length and bufferSize. For example, a 10-character response into an 8-character
            // buffer copies 8 characters. Nothing is appended after the copied characters, so the
            // buffer keeps its old contents beyond bufferLen.
            int bufferLen = buffputfirst.Length > bufferSize ? bufferSize : buffputfirst.Length;
            Marshal.Copy(buffputfirst, 0, responseMessagePtr, bufferLen);
            // Result is written back through the ref parameter, so native code sees whatever
            // choice the handlers set on the event args.
            result = e.Result;
        }
        private void CallbackGenericMessageReceived(string message, int buttonReason, int iconReason, ref int result)
        {
            GenericMessageReceivedEventArgs e = new GenericMessageReceivedEventArgs(message, buttonReason, iconReason, result);
            OnGenericMessageReceived(e);
            // Handlers may change e.Result; copying it back is how their answer reaches native
            // code.
            result = e.Result;
        }
        /// <summary>
        /// param is not read. The state is replaced as a whole object, so a reader never sees a mix
        /// of old and new fields.
        /// </summary>
        private void CallbackPowerNotificationReceived(IntPtr param, PowerSource powerSource, BatteryStatus batteryFlag, int batteryCurrentChargeValue)
        {
            // this must be set independently of the event being fired in order to track the power state
            powerState = new PowerState(powerSource, batteryFlag, batteryCurrentChargeValue);

            PowerNotificationReceivedEventArgs e = new PowerNotificationReceivedEventArgs(powerSource, batteryFlag, batteryCurrentChargeValue);
            OnPowerStatusReceived(e);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed 
            // and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
                foreach (Module m in this.Modules)
                    m.Unregister();
                // These calls go through the native API, so they must run before Destroy tears the
                // engine down. Modules are unregistered before callbacks are cleared.
                this.UnsubscribePowerNotifications();
                this.ClearCallbacks();

                callbackConnectionStatus -= CallbackConnectionStatusReceived;
                callbackDatapoint -= CallbackDatapointReceived;
                callbackDataInputMessage -= CallbackDataInputMessageReceived;
                callbackFaultCode -= CallbackFaultCodeReceived;
                callbackFaultInformation -= CallbackFaultInformationReceived;
                callbackGaugeMessage -= CallbackGaugeMessageReceived;
                callbackGeneralMessage -= CallbackGeneralMessageReceived;
                callbackGenericDataInputMessage -= CallbackGenericDataInputMessageReceived;
                callbackGenericMessage -= CallbackGenericMessageReceived;
                callbackPowerNotification -= CallbackPowerNotificationReceived;
            }

            // Call the appropriate methods to clean up 
            // unmanaged resources here.
            // If disposing is false, 
            // only the following code is executed.
            this.Destroy();
        }

        /// <summary>
        /// Any inheriting classes that overrides Dispose(bool disposing) above must make a call to this destructor.
        /// </summary>
        ~XvdsClient()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
    }
}
