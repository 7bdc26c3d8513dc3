/*
 * Adapts a browser control to the report interface. Print passes PrintController to the browser's
 * Print, so both properties must be set before printing.
 */
namespace Dorvodor.Prolink.Shell.Reports
{
    using Dorvodor.IQ.Reporting;
    using Dorvodor.IQ.SimpleHtml;
    internal class HtmlReport : IReport
    {
        #region Properties

        public SimpleBrowser BrowserControl { get; set; }

        public IPrintController PrintController { get; set; }

        #endregion //Properties

        #region Methods

        public void Print()
        {
            this.BrowserControl.Print(this.PrintController);
        }

        #endregion //Methods
    }
}
