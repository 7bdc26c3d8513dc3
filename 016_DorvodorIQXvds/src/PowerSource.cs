namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Where the device draws power from.
    /// </summary>
    public enum PowerSource
    {
        None = 0,
        VehiclePower = 1,
        Battery = 2,
        AC_Adapter = 3,
        // Names the callers use; the code gives no values, so each stands for the source above whose
        // meaning it shares.
        Vehicle = VehiclePower,
        ExternalSource = AC_Adapter,
    }
}
