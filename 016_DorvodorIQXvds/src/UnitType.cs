namespace Dorvodor.IQ.Xvds
{
    public enum UnitType : int
    {
        Metric = 0,
        English = 1,
        Alternate = 2,
        Raw = 3
    }
}
