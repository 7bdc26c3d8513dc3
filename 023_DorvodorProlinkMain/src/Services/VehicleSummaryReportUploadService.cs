/*
 * Uploads vehicle health report files from the transfer directory and deletes each file once its
 * upload succeeds. Start queues a pass on the thread pool that uploads the files already present,
 * oldest creation time first, and then turns on the file watcher. From then on, new .xml files are
 * handled one at a time by its Created handler under a named mutex. A file whose read, upload or
 * delete fails stays in the directory for the next full pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

using Renrizo.RepairConnect.Sdk.ServiceProxy;
using OpenNETCF.IO;
using OpenNETCF.IoC;
using OpenNETCF.Threading;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Services
{
    public class VehicleSummaryReportUploadService : IVehicleSummaryReportUploadService, IDisposable
    {
        #region Constructors (1)

        [InjectionConstructor]
        public VehicleSummaryReportUploadService
        (
            [ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
            [ServiceDependency] IVehicleSummaryServiceWrapper vehicleSummaryServiceWrapper
        )
        {
            this.activationCodeManagerService = activationCodeManagerService;
            this.vehicleSummaryServiceWrapper = vehicleSummaryServiceWrapper;
            
            // The mutex is opened by name and is not owned at creation; code elsewhere that opens
            // the same name shares it.
            vehicleHealthReportUploadMutex = new NamedMutex(false, "VehicleHealthReportsUploadMutex");

            // The watcher exists only if the directory was present at construction. Otherwise it
            // stays null, and later calls skip enabling or disposing it.
            if (Directory.Exists(Paths.VehicleHealthReportsToTransfer))
            {
                // When the constructor runs on another thread, the watcher is created on the
                // RootWorkItem thread instead.
                if (RootWorkItem.InvokeRequired)
                {
                    RootWorkItem.Invoke
                    (
                        new Action
                        (
                            () =>
                            {
                                fileSystemWatcher = new FileSystemWatcher();
                            }
                        )
                    );
                }
                else
                {
                    fileSystemWatcher = new FileSystemWatcher();
                }

                fileSystemWatcher.Filter = "*.xml";
                // Only file name changes are watched, which raise Created (not Changed) for a new
                // report, so the handler is joined to Created.
                fileSystemWatcher.NotifyFilter = NotifyFilters.FileName;
                fileSystemWatcher.Path = Paths.VehicleHealthReportsToTransfer;
                fileSystemWatcher.Created += new FileSystemEventHandler(fileSystemWatcher_Changed);
            }
        }

        #endregion Constructors

        #region Methods (9)

        // Public Methods (2) 

        public void Start()
        {
            // Returns at once; the upload pass and the start of the watcher happen on a
            // thread-pool thread.
            BeginUploadAll();
        }

        public void Dispose()
        {
            if (fileSystemWatcher != null)
                fileSystemWatcher.Dispose();
        }

        // Private Methods (7) 

        private void BeginUploadAll()
        {
            ThreadPool.QueueUserWorkItem(UploadAll);
        }

        private void UploadAll(object o)
        {
            if (Directory.Exists(Paths.VehicleHealthReportsToTransfer))
            {
                // Every file in the directory is taken, not only .xml files, and sorting by
                // creation time uploads older reports first.
                var healthReports = Directory.GetFiles(Paths.VehicleHealthReportsToTransfer)
                                             .OrderBy(r => File.GetCreationTime(r));
        
                foreach (var healthReport in healthReports)
                    UploadAndDelete(healthReport);
        
                // Watcher events start only after the backlog pass. If the directory is missing,
                // the watcher is never enabled.
                StartFileCreationMonitor();
            }
        }
        
        private void StartFileCreationMonitor()
        {
            if (fileSystemWatcher != null)
                fileSystemWatcher.EnableRaisingEvents = true;
        }
        
        private bool UploadAndDelete(string path)
        {
            // && stops after a failed upload, so a file is deleted only after the service has
            // reported success.
            return Upload(path) && Delete(path);
        }

        private bool Upload(string path)
        {
            string healthReportXml;
            
            try
            {
                using (var healthReportStream = File.OpenRead(path))
                using (var textReader = new StreamReader(healthReportStream))
                    healthReportXml = textReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // An unreadable file counts as a failed upload and is left in place.
                return false;
            }

            var result = vehicleSummaryServiceWrapper.UploadHealthReport(healthReportXml,
                                                                         (int)activationCodeManagerService.ProductId,
                                                                         activationCodeManagerService.SerialNumber.ToString());

            // Any response code other than Success counts as a failure, so the file is kept.
            return result == VehicleSummaryResponseCode.Success;
        }

        private bool Delete(string path)
        {
            try
            {
                // Only IO and access errors are turned into false; other exceptions reach the
                // caller.
                File.Delete(path);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            return true;
        }
        
        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            bool success = false;

            try
            {
                // A new report appears while its creator still holds the mutex, so the upload
                // waits for the creator to let go of it rather than skipping the file.
                success = vehicleHealthReportUploadMutex.WaitOne(Timeout.Infinite);

                if (success)
                    UploadAndDelete(Path.Combine(Paths.VehicleHealthReportsToTransfer, e.Name));
            }
            finally
            {
                // The mutex is released only when WaitOne returned true, so it is released only
                // while held.
                if (success)
                    vehicleHealthReportUploadMutex.ReleaseMutex();
            }
        }

        #endregion Methods

        #region Fields (4)

        readonly IActivationCodeManagerService activationCodeManagerService;
        readonly IVehicleSummaryServiceWrapper vehicleSummaryServiceWrapper;

        FileSystemWatcher fileSystemWatcher;
        NamedMutex vehicleHealthReportUploadMutex;

        #endregion Fields
    }
}
