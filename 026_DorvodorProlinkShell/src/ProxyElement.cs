namespace Dorvodor.Prolink.Shell
{
    using System.Runtime.InteropServices;
    using System;

	// Class based on the information at:
	//    https://msdn.microsoft.com/en-us/library/ms918967.aspx
    /// <summary>
    /// Represents a single proxy element
    /// </summary>
    public struct ProxyElement
    {
        /// <summary>
        /// The type of this proxy element
        /// </summary>
        public ProxyType Type;

        /// <summary>
        /// The information contained in this proxy element
        /// </summary>
        public ProxyInfo Info;
    }

    /// <summary>
    /// Represents the different proxy types
    /// </summary>
    public enum ProxyType
    {
        /// <summary>
        /// No proxy
        /// </summary>
        Null,

        /// <summary>
        /// HTTP proxy
        /// </summary>
        Http,

        /// <summary>
        /// WAP proxy
        /// </summary>
        Wap,

        /// <summary>
        /// SOCKS version 4 proxy
        /// </summary>
        Socks4 = 4,

        /// <summary>
        /// SOCKS version 5 proxy
        /// </summary>
        Socks5
    }

    /// <summary>
    /// Represents the different switch types for the proxy info
    /// </summary>
    public enum ProxyInfoSwitch
    {
        /// <summary>
        /// Proxy configuration
        /// </summary>
        Config,

        /// <summary>
        /// Value 1, after Config at 0. ProxyInfo.InfoSwitch carries this as a plain integer in the
        /// sequential layout, so members must keep their numbers. Not the same thing as
        /// ProxyInfo.Script. That is a property over the Server field, so it takes no slot in the
        /// layout, and setting it replaces Server.
        /// </summary>
        Script
    }

    /// <summary>
    /// Represents a single proxy info object
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ProxyInfo
    {
        // Informational

        /// <summary>
        /// The version information
        /// 
        /// We don't support this functionality, so we can ignore this value!
        /// </summary>
        public UInt32 Version;

        /// <summary>
        /// An informational description - perhaps shown on the UI?
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FriendlyName;

        // Universal

        /// <summary>
        /// This structure's properties
        /// 
        /// Not much is documented about this...
        /// </summary>
        public UInt32 Flags;

        /// <summary>
        /// This structure's method of reading configuration (IE: Script, config etc)
        /// </summary>
        public ProxyInfoSwitch InfoSwitch;

        // User input, or script variable on Windows Mobile 2005

        /// <summary>
        /// This proxy's configuration (host:port)
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Server;

        /// <summary>
        /// The username to use with this proxy's server
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Username;

        /// <summary>
        /// The password to use with this proxy's username
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Password;

        /// <summary>
        /// Prohibited hosts to NOT proxy
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Exception;

        /// <summary>
        /// Any additonal data proxies can send to one another
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ExtraInfo;

        // These below are specific to certain proxy types

        /// <summary>
        /// HTTP and WAP proxies only; shares its native slot with Server, as in the native union
        /// </summary>
        public string Script { get => Server; set => Server = value; }

        /// <summary>
        /// SOCKS versions 4 & 5 specific
        /// </summary>
        public Int16 Port;
    }
}
