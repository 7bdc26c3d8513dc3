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
    }
}
