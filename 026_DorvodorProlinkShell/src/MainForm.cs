/*
 * Main shell window. The constructor creates the diagnostic client, snapshot recorder, GUI
 * extension service, connection service and scan service, and wires their events. OnLoad registers
 * these as root work item services, shows the title bar, navigates to the Scan view and starts the
 * background services. The services that need the network start once: either when the Internet
 * status reports connected, or when a thread-pool wait ends because an adapter connected or ninety
 * seconds passed. Service events are marshalled onto the UI thread with Invoke, and most of them
 * enable or disable the header workspace.
 */
using System;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using Renrizo.RepairConnect.Sdk.ServiceProxy;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Shell.Dialogs;
using Dorvodor.Prolink.Shell.Services;
using Dorvodor.Prolink.Shell.Views;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell
{
    internal class MainForm : ProlinkForm
    {
        private const int IqWebServiceTimeout = 30000;
        /// <summary>
        /// Ninety seconds in milliseconds. This is the longest WaitForConnectedAdapterThread waits
        /// for an adapter before it starts the network services anyway.
        /// </summary>
        private const int NinetySeconds = 90000;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the title bar view. It is registered as "workspace:Header", and disabling it
        /// blocks title bar input while a connection, test or recording is active.
        /// </summary>
        private DeckWorkspace deckWorkspaceHeader;
        /// <summary>
        /// Registered as "workspace:Body". NavigationWorkflow shows each navigated view here.
        /// </summary>
        private DeckWorkspace deckWorkspaceBody;

        private readonly ISettings settings;
        private readonly IDeviceStatusService deviceStatusService;
        /// <summary>
        /// Copied from Program.ScanMode in OnLoad, but forced to RPAScan when the product is RmPro.
        /// </summary>
        private AutoIdScanMode scanMode;
        private TaskDialogService taskDialogService;
        private XvdsClient xvdsClient;
        private SnapshotRecorder snapshotRecorder;
        private GuiExtensionService guiExtensionService;
        private ConnectionService connectionService;
        private ScanVehicleService scanVehicleService;
        /// <summary>
        /// Starts unsignaled. Either adapter-connected handler sets it to wake
        /// WaitForConnectedAdapterThread early.
        /// </summary>
        private AutoResetEvent delayNetworkServicesEvent;
        /// <summary>
        /// Guards StartInternetDependentServices so that the wait thread and the Internet status
        /// handler start the group only once between them.
        /// </summary>
        private bool internetDependentServicesStarted;
        /// <summary>
        /// Once set, MigrationToUrsRequired returns false for the rest of this process's life.
        /// </summary>
        bool migrateToUrsOneShot;
        /// <summary>
        /// Read from IOwnerSettings in OnLoad. It may be null, which MigrationToUrsRequired checks.
        /// </summary>
        private Owner owner;

        /// <summary>
        /// Disposes the recorder and client created in the constructor before the designer
        /// components and the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                snapshotRecorder.Dispose();
                xvdsClient.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.deckWorkspaceHeader = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.deckWorkspaceBody = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.SuspendLayout();
            // deckWorkspaceHeader
            resources.ApplyResources(this.deckWorkspaceHeader, "deckWorkspaceHeader");
            this.deckWorkspaceHeader.Name = "deckWorkspaceHeader";
            this.deckWorkspaceHeader.TabStop = false;
            // deckWorkspaceBody
            resources.ApplyResources(this.deckWorkspaceBody, "deckWorkspaceBody");
            this.deckWorkspaceBody.Name = "deckWorkspaceBody";
            this.deckWorkspaceBody.TabStop = false;
            // MainForm
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.deckWorkspaceBody);
            this.Controls.Add(this.deckWorkspaceHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Runs before OnLoad. ISettings, IDeviceStatusService, ILogService, the activation code
        /// manager and the secure gateway must already be registered in RootWorkItem, because they
        /// are fetched here.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Creates the recordings and reports folders before any service that could write to
            // them is built.
            CreateApplicationDirectories();

            WindowState = FormWindowState.Maximized;

            delayNetworkServicesEvent = new AutoResetEvent(false);

            taskDialogService = new TaskDialogService();
            settings = RootWorkItem.Services.Get<ISettings>();
            deviceStatusService = RootWorkItem.Services.Get<IDeviceStatusService>();
            var logService = RootWorkItem.Services.Get<ILogService>();
            var activationCodeManagerService = RootWorkItem.Services.Get<IActivationCodeManagerService>();
            var secureGatewayService = RootWorkItem.Services.Get<ISecureGatewayService>();

            xvdsClient = new XvdsClient();
            // The client's language follows the UI culture as a two-letter code, for example "en".
            xvdsClient.Language = CustomResourceManager.Instance.Culture.TwoLetterISOLanguageName;
            // Calibration, datapoint and fault-code logging are all switched by the single
            // settings.Logging flag.
            xvdsClient.LogSettings.LogCalibrations = settings.Logging;
            xvdsClient.LogSettings.LogDatapoints = settings.Logging;
            xvdsClient.LogSettings.LogFaultCodes = settings.Logging;
            xvdsClient.LogSettings.LogPath = Paths.Logs;
            xvdsClient.LogSettings.MaxLogFileSize = settings.MaxLogFileSize;
            xvdsClient.GeneralMessageReceived += new GeneralMessageReceivedEventHandler(xvdsClient_GeneralMessageReceived);
            xvdsClient.GenericDataInputMessageReceived += new GenericDataInputMessageReceivedEventHandler(xvdsClient_GenericDataInputMessageReceived);
            xvdsClient.GenericMessageReceived += new GenericMessageReceivedEventHandler(xvdsClient_GenericMessageReceived);

            snapshotRecorder = new SnapshotRecorder();
            snapshotRecorder.RecordingStarted += new SnapshotRecordingStartedEventHandler(snapshotRecorder_RecordingStarted);
            snapshotRecorder.RecordingStopped += new SnapshotRecordingStoppedEventHandler(snapshotRecorder_RecordingStopped);

            guiExtensionService = new GuiExtensionService(logService);
            guiExtensionService.TestEnded += new EventHandler(guiExtensionService_TestEnded);
            guiExtensionService.TestStarted += new EventHandler(guiExtensionService_TestStarted);

            // The connection service shares the same client instance whose events this form
            // handles.
            connectionService = new ConnectionService(xvdsClient, settings, logService, activationCodeManagerService, secureGatewayService);
            connectionService.ConnectionTypeChanged += new EventHandler(connectionService_ConnectionTypeChanged);
            connectionService.VehiclePendingDisconnect += new EventHandler(connectionService_VehiclePendingDisconnect);

            deviceStatusService.DeviceStatusRefreshed += new EventHandler(deviceStatusService_DeviceStatusRefreshed);
            scanVehicleService = new ScanVehicleService(settings, logService);

            // Registered last, after InitializeComponent has created both workspaces.
            RootWorkItem.Workspaces.Add(deckWorkspaceHeader, "workspace:Header");
            RootWorkItem.Workspaces.Add(deckWorkspaceBody, "workspace:Body");
        }

        /// <summary>
        /// Runs on a thread-pool thread queued by connectionService_VehiclePendingDisconnect. Every
        /// 100 ms it runs one check synchronously on the UI thread through Invoke. When no module
        /// runs an I/O command and no GUI test is running, the check calls BeginDisconnect and
        /// clears poll. Because poll is captured by the lambda and Invoke waits for it, the loop
        /// ends right after that call. While anything stays busy, polling continues with no limit.
        /// </summary>
        void PollSafeToDisconnect(object state)
        {
            bool poll = true;
            Action action = null;

            while (poll)
            {
                if (action == null)
                {
                    // The lambda is built once and reused on each pass of the loop.
                    action = () =>
                    {
                        // Module state and the test flag are read on the UI thread, inside the
                        // invoked action.
                        if (xvdsClient.Modules.Count(m => m.RunningIOCommand) > 0 ||
                            guiExtensionService.TestRunning)
                        { // Still not safe to disconnect.
                            return;
                        }
                        connectionService.BeginDisconnect();
                        poll = false;
                    };
                }

                Invoke(action);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Called from the constructor. Each folder is created only when it does not already exist.
        /// </summary>
        private static void CreateApplicationDirectories()
        {
            if (!Directory.Exists(Paths.Recordings))
            {
                Directory.CreateDirectory(Paths.Recordings);
            }
            if (!Directory.Exists(Paths.Reports))
            {
                Directory.CreateDirectory(Paths.Reports);
            }
        }

        /// <summary>
        /// Stops the background services before base closing runs. Stop is also called on the
        /// network-dependent services, whether or not StartInternetDependentServices has run.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            RootWorkItem.Services.Get<IVideoDownloadService>().Stop();
            RootWorkItem.Services.Get<ILockService>().Stop();
            RootWorkItem.Services.Get<ILoanerService>().Stop();
            RootWorkItem.Services.Get<ICheckInternetService>().Stop();
            RootWorkItem.Services.Get<ISignalStrengthService>().Stop();
            RootWorkItem.Services.Get<INetworkAdapterService>().Stop();
            RootWorkItem.Services.Get<ISoftwareRegistrationService>().Stop();
            RootWorkItem.Services.Get<ISoftwareUpdateService>().Stop();
            RootWorkItem.Services.Get<ILocalManifestDiscoveryService>().Stop();
            RootWorkItem.Services.Get<IRemoteManifestDiscoveryService>().Stop();
            RootWorkItem.Services.Get<IStorageCardService>().Stop();
            RootWorkItem.Services.Get<IDeviceStatusService>().Stop();
            RootWorkItem.Services.Get<IDevicePowerService>().Stop();

            base.OnClosing(e);
        }

        /// <summary>
        /// Order matters here. The services are registered first, then the views and navigation are
        /// created, then the background services start. The lock and EULA checks come last, so
        /// their dialogs appear over the Scan view.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            scanMode = Program.ScanMode;
            owner = RootWorkItem.Services.Get<IOwnerSettings>().Owner;

            var isDeviceInDock = false;
            // For RmPro, the scan mode is always RPAScan, and the device counts as docked when the
            // client reports external power. For other products, any scan mode other than NoScan
            // counts as docked.
            if (ActivationCodeManager.ProductId == ProductId.RmPro)
            {
                scanMode = AutoIdScanMode.RPAScan;
                isDeviceInDock = xvdsClient.PowerState.PowerSource == PowerSource.ExternalSource;
            }
            else
            {
                isDeviceInDock = scanMode != AutoIdScanMode.NoScan;
            }

            // Registered here so that views and presenters created below can resolve them from
            // RootWorkItem.
            RootWorkItem.Services.Add<ITaskDialogService>(taskDialogService);
            RootWorkItem.Services.Add(xvdsClient);
            RootWorkItem.Services.Add(snapshotRecorder);
            RootWorkItem.Services.Add(guiExtensionService);
            RootWorkItem.Services.Add<IScanVehicleService>(scanVehicleService);
            RootWorkItem.Services.Add<IConnectionService>(connectionService);
            RootWorkItem.Services.AddNew<ModuleService, IModuleService>();

            // Fetches the same ISettings service the constructor stored in the field, and is used
            // for the URLs and EULA checks below.
            var settings = RootWorkItem.Services.Get<ISettings>();
            RootWorkItem.Services.Get<IAccountServiceWrapper>().Url = settings.AccountServiceUrl;
            RootWorkItem.Services.Get<IDeviceServiceWrapper>().Url = settings.DeviceServiceUrl;
            RootWorkItem.Services.Get<IVehicleSummaryServiceWrapper>().Url = settings.VehicleSummaryServiceUrl;

            TitlebarView titlebarView = RootWorkItem.SmartParts.AddNew<TitlebarView>("view:Titlebar");
            TitlebarPresenter titlebarPresenter = new TitlebarPresenter(titlebarView);
            titlebarPresenter.AboutClicked += new EventHandler(titlebarPresenter_AboutClicked);
            RootWorkItem.Items.Add(titlebarPresenter, "presenter:Titlebar");

            deckWorkspaceHeader.Show(titlebarView);

            // NavigationWorkflow is registered with ApplicationController, so every NavigateTo
            // call below and in the handlers shows its view in the body workspace.
            NavigationWorkflow navigation = new NavigationWorkflow(deckWorkspaceBody);
            ApplicationController.Register(navigation);

            RootWorkItem.Services.Get<ApplicationService>().Exit += new EventHandler(ApplicationService_Exit);

            // The start-up scan waits until the EULA is answered (see below).
            scanVehicleService.AutoScanOnStartup = isDeviceInDock && settings.AcceptedEula != null;
            // Example: docked with the EULA already accepted gives AutoScanOnStartup true, and the
            // Scan view scans with this mode.
            scanVehicleService.ScanModeOnStartup = scanMode;
            ApplicationController.NavigateTo("Scan");

            RootWorkItem.Services.Get<IDevicePowerService>().Start();
            RootWorkItem.Services.Get<ISignalStrengthService>().Start();
            RootWorkItem.Services.Get<IStorageCardService>().Start();
            RootWorkItem.Services.Get<ILocalManifestDiscoveryService>().Start();
            RootWorkItem.Services.Get<ILoanerService>().Start();

            // The handler is attached before Start, so a change raised while starting still
            // reaches the handler.
            RootWorkItem.Services.Get<ILockService>().Changed += new EventHandler(LockService_Changed);
            RootWorkItem.Services.Get<ILockService>().Start();

            RootWorkItem.Services.Get<ICheckInternetService>().InternetStatusChanged += new EventHandler(CheckInternetService_InternetStatusChanged);
            RootWorkItem.Services.Get<ICheckInternetService>().Start();

            var networkAdapterService = RootWorkItem.Services.Get<INetworkAdapterService>();

            // Queued before the adapter handlers are attached. Because the event is an
            // AutoResetEvent, a Set that happens before WaitOne leaves it signaled and the wait
            // returns at once.
            ThreadPool.QueueUserWorkItem(WaitForConnectedAdapterThread);
            networkAdapterService.EthernetAdapterConnected += NetworkAdapterService_EthernetAdapterConnected;
            networkAdapterService.WirelessAdapterConnected += NetworkAdapterService_WirelessAdapterConnected;

            networkAdapterService.Start();

            // Old vehicle summary reports are deleted on each start.
            RootWorkItem.Services.Get<IVehicleSummaryReportCleanupService>().DeleteOldVehicleSummaryReports();

            // If the device is already locked at start, the locked message is shown with no
            // buttons.
            if (RootWorkItem.Services.Get<ILockService>().Locked)
            {
                ShowLockedDialog();
            }

            // If the EULA has not been agreed to, display it. The Scan view starts the start-up
            // scan when the EULA's answer returns to it.
            if (settings.AcceptedEula == null)
            {
                ApplicationController.NavigateTo("Eula");
                // Example: docked with no accepted EULA. The earlier assignment gave false, and
                // this line makes it true, so the scan can run once the EULA is answered.
                scanVehicleService.AutoScanOnStartup = isDeviceInDock;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Waits up to ninety seconds, or less if an adapter connects. In either case it starts the
        /// network-dependent services unless the Internet status handler has already done so.
        /// </summary>
        void WaitForConnectedAdapterThread(object state)
        {
            bool signaled = delayNetworkServicesEvent.WaitOne(NinetySeconds);
            if (!internetDependentServicesStarted)
            {
                internetDependentServicesStarted = true;
                StartInternetDependentServices();
            }
        }

        /// <summary>
        /// Starts the services that need network access. It is only called behind the
        /// internetDependentServicesStarted flag.
        /// </summary>
        void StartInternetDependentServices()
        {
            RootWorkItem.Services.Get<ISoftwareRegistrationService>().Start();
            RootWorkItem.Services.Get<ISoftwareUpdateService>().Start();
            RootWorkItem.Services.Get<IRemoteManifestDiscoveryService>().Start();
            RootWorkItem.Services.Get<IDeviceStatusService>().Start();
            RootWorkItem.Services.Get<IVehicleSummaryReportUploadService>().Start();
            RootWorkItem.Services.Get<IVideoDownloadService>().Start();
        }

        /// <summary>
        /// Shown with MessageDialogButtons.None and no callback. The unlocked dialog is shown from
        /// LockService_Changed.
        /// </summary>
        private void ShowLockedDialog()
        {
            IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
            messageDialogService.Show(Strings.DeviceLocked, MessageDialogButtons.None, null);
        }

        private void ShowUnlockedDialog()
        {
            IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
            messageDialogService.Show(Strings.DeviceUnlocked, MessageDialogButtons.Ok, OnDeviceUnlockedResult);
        }

        /// <summary>
        /// Whatever the result, the device soft-resets after the unlocked message is closed.
        /// </summary>
        private void OnDeviceUnlockedResult(MessageDialogResult result)
        {
            PowerManagement.SoftReset();
        }

        /// <summary>
        /// Returns true when the migration view should be shown. It returns false if this check
        /// already ran in this process, or if MigrateToUrsDisplayedDateTime falls on today's date.
        /// Otherwise it marks the one-shot. An unregistered device whose owner has a full name sets
        /// MigrateToUrs and saves it; a registered device clears it. The stored flag is returned,
        /// so an unregistered device without an owner name keeps its earlier value. Example: shown
        /// yesterday, unregistered, owner named gives true.
        /// </summary>
        bool MigrationToUrsRequired()
        {
            if (this.migrateToUrsOneShot)
                return false;

            if (this.settings.MigrateToUrsDisplayedDateTime != DateTime.MinValue)
            {
                var timestamp = this.settings.MigrateToUrsDisplayedDateTime;
                if (timestamp.Date == DateTime.Now.Date)
                    return false;
            }

            this.migrateToUrsOneShot = true;

            var deviceStatusService = RootWorkItem.Services.Get<IDeviceStatusService>();
            if ((!deviceStatusService.IsRegistered) && owner != null && !string.IsNullOrEmpty(owner.FullName))
            {
                this.settings.MigrateToUrs = true;
                this.settings.Save();
            }

            if (deviceStatusService.IsRegistered && this.settings.MigrateToUrs)
            {
                this.settings.MigrateToUrs = false;
                this.settings.Save();
            }

            return this.settings.MigrateToUrs;
        }

        /// <summary>
        /// Close runs OnClosing first, which stops the services. Only after that is the optional
        /// follow-up process launched, without waiting for it.
        /// </summary>
        void ApplicationService_Exit(object sender, EventArgs e)
        {
            Close();
            var applicationService = RootWorkItem.Services.Get<ApplicationService>();
            if (!string.IsNullOrEmpty(applicationService.LaunchProcessOnExit))
            {
                ProcessHelper.LaunchProcess(applicationService.LaunchProcessOnExit, null, false);
            }
        }

        /// <summary>
        /// Acts only while the network-dependent services have not started and the service reports
        /// a connection. Otherwise it returns without doing anything.
        /// </summary>
        void CheckInternetService_InternetStatusChanged(object sender, EventArgs e)
        {
            if (!this.internetDependentServicesStarted)
                if (RootWorkItem.Services.Get<ICheckInternetService>().InternetConnected)
                {
                    this.internetDependentServicesStarted = true;
                    StartInternetDependentServices();
                }
        }

        /// <summary>
        /// The header is disabled while a vehicle connection is being made and enabled again once it
        /// is made or ended; the task dialog is hidden first, since its Hide restores the header
        /// state it saved. On pending disconnect, the repair-connect session state and the quick
        /// list are cleared before returning to the Scan view.
        /// </summary>
        void connectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            Invoke(new Action(() =>
            {
                switch (connectionService.ConnectionType)
                {
                    case ConnectionType.Disconnected:
                        taskDialogService.Hide();
                        deckWorkspaceHeader.Enabled = true;
                        break;
                    case ConnectionType.Connecting:
                        deckWorkspaceHeader.Enabled = false;
                        break;
                    case ConnectionType.Connected:
                        taskDialogService.Hide();
                        deckWorkspaceHeader.Enabled = true;
                        break;
                    case ConnectionType.Disconnecting:
                        taskDialogService.Show(Strings.EndingSession);
                        var repairConnectService = RootWorkItem.Services.Get<IRepairConnectService>();
                        // The session is closed only when a ticket exists, and any exception is
                        // caught so that the state clearing below still runs.
                        if (!string.IsNullOrEmpty(repairConnectService.SessionTicket))
                        {
                            try
                            {
                                repairConnectService.CloseSession();
                            }
                            catch (Exception)
                            { }
                        }
                        // Cleared in every Disconnecting case, with or without a session.
                        repairConnectService.Component = null;
                        repairConnectService.FaultCode = null;
                        repairConnectService.Vehicle = null;
                        QuickList.Instance.Clear();
                        ApplicationController.NavigateTo("Scan");
                        break;
                }
            }));
        }

        /// <summary>
        /// Polling runs on a thread-pool thread, so this handler returns at once while the poll
        /// waits for I/O commands and tests to finish.
        /// </summary>
        void connectionService_VehiclePendingDisconnect(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(PollSafeToDisconnect);
        }

        /// <summary>
        /// Only a refresh with a new device response can lead to the migration prompt. Other
        /// refresh states return early.
        /// </summary>
        void deviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            if (deviceStatusService.RefreshState != RefreshState.NewDeviceResponse)
            {
                return;
            }

            if (this.MigrationToUrsRequired())
            {
                // Navigation is dispatched through RootWorkItem.Invoke rather than the form's
                // Invoke.
                RootWorkItem.Invoke(new Action(() =>
                {
                    ApplicationController.NavigateTo("MigrateToUrs");
                }));
            }
        }

        /// <summary>
        /// The header stays disabled from test start until guiExtensionService_TestEnded enables it
        /// again.
        /// </summary>
        void guiExtensionService_TestStarted(object sender, EventArgs e)
        {
            Invoke(new Action(() =>
            {
                deckWorkspaceHeader.Enabled = false;
            }));
        }

        void guiExtensionService_TestEnded(object sender, EventArgs e)
        {
            Invoke(new Action(() =>
            {
                deckWorkspaceHeader.Enabled = true;
            }));
        }

        /// <summary>
        /// Locked is read inside the invoked action on the UI thread, and decides between the
        /// locked dialog and the unlocked dialog that leads to a soft reset.
        /// </summary>
        void LockService_Changed(object sender, EventArgs e)
        {
            var lockService = RootWorkItem.Services.Get<ILockService>();
            Invoke(new Action(() =>
            {
                if (lockService.Locked)
                {
                    ShowLockedDialog();
                }
                else
                {
                    ShowUnlockedDialog();
                }
            }));
        }

        /// <summary>
        /// Detaches both adapter handlers, so only the first adapter connection of either kind sets
        /// the event and wakes WaitForConnectedAdapterThread.
        /// </summary>
        void NetworkAdapterService_EthernetAdapterConnected(object sender, GenericEventArgs<OpenNETCF.Net.NetworkInformation.INetworkInterface> e)
        {
            var networkAdapterService = RootWorkItem.Services.Get<INetworkAdapterService>();
            networkAdapterService.EthernetAdapterConnected -= NetworkAdapterService_EthernetAdapterConnected;
            networkAdapterService.WirelessAdapterConnected -= NetworkAdapterService_WirelessAdapterConnected;
            this.delayNetworkServicesEvent.Set();
        }

        /// <summary>
        /// Same as the Ethernet handler: the first connection of either kind detaches both handlers
        /// and sets the event.
        /// </summary>
        void NetworkAdapterService_WirelessAdapterConnected(object sender, GenericEventArgs<NativeWifi.WlanClient.WlanInterface> e)
        {
            var networkAdapterService = RootWorkItem.Services.Get<INetworkAdapterService>();
            networkAdapterService.EthernetAdapterConnected -= NetworkAdapterService_EthernetAdapterConnected;
            networkAdapterService.WirelessAdapterConnected -= NetworkAdapterService_WirelessAdapterConnected;
            this.delayNetworkServicesEvent.Set();
        }

        /// <summary>
        /// Re-enables the header that snapshotRecorder_RecordingStarted disabled.
        /// </summary>
        void snapshotRecorder_RecordingStopped(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                deckWorkspaceHeader.Enabled = true;
            }));
        }

        void snapshotRecorder_RecordingStarted(object sender, SnapshotRecordingStartedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                deckWorkspaceHeader.Enabled = false;
            }));
        }

        /// <summary>
        /// Shows the About form modally and disposes it when it closes.
        /// </summary>
        void titlebarPresenter_AboutClicked(object sender, EventArgs e)
        {
            using (var aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <summary>
        /// PleaseWaitStart shows the task dialog with the message and PleaseWaitEnd hides it. Any
        /// other reason shows the message in a message box.
        /// </summary>
        void xvdsClient_GeneralMessageReceived(object sender, GeneralMessageReceivedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                switch ((ReasonIdentifiers)e.Reason)
                {
                    case ReasonIdentifiers.PleaseWaitStart:
                        taskDialogService.Show(e.Message);
                        break;
                    case ReasonIdentifiers.PleaseWaitEnd:
                        taskDialogService.Hide();
                        break;
                    default:
                        MessageBoxEx.Show(e.Message);
                        break;
                }
            }));
        }

        /// <summary>
        /// The split message holds the box type at index 0 and the prompt at index 1. Dropdown
        /// types also carry an item count at index 2, followed by two strings per item. Types not
        /// listed leave e.Result unchanged and send back an empty response.
        /// </summary>
        void xvdsClient_GenericDataInputMessageReceived(object sender, GenericDataInputMessageReceivedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                string textBoxString = string.Empty;
                string[] result =  XvdsClient.SplitXvdsMessage(e.Message);
                InputMsgBoxType inputMsgBoxType = (InputMsgBoxType)Convert.ToInt32(result[0], CultureInfo.InvariantCulture);

                switch (inputMsgBoxType)
                {
                    case InputMsgBoxType.Text:
                    case InputMsgBoxType.WarningText:
                    case InputMsgBoxType.InvalidPasswordText:
                    case InputMsgBoxType.Signature:
                    case InputMsgBoxType.SignatureWithLookup:
                        e.Result = (int)InputMsgBox.Show(inputMsgBoxType, result[1],
                            (MessageBoxButtons)e.Buttons, (MessageBoxIcon)e.Icon, out textBoxString, e.PasswordCharacter);
                        break;

                    case InputMsgBoxType.Dropdown:
                    case InputMsgBoxType.WarningDropdown:
                        // Example: with a count of 2, the first item is built from entries 3 and 4
                        // and the second from entries 5 and 6.
                        int itemCount = Convert.ToInt32(result[2], CultureInfo.InvariantCulture);
                        int index = 3;
                        InputMsgBoxItem[] items = new InputMsgBoxItem[itemCount];

                        for (int hh = 0; hh < itemCount; hh++)
                        {
                            // C# evaluates arguments left to right, so the first argument reads
                            // result[index] before ++index moves to the pair's second entry. The
                            // index++ below then moves to the next pair.
                            items[hh] = new InputMsgBoxItem(result[index], result[++index]);
                            index++;
                        }

                        e.Result = (int)InputMsgBox.Show(inputMsgBoxType, result[1],
                            (MessageBoxButtons)e.Buttons, (MessageBoxIcon)e.Icon, out textBoxString, e.PasswordCharacter, items);
                        break;
                }

                // This stays empty unless the input box wrote text through its out parameter.
                e.ResponseMessage = textBoxString;
            }));
        }

        /// <summary>
        /// Invoke is synchronous, so e.Result holds the pressed button before this handler returns.
        /// </summary>
        void xvdsClient_GenericMessageReceived(object sender, GenericMessageReceivedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                e.Result = (int)MessageBoxEx.Show(e.Message, (MessageBoxButtons)e.Buttons, (MessageBoxIcon)e.Icon);
            }));
        }
    }
}
