// Stands in for OpenNETCF.IO.StreamInterfaceDriver, the base for Windows CE stream drivers ("NDS0:" ...).
// Of the devices, only the NDIS driver ("NDS0:") answers its control calls; the others return no output bytes.
// The NDIS driver keeps each adapter's protocol bindings: TCPIP for an adapter that is up at start (one that the
// device's registry gives TCP/IP settings, Comm\<adapter>\Parms\Tcpip, and does not set off under Comm\NdisPower,
// as NDIS binds at boot), read the first time the adapter is named. Bind, unbind and rebind change them (bind and
// unbind reported through NDISMonitor, as the device's NDIS notifications are) and the bindings query returns them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;
using OpenNETCF.Net;
using OpenNETCF.Net.AdapterStatusMonitor;

namespace OpenNETCF.IO
{
    public abstract class StreamInterfaceDriver : IDisposable
    {
        private const uint IOCTL_NDIS_REBIND_ADAPTER = 0x17002E;
        private const uint IOCTL_NDIS_BIND_ADAPTER = 0x170032;
        private const uint IOCTL_NDIS_UNBIND_ADAPTER = 0x170036;
        private const uint IOCTL_NDIS_GET_ADAPTER_BINDINGS = 0x170042;

        // Whether TCPIP is bound, by adapter name (NDIS names are not case-sensitive).
        private static readonly Dictionary<string, bool> tcpipBindings = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        private readonly string deviceName;
        private bool open;

        protected StreamInterfaceDriver(string deviceName)
        {
            this.deviceName = deviceName;
        }

        public void Open(FileAccess access, FileShare share)
        {
            open = true;
        }

        public void DeviceIoControl(uint controlCode, byte[] inData, byte[] outData)
        {
            int bytesReturned = 0;
            DeviceIoControl(controlCode, inData, outData, ref bytesReturned);
        }

        public void DeviceIoControl(uint controlCode, byte[] inData, byte[] outData, ref int bytesReturned)
        {
            if (!open)
            {
                throw new InvalidOperationException(deviceName + " is not open");
            }
            bytesReturned = deviceName == "NDS0:" ? NdisControl(controlCode, inData, outData) : 0;
        }

        public void Dispose()
        {
            open = false;
        }

        // The input is the adapter's name in UTF-16, ended by a NUL; the bindings come back as UTF-16 protocol
        // names, each ended by a NUL.
        private static int NdisControl(uint controlCode, byte[] inData, byte[] outData)
        {
            string adapterName = Encoding.Unicode.GetString(inData).Split('\0')[0];
            bool wasBound, bound;
            lock (tcpipBindings)
            {
                if (!tcpipBindings.TryGetValue(adapterName, out wasBound))
                {
                    wasBound = UpAtStart(adapterName);
                }
                bound = controlCode == IOCTL_NDIS_BIND_ADAPTER || controlCode == IOCTL_NDIS_REBIND_ADAPTER
                    || (wasBound && controlCode != IOCTL_NDIS_UNBIND_ADAPTER);
                tcpipBindings[adapterName] = bound;
            }
            if (bound != wasBound)
            {
                NDISMonitor.Notify(adapterName, bound ? NdisNotificationType.NdisBind : NdisNotificationType.NdisUnbind);
            }
            if (controlCode != IOCTL_NDIS_GET_ADAPTER_BINDINGS || !bound)
            {
                return 0;
            }
            byte[] bindings = Encoding.Unicode.GetBytes("TCPIP\0");
            bindings.CopyTo(outData, 0);
            return bindings.Length;
        }

        private static bool UpAtStart(string adapterName)
        {
            using (RegistryKey tcpip = Registry.LocalMachine.OpenSubKey(@"Comm\" + adapterName + @"\Parms\Tcpip"))
            using (RegistryKey power = Registry.LocalMachine.OpenSubKey(@"Comm\NdisPower"))
            {
                // NdisPower 4 (D4) keeps the adapter off.
                return adapterName.Length > 0 && tcpip != null && (power == null || Convert.ToInt32(power.GetValue(adapterName, 0)) != 4);
            }
        }
    }
}
