using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// One bit per attribute, so callers can request several together. ValueWithUnits is 0x3 and
    /// AccessLevels is 0xC0.
    /// </summary>
    [Flags]
    public enum DatapointAttributes // flag
    {
        None                = 0,
        Value               = (1 << 0),
        Units               = (1 << 1),
        MinEnglishValue     = (1 << 2),
        MaxEnglishValue     = (1 << 3),
        MinMetricValue      = (1 << 4),
        MaxMetricValue      = (1 << 5),
        ReadAccessLevel     = (1 << 6),
        WriteAccessLevel    = (1 << 7),
        ReferenceUrl        = (1 << 8),
        EnglishUnits        = (1 << 9),
        MetricUnits         = (1 << 10),
        AlternateUnits      = (1 << 11),
        EnglishValue        = (1 << 12),
        MetricValue         = (1 << 13),
        AlternateValue      = (1 << 14),
        ReadOnly            = (1 << 15),
        OemTag              = (1 << 16),
        
        /// <summary>
        /// Combined masks for common requests.
        /// </summary>
        ValueWithUnits      = Value | Units,
        AccessLevels        = ReadAccessLevel | WriteAccessLevel,
    }
}
