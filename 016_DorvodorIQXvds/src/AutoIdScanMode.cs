namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Each mode is a separate bit, though this enum has no Flags attribute.
    /// </summary>
    public enum AutoIdScanMode
    {
        None            = 0,
        Auto            = (1 << 0),
        Manual          = (1 << 1),
        Demo            = (1 << 2),
        Lmt             = (1 << 3),
        Hmmwv           = (1 << 4),
        OBDII           = (1 << 5),
        Chrysler        = (1 << 6),
        DpfRegen        = (1 << 7),
        Isuzu           = (1 << 8),
    };
}
