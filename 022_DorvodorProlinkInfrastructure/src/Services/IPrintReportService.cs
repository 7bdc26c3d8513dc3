/*
 * Starts report printing from a callback that supplies the report. The overloads add print-to-file
 * and origin-at-margins choices, or take a PrintReportOptions.
 */
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IPrintReportService
    {
        void Start(GetReportHandler callback);
        void Start(GetReportHandler callback, bool allowPrintToFile);
        void Start(GetReportHandler callback, bool allowPrintToFile, bool originAtMargins);
        void Start(GetReportHandler callback, PrintReportOptions options);
    }
}
