/*
 * Wraps one RP1210 client session on top of BusDiagnosticsLibrary's static entry points, keeping
 * the client ID that Connect obtains and passing it to every later call. Connect and Disconnect
 * are serialized by a lock and keep IsConnected in step with that ID. Ioctl copies managed Config
 * arrays into unmanaged list blocks, makes the native call, then reads the blocks back and frees
 * them. Version and error queries fill fixed-size byte buffers and turn them into strings up to
 * the first zero byte. Disposing disconnects first and then disposes the library, which unloads
 * the vendor DLL.
 */
namespace Dorvodor.IQ.BusDiagnostics
{
    using System;
    using System.Text;


    /// <summary>
    /// Provides the functions to setup a trouble free J1708/J1939 communications link with an RP1210 vehicle diagnostic adapter.
    /// </summary>
    public class ClientConnection : IDisposable
    {
        /// <summary>
        /// Owned by this object: Dispose(true) disposes it, which unloads the vendor DLL.
        /// </summary>
        private readonly BusDiagnosticsLibrary diagnosticsDll;
        /// <summary>
        /// Only Connect and Disconnect take this lock; the other calls read clientId without it.
        /// </summary>
        private readonly object myMonitor = new object();
        /// <summary>
        /// Holds -1 before the first Connect and after a successful Disconnect; any other value
        /// came from RP1210_ClientConnect, error codes included.
        /// </summary>
        private short clientId = -1;

        public ClientConnection(BusDiagnosticsLibrary diagnosticsDll)
        {
            if (diagnosticsDll == null)
            {
                throw new ArgumentNullException();
            }

            this.diagnosticsDll = diagnosticsDll;
        }

        /// <summary>
        /// Dispose(false) does nothing here, so an undisposed connection is not disconnected by
        /// this class; the library's own finalizer still unloads the DLL.
        /// </summary>
        ~ClientConnection()
        {
            Dispose(false);
        }

        /// <summary>
        /// Determines if this object is connected to a J1939 or J1708 vehicle adapter.
        /// </summary>
        public bool IsConnected { get; private set; }
        private short ClientId { get { return this.clientId; } }

        public void Load()
        {
            this.diagnosticsDll.Load();
        }

        public void Unload()
        {
            this.diagnosticsDll.Unload();
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disconnect must come before diagnosticsDll.Dispose, because disposing the library frees
        /// the DLL the disconnect call goes through.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                this.Disconnect();
                diagnosticsDll.Dispose();
            }
        }
        #endregion
        #region Client Functions

        /// <summary>
        /// Connects to a vehicle adapter using the given protocol and settings.
        /// </summary>
        /// <param name="connectParams">The protocol and connection settings.</param>
        /// <returns></returns>
        public short Connect(ConnectionParameters connectParams)
        {
            // When a session is already open, the native connect is skipped and the existing
            // client ID is returned.
            lock (this.myMonitor)
            {
                if (!this.IsConnected)
                {
                    this.clientId = BusDiagnosticsLibrary.RP1210_ClientConnect
                        (connectParams.hwndClient,
                        connectParams.nDeviceID,
                        connectParams.fpchProtocol,
                        connectParams.lTxBufferSize,
                        connectParams.lRcvBufferSize,
                        connectParams.nIsAppPacketizingIncomingMsgs);

                    // For example, a return of 3 gives connected with client ID 3, while a return
                    // of 130 leaves IsConnected false and is handed back as an error code.
                    this.IsConnected = (this.clientId >= 0) && (this.clientId < 128);

                }
                return this.clientId;
            }
        }

        /// <summary>
        /// The empty output array makes MakeConfigListPointer return IntPtr.Zero, so the native
        /// side receives a null output pointer and output comes back empty.
        /// </summary>
        public short Ioctl(IoctlCommand command, ref Config[] input)
        {
            Config[] output = new Config[0];

            return this.Ioctl(command, ref input, ref output);
        }


        public short Ioctl(IoctlCommand command, ref Config[] input, ref Config[] output)
        {
            // Each non-empty array becomes a freshly allocated unmanaged block; an empty one
            // becomes IntPtr.Zero.
            IntPtr inputPtr = MakeConfigListPointer(input);
            IntPtr outputPtr = MakeConfigListPointer(output);

            short ret = BusDiagnosticsLibrary.RP1210_Ioctl(this.ClientId, (uint)command, inputPtr, outputPtr);

            // Reading back replaces the caller's arrays with whatever the native side left in the
            // blocks, and frees those blocks.
            input = GetConfigsFromPointer(ref inputPtr);
            output = GetConfigsFromPointer(ref outputPtr);

            return ret;
        }

        /// <summary>
        /// Reads the ConfigList header, then NumberConfigs structures starting at ConfigPointer,
        /// each one the marshalled size of Config past the previous one. A zero pointer yields an
        /// empty array.
        /// </summary>
        private Config[] GetConfigsFromPointer(ref IntPtr configListPointer)
        {
            Config[] configs = new Config[0];

            if (configListPointer != IntPtr.Zero)
            {
                ConfigList cl = (ConfigList)System.Runtime.InteropServices.Marshal.PtrToStructure(configListPointer, typeof(ConfigList));
                configs = new Config[cl.NumberConfigs];

                int offset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Config));
                for (int i = 0; i < cl.NumberConfigs; i++)
                {
                    configs[i] = (Config)System.Runtime.InteropServices.Marshal.PtrToStructure(cl.ConfigPointer.Increment(offset * i), typeof(Config));
                }

                // Frees both allocations from MakeConfigListPointer and zeroes the caller's
                // pointer, so the block cannot be read or freed a second time.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(cl.ConfigPointer);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(configListPointer);
                configListPointer = IntPtr.Zero;
            }
            return configs;
        }

        /// <summary>
        /// Two allocations are made: one holding the Config structures back to back and one holding
        /// the ConfigList header that points at them. For example, three configs take 3 ×
        /// SizeOf(Config) bytes, with element i at offset SizeOf(Config) × i.
        /// </summary>
        private IntPtr MakeConfigListPointer(Config[] configs)
        {
            IntPtr configListPointer = IntPtr.Zero;

            if (configs.Length > 0)
            {
                ConfigList cl = new ConfigList
                {
                    NumberConfigs = (uint)configs.Length,
                    ConfigPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Config)) * configs.Length)
                };

                int offset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Config));
                for (int i = 0; i < configs.Length; i++)
                {

                    System.Runtime.InteropServices.Marshal.StructureToPtr(configs[i], cl.ConfigPointer.Increment(offset * i), true);
                }

                configListPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(ConfigList)));
                System.Runtime.InteropServices.Marshal.StructureToPtr(cl, configListPointer, true);
            }
            return configListPointer;
        }

        /// <summary>
        /// Disconnects from the current vehicle adapter.
        /// </summary>
        /// <returns></returns>
        public short Disconnect()
        {
            // Shares the lock with Connect, so a disconnect cannot overlap a connect on the same
            // object.
            lock (this.myMonitor)
            {
                // Check if still connected
                if (this.IsConnected)
                {
                    // The flag is cleared before the native call. If the call fails, IsConnected
                    // is false but clientId keeps its old value, and the status is returned.
                    this.IsConnected = false;
                    // Disconnect from it
                    short status = BusDiagnosticsLibrary.RP1210_ClientDisconnect(this.clientId);
                    if (status == 0)
                    {
                        this.clientId = -1;
                    }
                    return status;
                }
                // Makes a call when not connected, such as a second Disconnect from Dispose, a
                // no-op that returns 0.
                return 0;
            }
        }

        /// <summary>
        /// Executes an RP1210 command.
        /// </summary>
        /// <param name="nCommandNumber">The RP1210 command number.</param>
        /// <param name="fpchClientCommand"></param>
        /// <returns></returns>
        public short SendCommand(Command nCommandNumber, byte[] fpchClientCommand)
        {
            // A null command buffer is passed through with a length of 0, for commands that take
            // no data.
            short length = fpchClientCommand == null
                ? (short)0
                : (short)fpchClientCommand.Length;

            // Uses the clientId field directly, so before a successful Connect the native side
            // receives -1.
            return BusDiagnosticsLibrary.RP1210_SendCommand((short)nCommandNumber, this.clientId, fpchClientCommand, length);
        }

        public short SendMessage(byte[] fpchClientMessage, short nBlockOnSend)
        {
            if (fpchClientMessage == null)
            {
                throw new ArgumentNullException();
            }

            // The message length is the whole array, cast to short.
            return BusDiagnosticsLibrary.RP1210_SendMessage(
                this.clientId,
                fpchClientMessage,
                (short)fpchClientMessage.Length,
                0, // Reserved for future use (set to 0)
                nBlockOnSend
            );
        }

        /// <summary>
        /// Gets the status of the vehicle adapter.
        /// </summary>
        /// <param name="outputBuffer">Receives the status information.</param>
        /// <param name="nBlockOnRequest">If true, blocks until the status is retrieved.</param>
        /// <returns>Returns 0 if successful; otherwise returns an error.</returns>
        public short GetHardwareStatus(byte[] outputBuffer, short nBlockOnRequest)
        {
            // Requires at least 18 bytes, and exactly 18 is always passed as nInfoSize, whatever
            // the array's actual length.
            if ((outputBuffer == null) || (outputBuffer.Length < 18))
            {
                throw new ArgumentException();
            }

            return BusDiagnosticsLibrary.RP1210_GetHardwareStatus(this.ClientId, outputBuffer, 18, nBlockOnRequest);
        }

        public short ReadMessage(byte[] outputBuffer, short nBlockOnRead)
        {
            if (outputBuffer == null)
            {
                throw new ArgumentNullException();
            }
            // The native return value is passed back unchanged; BusMessageReader treats a positive
            // value as the byte count and any other value as an error.
            return BusDiagnosticsLibrary.RP1210_ReadMessage(this.clientId, outputBuffer, (short)outputBuffer.Length, nBlockOnRead);
        }

        /// <summary>
        /// Gets the version information for the adapter, firmware, and application.
        /// </summary>
        /// <param name="apiVersion">Receives the API version.</param>
        /// <param name="dllVersion">Receives the library version.</param>
        /// <param name="fwVersion">Receives the firmware version, otherwise null if it failed.</param>
        /// <returns></returns>
        public bool ReadDetailedVersion(out string apiVersion, out string dllVersion, out string fwVersion)
        {
            // The detailed query is only attempted while connected, since it needs a client ID.
            // Each version string gets a 17-byte buffer.
            if (this.IsConnected)
            {
                byte[] bufApi = new byte[17], bufDll = new byte[17], bufFw = new byte[17];
                short retVal = BusDiagnosticsLibrary.RP1210_ReadDetailedVersion(this.clientId, bufApi, bufDll, bufFw);
                if (retVal == 0)
                {
                    apiVersion = FromAscii(bufApi);
                    dllVersion = FromAscii(bufDll);
                    fwVersion = FromAscii(bufFw);
                    return true;
                }
            }
            // This fallback runs when not connected or when the detailed call returns non-zero;
            // fwVersion is then null and the method returns false.
            ReadVersion(out apiVersion, out dllVersion);
            fwVersion = null;

            return false;
        }

        /// <summary>
        /// Gets the version information for the given client connection.
        /// </summary>
        /// <param name="apiVersion">Receives the API version.</param>
        /// <param name="dllVersion">Receives the library version.</param>
        private void ReadVersion(out string apiVersion, out string dllVersion)
        {
            // Each version byte is cast to char rather than printed as a number, so a byte of 51
            // appears as '3' and 51/48 formats as "3.0".
            byte apiMajor = 0, apiMinor = 0, dllMajor = 0, dllMinor = 0;
            BusDiagnosticsLibrary.RP1210_ReadVersion(ref dllMajor, ref dllMinor, ref apiMajor, ref apiMinor);
            dllVersion = string.Format("{0}.{1}", (char)dllMajor, (char)dllMinor);
            apiVersion = string.Format("{0}.{1}", (char)apiMajor, (char)apiMinor);
        }

        /// <summary>
        /// Tries the adapter's last-error text first, then the generic API text, and finally, when
        /// both are null or empty, "RP1210 error code N".
        /// </summary>
        public string DescribeError(short errCode)
        {
            string desc = GetLastErrorMsg(errCode);
            if (string.IsNullOrEmpty(desc))
            {
                desc = string.Format("RP1210 error code {0}", errCode);
            }
            return desc;
        }

        private string GetLastErrorMsg(short errCode)
        {
            // The same 80-byte buffer is handed on to GetErrorMsg when the last-error lookup
            // yields nothing.
            byte[] buffer = new byte[80];
            if (this.IsConnected)
            {
                int subErrCode = 0;
                if (BusDiagnosticsLibrary.RP1210_GetLastErrorMsg(errCode, ref subErrCode, buffer, clientId) == 0)
                {
                    string err = FromAscii(buffer);
                    if (!string.IsNullOrEmpty(err))
                    {
                        return err;
                    }
                }
            }
            return GetErrorMsg(errCode, ref buffer);
        }

        private string GetErrorMsg(short errCode, ref byte[] buffer)
        {
            // Replaces a missing or shorter buffer with a fresh 80-byte one before the native call
            // fills it. A non-zero return gives null, which DescribeError then replaces.
            if (buffer == null || buffer.Length < 80)
            {
                buffer = new byte[80];
            }
            if (BusDiagnosticsLibrary.RP1210_GetErrorMsg(errCode, buffer) == 0)
            {
                return FromAscii(buffer);
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Decodes up to the first zero byte, or the whole array if none is found; for example,
        /// bytes 0x41 0x42 0x00 0x43 give "AB".
        /// </summary>
        private static string FromAscii(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }

            int count = 0;
            for (; count < bytes.Length; count++)
            {
                if (bytes[count] == 0)
                {
                    break;
                }
            }
            return Encoding.ASCII.GetString(bytes, 0, count);
        }
    }
}
