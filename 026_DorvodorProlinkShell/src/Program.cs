/*
 * Prepares the device and starts the shell, with its main form, in full-screen mode. Main holds a
 * named mutex for the whole run, so a second launch only shows an error. The first launch sets the
 * static ScanMode from the command line, registers settings and culture, rewrites registry state
 * for WLAN profiles and touch input, and then starts the application. AddServices loads the proxy
 * provider, registers most services to be created on first request, and then uses the printer and
 * network adapter services it has just registered. Proxy settings are applied again, in the same
 * steps, each time the provider reports a save.
 */
namespace Dorvodor.Prolink.Shell
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Dorvodor.CE.Drawing;
    using Dorvodor.CE.Net;
    using static Dorvodor.CE.Net.CM;
    using Dorvodor.CE.Threading;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.PluginSupport;
    using Dorvodor.IQ.Urs;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Strings = Dorvodor.Prolink.Common.Strings;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Main.Services;
    using Dorvodor.Prolink.Shell.Services;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Dorvodor.Prolink.Shell.Dialogs;
    using System.Threading;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
    internal class Program : SmartClientApplication<MainForm>
    {
        #region Constants

        private const string TraceFile = @"\Hard Disk\Dorvodor\xvds\ProlinkIQ2.txt";
        /// <summary>
        /// The registry key and the profile folder name the same interface. CleanWlanProfiles
        /// compares the ProfileList under the key with the .xml files in the folder.
        /// </summary>
        private const string WlanProfilesKey = @"Software\Microsoft\Wlansvc\Interfaces\{1675232F-7A7A-6B9C-3ED9-79A9DBD7BC6D}";
        private const string WlanProfilesPath = @"\Windows\Wlan\CommonAppData\Microsoft\Wlansvc\Profiles\Interfaces\{1675232F-7A7A-6B9C-3ED9-79A9DBD7BC6D}\";

        #endregion //Constants

        #region Variables

        /// <summary>
        /// The mutex name is built from the product name, so a second process of the same product
        /// sees that the name is already held.
        /// </summary>
        private static MutexEx mutex;
        /// <summary>
        /// The crash report thread signals this once the form closes, and the unhandled exception
        /// handler waits on it. It is auto-reset, so each wait consumes one close.
        /// </summary>
        private static AutoResetEvent crashReportFormClosed = new AutoResetEvent(false);

        #endregion //Variables

        #region Properties

        /// <summary>
        /// Only ParseCommandLine sets this, and it starts from Vin. If several mode switches are
        /// given, the last one wins: "-auto -manual" gives Manual.
        /// </summary>
        public static AutoIdScanMode ScanMode { get; set; }

        #endregion //Properties
        #region Methods

        /// <summary>
        /// Order matters here. The crash handler is attached first, so later startup failures reach
        /// the crash report. Culture is set before any localized text is shown. The control colour
        /// set before Start is put back once Start returns.
        /// </summary>
        [MTAThread]
        private static void Main(string[] args)
        {
            // newMutex false means another process already holds the name, so only the
            // already-running message is shown. The mutex is disposed when Main leaves this block.
            using (mutex = new MutexEx(false, ApplicationEx.ProductName + "Mutex", out bool newMutex))
            {
                if (newMutex)
                {
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                    ParseCommandLine(args);

                    // The same Settings instance supplies the language below and is registered as
                    // ISettings for services resolved later.
                    var settings = new Settings();
                    RootWorkItem.Services.Add<ISettings>(settings);

                    // The resource manager, the shared Strings resources and this assembly's
                    // resources all get the culture chosen from settings, so every localized text
                    // uses one language.
                    CustomResourceManager.Instance.CallingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    CustomResourceManager.Instance.Culture = CustomResourceManager.Instance.GetCulture(settings.Language);
                    Strings.Culture = CustomResourceManager.Instance.Culture;
                    Properties.Resources.Culture = CustomResourceManager.Instance.Culture;

                    // HTTPS support is registered here. UpdateProxySettings, run from AddServices,
                    // later passes the proxy to the same class.
                    RebexHttps.Register();
                    CleanWlanProfiles();
                    // The name combines the activation product ID and serial number; see
                    // GetDeviceName for the format and the fallbacks.
                    IqRegistry.DeviceName = GetDeviceName();
                    MapMouseEventsToTouchGestures();
                    // The local machine registry is flushed after the WLAN and touch input writes
                    // above.
                    RegistryHelper.Flush(RegistryHandle.LocalMachine);

                    FullScreenEngine fullScreenEngine = new FullScreenEngine();
                    fullScreenEngine.EnableFullScreen();
                    // White is the control colour while the application runs; the system value is
                    // restored after Start returns.
                    SystemColorsHelper.Control = Color.White;
                    Program program = new Program();
                    program.Start();
                    SystemColorsHelper.Control = SystemColors.Control;
                }
                else
                {
                    // The product name is formatted into the localized already-running text using
                    // the invariant culture.
                    string message = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        Strings.Program_ApplicationAlreadyRunning,
                        ApplicationEx.ProductName);
                    MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
        }

        /// <summary>
        /// Shows the crash report and blocks the thread that raised the exception until the user
        /// closes the report, so the handler does not return before the report has been seen.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;

            // The form runs modally on its own thread. The Set after ShowDialog returns is what
            // releases the WaitOne below.
            var thread = new Thread(new ThreadStart(() =>
            {
                CrashReportForm crashReportForm = new CrashReportForm(ex);
                crashReportForm.ShowDialog();
                crashReportFormClosed.Set();
            }));

            thread.Start();

            crashReportFormClosed.WaitOne();
        }
        /// <summary>
        /// Maps each recognized switch to a ScanMode, comparing ordinally and ignoring case.
        /// Unknown arguments are ignored. The demo, list and HMMWV switches check installed
        /// applications or the kit type, and can fall back to NoScan.
        /// </summary>
        private static void ParseCommandLine(string[] args)
        {
            ScanMode = AutoIdScanMode.Vin;
            foreach (string s in args)
            {
                if (string.Compare(s, "-manual", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ScanMode = AutoIdScanMode.Manual;
                }
                else if (string.Compare(s, "-auto", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ScanMode = AutoIdScanMode.Auto;
                }
                else if (string.Compare(s, "-demo", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // As for the Demo Mode button, the demo application must be installed.
                    if (ActivationCodeManager.GetInstalledApplication(ApplicationId.EngineDemoMode) == null)
                    {
                        // Without the demo application the user is told, and no scan mode is used.
                        MessageBoxEx.Show(Strings.DemoAppNotInstalled, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ScanMode = AutoIdScanMode.NoScan;
                    }
                    else
                    {
                        ScanMode = AutoIdScanMode.Demo;
                    }
                }
                else if (string.Compare(s, "-lmt", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // As for the Select from List button: without the LMT application, the OBDII
                    // application alone scans OBDII or, once expired, is refused; with neither,
                    // nothing is scanned. With it, the list needs application 21 to be valid;
                    // else only a valid OBDII application after an expired LMT scans.
                    VehicleApplication lmtApplication = ActivationCodeManager.GetInstalledApplicationByMake("LMT");
                    VehicleApplication obd2Application = ActivationCodeManager.GetInstalledApplicationByMake("OBDII");
                    if (lmtApplication != null)
                    {
                        bool listValid;
                        // AutoId is registered only long enough to check application 21, then
                        // unregistered and disposed.
                        using (AutoId autoId = new AutoId())
                        {
                            autoId.Register();
                            listValid = autoId.IsApplicationValid((short)21);
                            autoId.Unregister();
                        }
                        if (listValid)
                        {
                            ScanMode = AutoIdScanMode.ListScan;
                        }
                        else if (lmtApplication.IsExpired && obd2Application != null && !obd2Application.IsExpired)
                        {
                            ScanMode = AutoIdScanMode.Obd2WorkflowOnly;
                        }
                        else
                        {
                            // This fallback shows no message, unlike the expired OBDII case below.
                            ScanMode = AutoIdScanMode.NoScan;
                        }
                    }
                    else if (obd2Application == null)
                    {
                        // With neither application installed, the result is NoScan and no message
                        // is shown.
                        ScanMode = AutoIdScanMode.NoScan;
                    }
                    else if (obd2Application.IsExpired)
                    {
                        MessageBoxEx.Show(Strings.NoLmtInstalledOBD2Expired, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ScanMode = AutoIdScanMode.NoScan;
                    }
                    else
                    {
                        ScanMode = AutoIdScanMode.Obd2WorkflowOnly;
                    }
                }
                else if (string.Compare(s, "-hmmwv", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // As for the HMMWV button, which shows only on a military kit.
                    ScanMode = ProductBitsHelper.IsMilitaryKit ? AutoIdScanMode.HmmwvManualList : AutoIdScanMode.NoScan;
                }
            }
        }

        /// <summary>
        /// Order matters. The proxy provider must be registered before UpdateProxySettings, which
        /// reads it back from the services. IPrinterSettings and INetworkAdapterService must be
        /// registered before the two helpers at the end, which fetch them. The base implementation
        /// runs last.
        /// </summary>
        public override void AddServices()
        {
            IqProxyProvider iqProxyProvider = new IqProxyProvider();
            // Load reads the saved proxy before the first apply. SettingsSaved then reapplies it
            // after each later save.
            iqProxyProvider.Load();
            iqProxyProvider.SettingsSaved += IqProxy_SettingsSaved;

            RootWorkItem.Services.Add<IIqProxyProvider>(iqProxyProvider);
            UpdateProxySettings();

            // AddOnDemand registrations are created on first request, whereas AddNew below creates
            // its instance at once.
            RootWorkItem.Services.AddOnDemand<ApplicationService>();

            // Main Prolink Services
            RootWorkItem.Services.AddOnDemand<ActivationCodeManagerService, IActivationCodeManagerService>();
            RootWorkItem.Services.AddOnDemand<DevicePowerService, IDevicePowerService>();
            RootWorkItem.Services.AddOnDemand<AccessPointService, IAccessPointService>();
            RootWorkItem.Services.AddOnDemand<NetworkAdapterService, INetworkAdapterService>();
            RootWorkItem.Services.AddOnDemand<SignalStrengthService, ISignalStrengthService>();
            RootWorkItem.Services.AddOnDemand<StorageCardService, IStorageCardService>();
            RootWorkItem.Services.AddOnDemand<MessageDialogService, IMessageDialogService>();
            RootWorkItem.Services.AddOnDemand<OwnerSettings, IOwnerSettings>();
            RootWorkItem.Services.AddOnDemand<PrinterSettings, IPrinterSettings>();
            RootWorkItem.Services.AddOnDemand<RepairConnectSettings, IRepairConnectSettings>();

            RootWorkItem.Services.AddOnDemand<LocalManifestDiscoveryService, ILocalManifestDiscoveryService>();
            RootWorkItem.Services.AddOnDemand<RemoteManifestDiscoveryService, IRemoteManifestDiscoveryService>();
            RootWorkItem.Services.AddOnDemand<SoftwareUpdateService, ISoftwareUpdateService>();
            RootWorkItem.Services.AddOnDemand<InstallerService, IInstallerService>();
            RootWorkItem.Services.AddOnDemand<UninstallerService, IUninstallerService>();
            RootWorkItem.Services.AddOnDemand<DeviceStatusService, IDeviceStatusService>();
            RootWorkItem.Services.AddOnDemand<SoftwareRegistrationService, ISoftwareRegistrationService>();
            RootWorkItem.Services.AddOnDemand<PrintReportService, IPrintReportService>();

            RootWorkItem.Services.AddOnDemand<NetSupportService, INetSupportService>();
            RootWorkItem.Services.AddOnDemand<RepairConnectService, IRepairConnectService>();
            RootWorkItem.Services.AddOnDemand<CheckInternetService, ICheckInternetService>();
            RootWorkItem.Services.AddOnDemand<LoanerService, ILoanerService>();
            RootWorkItem.Services.AddOnDemand<LockService, ILockService>();
            RootWorkItem.Services.AddOnDemand<TroubleshootingTipsService, ITroubleshootingTipsService>();
            RootWorkItem.Services.AddOnDemand<ManifestData, IManifestData>();
            RootWorkItem.Services.AddOnDemand<VehicleApplicationService, IVehicleApplicationService>();
            RootWorkItem.Services.AddOnDemand<VehicleSummaryReportCleanupService, IVehicleSummaryReportCleanupService>();
            RootWorkItem.Services.AddOnDemand<VehicleSummaryReportUploadService, IVehicleSummaryReportUploadService>();
            RootWorkItem.Services.AddOnDemand<TutorialVideoData, ITutorialVideoData>();
            RootWorkItem.Services.AddOnDemand<VideoDownloadService, IVideoDownloadService>();
            RootWorkItem.Services.AddOnDemand<CrashReportDialogService, ICrashReportDialogService>();
            RootWorkItem.Services.AddOnDemand<LogService, ILogService>();


            // IQ Account Services
            RootWorkItem.Services.AddOnDemand<AccountServiceWrapper, IAccountServiceWrapper>();
            RootWorkItem.Services.AddOnDemand<DeviceServiceWrapper, IDeviceServiceWrapper>();
            RootWorkItem.Services.AddOnDemand<VehicleSummaryServiceWrapper, IVehicleSummaryServiceWrapper>();
            RootWorkItem.Services.AddOnDemand<M1AuthSettings, IM1AuthSettings>();
            RootWorkItem.Services.AddOnDemand<SecureGatewayService, ISecureGatewayService>();

            // New Instance services
            RootWorkItem.Services.AddNew<LogInstallationService, ILogInstallationService>();

            AddPdfPrinterIfRequired();
            
            DisableNetworkAdaptersIfRequired();
            base.AddServices();
        }
        /// <summary>
        /// Rewrites ProfileList as exactly the profile names that have an .xml file, then deletes
        /// the registry subkey of each listed name that has no file. For example, files A.xml and
        /// C.xml with a ProfileList of {A, B} give a list of {A, C}, and the Profiles\B subkey is
        /// deleted. Empty entries are dropped without a delete. Failures inside the try are
        /// swallowed.
        /// </summary>
        private static void CleanWlanProfiles()
        {
            var stale = new List<string>();
            var good = GetGoodWlanProfiles();
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(WlanProfilesKey, true);
                if (key != null)
                {
                    var profiles = (string[])key.GetValue("ProfileList");
                    if (profiles != null)
                    {
                        foreach (var profile in profiles)
                        {
                            if (!string.IsNullOrEmpty(profile) && !good.Contains(profile))
                            {
                                stale.Add(profile);
                            }
                        }
                    }
                    // This is written even when ProfileList was missing; the list then holds every
                    // profile file name found.
                    key.SetValue("ProfileList", good.ToArray(), RegistryValueKind.MultiString);
                    key.Flush();
                    // The key is closed before the subkeys under it are deleted.
                    key.Close();
                    foreach (var profile in stale)
                    {
                        var keyPath = WlanProfilesKey + @"\Profiles\" + profile;
                        // Each deletion is tried on its own, so one failure does not stop the
                        // rest.
                        try
                        {
                            Registry.LocalMachine.DeleteSubKeyTree(keyPath);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    RegistryHelper.Flush(RegistryHandle.LocalMachine);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }
        /// <summary>
        /// Returns the .xml file names in the profile folder, without the extension. A missing
        /// folder gives an empty list, which makes CleanWlanProfiles empty ProfileList. Names are
        /// later matched to registry entries case-sensitively.
        /// </summary>
        private static List<string> GetGoodWlanProfiles()
        {
            var result = new List<string>();
            try
            {
                var paths = Directory.GetFiles(WlanProfilesPath, "*.xml");
                foreach (var path in paths)
                {
                    var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                    result.Add(fileName);
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            return result;
        }
        /// <summary>
        /// Either value is replaced with zero when LastResult reports an error right after it is
        /// read. Example: product 3 and serial 42 give NEXPL2_03_00042, and a failed serial read
        /// gives NEXPL2_03_00000.
        /// </summary>
        private static string GetDeviceName()
        {
            int productId = (int)ActivationCodeManager.ProductId;
            if (ActivationCodeManager.LastResult != ActivationCodeManagerResult.NoError)
            {
                productId = 0;
            }

            int serialNumber = ActivationCodeManager.SerialNumber;
            if (ActivationCodeManager.LastResult != ActivationCodeManagerResult.NoError)
            {
                serialNumber = 0;
            }
            return string.Format("NEXPL2_{0:00}_{1:00000}", productId, serialNumber);
        }
        private static void IqProxy_SettingsSaved(object sender, EventArgs e)
        {
            UpdateProxySettings();
        }
        /// <summary>
        /// Applies the provider's current proxy to the HTTPS class, the .NET global proxy and each
        /// connection, then sets the retain flag and flushes the registry. It runs at startup and
        /// after every save.
        /// </summary>
        private static void UpdateProxySettings()
        {
            IIqProxyProvider iqProxyProvider = RootWorkItem.Services.Get<IIqProxyProvider>();
            IIqProxy iqProxy = iqProxyProvider.GetProxy();

            RebexHttps.SetProxy(iqProxy);
            SetGlobalProxy(iqProxy);
            SetSystemProxy(iqProxy);
            RetainSystemProxySettings();
            RegistryHelper.Flush(RegistryHandle.LocalMachine);
        }
        private static void SetGlobalProxy(IIqProxy proxy)
        {
            // No proxy, or a proxy without an address, selects the empty proxy, so requests go
            // direct.
            GlobalProxySelection.Select = proxy?.Address == null ? GlobalProxySelection.GetEmptyWebProxy() : proxy.GetWebProxy();
        }
        /// <summary>
        /// Clearing deletes the HTTP proxy from every connection name. Setting applies it to every
        /// candidate connection except unnamed ones and those whose name contains Loopback. A
        /// MissingMethodException is ignored; other exceptions propagate.
        /// </summary>
        private static void SetSystemProxy(IIqProxy proxy)
        {
            try
            {
                using (ProxyClient proxyClient = new ProxyClient())
                {
                    if (proxy == null || proxy.Address == null)
                    {
                        string[] connections = proxyClient.GetConnectionNames();
                        foreach (string connection in connections)
                        {
                            proxyClient.DeleteProxy(connection, ProxyType.Http);
                        }
                    }
                    else
                    {
                        string username = null;
                        string password = null;
                        if (proxy.Credentials != null)
                        {
                            username = $"{proxy.Credentials.Domain}\\{proxy.Credentials.UserName}";
                            password = proxy.Credentials.Password;
                        }
                        // The port is narrowed to short, so 8080 stays 8080 while ports above
                        // 32767 wrap to negative values.
                        ProxyInfo proxyInfo = new ProxyInfo
                        {
                            Password = password,
                            Port = (short)proxy.Address.Port,
                            Server = proxy.Address.Host,
                            Username = username
                        };
                        using (ConnectionManagerSession connectionManagerSession = new ConnectionManagerSession())
                        {
                            List<CM_CONNECTION_DETAILS> connectionDetails = connectionManagerSession.GetCandidateConnections();
                            foreach (CM_CONNECTION_DETAILS connectionDetail in connectionDetails)
                            {
                                if (!string.IsNullOrEmpty(connectionDetail.szName) && !connectionDetail.szName.Contains("Loopback"))
                                {
                                    proxyClient.SetProxy(connectionDetail.szName, ProxyType.Http, proxyInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch (MissingMethodException)
            {
            }
        }
        /// <summary>
        /// Sets RetainProxySettings to 1 under the Internet Explorer key. Any failure is rethrown
        /// to the caller of UpdateProxySettings.
        /// </summary>
        private static void RetainSystemProxySettings()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer", true);
                key.SetValue("RetainProxySettings", 1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }
        /// <summary>
        /// Sets PromoteMouseInputToTouchInput to 1 under GWE user input. A missing key is skipped;
        /// other failures are rethrown into Main.
        /// </summary>
        private static void MapMouseEventsToTouchGestures()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(@"System\GWE\UserInput", true);
                if (key != null)
                {
                    key.SetValue("PromoteMouseInputToTouchInput", 1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }
        /// <summary>
        /// Adds a save-to-file PDF printer at the top of the list when none is saved.
        /// SingleOrDefault throws if more than one PDF printer is already saved.
        /// </summary>
        private static void AddPdfPrinterIfRequired()
        {
            var printerSettings = RootWorkItem.Services.Get<IPrinterSettings>();
            printerSettings.Load();
            var savedToFilePrinter = printerSettings.Printers.SingleOrDefault(p => p.Driver == (int)Dorvodor.IQ.Reporting.PrinterType.Pdf);
            if (savedToFilePrinter == null)
            {
                // IsDefault is computed before the insert, so a count of 0 means the new printer
                // will be the only one and becomes the default.
                var printer = new Printer()
                {
                    Driver = (int)Dorvodor.IQ.Reporting.PrinterType.Pdf,
                    IsDefault = (printerSettings.Printers.Count == 0),
                    Name = Strings.SaveToFile,
                    Port = (int)Dorvodor.IQ.Reporting.PrinterType.Pdf,
                };
                printerSettings.Printers.Insert(0, printer);
                printerSettings.Save();
            }
        }
        /// <summary>
        /// Treats each value name under Comm\NdisPower as an adapter name and disables the adapters
        /// whose value equals AdapterState.Disabled. A missing value reads as 0. A missing key
        /// skips everything, and any exception silently stops the remaining checks.
        /// </summary>
        private static void DisableNetworkAdaptersIfRequired()
        {
            var service = RootWorkItem.Services.Get<INetworkAdapterService>();
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(@"Comm\NdisPower");
                if (key != null)
                {
                    var valueNames = key.GetValueNames();
                    if (valueNames != null)
                    {
                        foreach (var valueName in valueNames)
                        {
                            var value = Convert.ToInt32(key.GetValue(valueName, 0));
                            if (value == (int)AdapterState.Disabled)
                            {
                                service.DisableAdapter(valueName);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        #endregion //Methods
    }
}
