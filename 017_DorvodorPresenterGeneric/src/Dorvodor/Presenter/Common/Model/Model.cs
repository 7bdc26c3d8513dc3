/*
 * Holds two sets of procedural test identifiers, one per enum. In each set Default is the zero
 * value.
 */
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Common.Model
{
    /// <summary>
    /// The ids are sparse (12, 13, 17, 18 and 21 to 24), so any other nonzero integer cast to this
    /// type has no named member. An unset field of this type holds Default (0).
    /// </summary>
    public enum VolvoProceduralTestId
    {
        Default = 0,
        VolvoIntakeAndExhaustSystemsCheck = 12,
        VolvoBoostPressureTestDrive = 13,
        VolvoResponseTestDrive = 17,
        VolvoAccelerationPedalPosition = 18,
        VolvoFuelPressure = 21,
        VolvoFuelConsumptionData = 22,
        VolvoOilPressureTest = 23,
        VolvoFuelConsumptionCheck = 24
    }

    /// <summary>
    /// The ids are not contiguous: values such as 1 or 7 have no member. Default (0) is what an
    /// unset field holds.
    /// </summary>
    public enum ChryslerProceduralTestId
    {
        Default = 0,
        KeyOnEngineOff = 5,
        KeyOnEngineRunning = 6,		
		AbsSelfTest = 10,
        ResetTransAdapts = 13,
        ResetKam = 15,
        KOERGlowPlugMonitorTest = 17,
        ScrSystemParkedEfficiency = 17,
		ClearfuelInjectorandHPPumpAdaptiveTables = 18,
		ResetDPFData = 19,
        ClearDPFData = 21,
        ClearEGRAdaptTables = 24,
        ReductantFluidQuality = 31,
        ResetTransmissionAdapts = 34,
        ClearGarageAdaptsFastBase = 35,
        ClearAllAdaptsToFast = 36,
        PresetAllAdaptsToFast = 37,
        ChryslerToggleOnOffTests = 38,
        ChryslerResetDutyCycleMaps = 39,
        ChryslerInjectorStateTests = 40,
        LowTempAtd = 45 //Low temperature aftertreatment regeneration
    }
}
