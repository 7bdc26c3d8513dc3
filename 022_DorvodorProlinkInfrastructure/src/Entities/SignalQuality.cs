namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Signal strength, from no signal up to excellent.
    /// </summary>
    public enum SignalQuality
    {
        NoSignal,
        Low,
        Good,
        VeryGood,
        Excellent
    }
}
