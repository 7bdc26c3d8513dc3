namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Messages a calibration test sends back; the numbers are those of the test commands
    /// StartTest, EndTest and UpdateFailure.
    /// </summary>
    public enum TestCommandResponse : short
    {
        StartSpecialTestResponse = 201,
        SpecialTestComplete = 202,
        SpecialTestFailed = 217
    }
}
