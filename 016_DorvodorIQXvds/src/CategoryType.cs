namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Short-backed category values.
    /// </summary>
    public enum CategoryType : short
    {
        None = 0,
        DataList = 1,
        Programmable = 2,
        Tests = 3,
        PrivateDataList = 4
        ,
        // Names the callers use; the code gives no values, so each stands for the type above whose
        // meaning it shares.
        Data = DataList,
        Live = DataList,
        Normal = DataList,
        Actuator = Programmable,
        Calibration = Programmable,
        HasTests = Tests,
        MonitorValue = PrivateDataList,
        Enum = PrivateDataList,
        Symbolic = PrivateDataList,
    }
}
