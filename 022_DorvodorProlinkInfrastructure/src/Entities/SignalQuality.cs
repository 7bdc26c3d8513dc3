/*
 * Signal levels from NoSignal upward, with alias names sharing the base values. For example,
 * Normal3 equals VeryGood, so comparisons cannot tell an alias from its target.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public enum SignalQuality
    {
        NoSignal,
        Low,
        Good,
        VeryGood,
        Excellent,

        // The callers name the same levels differently.
        Unknown = NoSignal,
        Weak0 = NoSignal,
        Poor = Low,
        Normal1 = Low,
        Fair = Good,
        Normal = Good,
        Normal2 = Good,
        High = VeryGood,
        Normal3 = VeryGood,
        Normal4 = Excellent
    }
}
