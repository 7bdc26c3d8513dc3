/*
 * Wraps the native ProxyDBS.dll functions that read, write, list and delete proxy settings by
 * connection name and proxy type. The constructor calls PsInit and throws if it fails. Dispose and
 * the finalizer both call PsDeInit, guarded by mInitialized so it runs at most once. Each query
 * calls a native Get function that fills a struct, copies the data into managed values, and calls
 * the matching Free function only when the Get call succeeded. A native return of zero means
 * success throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Dorvodor.Prolink.Shell
{
    class ProxyClient : IDisposable
    {
        /// <summary>
        /// Stamped into every ProxyInfo passed to PsSetProxy.
        /// </summary>
        const int PS_CURRENT_VERSION = 1;
        /// <summary>
        /// Byte stride between consecutive connection-name entries in the buffer filled by
        /// PsGetConnNameList.
        /// </summary>
        const int PS_CONNNAME_LEN = 128;

        [DllImport("ProxyDBS.dll")]
        static extern uint PsInit();
        [DllImport("ProxyDBS.dll")]
        static extern uint PsDeInit();

        [DllImport("ProxyDBS.dll")]
        static extern uint PsGetProxy(string pszConnectionName, ProxyType Type, ref ProxyInfo pProxyInfo);
        [DllImport("ProxyDBS.dll")]
        static extern uint PsFreeGetProxy(ref ProxyInfo pProxyInfo);
        [DllImport("ProxyDBS.dll")]
        static extern uint PsSetProxy(string pszConnectionName, ProxyType Type, ref ProxyInfo pProxyInfo);

        [DllImport("ProxyDBS.dll")]
        static extern uint PsGetProxyList(string pszConnectionName, ref PsProxyList pList);
        [DllImport("ProxyDBS.dll")]
        static extern uint PsFreeGetProxyList(ref PsProxyList pList);
        [DllImport("ProxyDBS.dll")]
        static extern uint PsDelProxy(string pszConnectionName, ProxyType Type);

        [DllImport("ProxyDBS.dll")]
        static extern uint PsGetConnNameList(ref PsConnNameList pList);
        [DllImport("ProxyDBS.dll")]
        static extern uint PsFreeGetConnNameList(ref PsConnNameList pList);

        /// <summary>
        /// Size is the entry count and Names points to contiguous fixed-width UTF-16 entries;
        /// released by PsFreeGetConnNameList.
        /// </summary>
        struct PsConnNameList
        {
            public int Size;
            public IntPtr Names;
        }

        /// <summary>
        /// Size is the record count and Proxies points to contiguous ProxyElement records; released
        /// by PsFreeGetProxyList.
        /// </summary>
        struct PsProxyList
        {
            public int Size;
            public IntPtr Proxies;
        }

        public ProxyClient()
        {
            var result = PsInit();
            // Any nonzero status aborts construction, so mInitialized stays false and PsDeInit is
            // never called for this object.
            if (result != 0)
            {
                throw new NotSupportedException("Failed to initialize the proxy service client");                
            }
            else
            {
                mInitialized = true;
            }
        }

        ~ProxyClient()
        {
            Dispose();
        }

        public bool DeleteProxy(string connectionName, ProxyType proxyType)
        {
            var result = PsDelProxy(connectionName, proxyType);
            return result == 0;            
        }

        /// <summary>
        /// Returns an empty array when the native call fails. With Size 3, names are read at Names,
        /// Names+128 and Names+256.
        /// </summary>
        public string[] GetConnectionNames()
        {
            var names = new List<string>();

            PsConnNameList list = new PsConnNameList();
            var memory = IntPtr.Zero;
            var result = PsGetConnNameList(ref list);
            if (result == 0)
            {
                memory = list.Names;
                for (int i = 0; i < list.Size; ++i)
                {
                    var name = Marshal.PtrToStringUni(memory);
                    names.Add(name);
                    // Pointer arithmetic goes through ToInt64, covering 32-bit and 64-bit addresses.
                    memory = new IntPtr(memory.ToInt64() + PS_CONNNAME_LEN);
                }
                PsFreeGetConnNameList(ref list);
            }
            return names.ToArray();
        }

        /// <summary>
        /// On success info2 is copied into info before PsFreeGetProxy releases it; on failure a
        /// default-constructed ProxyInfo is returned.
        /// </summary>
        public ProxyInfo GetProxy(string connectionName, ProxyType proxyType)
        {
            var info = new ProxyInfo();

            var info2 = new ProxyInfo();
            var result = PsGetProxy(connectionName, proxyType, ref info2);
            if (result == 0)
            {
                info = info2;
                PsFreeGetProxy(ref info2);
            }
            return info;            
        }

        /// <summary>
        /// Records are read at a stride of Marshal.SizeOf(ProxyElement); if that were 24, the
        /// offsets would be 0, 24 and 48. Returns an empty list on failure.
        /// </summary>
        public List<ProxyElement> GetProxyList(string connectionName)
        {
            var proxies = new List<ProxyElement>();

            PsProxyList list = new PsProxyList();
            var memory = IntPtr.Zero;

            var result = PsGetProxyList(connectionName, ref list);
            if (result == 0)
            {
                memory = list.Proxies;
                for (int i = 0; i < list.Size; ++i)
                {
                    var proxy = (ProxyElement)Marshal.PtrToStructure(memory, typeof(ProxyElement));
                    proxies.Add(proxy);
                    memory = new IntPtr(memory.ToInt64() + Marshal.SizeOf(proxy));
                }
                PsFreeGetProxyList(ref list);
            }

            return proxies;
        }

        /// <summary>
        /// Version and InfoSwitch are always overwritten before the call, so any values the caller
        /// set in them are ignored.
        /// </summary>
        public bool SetProxy(string connectionName, ProxyType proxyType, ProxyInfo proxyInfo)
        {
            proxyInfo.Version = PS_CURRENT_VERSION;
            proxyInfo.InfoSwitch = ProxyInfoSwitch.Config;
            var result = PsSetProxy(connectionName, proxyType, ref proxyInfo);
            return result == 0;            
        }


        /// <summary>
        /// Clearing mInitialized makes repeated calls, including the later finalizer call, do
        /// nothing.
        /// </summary>
        public void Dispose()
        {          
            if (mInitialized)
            {
                PsDeInit();
                mInitialized = false;
            }
        }

        private bool mInitialized = false;

    }
}
