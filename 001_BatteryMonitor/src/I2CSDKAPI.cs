using System;
using System.Runtime.InteropServices;

namespace BatteryMonitor
{
    /// <summary>
    /// Wrapper of the I2C bus driver: one open handle at a time, driven through the I2C Ioctl
    /// commands.
    /// </summary>
    public static class I2CSDKAPI
    {
        private const string I2CDll = "I2CSDK.dll";

        /// <summary>
        /// Shared by every call below; IntPtr.Zero means no handle is open.
        /// </summary>
        private static IntPtr hI2C = IntPtr.Zero;

        public static bool I2COpenHandle()
        {
            // An open handle is reused, so repeated calls open the driver only once.
            if (hI2C == IntPtr.Zero)
            {
                hI2C = I2COpen();
            }
            return hI2C != IntPtr.Zero;
        }

        public static void I2CCloseHandle()
        {
            if (hI2C != IntPtr.Zero)
            {
                I2CClose(hI2C);
                // Cleared so the next I2COpenHandle opens anew instead of reusing a closed handle.
                hI2C = IntPtr.Zero;
            }
        }

        public static bool I2CSetMasterMode()
        {
            // Passes whatever hI2C holds, so open the handle first.
            return I2CIoControl(hI2C, I2CIoctlCommand.I2C_IOCTL_SET_MASTER_MODE, IntPtr.Zero, 0);
        }

        public static bool I2CSetFrequency(int frequency)
        {
            IntPtr lpFrequency = Marshal.AllocHGlobal(sizeof(Int32));
            Marshal.WriteInt32(lpFrequency, frequency);
            bool ret = I2CIoControl(hI2C, I2CIoctlCommand.I2C_IOCTL_SET_FREQUENCY, lpFrequency, sizeof(Int32));
            Marshal.FreeHGlobal(lpFrequency);
            return ret;
        }

        public static bool I2CTransfer(ref I2C_TRANSFER_BLOCK block)
        {
            int size = Marshal.SizeOf(typeof(I2C_TRANSFER_BLOCK));
            IntPtr lpBlock = Marshal.AllocHGlobal(size);
            // false because the buffer is freshly allocated and holds no earlier structure to
            // free.
            Marshal.StructureToPtr(block, lpBlock, false);
            bool ret = I2CIoControl(hI2C, I2CIoctlCommand.I2C_IOCTL_TRANSFER, lpBlock, size);
            Marshal.FreeHGlobal(lpBlock);
            return ret;
        }

        [DllImport(I2CDll)]
        private static extern IntPtr I2COpen();

        [DllImport(I2CDll)]
        private static extern void I2CClose(IntPtr hI2C);

        [DllImport(I2CDll)]
        private static extern bool I2CIoControl(IntPtr hI2C, uint dwIoControlCode, IntPtr lpInBuf, int nInBufSize);
    }
}
