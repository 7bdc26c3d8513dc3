// Stands in for OpenNETCF.IO.StreamInterfaceDriver, the base for Windows CE stream drivers ("NDS0:" ...).
// No such driver exists here: the device opens as nothing, and each control call returns no output bytes.
using System;
using System.IO;

namespace OpenNETCF.IO
{
    public abstract class StreamInterfaceDriver : IDisposable
    {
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
            bytesReturned = 0;
        }

        public void Dispose()
        {
            open = false;
        }
    }
}
