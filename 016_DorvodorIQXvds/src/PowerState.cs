namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// The power state last reported by the server.
    /// </summary>
    public class PowerState
    {
        PowerSource powerSource;

        public PowerState(PowerSource powerSource, BatteryStatus batteryStatus, int batteryCharge)
        {
            this.powerSource = powerSource;
        }

        public PowerSource PowerSource
        {
            get { return powerSource; }
        }
    }
}
