/*
 * Implements the start screen where the user launches a vehicle scan and watches it progress to a
 * connection. A scan button calls ScanVehicleService.BeginScan, and its state events arrive in
 * UpdateScanVehicleState. On ScanPass, LoadAutoIdItems picks the modules to pass to
 * ConnectionService.BeginConnect, and connect events then drive UpdateConnectVehicleState and the
 * module list icons. When the connection type becomes Normal, the view settles the VIN, may start
 * a health report and navigates to "Main". Service events can arrive off the UI thread, so
 * handlers marshal through Invoke. The stored scan and connect states plus the two tick fields
 * feed the flash timer, and UpdateView recomputes which buttons and labels show.
 */
using Dorvodor.CE;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Workflows;
using Dorvodor.Prolink.Shell.Dialogs;
using Dorvodor.Prolink.Shell.Properties;
using Dorvodor.Prolink.Shell.Services;
using OpenNETCF.IoC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Dorvodor.Prolink.Shell.Views
{
  internal class ScanView : ProlinkView
  {
    /// <summary>
    /// Half period of the indicator flash in milliseconds: an indicator stays grey for 500 ms after
    /// its stored tick, then yellow until more than 1000 ms have passed, when the cycle restarts.
    /// </summary>
    private const int FlashInterval = 500;
    /// <summary>
    /// If this file exists, the Bypass button and a bypass status line are shown, and the button
    /// launches this program when the application exits.
    /// </summary>
    private const string BypassExePath = "\\Hard Disk\\Dorvodor\\xvds\\Bypass.exe";
    /// <summary>
    /// Its presence only chooses between the bypass enabled and disabled status texts.
    /// </summary>
    private const string BypassXmlPath = "\\Hard Disk\\Dorvodor\\xvds\\Bypass.xml";
    /// <summary>
    /// Environment.TickCount at the start of the current vehicle flash cycle, reset when a scan
    /// starts and after each full grey and yellow cycle.
    /// </summary>
    private int scanVehicleTicks;
    private int scanFaultsTicks;
    /// <summary>
    /// The last connect and scan states received, kept so timerUpdateUI_Tick knows which indicator
    /// to flash.
    /// </summary>
    private ConnectVehicleState connectVehicleState;
    private ScanVehicleState scanVehicleState;
    /// <summary>
    /// Update count at the last automatic navigation to InstallUpdates, starting at 0; a later
    /// refresh reporting fewer updates than this does not navigate.
    /// </summary>
    private int updatesAvailable;
    /// <summary>
    /// Set by the renew-loaner click and cleared by the first device-status refresh that ends
    /// Fresh, Stale or Expired; other refreshes are ignored while it is false.
    /// </summary>
    private bool enteringEnterBpCodeView;
    /// <summary>
    /// Makes the service subscriptions in OnActivated happen once for the life of the view; Dispose
    /// removes them.
    /// </summary>
    private bool eventHandlersAdded;
    private IContainer components = (IContainer) null;
    private LabelEx labelExScanVehicle;
    private LabelEx labelExScanFaults;
    private ProlinkButton buttonHeavyDuty;
    private List listDetectedModules;
    private Timer timerUpdateUI;
    private PictureBox pictureBoxScanVehicle;
    private PictureBox pictureBoxScanFaults;
    private ProlinkButton buttonAdmin;
    private ProlinkButton buttonPlayRecording;
    private ProlinkButton buttonDemoMode;
    private ProlinkButton buttonLmt;
    private ProlinkButton buttonBypass;
    private Label labelStatus;
    private ImageList imageList1;
    private ProlinkButton buttonManual;
    private ProlinkButton buttonExit;
    private ProlinkButton buttonRenewLoaner;
    private ProlinkLabel labelLoaner;
    private ProlinkButton buttonHmmwv;
    private ProlinkButton buttonManageApplications;

    /// <summary>
    /// Properties marked ServiceDependency are supplied by the OpenNETCF.IoC container rather than
    /// assigned in this class.
    /// </summary>
    [ServiceDependency]
    private IConnectionService ConnectionService { get; set; }

    [ServiceDependency]
    private IDeviceStatusService DeviceStatusService { get; set; }

    [ServiceDependency]
    private ILoanerService LoanerService { get; set; }

    [ServiceDependency]
    private IMessageDialogService MessageDialogService { get; set; }

    [ServiceDependency]
    private IModuleService ModuleService { get; set; }

    [ServiceDependency]
    private IRemoteManifestDiscoveryService RemoteManifestDiscoveryService { get; set; }

    [ServiceDependency]
    private IScanVehicleService ScanVehicleService { get; set; }

    [ServiceDependency]
    private ISettings Settings { get; set; }

    [ServiceDependency]
    private ISoftwareUpdateService SoftwareUpdateService { get; set; }

    [ServiceDependency]
    private ITaskDialogService TaskDialogService { get; set; }

    [ServiceDependency]
    private ITroubleshootingTipsService TroubleshootingTipsService { get; set; }

    [ServiceDependency]
    private XvdsClient XvdsClient { get; set; }

    /// <summary>
    /// True while the scan state is Scanning, and forced true by buttonLmt_Click while its dialogs
    /// run; SoftwareUpdateService_UpdatesRefreshed does not navigate while it is set.
    /// </summary>
    private bool Scanning { get; set; }

    /// <summary>
    /// Applies the designer layout first, then replaces control texts from CustomResourceManager
    /// only when a non-default culture is active.
    /// </summary>
    public ScanView()
    {
      this.InitializeComponent();
      if (CustomResourceManager.Instance.IsDefaultCulture)
        return;
      CustomResourceManager.Instance.UpdateControls(this);
    }

    /// <summary>
    /// Worked example with scanFaultsTicks=1000: at 1300 the image is grey, at 1700 it is yellow,
    /// and at 2100 it is yellow and the tick moves to 2100, so at 2300 it is grey again.
    /// </summary>
    private void FlashFaultsScanImage()
    {
      int tickCount = Environment.TickCount;
      if (tickCount > this.scanFaultsTicks + FlashInterval)
      {
        this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Yellow_On;
        if (tickCount <= this.scanFaultsTicks + FlashInterval + FlashInterval)
          return;
        this.scanFaultsTicks = tickCount;
      }
      else
        this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Grey_On;
    }

    /// <summary>
    /// Same grey-then-yellow cycle as FlashFaultsScanImage, driven by scanVehicleTicks for the
    /// vehicle indicator.
    /// </summary>
    private void FlashVehicleScanImage()
    {
      int tickCount = Environment.TickCount;
      if (tickCount > this.scanVehicleTicks + FlashInterval)
      {
        this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Yellow_On;
        if (tickCount <= this.scanVehicleTicks + FlashInterval + FlashInterval)
          return;
        this.scanVehicleTicks = tickCount;
      }
      else
        this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Grey_On;
    }

    /// <summary>
    /// The long-lived handlers are added only on the first activation, while the update handler is
    /// added on every activation and removed in OnDeactivated, so update prompts only happen while
    /// this view is showing.
    /// </summary>
    public override void OnActivated()
    {
      base.OnActivated();
      if (!this.eventHandlersAdded)
      {
        this.eventHandlersAdded = true;
        this.RemoteManifestDiscoveryService.NewApplicationGuideAvailable += new EventHandler(this.RemoteManifestDiscoveryService_NewApplicationGuideAvailable);
        this.ConnectionService.ConnectionTypeChanged += new EventHandler(this.ConnectionService_ConnectionTypeChanged);
        this.ConnectionService.ModulesFailedToLoad += new ModulesFailedToLoadEventHandler(this.ConnectionService_ModulesFailedToLoad);
        this.ConnectionService.ProceedWithFailedModules += new ProceedWithFailedModulesEventHandler(this.ConnectionService_ProceedWithFailedModules);
        this.ConnectionService.ConnectVehicleStateChanged += new ConnectVehicleEventHandler(this.ConnectionService_ConnectVehicleStateChanged);
        this.ScanVehicleService.ScanVehicleStateChanged += new ScanVehicleEventHandler(this.ScanVehicleService_ScanVehicleStateChanged);
        this.DeviceStatusService.DeviceStatusRefreshed += new EventHandler(this.DeviceStatusService_DeviceStatusRefreshed);
        this.LoanerService.Changed += new EventHandler(this.LoanerService_Changed);
      }
      this.SoftwareUpdateService.UpdatesRefreshed += new EventHandler(this.SoftwareUpdateService_UpdatesRefreshed);
      // Resets the labels, indicators and module list to the idle layout each time the view is
      // shown, whatever state a previous visit left behind.
      this.UpdateScanVehicleState(ScanVehicleState.Idle);
      this.UpdateView();
      // The startup flag is cleared before BeginScan so that a later reactivation of this view
      // does not start the automatic scan again.
      if (!this.ScanVehicleService.AutoScanOnStartup)
        return;
      this.ScanVehicleService.AutoScanOnStartup = false;
      this.ScanVehicleService.BeginScan(this.ScanVehicleService.ScanModeOnStartup);
    }

    public override void OnDeactivated()
    {
      base.OnDeactivated();
      // Removal uses a new delegate with the same target and method, which matches the delegate
      // added in OnActivated.
      this.SoftwareUpdateService.UpdatesRefreshed -= new EventHandler(this.SoftwareUpdateService_UpdatesRefreshed);
    }

    /// <summary>
    /// Ignored when running on a Win32NT platform; otherwise the flag is saved on the UI thread so
    /// that UpdateView shows the new-guides image on the Manage Applications button.
    /// </summary>
    private void RemoteManifestDiscoveryService_NewApplicationGuideAvailable(object sender, EventArgs e)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return;
      RootWorkItem.Invoke((Delegate) new Action(() =>
      {
        this.Settings.NewApplicationGuidesAvailable = true;
        this.Settings.Save();
        this.UpdateView();
      }));
    }

    /// <summary>
    /// Returns true without asking when logging is off; with logging on, only a Yes answer lets the
    /// calling scan button continue.
    /// </summary>
    private bool ProceedIfLoggingEnabled()
    {
      DialogResult dialogResult = DialogResult.Yes;
      if (this.Settings.Logging)
        dialogResult = MessageBoxEx.Show(Strings.LoggingIsEnabledWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
      return dialogResult == DialogResult.Yes;
    }

    /// <summary>
    /// On a Normal connection this fixes the VIN and vehicle ID before anything else uses them,
    /// optionally starts report collection, then opens "Main"; dropping to None clears the stored
    /// VIN entries.
    /// </summary>
    private void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
    {
      this.Invoke(new Action(() =>
      {
        this.UpdateView();
        switch (this.ConnectionService.ConnectionType)
        {
          case ConnectionType.Normal:
            // The VIN comes from ModuleService.GetVin when the first connected module's ModuleId
            // is 6; otherwise the VIN found by the scan is used.
            if (this.XvdsClient.Modules[0].ModuleId == (short) 6)
              this.ModuleService.Vin = this.ModuleService.GetVin();
            else
              this.ModuleService.Vin = this.ScanVehicleService.Vin;
            this.ModuleService.VehicleId = this.ModuleService.GetVehicleIdFromVin(this.ModuleService.Vin);
            if (this.Settings.CollectVehicleSummaryReports)
            {
              // A valid VIN clears the user-entered VIN keys, while an invalid one gives the user
              // a chance to correct it before the report is queued.
              if (VinValidator.CheckIsValid(this.ModuleService.Vin) == VinValidator.VinCheckStatus.Valid)
              {
                this.ClearVinInDictonary();
              }
              else
              {
                using (InvalidVinForm InvalidVinForm = new InvalidVinForm())
                {
                  InvalidVinForm.Vin = this.ModuleService.Vin;
                  // The comparison ignores case, so an entry differing only in letter case, such
                  // as "1abc" against "1ABC", is treated as unchanged and nothing is stored.
                  if (InvalidVinForm.ShowDialog() == DialogResult.OK && string.Compare(this.ModuleService.Vin, InvalidVinForm.Vin, true) != 0)
                  {
                    this.StoreVinInDictonary(InvalidVinForm.Vin);
                    this.ModuleService.Vin = InvalidVinForm.Vin;
                    this.ModuleService.VehicleId = this.ModuleService.GetVehicleIdFromVin(InvalidVinForm.Vin);
                  }
                }
              }
              // Queued only after the VIN and vehicle ID are final, so the report work on the pool
              // thread sees the corrected values without blocking the UI thread.
              ThreadPool.QueueUserWorkItem(new WaitCallback(this.VehicleHealthReportGenerationThread));
            }
            ApplicationController.NavigateTo("Main", null);
            break;
          case ConnectionType.None:
            this.ClearVinInDictonary();
            break;
        }
      }));
    }

    /// <summary>
    /// During ConnectingFaults, an event carrying modules only refreshes the list icons of
    /// top-level modules (ParentModuleId 0) and leaves the stored connect state unchanged; an event
    /// without modules, and every other state, go through UpdateConnectVehicleState.
    /// </summary>
    private void ConnectionService_ConnectVehicleStateChanged(object sender, ConnectVehicleEventArgs e)
    {
      this.Invoke(new Action(() =>
      {
        if (e.State == ConnectVehicleState.ConnectingFaults)
        {
          if (e.Modules != null && ((IEnumerable<Module>) e.Modules).Count<Module>() > 0)
            this.UpdateListItemImage(((IEnumerable<Module>) e.Modules).Where<Module>((Func<Module, bool>) (m => (int) m.ParentModuleId == 0)).ToArray<Module>());
          else
            this.UpdateConnectVehicleState(e);
        }
        else
          this.UpdateConnectVehicleState(e);
        // Troubleshooting tips are offered only when the fault scan failed with exactly one
        // auto-ID item, tips exist for its module, and the user answers Yes.
        if (e.State != ConnectVehicleState.FaultsScanFail || this.ConnectionService.AutoIdItems.Count != 1)
          return;
        int moduleId = (int) this.ConnectionService.AutoIdItems[0].ModuleId;
        if (!this.TroubleshootingTipsService.TroubleshootingTipsExist(moduleId) || MessageBoxEx.Show(Strings.Scan_ShowTroubleshootingTips, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
        ApplicationController.NavigateTo("TroubleshootingTips", this.ConnectionService.AutoIdItems[0].ModuleId);
      }));
    }

    /// <summary>
    /// Empties the stored and user-entered VIN keys in the XVDS dictionary, but sets the
    /// user-entered validity key to "false" rather than empty.
    /// </summary>
    private void ClearVinInDictonary()
    {
      this.XvdsClient.SetDictionaryValue("StoredEcuVin", string.Empty);
      this.XvdsClient.SetDictionaryValue("StoredEcuVinIsValid", string.Empty);
      this.XvdsClient.SetDictionaryValue("UserEnteredVin", string.Empty);
      this.XvdsClient.SetDictionaryValue("UserEnteredVinIsValid", "false");
    }

    /// <summary>
    /// Validity is checked again here and stored as the text "true" or "false" next to the VIN the
    /// user typed.
    /// </summary>
    private void StoreVinInDictonary(string vin)
    {
      string userEnteredVinIsValid = VinValidator.CheckIsValid(vin) == VinValidator.VinCheckStatus.Valid ? "true" : "false";
      this.XvdsClient.SetDictionaryValue("UserEnteredVin", vin);
      this.XvdsClient.SetDictionaryValue("UserEnteredVinIsValid", userEnteredVinIsValid);
    }

    /// <summary>
    /// Thread-pool callback queued from ConnectionService_ConnectionTypeChanged; the state argument
    /// is not used.
    /// </summary>
    private void VehicleHealthReportGenerationThread(object state)
    {
      this.ModuleService.GenerateHealthReport();
    }

    /// <summary>
    /// Called when a vehicle scan passes. Heavy duty, demo, multi-module and rapid faults-only
    /// modes let the user pick from a selection form, Manual uses the manual load form, and other
    /// modes take every detected item. BeginConnect is called in every case, with an empty list if
    /// a form was cancelled.
    /// </summary>
    private void LoadAutoIdItems()
    {
      List<AutoIdItem> selectedAutoIdItems = new List<AutoIdItem>();
      switch (this.ScanVehicleService.ScanMode)
      {
        case AutoIdScanMode.HeavyDutyWorkflow:
        case AutoIdScanMode.EngineDemoMode:
        case AutoIdScanMode.AutoIdFaultsOnlyMultiModule:
        case AutoIdScanMode.AutoIdRapidFaultsOnly:
          using (AutoIdSelectionForm autoIdSelectionForm = new AutoIdSelectionForm())
          {
            autoIdSelectionForm.DisplayedAutoIdItems = this.ScanVehicleService.AutoIdItems;
            if (autoIdSelectionForm.ShowDialog() == DialogResult.OK)
            {
              selectedAutoIdItems = autoIdSelectionForm.SelectedAutoIdItems;
              break;
            }
            break;
          }
        case AutoIdScanMode.Manual:
          using (ManualLoadForm manualLoadForm = new ManualLoadForm())
          {
            manualLoadForm.AutoIdItems = this.ScanVehicleService.AutoIdItems;
            if (manualLoadForm.ShowDialog() == DialogResult.OK)
              selectedAutoIdItems = manualLoadForm.ManualIdItems;
            break;
          }
        default:
          selectedAutoIdItems = this.ScanVehicleService.AutoIdItems;
          break;
      }
      this.ConnectionService.BeginConnect(this.ScanVehicleService.ScanMode, (IList<AutoIdItem>) selectedAutoIdItems);
    }

    /// <summary>
    /// Shows at most one message per event: the loop stops at the first module with a positive
    /// FallbackModuleId.
    /// </summary>
    private void ConnectionService_ModulesFailedToLoad(IList<Module> modules)
    {
      foreach (Module module in (IEnumerable<Module>) modules)
      {
        if (module.FallbackModuleId > (short) 0)
        {
          this.Invoke(new Action(() => MessageBoxEx.Show(Strings.Scan_LoadingDefaultApp, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
          break;
        }
      }
    }

    /// <summary>
    /// The returned value is handed back to the connection service. Manual mode always returns
    /// false after listing each failed module's ID and registration result. Other modes return
    /// false only when the user does not answer Yes.
    /// </summary>
    private bool ConnectionService_ProceedWithFailedModules(IList<Module> modules)
    {
      bool result = true;
      if (this.ScanVehicleService.ScanMode == AutoIdScanMode.Manual)
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(Strings.Scan_ManualLoadFail);
        stringBuilder.Append(EnvironmentEx.NewLine);
        stringBuilder.Append(EnvironmentEx.NewLine);
        foreach (Module module in (IEnumerable<Module>) modules)
        {
          stringBuilder.AppendFormat(CustomResourceManager.Instance.Culture, Strings.Scan_ManualLoadFailDescription, module.ModuleId, module.RegistrationResult);
          stringBuilder.Append(EnvironmentEx.NewLine);
        }
        MessageBoxEx.Show(stringBuilder.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      StringBuilder modulesString = new StringBuilder();
      foreach (Module module in (IEnumerable<Module>) modules)
      {
        // Each failed module is listed as "Name: ApplicationName" on its own line inside the
        // prompt text.
        modulesString.Append(string.Format("{0}: {1}", module.Name, module.ApplicationName));
        modulesString.Append(EnvironmentEx.NewLine);
      }
      string message = string.Format(CustomResourceManager.Instance.Culture, Strings.Scan_PromptUnregisteredModules, modulesString);
      // Invoke runs the prompt on the UI thread and waits for it, so result has been set by the
      // closure before it is returned below.
      this.Invoke(new Action(() =>
      {
        if (MessageBoxEx.Show(message, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
          return;
        result = false;
      }));
      return result;
    }

    /// <summary>
    /// Acts only while a renew-loaner request is pending. Fresh or Stale leads to the success path,
    /// Expired to the failure path, and any other state leaves the flag set and the progress dialog
    /// open.
    /// </summary>
    private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
    {
      if (!this.enteringEnterBpCodeView)
        return;
      switch (this.DeviceStatusService.RefreshState)
      {
        case RefreshState.Fresh:
        case RefreshState.Stale:
          // The flag is cleared before marshalling, so a second refresh event arriving meanwhile
          // is not handled twice.
          this.enteringEnterBpCodeView = false;
          this.Invoke(new Action(() =>
          {
            this.TaskDialogService.Hide();
            this.OnGetDeviceStatusSuccess();
          }));
          break;
        case RefreshState.Expired:
          this.enteringEnterBpCodeView = false;
          this.Invoke(new Action(() =>
          {
            this.TaskDialogService.Hide();
            this.OnGetDeviceStatusFailure();
          }));
          break;
      }
    }

    private void LoanerService_Changed(object sender, EventArgs e)
    {
      this.Invoke(new Action(() => this.UpdateView()));
    }

    private void ScanVehicleService_ScanVehicleStateChanged(object sender, ScanVehicleEventArgs e)
    {
      this.Invoke(new Action(() => this.UpdateScanVehicleState(e.State)));
    }

    /// <summary>
    /// Navigates to InstallUpdates only when all of these hold: there is no connection, the scan is
    /// idle and not running, local updates are Expired, remote updates are Fresh or Stale, and at
    /// least one update exists. The count must also not be below updatesAvailable. Example: with
    /// updatesAvailable=3, a refresh reporting 2 updates is ignored and one reporting 3 navigates.
    /// </summary>
    private void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
    {
      if (this.ConnectionService.ConnectionType != ConnectionType.None || this.ScanVehicleService.ScanState != ScanVehicleState.Idle || this.Scanning || (this.SoftwareUpdateService.LocalUpdatesRefreshState != RefreshState.Expired || this.SoftwareUpdateService.RemoteUpdatesRefreshState != RefreshState.Fresh && this.SoftwareUpdateService.RemoteUpdatesRefreshState != RefreshState.Stale || this.SoftwareUpdateService.Updates.Count <= 0) || this.SoftwareUpdateService.Updates.Count < this.updatesAvailable)
        return;
      this.Invoke(new Action(() => ApplicationController.NavigateTo("InstallUpdates", true)));
      this.updatesAvailable = this.SoftwareUpdateService.Updates.Count;
    }

    /// <summary>
    /// Adds one "EcuShortName: ApplicationName" row per visible item and stores the item in the
    /// row's Tag, which UpdateListItemImage later casts back; null or empty input leaves the list
    /// untouched.
    /// </summary>
    private void DisplayDetectedAutoIdItems(IList<AutoIdItem> autoIdItems)
    {
      if (autoIdItems == null || autoIdItems.Count <= 0)
        return;
      this.listDetectedModules.BeginUpdate();
      foreach (AutoIdItem autoIdItem in (IEnumerable<AutoIdItem>) autoIdItems)
      {
        if (autoIdItem.IsVisible)
        {
          string text = string.Format("{0}: {1}", autoIdItem.EcuShortName, autoIdItem.ApplicationName);
          this.listDetectedModules.Items.Add(new ListItem(text)
          {
            Tag = autoIdItem
          });
        }
      }
      this.listDetectedModules.EndUpdate();
    }

    /// <summary>
    /// A device without an owner ID must be registered first, and the registration workflow starts
    /// only if the user agrees; a registered device goes straight to "EnterBpCode".
    /// </summary>
    private void OnGetDeviceStatusSuccess()
    {
      if (string.IsNullOrEmpty(this.DeviceStatusService.OwnerId))
      {
        if (this.MessageDialogService.ShowDialog(Strings.DeviceMustBeRegisteredForFeature, MessageDialogButtons.YesNo) != MessageDialogResult.Yes)
          return;
        RootWorkItem.Services.GetOrCreate<RegisterDeviceWorkflow>().Start();
      }
      else
      {
        ApplicationController.NavigateTo("EnterBpCode", null);
      }
    }

    /// <summary>
    /// Choosing Renew repeats the renew-loaner click, which shows the connecting dialog again and
    /// requests another refresh.
    /// </summary>
    private void OnGetDeviceStatusFailure()
    {
      if (this.MessageDialogService.ShowDialog(Strings.CouldNotConnectToServer, MessageDialogButtons.OKRenewLoaner) != MessageDialogResult.Renew)
        return;
      this.buttonRenewLoaner_Click(this.buttonRenewLoaner, EventArgs.Empty);
    }

    /// <summary>
    /// Builds the grey status text shown on the idle screen: bypass state if the bypass program
    /// exists, each service URL judged non-production, and the update zone when it is set and not
    /// "Production". The zone is the last line and gets no trailing newline.
    /// </summary>
    private string GetStatusText(bool bypassExeExists)
    {
      StringBuilder stringBuilder = new StringBuilder();
      bool endpointIsNonProduction1 = !ScanView.IsProductionUrsEndpoint(this.Settings.AccountServiceUrl);
      bool endpointIsNonProduction2 = !ScanView.IsProductionUrsEndpoint(this.Settings.DeviceServiceUrl);
      bool endpointIsNonProduction3 = !ScanView.IsProductionUrsEndpoint(this.Settings.VehicleSummaryServiceUrl);
      bool updateZoneIsNonProduction = !string.IsNullOrEmpty(this.Settings.UpdateZone) && this.Settings.UpdateZone != "Production";
      if (bypassExeExists)
        stringBuilder.AppendLine(File.Exists(BypassXmlPath) ? Strings.AutoIdBypassEnabled : Strings.AutoIdBypassDisabled);
      if (endpointIsNonProduction1)
        stringBuilder.AppendLine("AccountService: " + this.Settings.AccountServiceUrl);
      if (endpointIsNonProduction2)
        stringBuilder.AppendLine("DeviceService: " + this.Settings.DeviceServiceUrl);
      if (endpointIsNonProduction3)
        stringBuilder.AppendLine("VehicleSummaryService: " + this.Settings.VehicleSummaryServiceUrl);
      if (updateZoneIsNonProduction)
        stringBuilder.Append("Update Zone: " + this.Settings.UpdateZone);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// A null or empty URL counts as non-production, so GetStatusText shows that service with an
    /// empty address; otherwise the test is a case-sensitive substring match.
    /// </summary>
    private static bool IsProductionUrsEndpoint(string url)
    {
      if (string.IsNullOrEmpty(url))
        return false;
      return url.Contains("registration.dorvodor");
    }

    private void UpdateView()
    {
      // The file system is checked on every refresh, so adding or removing the bypass program
      // takes effect the next time UpdateView runs.
      bool bypassExeExists = File.Exists(BypassExePath);
      // The screen is idle when no scan is running and there is no connection. Start buttons appear
      // only then, and the module list only when not idle.
      bool isIdle = this.ScanVehicleService.ScanState != ScanVehicleState.Scanning && this.ConnectionService.ConnectionType == ConnectionType.None;
      // The status text is shown only when idle and the vehicle-scan label is empty, so a scan
      // result message is not overwritten.
      string text = isIdle && string.IsNullOrEmpty(this.labelExScanVehicle.Text) ? this.GetStatusText(bypassExeExists) : string.Empty;
      this.buttonAdmin.Visible = isIdle;
      this.buttonBypass.Visible = isIdle && bypassExeExists;
      this.buttonDemoMode.Visible = isIdle;
      this.buttonHmmwv.Visible = isIdle && ProductBitsHelper.IsMilitaryKit;
      // The three scan buttons are disabled only for a loaner device whose period has expired;
      // other devices always have them enabled.
      this.buttonHeavyDuty.Enabled = !this.LoanerService.IsLoaner || !this.LoanerService.IsExpired;
      this.buttonHeavyDuty.Visible = isIdle;
      this.buttonLmt.Enabled = !this.LoanerService.IsLoaner || !this.LoanerService.IsExpired;
      this.buttonLmt.Visible = isIdle;
      this.buttonManageApplications.AlphaImage = this.Settings.NewApplicationGuidesAvailable ? AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Snowflake.png") : (AlphaImage) null;
      this.buttonManageApplications.Visible = isIdle;
      this.buttonManual.Enabled = !this.LoanerService.IsLoaner || !this.LoanerService.IsExpired;
      this.buttonManual.Visible = isIdle;
      this.buttonPlayRecording.Visible = isIdle;
      this.buttonRenewLoaner.Visible = isIdle && this.LoanerService.IsLoaner;
      // An expired loaner shows the expired text; otherwise 1 day uses the singular string and any
      // other count is formatted, for example 5 into the "X days" string.
      if (this.LoanerService.IsExpired)
        this.labelLoaner.Text = Strings.LoanerPeriodExpired;
      else
        this.labelLoaner.Text = this.LoanerService.DaysRemaining == 1 ? Strings.LoanerPeriodExpiresIn1Day : string.Format(Strings.LoanerPeriodExpiresInXDays, this.LoanerService.DaysRemaining);
      this.labelLoaner.Visible = isIdle && this.LoanerService.IsLoaner;
      this.labelStatus.Text = text;
      this.listDetectedModules.Visible = !isIdle;
      // While connected the method stops here, keeping the detected-module rows; otherwise the
      // list is emptied and Play Recording is enabled only if a default recording exists.
      if (this.ConnectionService.ConnectionType != ConnectionType.None)
        return;
      this.listDetectedModules.Items.Clear();
      this.buttonPlayRecording.Enabled = RecordView.DefaultRecordingExists;
    }

    /// <summary>
    /// For each module, the first row whose tagged item has the same EcuId and Channel gets image 0
    /// if the module is registered or image 1 if not; rows with no matching module keep their
    /// image.
    /// </summary>
    private void UpdateListItemImage(Module[] modules)
    {
      foreach (Module module in modules)
      {
        foreach (ListItem listItem in (CollectionBase) this.listDetectedModules.Items)
        {
          AutoIdItem tag = (AutoIdItem) listItem.Tag;
          if ((int) tag.EcuId == (int) module.EcuId && (int) tag.Channel == (int) module.Channel)
          {
            listItem.ImageIndex = module.Registered ? 0 : 1;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Records the state for the flash timer, then lays out the controls for it. ConnectingFaults
    /// marks the vehicle scan green, starts the faults indicator grey, restarts its flash cycle and
    /// fills the module list. States not listed, such as Reconnecting, are only recorded, so an
    /// already running timer keeps flashing the faults indicator.
    /// </summary>
    private void UpdateConnectVehicleState(ConnectVehicleEventArgs e)
    {
      this.connectVehicleState = e.State;
      switch (e.State)
      {
        case ConnectVehicleState.Idle:
          this.labelExScanFaults.Text = string.Empty;
          this.labelExScanFaults.Visible = false;
          this.labelExScanVehicle.Text = string.Empty;
          this.labelExScanVehicle.Visible = false;
          this.listDetectedModules.Items.Clear();
          this.listDetectedModules.Visible = false;
          this.pictureBoxScanFaults.Image = (Image) null;
          this.pictureBoxScanFaults.Visible = false;
          this.pictureBoxScanVehicle.Image = (Image) null;
          this.pictureBoxScanVehicle.Visible = false;
          this.timerUpdateUI.Enabled = false;
          this.UpdateView();
          break;
        case ConnectVehicleState.ConnectingFaults:
          this.labelExScanVehicle.Text = Strings.Scan_ScanningVehiclePass;
          this.labelExScanVehicle.Visible = true;
          this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Green_On;
          this.pictureBoxScanVehicle.Visible = true;
          this.labelExScanFaults.Text = Strings.Scan_ScanningFaults;
          this.labelExScanFaults.Visible = true;
          this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Grey_On;
          this.pictureBoxScanFaults.Visible = true;
          // Resetting the tick here makes the faults indicator stay grey for a full FlashInterval
          // before its first yellow phase.
          this.scanFaultsTicks = Environment.TickCount;
          this.timerUpdateUI.Enabled = true;
          this.DisplayDetectedAutoIdItems(this.ConnectionService.AutoIdItems);
          break;
        case ConnectVehicleState.FaultsScanPass:
          this.labelExScanFaults.Text = Strings.Scan_ScanningFaultsPass;
          this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Green_On;
          this.timerUpdateUI.Enabled = false;
          break;
        case ConnectVehicleState.FaultsScanFail:
          this.labelExScanFaults.Text = Strings.Scan_ScanningFaultsFail;
          this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Red_On;
          this.timerUpdateUI.Enabled = false;
          this.UpdateView();
          break;
      }
    }

    /// <summary>
    /// Lays out the controls for the new scan state and then always recomputes Scanning and calls
    /// UpdateView. On ScanPass, LoadAutoIdItems may show a modal selection form before that final
    /// refresh runs.
    /// </summary>
    private void UpdateScanVehicleState(ScanVehicleState scanVehicleState)
    {
      this.scanVehicleState = scanVehicleState;
      switch (scanVehicleState)
      {
        case ScanVehicleState.Idle:
          this.labelExScanFaults.Text = string.Empty;
          this.labelExScanFaults.Visible = false;
          this.labelExScanVehicle.Text = string.Empty;
          this.labelExScanVehicle.Visible = false;
          this.listDetectedModules.Items.Clear();
          this.listDetectedModules.Visible = false;
          this.pictureBoxScanFaults.Image = (Image) null;
          this.pictureBoxScanFaults.Visible = false;
          this.pictureBoxScanVehicle.Image = (Image) null;
          this.pictureBoxScanVehicle.Visible = false;
          this.timerUpdateUI.Enabled = false;
          this.labelStatus.Visible = true;
          break;
        case ScanVehicleState.Scanning:
          this.labelExScanFaults.Text = string.Empty;
          this.labelExScanFaults.Visible = false;
          this.labelExScanVehicle.Text = Strings.Scan_ScanningVehicle;
          this.labelExScanVehicle.Visible = true;
          this.listDetectedModules.Items.Clear();
          this.listDetectedModules.Visible = true;
          this.pictureBoxScanFaults.Image = Resources.IndicatorRound_Grey_On;
          this.pictureBoxScanFaults.Visible = false;
          this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Grey_On;
          this.pictureBoxScanVehicle.Visible = true;
          // The vehicle flash cycle restarts from now, so the indicator begins grey for
          // FlashInterval.
          this.scanVehicleTicks = Environment.TickCount;
          this.timerUpdateUI.Enabled = true;
          this.labelStatus.Visible = false;
          break;
        case ScanVehicleState.ScanPass:
          this.labelExScanVehicle.Text = Strings.Scan_ScanningVehiclePass;
          this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Green_On;
          this.timerUpdateUI.Enabled = false;
          this.LoadAutoIdItems();
          break;
        case ScanVehicleState.ScanFail:
          this.labelExScanVehicle.Text = Strings.Scan_ScanningVehicleFail;
          this.pictureBoxScanVehicle.Image = Resources.IndicatorRound_Red_On;
          this.timerUpdateUI.Enabled = false;
          break;
      }
      // Overwrites any value set by buttonLmt_Click, so Scanning follows the service state once
      // state events arrive.
      this.Scanning = this.scanVehicleState == ScanVehicleState.Scanning;
      this.UpdateView();
    }

    private void buttonAdmin_Click(object sender, EventArgs e)
    {
      ApplicationController.NavigateTo("Admin", null);
    }

    /// <summary>
    /// After navigating, the new-guides image and its saved flag are cleared, so the image stays
    /// gone on later screens and restarts.
    /// </summary>
    private void buttonManageApplications_Click(object sender, EventArgs e)
    {
      ApplicationController.NavigateTo("ManageApplications", null);
      this.buttonManageApplications.AlphaImage = (AlphaImage) null;
      this.Settings.NewApplicationGuidesAvailable = false;
      this.Settings.Save();
    }

    /// <summary>
    /// Sets the program to start on exit before exiting, so the application launches it as it
    /// closes.
    /// </summary>
    private void buttonBypass_Click(object sender, EventArgs e)
    {
      ApplicationService applicationService = RootWorkItem.Services.Get<ApplicationService>();
      applicationService.LaunchProcessOnExit = BypassExePath;
      applicationService.RaiseExit();
    }

    private void buttonDemoMode_Click(object sender, EventArgs e)
    {
      if (!this.ProceedIfLoggingEnabled())
        return;
      // Demo scanning starts only when the engine demo application is installed; otherwise the
      // user is told and nothing starts.
      VehicleApplication demoApplication = ActivationCodeManager.GetInstalledApplication(ApplicationId.EngineDemoMode);
      if (demoApplication == null)
      {
        MessageBoxEx.Show(Strings.DemoAppNotInstalled, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      this.ScanVehicleService.BeginScan(AutoIdScanMode.EngineDemoMode);
    }

    private void buttonExit_Click(object sender, EventArgs e)
    {
      ApplicationService applicationService = RootWorkItem.Services.Get<ApplicationService>();
      applicationService.RaiseExit();
    }

    private void buttonHeavyDuty_Click(object sender, EventArgs e)
    {
      if (!this.ProceedIfLoggingEnabled())
        return;
      this.ScanVehicleService.BeginScan(AutoIdScanMode.HeavyDutyWorkflow);
    }

    /// <summary>
    /// Scanning is set first so update prompts are held back while this method's dialogs run. With
    /// no LMT application but OBDII installed, an OBDII-only scan starts unless OBDII has expired.
    /// Otherwise AutoId must report application 21 as valid before the LMT selection form is shown.
    /// If it does not, an OBDII-only scan is started only when LMT has expired and OBDII is present
    /// and unexpired.
    /// </summary>
    private void buttonLmt_Click(object sender, EventArgs e)
    {
      if (!this.ProceedIfLoggingEnabled())
        return;
      this.Scanning = true;
      VehicleApplication lmtApplication = ActivationCodeManager.GetInstalledApplicationByMake("LMT");
      VehicleApplication vehicleApplication = ActivationCodeManager.GetInstalledApplicationByMake("OBDII");
      if (lmtApplication == null && vehicleApplication != null)
      {
        if (vehicleApplication.IsExpired)
        {
          MessageBoxEx.Show(Strings.NoLmtInstalledOBD2Expired, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          this.Scanning = false;
        }
        else
          this.ScanVehicleService.BeginScan(AutoIdScanMode.Obd2WorkflowOnly);
      }
      else
      {
        using (AutoId autoId = new AutoId(this.Settings.Language))
        {
          autoId.Register();
          if (!autoId.IsApplicationValid((short) 21))
          {
            // With neither application installed, the method returns silently after clearing
            // Scanning.
            if (lmtApplication == null && vehicleApplication == null)
            {
              this.Scanning = false;
              return;
            }
            if (lmtApplication.IsExpired && vehicleApplication != null && !vehicleApplication.IsExpired)
              this.ScanVehicleService.BeginScan(AutoIdScanMode.Obd2WorkflowOnly);
            return;
          }
          autoId.Unregister();
        }
        using (LmtSelectionForm lmtSelectionForm = new LmtSelectionForm(lmtApplication))
        {
          ILogService loggingService = RootWorkItem.Services.Get<ILogService>();
          loggingService.WriteLine(this.GetType().Name + ".buttonLmt_Click , showing LmtSelectionForm.");
          if (lmtSelectionForm.ShowDialog() == DialogResult.OK)
          {
            loggingService.WriteLine(this.GetType().Name + ".buttonLmt_Click, OK button clicked, scanning.");
            AutoIdScanMode scanMode = lmtSelectionForm.ScanMode;
            // When the form returns items, they connect directly without a vehicle scan; with no
            // items, a scan runs in the scan mode the form chose.
            if (lmtSelectionForm.AutoIdItems.Count != 0)
            {
              // An item with ModuleId 5 cannot be used without an installed OBDII application, so
              // the user is told and nothing connects.
              if (lmtSelectionForm.AutoIdItems[0].ModuleId == (short) 5 && vehicleApplication == null)
              {
                MessageBoxEx.Show(Strings.NoObd2Installed, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Scanning = false;
                return;
              }
              List<AutoIdItem> items = lmtSelectionForm.AutoIdItems;
              // When the form returns more than one item, the user narrows them down, and
              // cancelling returns without connecting.
              if (items.Count > 1)
              {
                using (AutoIdSelectionForm autoIdSelectionForm = new AutoIdSelectionForm())
                {
                  autoIdSelectionForm.DisplayedAutoIdItems = items;
                  if (autoIdSelectionForm.ShowDialog() == DialogResult.OK)
                    items = autoIdSelectionForm.SelectedAutoIdItems;
                  else
                    return;
                }
              }
              this.ConnectionService.BeginConnect(scanMode, (IList<AutoIdItem>) items);
            }
            else
              this.ScanVehicleService.BeginScan(scanMode);
          }
          else
            loggingService.WriteLine(this.GetType().Name + ".buttonLmt_Click, Cancel button clicked.");
        }
      }
    }

    private void buttonManual_Click(object sender, EventArgs e)
    {
      if (!this.ProceedIfLoggingEnabled())
        return;
      this.ScanVehicleService.BeginScan(AutoIdScanMode.Manual);
    }

    private void buttonPlayRecording_Click(object sender, EventArgs e)
    {
      ApplicationController.NavigateTo("Results", RecordView.DefaultRecording);
    }

    /// <summary>
    /// The flag is set before Refresh so a refresh event raised during the call is still handled;
    /// the result then arrives in DeviceStatusService_DeviceStatusRefreshed, which hides the
    /// connecting dialog.
    /// </summary>
    private void buttonRenewLoaner_Click(object sender, EventArgs e)
    {
      this.TaskDialogService.Show(Strings.ConnectingToServer);
      this.enteringEnterBpCodeView = true;
      this.DeviceStatusService.Refresh();
    }

    private void buttonHmmwv_Click(object sender, EventArgs e)
    {
      if (!this.ProceedIfLoggingEnabled())
        return;
      this.ScanVehicleService.BeginScan(AutoIdScanMode.HmmwvWorkflow);
    }

    /// <summary>
    /// The two indicators flash independently, so both can change in one tick: the vehicle one
    /// while Scanning, and the faults one while connecting faults or reconnecting.
    /// </summary>
    private void timerUpdateUI_Tick(object sender, EventArgs e)
    {
      if (this.scanVehicleState == ScanVehicleState.Scanning)
        this.FlashVehicleScanImage();
      if (this.connectVehicleState != ConnectVehicleState.ConnectingFaults && this.connectVehicleState != ConnectVehicleState.Reconnecting)
        return;
      this.FlashFaultsScanImage();
    }

    /// <summary>
    /// Removes the handlers that OnActivated added once; the update handler is handled separately
    /// by OnDeactivated.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      if (disposing)
      {
        this.RemoteManifestDiscoveryService.NewApplicationGuideAvailable -= new EventHandler(this.RemoteManifestDiscoveryService_NewApplicationGuideAvailable);
        this.ConnectionService.ConnectionTypeChanged -= new EventHandler(this.ConnectionService_ConnectionTypeChanged);
        this.ConnectionService.ModulesFailedToLoad -= new ModulesFailedToLoadEventHandler(this.ConnectionService_ModulesFailedToLoad);
        this.ConnectionService.ProceedWithFailedModules -= new ProceedWithFailedModulesEventHandler(this.ConnectionService_ProceedWithFailedModules);
        this.ConnectionService.ConnectVehicleStateChanged -= new ConnectVehicleEventHandler(this.ConnectionService_ConnectVehicleStateChanged);
        this.ScanVehicleService.ScanVehicleStateChanged -= new ScanVehicleEventHandler(this.ScanVehicleService_ScanVehicleStateChanged);
        this.DeviceStatusService.DeviceStatusRefreshed -= new EventHandler(this.DeviceStatusService_DeviceStatusRefreshed);
        this.LoanerService.Changed -= new EventHandler(this.LoanerService_Changed);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls, applies their layout and text from the ScanView resources, and wires
    /// the click and tick handlers. imageList1 gets two images, whose indices 0 and 1
    /// UpdateListItemImage uses for registered and unregistered modules.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (ScanView));
      this.labelExScanVehicle = new LabelEx();
      this.labelExScanFaults = new LabelEx();
      this.buttonHeavyDuty = new ProlinkButton();
      this.listDetectedModules = new List();
      this.imageList1 = new ImageList();
      this.timerUpdateUI = new Timer();
      this.pictureBoxScanFaults = new PictureBox();
      this.pictureBoxScanVehicle = new PictureBox();
      this.buttonAdmin = new ProlinkButton();
      this.buttonPlayRecording = new ProlinkButton();
      this.buttonDemoMode = new ProlinkButton();
      this.buttonLmt = new ProlinkButton();
      this.buttonBypass = new ProlinkButton();
      this.labelStatus = new Label();
      this.buttonManual = new ProlinkButton();
      this.buttonExit = new ProlinkButton();
      this.buttonRenewLoaner = new ProlinkButton();
      this.labelLoaner = new ProlinkLabel();
      this.buttonHmmwv = new ProlinkButton();
      this.buttonManageApplications = new ProlinkButton();
      this.SuspendLayout();
      this.labelExScanVehicle.BackColor = Color.White;
      componentResourceManager.ApplyResources(this.labelExScanVehicle, "labelExScanVehicle");
      this.labelExScanVehicle.Name = "labelExScanVehicle";
      this.labelExScanFaults.BackColor = Color.White;
      componentResourceManager.ApplyResources(this.labelExScanFaults, "labelExScanFaults");
      this.labelExScanFaults.Name = "labelExScanFaults";
      componentResourceManager.ApplyResources(this.buttonHeavyDuty, "buttonHeavyDuty");
      this.buttonHeavyDuty.Name = "buttonHeavyDuty";
      this.buttonHeavyDuty.Click += new EventHandler(this.buttonHeavyDuty_Click);
      componentResourceManager.ApplyResources(this.listDetectedModules, "listDetectedModules");
      this.listDetectedModules.BackColor = Color.White;
      this.listDetectedModules.BorderStyle = BorderStyle.None;
      this.listDetectedModules.ImageList = this.imageList1;
      this.listDetectedModules.ItemHeight = 32;
      this.listDetectedModules.Name = "listDetectedModules";
      this.listDetectedModules.Readonly = true;
      this.listDetectedModules.VerticalScrollBar = true;
      componentResourceManager.ApplyResources(this.imageList1, "imageList1");
      this.imageList1.Images.Clear();
      this.imageList1.Images.Add((Image) componentResourceManager.GetObject("resource"));
      this.imageList1.Images.Add((Image) componentResourceManager.GetObject("resource1"));
      this.timerUpdateUI.Tick += new EventHandler(this.timerUpdateUI_Tick);
      componentResourceManager.ApplyResources(this.pictureBoxScanFaults, "pictureBoxScanFaults");
      this.pictureBoxScanFaults.Name = "pictureBoxScanFaults";
      componentResourceManager.ApplyResources(this.pictureBoxScanVehicle, "pictureBoxScanVehicle");
      this.pictureBoxScanVehicle.Name = "pictureBoxScanVehicle";
      componentResourceManager.ApplyResources(this.buttonAdmin, "buttonAdmin");
      this.buttonAdmin.Name = "buttonAdmin";
      this.buttonAdmin.Click += new EventHandler(this.buttonAdmin_Click);
      componentResourceManager.ApplyResources(this.buttonPlayRecording, "buttonPlayRecording");
      this.buttonPlayRecording.Name = "buttonPlayRecording";
      this.buttonPlayRecording.Click += new EventHandler(this.buttonPlayRecording_Click);
      componentResourceManager.ApplyResources(this.buttonDemoMode, "buttonDemoMode");
      this.buttonDemoMode.Name = "buttonDemoMode";
      this.buttonDemoMode.Click += new EventHandler(this.buttonDemoMode_Click);
      componentResourceManager.ApplyResources(this.buttonLmt, "buttonLmt");
      this.buttonLmt.Name = "buttonLmt";
      this.buttonLmt.Click += new EventHandler(this.buttonLmt_Click);
      componentResourceManager.ApplyResources(this.buttonBypass, "buttonBypass");
      this.buttonBypass.Name = "buttonBypass";
      this.buttonBypass.Click += new EventHandler(this.buttonBypass_Click);
      componentResourceManager.ApplyResources(this.labelStatus, "labelStatus");
      this.labelStatus.ForeColor = SystemColors.GrayText;
      this.labelStatus.Name = "labelStatus";
      componentResourceManager.ApplyResources(this.buttonManual, "buttonManual");
      this.buttonManual.Name = "buttonManual";
      this.buttonManual.Click += new EventHandler(this.buttonManual_Click);
      componentResourceManager.ApplyResources(this.buttonExit, "buttonExit");
      this.buttonExit.Name = "buttonExit";
      this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
      componentResourceManager.ApplyResources(this.buttonRenewLoaner, "buttonRenewLoaner");
      this.buttonRenewLoaner.Name = "buttonRenewLoaner";
      this.buttonRenewLoaner.Click += new EventHandler(this.buttonRenewLoaner_Click);
      this.labelLoaner.BackColor = Color.White;
      componentResourceManager.ApplyResources(this.labelLoaner, "labelLoaner");
      this.labelLoaner.Name = "labelLoaner";
      componentResourceManager.ApplyResources(this.buttonHmmwv, "buttonHmmwv");
      this.buttonHmmwv.Name = "buttonHmmwv";
      this.buttonHmmwv.Click += new EventHandler(this.buttonHmmwv_Click);
      componentResourceManager.ApplyResources(this.buttonManageApplications, "buttonManageApplications");
      this.buttonManageApplications.Name = "buttonManageApplications";
      this.buttonManageApplications.SubText = "Manage Applications";
      this.buttonManageApplications.SubTextFont = new Font("Tahoma", 11f, FontStyle.Bold);
      this.buttonManageApplications.Click += new EventHandler(this.buttonManageApplications_Click);
      this.AutoScaleMode = AutoScaleMode.Inherit;
      this.BackColor = SystemColors.Window;
      this.Controls.Add(this.buttonManageApplications);
      this.Controls.Add(this.buttonHmmwv);
      this.Controls.Add(this.labelLoaner);
      this.Controls.Add(this.buttonRenewLoaner);
      this.Controls.Add(this.buttonExit);
      this.Controls.Add(this.buttonManual);
      this.Controls.Add(this.buttonBypass);
      this.Controls.Add(this.buttonLmt);
      this.Controls.Add(this.buttonDemoMode);
      this.Controls.Add(this.buttonPlayRecording);
      this.Controls.Add(this.buttonAdmin);
      this.Controls.Add(this.pictureBoxScanFaults);
      this.Controls.Add(this.pictureBoxScanVehicle);
      this.Controls.Add(this.buttonHeavyDuty);
      this.Controls.Add(this.labelExScanVehicle);
      this.Controls.Add(this.labelExScanFaults);
      this.Controls.Add(this.listDetectedModules);
      this.Controls.Add(this.labelStatus);
      this.Name = nameof (ScanView);
      this.ResumeLayout(false);
    }
  }
}
