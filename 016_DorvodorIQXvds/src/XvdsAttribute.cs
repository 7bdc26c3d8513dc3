/*
 * Enumerates attribute kinds as consecutive int codes.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum XvdsAttribute : int
    {
        /// <summary>
        /// Numbering starts at 1 and rises by one per member, so EnglishUnit is 2 and
        /// AdditionalDatapointInformation is 31. The default value 0 names no member.
        /// </summary>
        Unit = 1, 
        EnglishUnit, 
        MetricUnit, 
        AltUnit,
        Reprogrammable, 
        AddressMode, 
        NumericIdentifier,
        Disabled,
        Value,
        HighValue,
        LowValue,
        Name,
        HighRed,
        HighYellow, 
        HighGreen,
        LowRed,
        LowYellow, 
        LowGreen,
        ReadOnly,
        DataFlags,
        IsEnum,
        WriteOnly,
        SecurityLevel,
        EnglishValue,
        MetricValue,
        AltValue,
        ReadAccessLevel, 
        WriteAccessLevel,
        ReferenceUrl, 
        OemTag,
        AdditionalDatapointInformation
    }
}
