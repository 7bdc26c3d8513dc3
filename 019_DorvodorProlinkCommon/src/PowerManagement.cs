namespace Dorvodor.Prolink.Common
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Static wrappers over Windows CE coredll power calls. Every native return code is discarded,
    /// so a failed call returns to the caller without any error.
    /// </summary>
    public class PowerManagement
    {
        /// <summary>
        /// Passed as dwDeviceFlags so the device string is taken as a power-manager device name. It
        /// has the same value as PowerRequirements.Name.
        /// </summary>
        private const uint POWER_NAME = 0x00000001;

        [DllImport("coredll.dll", CharSet=CharSet.Unicode)]
        private static extern void SetCleanRebootFlag();

        [DllImport("coredll.dll", CharSet=CharSet.Unicode)]
        private static extern uint SetSystemPowerState(string psState, PowerState StateFlags, PowerRequirements Options);

        [DllImport("coredll.dll", CharSet=CharSet.Unicode)]
        private static extern void SystemIdleTimerReset();
        [DllImport("coredll.dll")]
        private static extern uint SetDevicePower(string pvDevice, uint dwDeviceFlags, DevicePowerState dwState);

        [DllImport("coredll.dll")]
        private static extern uint GetDevicePower(string pvDevice, uint dwDeviceFlags, ref DevicePowerState pdwState);
        /// <summary>
        /// Sets up the PowerManager API to clear its power object store 
        /// if the warm boot is called.
        /// </summary>
        /// <remarks>
        /// Needs to be called *before* warm boot is called.
        /// </remarks>
        public static void HardReset()
        {
            SetCleanRebootFlag();
            // The flag only affects the next reboot, so it must be set before SoftReset is called.
            SoftReset();
        }

        /// <summary>
        /// Soft resets the device.
        /// </summary>
        public static void SoftReset()
        {
            // A null state name with Reset and Force requests a reboot whatever the idle timeouts
            // are. If the call is refused, this method simply returns.
            SetSystemPowerState(null, PowerState.Reset, PowerRequirements.Force);
        }

        /// <summary>
        /// Resets the user activity timer.
        /// </summary>
        public static void ResetUserActivityTimer()
        {
            // User activity is reported by setting this named event, so the name must match the
            // one the power manager waits on exactly.
            Dorvodor.CE.Threading.EventWaitHandle handle = new Dorvodor.CE.Threading.EventWaitHandle(false, 
                Dorvodor.CE.Threading.EventResetMode.ManualReset, "PowerManager/ActivityTimer/UserActivity");
            handle.Set();
        }

        /// <summary>
        /// This resets the system idle timer, which is separate from the user activity timer above.
        /// </summary>
        public static void ResetSystemIdleTimer()
        { 
            SystemIdleTimerReset();
        }

        public static DevicePowerState GetDevicePowerState(string name)
        {
            // Stays PwrDeviceUnspecified unless the native call writes a state, because its return
            // code is ignored.
            DevicePowerState state = DevicePowerState.PwrDeviceUnspecified;
            GetDevicePower(name, POWER_NAME, ref state);

            return state;
        }

        public static void SetDevicePowerState(string name, DevicePowerState state)
        {
            SetDevicePower(name, POWER_NAME, state);
        }

        /// <summary>
        /// Values for the Options argument of SetSystemPowerState.
        /// </summary>
        [Flags]
        private enum PowerRequirements : uint
        {
            /// <summary>
            /// Sets the power state for the device specified by the pDev parameter. 
            /// The device will transition to its on state and will remain on, even if 
            /// the system is suspended or resumed.
            /// </summary>
            Name = 0x00000001,
            /// <summary>
            /// Forces the device or system to transition to the appropriate on or off state, 
            /// no mater what its active or idle timeouts are.
            /// </summary>
            Force = 0x00001000,
            /// <summary>
            /// Specifies that a memory dump occurs for the system on shutdown. 
            /// If a restart occurs afterward and a dump file is found, the entire dump is saved for later debugging.
            /// </summary>
            DumpDw = 0x00002000
        }

        /// <summary>
        /// Values for the StateFlags argument. Only Reset is used in this class.
        /// </summary>
        [Flags]
        private enum PowerState : uint
        {
            On               = 0x00010000,
            Off              = 0x00020000,
            Critical         = 0x00040000,
            Boot             = 0x00080000,
            Idle             = 0x00100000,
            Suspend          = 0x00200000,
            Unattended       = 0x00400000,
            Reset            = 0x00800000,
            UserIdle         = 0x01000000,
            BackLightOn      = 0x02000000,
            Password         = 0x10000000
        }
    }
}
