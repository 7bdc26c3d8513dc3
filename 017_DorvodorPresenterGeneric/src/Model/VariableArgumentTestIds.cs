/*
 * Lists the identifiers of variable-argument tests, and pairs one of them with a running time in a
 * small internal struct.
 */
namespace Dorvodor.Presenter.Generic.Model
{
    /// <summary>
    /// This is a struct, so reading an entry from a list or array copies it. Changing
    /// threadRunningTime on that copy leaves the stored entry unchanged.
    /// </summary>
    internal struct TestIdThreadMap
    {
        public Entities.VariableArgumentTestId id;
        public int threadRunningTime;
    }
}

namespace Dorvodor.Presenter.Generic.Entities
{
    /// <summary>
    /// The ids are explicit and sparse; for example, 1, 3 and 6 have no member. Enum.IsDefined
    /// returns false for such integers, and the zero value has no name either.
    /// </summary>
    public enum VariableArgumentTestId : int
    {
        AFTShutoffValveInjectorOverride = 2,
        AftMaintenance = 4,
        AtfDefRegeneration = 5,
        AftScrPerformance = 7,
        AftDefSystemLeak = 10,
        SaeJ1939DatalinkControl = 11,
        DefLineHeater4Relay = 12,
        FastIdleWarmup = 14,
        FanOverride = 16,
        FuelSystemLeakage = 20,
        FuelInjectorPerformance = 22,

        SetupForDynamometer = 27,
        StarterLockoutRelayDriverOverride = 28,
        ResetTripInfo = 30,
        DefDoserPumpOverride = 32,
        DefLineHeater1Relay = 33,
        DefTankHeater1Relay = 34,            
        VgtElectronicActuatorInstallAndCalibration = 35,
        VgtHysteresis = 36,
        DpfRestrictionTest = 37,
        DtnaScrSAirPressureSystemCheck = 39,
        PaccarAcmRelayTest = 40,
        PaccarDefSystemLeak = 41,
        DtnaDocFacePlugCleaning = 47,
        AftSCRPerformanceEPA07 = 48,      
        AftDefSystemLeakEPA07 = 49,
        PaccarDosingInjectorTests = 50,
        CurrentBasedRegenTest = 51,
        IntakeAirHeaterOverrideTest = 52,
        SCRMaintenance = 53,
        GasThrottleControl = 54,
        DefDoserAirSolenoidClickTest = 55,
        DtnaDefCoolantControlValve = 56,
        EgrLambdaSensorReplacement = 57,
        EgrValvePositionControl = 58,
        EgrValveReplacement = 59,
        ScrSystemOutputComponent = 60,
    }    
}
