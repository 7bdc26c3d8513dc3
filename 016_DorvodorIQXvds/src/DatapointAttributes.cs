/*
 * Bit mask naming attributes of a datapoint in a 64-bit value. Bits 0 to 16 are single attributes,
 * and named combinations such as ValueWithUnits, Limits and All group them. The many aliases let
 * callers write the same mask in their own terms, so several names often share one value.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// With [Flags], ToString prints a combined value as its names joined by commas. Where several
    /// aliases share a value, which alias gets printed is not fixed.
    /// </summary>
    [Flags]
    public enum DatapointAttributes : long // flag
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
        
        ValueWithUnits      = Value | Units,
        AccessLevels        = ReadAccessLevel | WriteAccessLevel,

        // Names the callers use. 0x7E00 (GearCommandedViewPresenter) is the only raw value the
        // code gives; it is EnglishUnits through AlternateValue above. The code gives no bit for
        // the others: those that select something Datapoint reads take the bits 17 to 23, the
        // names with the same meaning stand for them, and the rest (24 and up) select nothing
        // Datapoint reads.
        RawValue            = (1L << 17),
        /// <summary>
        /// Shifts from here on use 1L. As an int, 1 &lt;&lt; 31 is negative and fills the upper 32
        /// bits when widened to long, and 1 &lt;&lt; 32 wraps back to 1.
        /// </summary>
        LongDescription     = (1L << 18),
        ShortDescription    = (1L << 19),
        AliasDescription    = (1L << 20),
        Symbol              = (1L << 21),
        Enumerations        = (1L << 22),
        Categories          = (1L << 23),
        Hidden              = (1L << 24),
        NotAvailable        = (1L << 25),
        Variable            = (1L << 26),
        Some                = (1L << 27),
        Condition           = (1L << 28),
        Status              = (1L << 29),
        History             = (1L << 30),
        Satisfaction        = (1L << 31),
        Color               = (1L << 32),
        Threshold1          = (1L << 33),
        Threshold2          = (1L << 34),
        Threshold3          = (1L << 35),
        Mask                = (1L << 36),
        Format              = (1L << 37),
        FormatCharacters    = (1L << 38),
        GroupAttributes     = (1L << 39),
        TranslatedText      = (1L << 40),
        UnitsComment        = (1L << 41),
        /// <summary>
        /// Equals Value (bit 0), so no member uses bit 42 and TimeTag takes bit 43.
        /// </summary>
        DatapointAttributeMathTag = Value,
        DatapointAttributeTimeTag = (1L << 43),

        /// <summary>
        /// Id equals None, which is zero, and HasFlag with zero always returns true, so Id cannot
        /// be tested that way.
        /// </summary>
        Id                  = None,
        Current             = Value,
        CurrentValue        = Value,
        DatapointValue      = ValueWithUnits,
        ValueOnly           = Value,
        ValueForDisplay     = Value,
        DecodedValue        = ValueWithUnits,
        Immediate           = Value,
        IsValidValue        = Value,
        Unit                = Units,
        ValueWithUnit       = ValueWithUnits,
        EnglishValueMinimum = MinEnglishValue,
        EnglishValueMaximum = MaxEnglishValue,
        MetricValueMinimum  = MinMetricValue,
        MetricValueMaximum  = MaxMetricValue,
        /// <summary>
        /// Bits 2 to 5 together, which is 0x3C.
        /// </summary>
        Limits              = MinEnglishValue | MaxEnglishValue | MinMetricValue | MaxMetricValue,
        RangeInfo           = Limits,
        ValueRange          = Limits,
        Description         = LongDescription,
        Name                = ShortDescription,
        Descriptions        = LongDescription | ShortDescription | AliasDescription,
        AllDescriptions     = Descriptions,
        DatapointDescriptions = Descriptions,
        DescriptionAndValue = LongDescription | ValueWithUnits,
        ValueDescription    = DescriptionAndValue,
        EnumList            = Enumerations,
        ListValues          = Enumerations,
        Reference           = ReferenceUrl,
        ReferenceData       = ReferenceUrl,
        DatapointAttributeReferenceUrlTag = ReferenceUrl,
        SpecialTest         = ValueWithUnits | ReadOnly,
        ValueAttributes     = ValueWithUnits | Limits,
        /// <summary>
        /// ValueWithUnits, Limits and RawValue, plus every unit and value variant in bits 9 to 14.
        /// </summary>
        AllData             = ValueAttributes | RawValue | EnglishUnits | MetricUnits | AlternateUnits | EnglishValue | MetricValue | AlternateValue,
        /// <summary>
        /// Covers every bit from 0 to 22, which is 0x7FFFFF. Categories (bit 23) and everything
        /// above it are not part of All.
        /// </summary>
        All                 = AllData | Descriptions | Symbol | AccessLevels | ReferenceUrl | ReadOnly | OemTag | Enumerations,
        AllAttributes       = All,
    }
}
