namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Subsystem ids for message responses; a test answers as subsystem 0, the plain selection.
    /// </summary>
    public static class MultiScanLib
    {
        public static class MultiScanIds
        {
            public enum VCommSubsystemId : short
            {
                Test = 0
            }
        }
    }
}
