namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Only four distinct values exist, so a switch cannot tell aliases apart.
    /// </summary>
    public enum UnitType : int
    {
        Metric = 0,
        English = 1,
        Alternate = 2,
        Raw = 3
        ,
        // Names the callers use; the code gives no values, so each stands for the unit type above
        // whose meaning it shares.
        SAE = English,
        Ascii = Alternate,
        Hex = Raw
    }
}
