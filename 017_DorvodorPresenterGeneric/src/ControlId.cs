/*
 * Assigns the numeric identifiers that select a generic control or test screen, plus second names
 * that reuse an existing member's value. Because several names share one number, turning such a
 * value back into text through ToString may give either name.
 */
using System;

namespace Dorvodor.Presenter.Generic
{
    /// <summary>
    /// Values run from 0 to 19 and then from 23 to 28. The integers 20 to 22 match no member, so
    /// casting them gives an unnamed value.
    /// </summary>
    public enum ControlId
    {
        GenericControlID = 0,
        ChangeStringParameter = 1,
        ChangeComboBoxParameter = 2,
        ChangeNumericParameter = 3,
        ChangePassword = 4,
        EnterPassword = 5,
        ChangeRadioButtonParameter = 6,
        LampToggle = 7,
        GenericMultiTest = 8,
        GenericProgressBar = 9,
        GenericWheelSequence = 10,
        GenericCylinderCutout = 11,
        GenericNumericTest = 12,
        GenericEnumerationTest = 13,
        GenericStringTest = 14,
        VariableArgumentListTest = 15,
        ServiceAndGraphTest = 16,
        GenericProceduralTest = 17,
        AftHistory = 18,
        AftMaintenance = 19,
        GearCommandTest = 23,
        CompressionGraphTest = 24,
        VisualDpfRegenerationTest = 25,
        ChangeStateValueCalibration = 26,
        ChangeActionCalibration = 27,
        CompressionPerformanceTest = 28,

        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the member whose meaning it shares.
        AftHistoricalActiveCodeTest = AftHistory,
        AftMaintenanceTest = AftMaintenance,
        EnumerationTest = GenericEnumerationTest,
        EnumCalibration = ChangeComboBoxParameter,
        IntegerCalibration = ChangeNumericParameter,
        PassWordCalibration = ChangePassword,
        StringCalibration = ChangeStringParameter,
        GenericProgressBarTest = GenericProgressBar,
        CylinderCutout = GenericCylinderCutout,
        MultiTest = GenericMultiTest,
        LightingTest = LampToggle,
        ProceduralTest = GenericProceduralTest,
        GenericSequenceTest = GenericWheelSequence,
        VariableArgumentList = VariableArgumentListTest,
        VariableArgumentListEx = ServiceAndGraphTest,
        /// <summary>
        /// An enum member may refer to one declared later, so NumericTest takes the value 759 from
        /// LmtNumericTests below it.
        /// </summary>
        NumericTest = LmtNumericTests,

        [Obsolete]
        LmtNumericTests = 759,
    }
}
