namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Command identifiers start at 102 and jump to 300 for the test datapoint commands.
    /// </summary>
    public enum ExtendedTestCommands
    {
        CheckButtons = 102,
        LabelSet = 103,
        LabelAlign = 104,
        StartLabelSet = 105,
        QuitLabelSet = 106,
        EnableStartButton = 107,
        EnableQuitButton = 108,
        EnableProgressBar = 109,
        SetProgressBar = 110,
        SetImageState = 111,
        SetImageEnum = 112,
        AddListItem = 113,
        GrayList = 114,
        StartTimer = 115,
        ComboBoxVisible = 116,
        SetCategoryId = 117,
        /// <summary>
        /// Separate block from the label and control commands above.
        /// </summary>
        SetTestDatapoint = 300,
        SetTestStoppable = 301,

        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the command above whose meaning it shares.
        SetTestStatus = LabelSet,
        SetTextCommand = LabelSet,
        SetStartButtonText = StartLabelSet,
        UpdateStartButtonText = StartLabelSet,
        SetQuitButtonText = QuitLabelSet,
        UpdateQuitButtonText = QuitLabelSet,
        SetStartButtonEnable = EnableStartButton,
        SetStartButtonEnableState = EnableStartButton,
        SetStartButtonStatus = EnableStartButton,
        SetQuitButtonEnable = EnableQuitButton,
        SetQuitButtonEnableState = EnableQuitButton,
        SetQuitButtonStatus = EnableQuitButton,
        SetProgressBarEnableState = EnableProgressBar,
        SetProgressBarVisibility = EnableProgressBar,
        SetProgressBarProperties = SetProgressBar,
        AddSelectableTest = AddListItem,
        SetComboboxEnableState = GrayList,
        SetComboboxVisibility = ComboBoxVisible,
    }

    public enum DDEC6_Udi
    {
        DpfRegenStatus = 3503,
        EngineState = 3504,
        FuelTemperature = 3505,
        VehCheckStatusPositive = 3506,
        AirCoolerOutletTemp = 3507,
        LeakCounter = 3508      /* No. of leaks detected */,
        SRA3StatusCode = 3509,
    }

    public enum GenericControlID
    {
        GenericControlID            = 0,
        ChangeStringParameter       = 1,
        ChangeComboBoxParameter     = 2,
        ChangeNumericParameter      = 3,
        ChangePassword              = 4,
        EnterPassword               = 5,
        ChangeRadioButtonParameter  = 6,
        LampToggle                  = 7,
        GenericMultiTest            = 8,
        GenericProgressBar          = 9,
        GenericWheelSequence        = 10,

        Cylinder_Cutout             = 11,
        Numeric_Test                = 12,
        Enumeration_Test            = 13,
        String_Test                 = 14,
        Variable_ArgumentList_Test  = 15,
        ServiceAndGraphTest         = 16,

        /// <summary>
        /// Kept apart from the generic control range that ends at 16.
        /// </summary>
        Volvo_Cylinder_Cutout       = 950,
    }

    /// <summary>
    /// Cylinder cutout command numbers.
    /// </summary>
    public enum InjectorCutoutCommand
    {
        // <summary>
        // Set the cylinder label images based on number of cylinders.
        // </summary>
        SetCylinderLabels = 400,

        // <summary>
        // Set the time constraints for injector cut.
        // </summary>
        SetCutoutTimeConstraints,

        // <summary>
        // Set the label for injector cutout header. 
        // </summary>
        SetInjectorHeaderLabel,

        // <summary>
        // Set the value for a static precondition value. 
        // </summary>
        SetStaticPreconditionValue,

        // <summary>
        // Allow multiple cylinders to be cutout.
        // </summary>
        AllowMultiCylinderCutout,

        // <summary>
        // Set the fixed cutout time. 
        // </summary>
        SetFixedCutoutTime,
    }

    /// <summary>
    /// Occupies 450 to 453, after the cutout commands that start at 400 and count up by one.
    /// </summary>
    public enum InjectorCodeCommands
    {
        ValidateCode = 450,
        AllowCodeValidation = 451,
        SwapInjectorsSupported = 452,
        SendAllInjectorCodes = 453,
    }

    internal enum HtmlStreamId
    {
        /// <summary>
        /// Implicitly zero, then the listed streams start at one.
        /// </summary>
        None,
        MafCalibration = 0x1,				// type MafCalibration
        KOERInjectorGraph = 0x2,			// type KOERInjectorGraph
    }

}
