/*
 * Options for printing a report. OriginAtMargins starts true, while the other two start at their
 * defaults.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class PrintReportOptions
    {
        public PrintReportOptions()
        {
            OriginAtMargins = true;
        }

        public bool AllowPrintToFile { get; set; }
        public string DefaultFilename { get; set; }
        public bool OriginAtMargins { get; set; }
    }
}
