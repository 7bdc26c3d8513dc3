/*
 * Declares a disposable vehicle summary report uploader with Start but no Stop.
 */
using System;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IVehicleSummaryReportUploadService : IDisposable
    {
        void Start();
    }
}
