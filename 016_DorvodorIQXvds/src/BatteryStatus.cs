/*
 * Battery state flags: the level bits 0 to 2 combine with Charging, and Unknown (255) sets every
 * bit from 0 to 7, NoBattery included.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    [Flags]
    public enum BatteryStatus : short // flag
    {
        High = (1 << 0),
        Low = (1 << 1),
        Critical = (1 << 2),
        Charging = (1 << 3),
        NoBattery = (1 << 7),
        HighAndCharging = High | Charging,
        LowAndCharging = Low | Charging,
        CriticalAndCharging = Critical | Charging,
        Unknown = 255,
    }

}
