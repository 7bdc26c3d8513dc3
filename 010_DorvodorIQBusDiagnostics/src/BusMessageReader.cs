namespace Dorvodor.IQ.BusDiagnostics
{
    using System;
    using System.Linq;
    using System.Text;
    using System.IO;
    using Dorvodor.CE.IO;
    using Dorvodor.IQ.Common;

    /// <summary>
    /// Reads raw bus frames through one ClientConnection. The constructor builds connection
    /// parameters for every channel up front from xvds.ini and AppConfig.ini, and Protocol chooses
    /// which set Connect uses.
    /// </summary>
    public class BusMessageReader : IDisposable
    {
        /// <summary>
        /// Both ini paths are relative to Paths.XvdsDirectory.
        /// </summary>
        private const string XvdsIniPathFromXvds = @"xvds.ini";
        private const string AppConfigIniPathFromXvds = @"Ini\AppConfig.ini";
        
        /* 
         * In order to ensure that exactly one complete J1939 message is read from the XCOM device at 
         * a time, pass a parameter nMessageSize of 4139 bytes to the RP121032 function 
         * RP1210_ReadMessage(). From the RP1210 standard, nMessageSize is a "number of bytes of 
         * information...available in the fpchAPIMessage field". When nMessageSize is a value that is 
         * greater than the size of the full received message but smaller than the maximum available 
         * message length, all information data for 1 message is returned in the fpchAPIMessage field.
         */
        private const int MaxMessageBufferSize = 4139; // this value should be longer than the maximum possible size of an incoming message

        /// <summary>
        /// Every link gets the same transmit and receive sizes, whatever its protocol.
        /// </summary>
        private const int RxBufferSize = 12000;
        private const int TxBufferSize = 12000;

        /// <summary>
        /// Client connection to read RP1210 frames.
        /// </summary>
        private readonly ClientConnection connection;
        /// <summary>
        /// Connection parameters for the different protocols
        /// </summary>
        private readonly ConnectionParameters connectParamsJ1939;
        private readonly ConnectionParameters connectParamsJ19392;
        private readonly ConnectionParameters connectParamsJ19393;
        private readonly ConnectionParameters connectParamsJ1708;
        private readonly ConnectionParameters connectParamsCAN;
        private readonly ConnectionParameters connectParamsCAN2;
        private readonly ConnectionParameters connectParamsCAN3;
        private readonly ConnectionParameters connectParamsNULL;
        /// <summary>
        /// The number of bytes of information to be stored in format fpchAPIMessage by RP1210_ReadMessage. If there 
        /// is no info available, 0 is returned.
        /// </summary>
        public readonly short messageSize;
        /// <summary>
        /// Scratch buffer reused by every ReadMessage call and cleared after each copy, so bytes
        /// past the last received length are always zero.
        /// </summary>
        private readonly byte[] messageBuffer;
        private string protocol;

        /// <summary>
        /// Synchronizes access to the connection and the selected protocol.
        /// </summary>
        private object threadLock = new object();

        /// <summary>
        /// messageSize is the number of bytes CopyMessage copies on each read. It must not exceed
        /// 4139, and every array passed to ReadMessage must hold at least that many bytes.
        /// </summary>
        public BusMessageReader(short messageSize)
        {
            string xvdsIni = Path.Combine(Paths.XvdsDirectory, XvdsIniPathFromXvds);
            string appConfigIni = Path.Combine(Paths.XvdsDirectory, AppConfigIniPathFromXvds);

            this.messageSize = messageSize;
            this.messageBuffer = new byte[MaxMessageBufferSize];

            // Create a wrapper class for the xvds.ini file
            IniFile xvds = IniFile.FromFile(xvdsIni);
            // Default names another key in the same [RP1210a] section. That key's value is the
            // RP1210 DLL file handed to the library.
            string sDefaultDLL = xvds["RP1210a"]["Default"];
            string sDLL = xvds["RP1210a"][sDefaultDLL];

            // Create a wrapper class for the AppConfig.ini file
            IniFile appConfig = IniFile.FromFile(appConfigIni);
            // Device-ID keys are the default name plus a suffix, e.g. a default of DEV gives
            // DEV_J1939, DEV_J19392, DEV_J19393 and DEV_J1708 under [Device IDs].
            string sDefProtocolJ1939 = sDefaultDLL + "_J1939";
            string sDefProtocolJ19392 = sDefaultDLL + "_J19392";
            string sDefProtocolJ19393 = sDefaultDLL + "_J19393";
            string sDefProtocolJ1708 = sDefaultDLL + "_J1708";

            // Create the J1939 and J1708 connection parameters
            string sDeviceIDJ1939 = appConfig["Device IDs"][sDefProtocolJ1939];
            // Channel 1, channel 2 and J1708 entries are required: short.Parse throws on a null,
            // empty or non-numeric value, and the reader is not created.
            short nDeviceIdJ1939 = short.Parse(sDeviceIDJ1939);
            this.connectParamsJ1939 = new ConnectionParameters(nDeviceIdJ1939, ConnectionParameters.ProtocolJ1939);
            this.connectParamsJ1939.lTxBufferSize = TxBufferSize;
            this.connectParamsJ1939.lRcvBufferSize = RxBufferSize;

            
            string sDeviceID2J1939 = appConfig["Device IDs"][sDefProtocolJ19392];
            short nDeviceId2J1939 = short.Parse(sDeviceID2J1939);
            this.connectParamsJ19392 = new ConnectionParameters(nDeviceId2J1939, ConnectionParameters.ProtocolJ1939);
            this.connectParamsJ19392.lTxBufferSize = TxBufferSize;
            this.connectParamsJ19392.lRcvBufferSize = RxBufferSize;

            string sDeviceID3J1939 = appConfig["Device IDs"][sDefProtocolJ19393];
            // Channel 3 is optional. When its entry is empty this field stays null, so "J1939 -
            // Ch3" must only be selected when the entry exists.
            if (!String.IsNullOrEmpty(sDeviceID3J1939))
            {
                short nDeviceId3J1939 = short.Parse(sDeviceID3J1939);
                this.connectParamsJ19393 = new ConnectionParameters(nDeviceId3J1939, ConnectionParameters.ProtocolJ1939);
                this.connectParamsJ19393.lTxBufferSize = TxBufferSize;
                this.connectParamsJ19393.lRcvBufferSize = RxBufferSize;
            }

            string sDeviceIDJ1708 = appConfig["Device IDs"][sDefProtocolJ1708];
            short nDeviceIdJ1708 = short.Parse(sDeviceIDJ1708);
            this.connectParamsJ1708 = new ConnectionParameters(nDeviceIdJ1708, ConnectionParameters.ProtocolJ1708);
            this.connectParamsJ1708.lTxBufferSize = TxBufferSize;
            this.connectParamsJ1708.lRcvBufferSize = RxBufferSize;

            // CAN Settings
            string sDefProtocolCAN = sDefaultDLL + "_J1939";
            // CAN channels look up the same keys as the J1939 channels, so each CAN channel uses
            // the J1939 device of the same number with only the protocol changed.
            string sDefProtocolCAN2 = sDefaultDLL + "_J19392";
            string sDefProtocolCAN3 = sDefaultDLL + "_J19393";

            // Create the CAN connection parameters
            string sDeviceIDCAN = appConfig["Device IDs"][sDefProtocolCAN];
            short nDeviceIdCAN = short.Parse(sDeviceIDCAN);
            this.connectParamsCAN = new ConnectionParameters(nDeviceIdCAN, ConnectionParameters.CAN);
            this.connectParamsCAN.lTxBufferSize = TxBufferSize;
            this.connectParamsCAN.lRcvBufferSize = RxBufferSize;

            string sDeviceIDCAN2 = appConfig["Device IDs"][sDefProtocolCAN2];
            short nDeviceIdCAN2 = short.Parse(sDeviceIDCAN2);
            this.connectParamsCAN2 = new ConnectionParameters(nDeviceIdCAN2, ConnectionParameters.CAN);
            this.connectParamsCAN2.lTxBufferSize = TxBufferSize;
            this.connectParamsCAN2.lRcvBufferSize = RxBufferSize;

            string sDeviceIDCAN3 = appConfig["Device IDs"][sDefProtocolCAN3];
            // As with J1939, CAN channel 3 stays null without a configured entry.
            if (!String.IsNullOrEmpty(sDeviceIDCAN3))
            {
                short nDeviceIdCAN3 = short.Parse(sDeviceIDCAN3);
                this.connectParamsCAN3 = new ConnectionParameters(nDeviceIdCAN3, ConnectionParameters.CAN);
                this.connectParamsCAN3.lTxBufferSize = TxBufferSize;
                this.connectParamsCAN3.lRcvBufferSize = RxBufferSize;
            }

            // Null Settings
            //DEFAULT RP1210 NULL vendor connection parameters
            short nDeviceIdNULL = 100;
            // The NULL link needs no entry in AppConfig.ini.
            this.connectParamsNULL = new ConnectionParameters(nDeviceIdNULL, ConnectionParameters.NULL);
            this.connectParamsNULL.lTxBufferSize = TxBufferSize;
            this.connectParamsNULL.lRcvBufferSize = RxBufferSize;

            // Bus Diagnostics Library settings
            BusDiagnosticsLibrary busDiagnostics = new BusDiagnosticsLibrary();
            // The file is only loaded when LoadRP1210Interface is called.
            busDiagnostics.DllFilename = sDLL;

            // Create the RP1210 client
            this.connection = new ClientConnection(busDiagnostics);
        }

        /// <summary>
        /// Nothing is released here; the library object unloads the DLL from its own finalizer.
        /// </summary>
        ~BusMessageReader()
        {
            Dispose(false);
        }

        /// <summary>
        /// Determines if this object is connected to a J1939 or J1708 vehicle adapter.
        /// </summary>
        public bool IsConnected { get { return connection.IsConnected; } }


        /// <summary>
        /// Gets the connection speed to the vehicle adapter.
        /// </summary>
        public string ConnectionSpeed { get; private set; }

        public string Protocol 
        {
            get
            {
                lock (this.threadLock)
                {
                    return protocol;
                }
            }
            set
            {
                lock (this.threadLock)
                {
                    protocol = value;
                }
            }
        }

        /// <summary>
        /// The default label shares the channel 1 case, so a null or unknown Protocol selects J1939
        /// channel 1. "CAN" alone means CAN channel 1. The channel 3 cases may return null.
        /// </summary>
        public ConnectionParameters ProtocolParameters
        {
            get
            {
                // Connect calls this while holding threadLock; the lock in Protocol is re-entered
                // on the same thread rather than blocking.
                switch (this.Protocol)
                {
                    default:
                    case "J1939 - Ch1":
                        return connectParamsJ1939;
                    case "J1939 - Ch2":
                        return connectParamsJ19392;
                    case "J1939 - Ch3":
                        return connectParamsJ19393;
                    case "J1708":
                        return connectParamsJ1708;
                    case "CAN - Ch1":
                    case "CAN":
                        return connectParamsCAN;
                    case "CAN - Ch2":
                        return connectParamsCAN2;
                    case "CAN - Ch3":
                        return connectParamsCAN3;
                    case "NULL":
                        return connectParamsNULL;
                }
            }
        }

        /// <summary>
        /// Loads the RP1210 DLL.
        /// </summary>
        public void LoadRP1210Interface()
        {
            this.connection.Load();
        }

        public void UnloadRP1210Interface()
        {
            this.connection.Unload();
        }

        /// <summary>
        /// Connects to the RP1210 vehicle adapter using the selected protocol implementation.
        /// </summary>
        /// <exception cref="RP1210ClientConnectException">Thrown when the RP1210 client cannot connect.</exception>
        /// <exception cref="RP1210Exception">Thrown when the program could not communicate to the vehicle adapter.</exception>
        public void Connect()
        {
            lock (this.threadLock)
            {
                // Connect to hardware based on the DLL and vendor protocol
                short errCode = connection.Connect(this.ProtocolParameters);
                // Client IDs 0 to 127 mean success, and anything else is an error code. An
                // already-connected client returns its existing ID without reconnecting, so a
                // changed Protocol only applies after Disconnect.
                if (errCode < 0 || errCode > 127)
                {
                    throw new RP1210ClientConnectException(errCode);
                }
                else
                {
                    // enable echo on Tx stream
                    byte[] enableBiteBuffer = { 0x01 };
                    errCode = connection.SendCommand(Command.RP1210_Echo_Transmitted_Messages, enableBiteBuffer);
                    // A non-zero echo result throws; the client stays connected and Disconnect
                    // releases it.
                    if (errCode != 0x00)
                    {
                        throw new RP1210Exception(errCode);
                    }
                    if (errCode == 0x00)
                    {
                        // enable all bits to pass for the xvdsBusDiagnostics firmware (used further downstream to filter)
                        errCode = connection.SendCommand(Command.RP1210_Set_All_Filters_States_to_Pass, null);
                        // The client stays connected when this throws; Disconnect releases it.
                        if (errCode != 0x00)
                        {
                            throw new RP1210Exception(errCode);
                        }

                        // Connect the protocol to the adapter and get the connection speed
                        byte[] outputBuffer = new byte[17];
                        errCode = connection.SendCommand(Command.RP1210_Get_Protocol_Connection_Speed, outputBuffer);
                        if (errCode == 0x00)
                        {
                            // ASCII represented as 1 byte per character (nul terminated)
                            this.ConnectionSpeed = Encoding.ASCII.GetString(outputBuffer, 0, outputBuffer.Length);
                        }
                        else
                        {
                            // A failed speed query does not fail the connect; "Error" is reported
                            // instead.
                            this.ConnectionSpeed = "Error";
                        }
                    }
                }
            }
        }

        public void Ioctl(IoctlCommand command, ref Config[] input)
        {
            this.connection.Ioctl(command, ref input);
        }

        /// <summary>
        /// Both arrays are replaced by the lists read back after the call.
        /// </summary>
        public void Ioctl(IoctlCommand command, ref Config[] input, ref Config[] output)
        {
            this.connection.Ioctl(command, ref input, ref output);
        }

        /// <summary>
        /// Closes the J1939/J1708 Connection with the vehicle adapter.
        /// </summary>
        /// <exception cref="RP1210ClientConnectException">Thrown when the disconnect command could not be sent to the vehicle adapter.</exception>
        public void Disconnect()
        {
            lock (this.threadLock)
            {
                short errCode = this.connection.Disconnect();
                // Disconnect returns 0 when not connected, so repeated calls do not throw.
                if (errCode < 0 || errCode > 127)
                {
                    throw new RP1210ClientConnectException(errCode);

                }
            }
        }

        /// <summary>
        /// Read the oldest RP1210 frame from the queue.
        /// </summary>
        /// <returns>0 if a message was read, otherwise the error code reported by the adapter.</returns>
        public short ReadMessage(out short bytesRead, byte[] message)
        {
            // Read a J1939 message from the specified buffer
            short numBytes = connection.ReadMessage(this.messageBuffer, 1);

            // Check for error
            if (numBytes > 0)
            {
                // A positive return is the byte count written to messageBuffer; zero means no
                // message, and a negative value is an error code.
                bytesRead = (short)(numBytes);

                // Copies messageSize bytes even when fewer were received; the extra bytes come out
                // zero.
                this.CopyMessage(message);

                return 0;
            }

            // No Data
            bytesRead = 0;
            // The error code is returned positive, e.g. -5 becomes 5. With no message this returns
            // 0, as on success, so callers also check bytesRead.
            return (short)-numBytes;
        }

        private void CopyMessage(byte[] message)
        {
            for (int i = 0; i < this.messageSize; i++)
            {
                message[i] = messageBuffer[i];
            }
            // clear the buffer before next use
            Array.Clear(this.messageBuffer, 0, MaxMessageBufferSize);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the connection disconnects the client and unloads the DLL.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.connection != null)
            {
                this.connection.Dispose();
            }
        }
    }
}
