namespace Dorvodor.IQ.Common
{
    public enum UnitOfMeasure
    {
        /// <summary>
        /// English is 0, so an unset UnitOfMeasure reads as English.
        /// </summary>
        English,
        Metric,
    }
}
