/*
 * Declares P/Invoke entry points into BusDiagnostics.dll that follow the RP1210 adapter API:
 * client connect and disconnect, sending and reading messages, commands, Ioctl, version and error
 * queries. Two further private entry points load and free a vendor RP1210 DLL, chosen by
 * DllFilename, and only Load and Unload call them. IsLoaded records whether that vendor DLL is
 * currently loaded. Dispose and the finalizer both end in Unload. Other classes call the public
 * static externs directly.
 */
namespace Dorvodor.IQ.BusDiagnostics
{
    using System;
    using System.Runtime.InteropServices;

    public class BusDiagnosticsLibrary : IDisposable
    {
        /// <summary>
        /// Read only by Load, so changing it while IsLoaded is true has no effect until Unload and
        /// Load run again.
        /// </summary>
        private string dllFilename;

        #region DLL Functions

        /// <summary>
        /// The returned short is a client ID or an error code; ClientConnection treats only 0 to
        /// 127 as a valid client ID.
        /// </summary>
        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_ClientConnect
        (
		    IntPtr hwndClient,				
		    short nDeviceID, 				
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] fpchProtocol,			
		    int lTxBufferSize,			
		    int lRcvBufferSize,			
		    short nIsAppPacketizingIncomingMsgs		
	    );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_ClientDisconnect
        (
            short nClientID
        );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_SendMessage
        (
            short nClientID,
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] fpchClientMessage,
            short nMessageSize,
            short nNotifyStatusOnTx,
            short nBlockOnSend
        );

        /// <summary>
        /// The array is marshalled In and Out so the native side can fill it; ClientConnection
        /// passes the array's own length as nBufferSize.
        /// </summary>
        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_ReadMessage
        (
		    short nClientID,				 				
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchAPIMessage,			 			
		    short nBufferSize,				 			
		    short nBlockOnRead			 		
	    );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_SendCommand
        (
            short nCommandNumber,
            short nClientID,
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] fpchClientCommand,
		    short nMessageSize
	    );

        /// <summary>
        /// Takes raw pointers rather than arrays; ClientConnection builds the unmanaged config
        /// blocks behind them and frees them after the call.
        /// </summary>
        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_Ioctl
        (
            short nClientID,			 				
		    uint nIoCtlId,				 				
            [In, Out]IntPtr pInput,				 			
            [In, Out] IntPtr pOutput				 		
        );

        /// <summary>
        /// The order is DLL major, DLL minor, API major, API minor, which differs from the
        /// API-then-DLL order used elsewhere.
        /// </summary>
        [DllImport("BusDiagnostics.dll")]
        public static extern void RP1210_ReadVersion
        (
            ref byte fpchDLLMajorVersion,		
            ref byte fpchDLLMinorVersion,		
            ref byte fpchAPIMajorVersion,		
            ref byte fpchAPIMinorVersion		
        );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_ReadDetailedVersion
        (
            short nClientID,			
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchAPIVersionInfo,
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchDLLVersionInfo,
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchFWVersionInfo
        );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_GetHardwareStatus
        (
            short nClientID,
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchClientInfo,				/* Pointer to structure containing information to return */
		    short nInfoSize,									/* Number of bytes of information in fpchClientInfo */
		    short nBlockOnRequest								/* Block on request for info */
	    );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_GetErrorMsg
        (
            short ErrorCode,											/* API RETURN CODE */ 
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchMessage                 	  /* Returned Error Message */
	    );

        [DllImport("BusDiagnostics.dll")]
        public static extern short RP1210_GetLastErrorMsg
        (
            short ErrorCode,								/* RP1210 API Return Code */
            ref int SubErrorCode,							/* Returned Last-Error-Code from the vehicle network interface */
            [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] fpchDescription,				/* Pointer to description string for LastErrorCode */
            short nClientID									/* The client ID assigned during RP1210 VI connection */
        );

        /// <summary>
        /// Load treats a return of 0 as success; any other value leaves IsLoaded false.
        /// </summary>
        [DllImport("BusDiagnostics.dll")]
        private static extern short Load_RP1210_DLL(string dllFilename);

        [DllImport("BusDiagnostics.dll")]
        private static extern short Free_RP1210_DLL();
        #endregion

        /// <summary>
        /// Dispose(false) still calls Unload, so a loaded vendor DLL is freed even when Dispose is
        /// never called.
        /// </summary>
        ~BusDiagnosticsLibrary()
        {
            Dispose(false);
        }

        public string DllFilename
        {
            get { return dllFilename; }
            set { dllFilename = value; }
        }

        public bool IsLoaded { get; private set; }

        #region Library Functions

        /// <summary>
        /// Repeated calls do nothing once the DLL is loaded and simply return true; a failed load
        /// leaves IsLoaded false, so the caller may try again.
        /// </summary>
        public bool Load()
        {
            if (!IsLoaded)
            {
                if (0 == Load_RP1210_DLL(dllFilename))
                {
                    IsLoaded = true;
                }
            }
            return IsLoaded;
        }


        public void Unload()
        {
            // Guards Free_RP1210_DLL so it runs at most once per successful Load, including when
            // both Dispose and the finalizer reach here.
            if (IsLoaded)
            {
                // Its result is ignored, and IsLoaded is cleared whatever it returns.
                Free_RP1210_DLL();
                IsLoaded = false;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// isDisposing is not consulted; both the Dispose and the finalizer paths unload the same
        /// way.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            Unload();
        }
        #endregion
    }
}
