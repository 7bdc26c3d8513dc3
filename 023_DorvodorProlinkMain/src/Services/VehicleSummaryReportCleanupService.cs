/*
 * Deletes vehicle summary reports kept in two folders, Paths.VehicleHealthReports and
 * Paths.VehicleHealthReportsToTransfer. DeleteVehicleSummaryReport removes one named report from
 * both folders at once. DeleteOldVehicleSummaryReports scans both folders on a thread-pool thread
 * and removes files older than the number of days set in ISettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    public class VehicleSummaryReportCleanupService : IVehicleSummaryReportCleanupService
    {
        [InjectionConstructor]
        public VehicleSummaryReportCleanupService([ServiceDependency] ISettings settings)
        {
            Settings = settings;
        }

        private ISettings Settings { get; set; }

        public void DeleteOldVehicleSummaryReports()
        {
            // Returns at once; the scan runs later on a pool thread and reports neither progress
            // nor errors.
            ThreadPool.QueueUserWorkItem(DeleteOldVehicleReportsThread);
        }

        public void DeleteVehicleSummaryReport(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // The same file name is used in both folders, so a report and its entry in the upload
            // folder are removed together.
            string existingFullPath = Path.Combine(Paths.VehicleHealthReports, filename);
            string readyForUploadFullPath = Path.Combine(Paths.VehicleHealthReportsToTransfer, filename);

            FileHelper.DeleteFile(existingFullPath);
            FileHelper.DeleteFile(readyForUploadFullPath);
        }

        private void DeleteOldVehicleReportsThread(object state)
        {
            // The outer try keeps failures in reading the setting or listing the folders from
            // escaping the pool thread.
            try
            {
                // Read once per scan. For example, a value of 30 gives a limit of 720 hours, so a
                // file created 721 hours ago is deleted and one exactly 720 hours old is kept.
                int maxDaysToUpload = Settings.MaxDaysToKeepVehicleSummaryReports;
                var filesToProcess = new List<string>();

                if(Directory.Exists(Paths.VehicleHealthReports))
                {
                    filesToProcess.AddRange(Directory.GetFiles(Paths.VehicleHealthReports));
                }

                if (Directory.Exists(Paths.VehicleHealthReportsToTransfer))
                {
                    filesToProcess.AddRange(Directory.GetFiles(Paths.VehicleHealthReportsToTransfer));
                }

                foreach(string file in filesToProcess)
                {
                    // Each file has its own try, so a file that cannot be read or deleted does not
                    // stop the rest.
                    try
                    {
                        DateTime fileCreatedTime = File.GetCreationTime(file);
                        var ageOfFile = DateTime.Now.Subtract(fileCreatedTime);

                        if (ageOfFile.TotalHours > (maxDaysToUpload * 24))
                        {
                            FileHelper.DeleteFile(file);
                        }
                    }
                    catch(Exception)
                    {
                        // continue
                    }
                }
            }
            catch (Exception)
            {
                // continue
            }
        }
    }
}
