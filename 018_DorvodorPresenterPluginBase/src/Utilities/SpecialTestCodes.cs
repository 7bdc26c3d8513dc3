namespace Dorvodor.Presenter.Plugin.Base.Utilities
{
    using Dorvodor.Presenter.Plugin.Base.Model;

    /// <summary>
    /// Codes a special test sends besides the test commands.
    /// </summary>
    public enum SpecialTestCodes
    {
        IDOT_ST_IS_STOPPABLE = ExtendedTestCommands.SetTestStoppable
    }
}
