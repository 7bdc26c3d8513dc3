using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.CE.IO;
using Dorvodor.CE.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Platform.UsbDev;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Services
{
    /// <summary>
    /// Service to communicate with xVDS modules.
    /// </summary>
    internal class ModuleService : IModuleService, IDisposable
    {
        /// <summary>
        /// Path to the vehicle info log file.
        /// </summary>
        private const string VehicleInfoLogPath = @"\Hard Disk\Dorvodor\xvds\VehicleInfo.txt";

        /// <summary>
        /// Vehicle health report upload mutex.
        /// </summary>
        private MutexEx vehicleHealthReportUploadMutex;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleService"/> class.
        /// </summary>
        /// <param name="connectionService">IConnectionService instance passed by injection.</param>
        /// <param name="xvdsClient">XvdsClient instance passed by injection.</param>
        /// <param name="settings">ISettings instance passed by injection.</param>
        [InjectionConstructor]
        public ModuleService([ServiceDependency] IConnectionService connectionService,
            [ServiceDependency] XvdsClient xvdsClient,
            [ServiceDependency] ISettings settings)
        {
            // The handler is attached here and never detached, so the connection service keeps
            // this instance alive for as long as it lives.
            this.ConnectionService = connectionService;
            this.ConnectionService.ConnectionTypeChanged += this.ConnectionService_ConnectionTypeChanged;
            this.XvdsClient = xvdsClient;
            this.Settings = settings;
        }

        /// <summary>
        /// Private property to store the connection service passed in through the service constructor
        /// by the service factory.
        /// </summary>
        /// <value>IConnectionService instance.</value>
        private IConnectionService ConnectionService { get; set; }

        /// <summary>
        /// Gets or sets the XvdsClient instance.
        /// </summary>
        /// <value>XvdsClient instance.</value>
        private XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Private property to store the settings passed in through the service constructor by the service
        /// factory.
        /// </summary>
        /// <value>ISettings instance.</value>
        private ISettings Settings { get; set; }

        /// <summary>
        /// Gets or sets the current selected data category.
        /// </summary>
        /// <value>Currently selected data category.</value>
        public Category SelectedDataCategory { get; set; }

        /// <summary>
        /// Gets or sets the vehicle id.
        /// </summary>
        /// <value>Vehicle id.</value>
        public string VehicleId { get; set; }

        /// <summary>
        /// Gets or sets the VIN.
        /// </summary>
        /// <value>VIN.</value>
        public string Vin { get; set; }

        /// <summary>
        /// Gets or sets the vehicle health report.
        /// </summary>
        /// <value>Vehicle health report.</value>
        public string HealthReport { get; private set; }

        /// <summary>
        /// Finds the parent module.
        /// </summary>
        /// <param name="module">Module in question.</param>
        /// <returns>Parent module.</returns>
        public Module FindParentModule(Module module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            // A parent id of 0 means the module stands alone, so it is its own parent.
            if (module.ParentModuleId == 0)
            {
                // No parent needed.
                return module;
            }

            // Get the module with the given module id from the current family.
            foreach (Module familyModule in this.XvdsClient.Modules)
            {
                // Module ids are only unique inside a family, so both the family index and the id
                // must match.
                if (familyModule.FamilyIndex == module.FamilyIndex && familyModule.ModuleId == module.ParentModuleId)
                {
                    return familyModule;
                }
            }

            // Null means the parent id names no module loaded in this family.
            return null;
        }

        /// <summary>
        /// Gets the calibration data.
        /// </summary>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetCalibrationDatapoints()
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            // Only modules that need GUI support are asked; the result is all their calibration
            // datapoints in module order.
            foreach (Module module in this.XvdsClient.Modules.Where(o => o.NeedsGuiSupport))
            {
                IList<Category> categories = module.GetCategories(CategoryType.Calibration, true);
                if (categories.Count > 0)
                {
                    // The command writes its answer into a one-byte buffer; only the first byte is
                    // read.
                    byte[] calibrationAccessEnabled = new byte[1];
                    module.RunVehicleAppCommand(VehicleAppCommand.GetCalibrationAccessEnabled, calibrationAccessEnabled);
                    // Any non-zero answer aborts the whole read with an exception, so the caller
                    // gets no partial list even if earlier modules were already read.
                    if (calibrationAccessEnabled[0] != 0)
                    {
                        throw new ApplicationException();
                    }

                    foreach (Category calibrationCategory in categories)
                    {
                        IList<Datapoint> datapointsPerCategory =
                            calibrationCategory.GetDatapoints(DatapointAttributes.Value | DatapointAttributes.ValueWithUnit, true, true);
                        datapoints.AddRange(datapointsPerCategory);
                    }
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Gets the datapoints from the calibration data category of a specific module.
        /// </summary>
        /// <param name="module">Module in question.</param>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetCalibrationDatapoints(Module module)
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            // Same rules as the overload for all modules, but for one module only; the module is
            // not checked for null or for GUI support.
            IList<Category> categories = module.GetCategories(CategoryType.Calibration, true);
            if (categories.Count > 0)
            {
                byte[] calibrationAccessEnabled = new byte[1];
                module.RunVehicleAppCommand(VehicleAppCommand.GetCalibrationAccessEnabled, calibrationAccessEnabled);
                if (calibrationAccessEnabled[0] != 0)
                {
                    throw new ApplicationException();
                }

                foreach (Category calibrationCategory in categories)
                {
                    IList<Datapoint> datapointsPerCategory = calibrationCategory.GetDatapoints(DatapointAttributes.Value | DatapointAttributes.ValueWithUnit, true, true);
                    datapoints.AddRange(datapointsPerCategory);
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Gets the recordable datapoints.
        /// </summary>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetRecordableDatapoints()
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            // Each module's list is built by the per-module overload, so both overloads share one
            // category filter.
            foreach (Module module in this.XvdsClient.Modules.Where(o => o.NeedsGuiSupport))
            {
                IList<Datapoint> datapointsPerModule = this.GetRecordableDatapoints(module);

                datapoints.AddRange(datapointsPerModule);
            }

            return datapoints;
        }

        /// <summary>
        /// Gets the recordable datapoints for a specific module.
        /// </summary>
        /// <param name="module">Module in question.</param>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetRecordableDatapoints(Module module)
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            // Recordable points need symbol and descriptions as well as values, unlike the other
            // readers, which ask only for the value and the value with unit.
            const DatapointAttributes Attributes = DatapointAttributes.Symbol
                | DatapointAttributes.Description | DatapointAttributes.LongDescription
                | DatapointAttributes.Value | DatapointAttributes.ValueWithUnit;

            IList<Category> monitoringCategories = module.GetCategories(
                CategoryType.MonitorValue, 
                true);
            foreach (Category monitoringCategory in
                monitoringCategories)
            {
                // Only monitor categories whose symbolic name starts with "RecordablePids" count;
                // the match is case-sensitive.
                if (monitoringCategory.SymbolicName.StartsWith(
                    "RecordablePids", 
                    StringComparison.Ordinal))
                {
                    IList<Datapoint> datapointsPerCategory = monitoringCategory.GetDatapoints(
                        Attributes, 
                        true, true);
                    datapoints.AddRange(datapointsPerCategory);
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Gets the xvds system details for the connected xvds server.
        /// </summary>
        /// <returns>Collection of xvds server system details.</returns>
        public string[] GetSystemDetails()
        {
            List<string> systemDetails = new List<string>();

            systemDetails.Add(string.Format(Strings.SystemDetails_SerialNumber, ActivationCodeManager.SerialNumber));
            systemDetails.Add(string.Format(Strings.SystemDetails_ProductId, (int)ActivationCodeManager.ProductId));
            systemDetails.Add(string.Format(Strings.SystemDetails_OsVersion, IqRegistry.OsVersion));
            systemDetails.Add(string.Format(Strings.SystemDetails_BootLoaderVersion, IqRegistry.BootLoaderVersion));

            // The Prolink901 reports a PIC version in place of a USB firmware version; every other
            // product reports the firmware version.
            if (ActivationCodeManager.ProductId == ProductId.Prolink901)
            {
                systemDetails.Add(string.Format(Strings.SystemDetails_PicVersion, InstallHelper.GetPicVersion()));
            }
            else
            {
                systemDetails.Add(string.Format(Strings.SystemDetails_FirmwareVersion, UsbDevManager.FirmwareVersion));
            }

            systemDetails.Add(string.Format(Strings.SystemDetails_RegistryVersion, IqRegistry.RegistryVersion));

            systemDetails.Add(string.Format(Strings.SystemDetails_SystemBundleNumber, ActivationCodeManager.ServicePackNumber));
            // Stays null when no system bundle information exists, and the formatted line then
            // shows an empty version.
            Version systemBundleVersion = null;
            if (ActivationCodeManager.SystemBundleInformation != null)
            {
                systemBundleVersion = ActivationCodeManager.SystemBundleInformation.Version;
            }

            // A patched bundle adds the patch number to the version line.
            if (ActivationCodeManager.IsPatched)
            {
                systemDetails.Add(string.Format(Strings.SystemDetails_SystemBundleVersionPatched, systemBundleVersion, ActivationCodeManager.PatchNumber));
            }
            else
            {
                systemDetails.Add(string.Format(Strings.SystemDetails_SystemBundleVersion, systemBundleVersion));
            }

            return systemDetails.ToArray();
        }

        /// <summary>
        /// Gets the trip recorder datapoints.
        /// </summary>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetTripDatapoints()
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            foreach (Module module in this.XvdsClient.Modules.Where(o => o.NeedsGuiSupport))
            {
                bool tripRecorderSupported = false;
                // Modules without trip recorder support are skipped before any category is read.
                module.RunVehicleAppCommand(VehicleAppCommand.GetTripRecorderSupported, ref tripRecorderSupported);
                if (tripRecorderSupported)
                {
                    IList<Category> categories = module.GetCategories(CategoryType.MonitorValue, true);
                    foreach (Category tripRecorderCategory in categories)
                    {
                        // Unlike the other category filters, the "TripData" prefix is matched
                        // ignoring case.
                        if (tripRecorderCategory.SymbolicName.StartsWith(
                            "TripData",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            IList<Datapoint> datapointsPerCategory = tripRecorderCategory.GetDatapoints(DatapointAttributes.Value | DatapointAttributes.ValueWithUnit, true, true);
                            datapoints.AddRange(datapointsPerCategory);
                        }
                    }
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Gets the vehicle stored id from a given VIN.
        /// </summary>
        /// <param name="vin">VIN value</param>
        /// <returns>Vehicle Id</returns>
        public string GetVehicleIdFromVin(string vin)
        {
            if (string.IsNullOrEmpty(vin))
            {
                return null;
            }
            else
            {
                // VINs of 8 characters or fewer are returned unchanged, without replacing invalid
                // characters.
                if (vin.Length > 8)
                {
                    // The id is the last 8 characters, e.g. a 17-character VIN yields characters
                    // 10 to 17 (Substring from index 9).
                    string vehicleIdString = vin.Substring(vin.Length - 8, 8);
                    List<char> invalidCharacters = new List<char>(PathEx.GetInvalidFileNameChars());

                    StringBuilder vinString = new StringBuilder(vehicleIdString);

                    for (int index = 0; index < vinString.Length; index++)
                    {
                        char character = vinString[index];
                        // Characters that cannot appear in a file name become '+', so the id can
                        // be used as a file name.
                        if (invalidCharacters.Contains(character))
                        {
                            vinString[index] = '+';
                        }
                    }

                    return vinString.ToString();
                }
                else
                {
                    return vin;
                }
            }
        }

        /// <summary>
        /// Gets the datapoints from the vehicle info category of the Diagnostic Adapter.
        /// </summary>
        /// <returns>Datapoint list.</returns>
        public IList<Datapoint> GetVehicleInfoDatapoints()
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            foreach (Module module in this.XvdsClient.Modules.Where(o => o.NeedsGuiSupport))
            {
                IList<Category> categories = module.GetCategories(CategoryType.MonitorValue, true);
                foreach (Category vehicleInfoCategory in categories)
                {
                    // Category prefix "Vehicle Info" is matched case-sensitively and includes the
                    // space.
                    if (vehicleInfoCategory.SymbolicName.StartsWith(
                        "Vehicle Info",
                        StringComparison.Ordinal))
                    {
                        IList<Datapoint> datapointsPerCategory = vehicleInfoCategory.GetDatapoints(DatapointAttributes.Value | DatapointAttributes.ValueWithUnit, true, true);
                        datapoints.AddRange(datapointsPerCategory);
                    }
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Get the health report from the health report vehicle app command.
        /// </summary>
        /// <returns>Full path to the health report.</returns>
        public string GenerateHealthReport()
        {
            // Blocks a pending disconnect while reports are generated, so the modules stay
            // reachable until the matching decrement.
            ConnectionService.IncrementBlockPendingDisconnectLatch();
            StringBuilder healthReportFilename = new StringBuilder(260);
            // The mutex is named, so it is shared with any other process that opens the same name;
            // it is created lazily on the first report.
            if (vehicleHealthReportUploadMutex == null)
            {
                vehicleHealthReportUploadMutex = new MutexEx(false, "VehicleHealthReportsUploadMutex");
            }

            // Report creation is serialized with uploads of vehicle health reports.
            vehicleHealthReportUploadMutex.WaitOne();

            HealthReport = null;

            // Process all engine modules.
            CreateEngineHealthReports(healthReportFilename);

            // Process the other modules.
            CreateNonEngineHealthReports(healthReportFilename);

            // If report creation throws, the mutex and the disconnect latch are not released.
            vehicleHealthReportUploadMutex.ReleaseMutex();
            ConnectionService.DecrementBlockPendingDisconnectLatch();

            // Null when no module produced an existing report file; otherwise the path from the
            // last module that succeeded.
            return HealthReport;
        }

        /// <summary>
        /// Disposes the class.
        /// </summary>
        public void Dispose()
        {
            // The mutex exists only after a first report was generated.
            if (vehicleHealthReportUploadMutex != null)
            {
                vehicleHealthReportUploadMutex.Close();
            }
        }

        /// <summary>
        /// Determine if the specified module is an engine module.
        /// </summary>
        /// <param name="module">Module to check.</param>
        /// <returns>True if the module is an engine module.</returns>
        private static bool IsEngineModule(Module module)
        {
            // ECM.
            if (module.Protocol == Protocol.Obd2Family)
            {
                // Every module on the OBD2 family protocol counts as an engine module whatever its
                // ECU id.
                return true;
            }

            // ADVAN diesel Bosch.
            else if ((module.EcuId == 0) && (module.Protocol == Protocol.Sae_J1939))
            {
                return true;
            }

            // ADVAN diesel Cumins. Uses address 0x01 for J1939.
            else if (module.EcuId == 1 && module.Protocol == Protocol.Sae_J1939)
            {
                // On J1939, ECU id 0 and 1 both count as engine modules.
                return true;
            }

            // Pathfinder, ADVAN diesel Cummíns.
            else if ((module.EcuId == 0x80) && (module.Protocol == Protocol.SaeJ1850CanMaster))
            {
                return true;
            }

            // Jake Brakes
            else if ((module.EcuId == 0xAF) && (module.Protocol == Protocol.SaeJ1850CanMaster))
            {
                return true;
            }

            // Onboard
            else if ((module.EcuId == 0) && (module.Protocol == Protocol.NovaCan))
            {
                return true;
            }
            else if ((module.EcuId == 0x7E0) && (module.Protocol == Protocol.NovaCan))
            {
                return true;
            }
            else if ((module.EcuId == 0) && (module.Protocol == Protocol.CotCan))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// populates the engine health report.
        /// </summary>
        /// <param name="healthReportFilename">string builder to return the report to.</param>
        private void CreateEngineHealthReports(StringBuilder healthReportFilename)
        {
            // One builder is reused for every module; each command call writes the file name into
            // it.
            foreach (Module module in this.XvdsClient.Modules.Where(m => m.NeedsGuiSupport))
            {
                if (IsEngineModule(module))
                {
                    bool healthReportAllowed = false;

                    XvdsResult result = module.RunVehicleAppCommand(VehicleAppCommand.GetHealthReport, healthReportFilename, ref healthReportAllowed);

                    // Any engine module that fails clears HealthReport, so only the last engine
                    // module decides the engine result.
                    if (result == XvdsResult.Ok && healthReportAllowed && healthReportFilename.Length > 0 && File.Exists(healthReportFilename.ToString()))
                    {
                        HealthReport = healthReportFilename.ToString();
                    }
                    else
                    {
                        HealthReport = null;
                    }
                }
            }
        }

        /// <summary>
        /// populates the all non-engine health report.
        /// </summary>
        /// <param name="healthReportFilename">string builder to return the report to.</param>
        private void CreateNonEngineHealthReports(StringBuilder healthReportFilename)
        {
            foreach (Module module in this.XvdsClient.Modules.Where(m => m.NeedsGuiSupport))
            {
                if (!IsEngineModule(module))
                {
                    bool healthReportAllowed = false;

                    XvdsResult result = module.RunVehicleAppCommand(VehicleAppCommand.GetHealthReport, healthReportFilename, ref healthReportAllowed);

                    // Unlike the engine pass, a failing non-engine module leaves the current
                    // HealthReport unchanged.
                    if (result == XvdsResult.Ok)
                    {
                        if (healthReportAllowed && healthReportFilename.Length > 0 && File.Exists(healthReportFilename.ToString()))
                        {
                            HealthReport = healthReportFilename.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries to retrieve the VIN number from all available modules.
        /// </summary>
        /// <returns>The VIN number if it could be retrieved, null otherwise.</returns>
        public string GetVin()
        {
            StringBuilder vinBuilder = new StringBuilder(255);
            // Modules are asked in order and the first VIN found wins.
            foreach (Module mod in this.XvdsClient.Modules)
            {
                // Prefer the VIN datapoint when it holds a valid value.
                Datapoint vinPoint = mod.GetDatapoint(Udi.Diagnostics_Vin);
                if (vinPoint != null)
                {
                    vinPoint.UpdateAttributes(DatapointAttributes.Value);
                    // A datapoint without a valid value falls through to the vehicle app command
                    // for the same module.
                    if (vinPoint.IsValidValue)
                    {
                        return vinPoint.Value;
                    }
                }

                // Otherwise ask the module through the vehicle app command.
                XvdsResult result = mod.RunVehicleAppCommand(VehicleAppCommand.GetVin, vinBuilder);
                // The buffer is cleared on failure so partial output is not returned as a VIN and
                // does not carry over to the next module.
                if (result != XvdsResult.Ok)
                {
                    vinBuilder.Remove(0, vinBuilder.Length);
                }

                if (vinBuilder.Length > 0)
                {
                    return vinBuilder.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Manages the connection type changed.
        /// </summary>
        /// <param name="sender">C# sender.</param>
        /// <param name="e">C# EventArgs.</param>
        private void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            // Only a change to Disconnected clears the selection and starts logging.
            if (this.ConnectionService.ConnectionType == ConnectionType.Disconnected)
            {
                this.SelectedDataCategory = null;
                if (this.Settings.LogVehicleInfo)
                {
                    // Logging runs on a pool thread so the disconnect handler returns without
                    // waiting for file I/O.
                    ThreadPool.QueueUserWorkItem(LogVehicleInfoThread);
                }
            }
        }

        /// <summary>
        /// Writes vehicle info datapoints to a file.
        /// </summary>
        /// <param name="state">Thread state.</param>
        private void LogVehicleInfoThread(object state)
        {
            StreamWriter outputFile = null;
            Category category = null;

            try
            {
                FileInfo fileInfo = new FileInfo(VehicleInfoLogPath);
                // Once the file reaches the configured maximum size it is deleted and the log
                // starts again from an empty file.
                if (fileInfo.Exists && (fileInfo.Length >= this.Settings.LogVehicleInfoMaxFileSize))
                {
                    // Create a new file through deletion if the old one is too big.
                    fileInfo.Delete();
                }

                outputFile = fileInfo.AppendText();
                // A blank line separates this entry from earlier ones; an empty file gets no
                // leading blank line.
                if (outputFile.BaseStream.Length > 0)
                {
                    // Avoid an initial empty line.
                    outputFile.WriteLine();
                }

                string currentDateAndTime = DateTime.Now.ToString();
                outputFile.WriteLine(currentDateAndTime);

                // Datapoints are grouped by module and category, so a header is written only when
                // that name changes.
                IList<Datapoint> datapoints = this.GetVehicleInfoDatapoints();
                string categoryName;
                string lastCategoryName = null;
                foreach (Datapoint datapoint in datapoints)
                {
                    category = datapoint.Category;
                    categoryName = string.Format("{0} - {1}", datapoint.Module.Name, category.ApplicationName);

                    if ((categoryName != lastCategoryName))
                    {
                        lastCategoryName = categoryName;
                        outputFile.WriteLine(
                            categoryName.ToUpper(CustomResourceManager.Instance.Culture));
                    }

                    // Printing UDI is not needed as the system info is in the beginning of the log file.
                    // Printing the short description is not needed as we reformat it.
                    string vehicleInfoLine =
                        string.Format("{0}: {1}", datapoint.LongDescription, datapoint.ValueWithUnit);
                    outputFile.WriteLine(vehicleInfoLine);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The writer is closed on every path so the file handle is released even after an
                // exception.
                if (outputFile != null)
                {
                    outputFile.Close();
                }
            }
        }
    }
}
