namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Messages of a numeric calibration; the numbers are those of the test commands MessageDraw,
    /// StartTest and StopTest.
    /// </summary>
    public enum PluginMessageID : short
    {
        ProgramHeadCalibration = 200,
        StartSpecialTest = 201,
        StopSpecialTest = 215
    }
}
