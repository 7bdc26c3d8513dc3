/*
 * Callback passed to IPrintReportService.Start to supply the report to print.
 */
using Dorvodor.IQ.Reporting;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public delegate IReport GetReportHandler();
}
