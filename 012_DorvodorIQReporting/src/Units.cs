namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// Measuring units of the print controllers. Points is the default value.
    /// </summary>
    public enum Units
    {
        Points,
        Inches,
        Pixels,
        Pixel = Pixels
    }
}
