namespace Dorvodor.Prolink.Common
{
	/// <summary>
	/// Defines the power states that a device driver must support. 
	/// The operating system supports four device power states.
	/// </summary>
	public enum DevicePowerState
    {
        /// <summary>
        /// A sentinel, not a real state. GetDevicePowerState returns it when the native call writes
        /// no state.
        /// </summary>
        PwrDeviceUnspecified = -1,
        /// <summary>
        /// This device power state represents full power and system readiness to respond to requests when a device is in this state. 
        /// Drivers must also resume devices in this state so that they return automatically to full power.
        /// </summary>
        D0 = 0,
        /// <summary>
        /// This device power state is a light sleep or idle state. In this 
        /// state, some context retention may occur, but not guaranteed on all devices.
        /// </summary>
        D1,
        /// <summary>
        /// This device power state is a standby state. Some device context is lost, but some device context is retained.
        /// </summary>
        D2,
        /// <summary>
        /// This device power state is a full off state, where the device is completely powered off. 
        /// Devices fully reinitialize to resume in this state. At the IOCTL interface, the device remains on if OAL is 
        /// using it for debugging or if an IOCTL_POWER_CAPABILITIES call returns TRUE for the DeviceDx.WAKE flag.
        /// </summary>
        D3,
        /// <summary>
        /// This device power state is unused.
        /// </summary>
        D4,
        /// <summary>
        /// One past D4, so it equals 5. D0 to D4 are 0 to 4, so each value casts directly to the
        /// native numeric power state.
        /// </summary>
        PwrDeviceMaximum
    }
}
