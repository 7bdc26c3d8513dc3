/*
 * Delay scaling codes run from 100 to 115 in sequence. They are codes, not the multipliers
 * themselves, so they cannot be used in arithmetic.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum DelayMultiplier
    {
        SLOW2 = 100,
        SLOW4 = 101,
        SLOW8 = 102,
        SLOW16 = 103,
        SLOW32 = 104,
        SLOW64 = 105,
        SLOW128 = 106,
        FAST2 = 107,
        FAST4 = 108,
        FAST8 = 109,
        FAST16 = 110,
        FAST32 = 111,
        FAST64 = 112,
        FAST128 = 113,
        NORMAL = 114,     //*1.0 delay, or default
        ZERO = 115      //*0.0 delay
    }
}
