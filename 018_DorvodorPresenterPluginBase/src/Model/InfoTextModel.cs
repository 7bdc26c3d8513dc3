namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Model for Info Text tool.
    /// </summary>
    public class InfoTextModel
    {
        /// <summary>
        /// Html for info.
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// Test id of current test.
        /// </summary>
        public int TestId { get; set; }

        /// <summary>
        /// Test Name of current test.
        /// </summary>
        public string TestName { get; set; }
    }
}
