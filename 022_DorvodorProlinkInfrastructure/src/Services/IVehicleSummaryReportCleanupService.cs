/*
 * Deletes vehicle summary reports, either the old ones or a single report by filename.
 */
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IVehicleSummaryReportCleanupService
    {
        void DeleteOldVehicleSummaryReports();
        void DeleteVehicleSummaryReport(string filename);
    }
}
