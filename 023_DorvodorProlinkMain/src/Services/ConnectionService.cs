/*
 * Manages one vehicle connection session. It turns auto-ID items into modules and registers them
 * family by family. For families whose critical modules failed, it substitutes fallback modules,
 * then asks listeners whether to go on despite failures. Finally it starts one query thread per
 * module, and the last one to report marks the connect as succeeded or failed. State runs
 * Disconnected, Connecting, ConnectedToVehicle, Disconnecting and back through the ConnectionType
 * setter, which issues a SessionId on connect and clears it on disconnect. Power and
 * connection-status notifications from the xvds client raise pending connect/disconnect events,
 * and a counting latch lets other code hold off the disconnect thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.Extensions;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    public class ConnectionService : IConnectionService
    {
        private readonly XvdsClient xvdsClient;
        private readonly ISettings settings;
        private readonly ILogService logService;
        private readonly IActivationCodeManagerService activationCodeManager;
        private readonly ISecureGatewayService secureGatewayService;
        /// <summary>
        /// Changed only through the ConnectionType property, so the session ID, one-shot reset and
        /// change event always go with a state change.
        /// </summary>
        private ConnectionType connectionType = ConnectionType.Disconnected;
        /// <summary>
        /// Last power source seen; seeded in the constructor and overwritten only when a
        /// notification reports a different source, so repeated identical notifications raise
        /// nothing.
        /// </summary>
        private PowerSource currentPowerSource;
        /// <summary>
        /// Set once VehiclePendingDisconnect has fired and cleared by the ConnectionType setter, so
        /// the event fires at most once per connected session.
        /// </summary>
        private bool pendingDisconnectOneShot;
        /// <summary>
        /// Number of outstanding holds on the disconnect thread; read and written only under
        /// blockPendingDisconnectLock and never taken below zero.
        /// </summary>
        private int blockPendingDisconnectCount;
        private object blockPendingDisconnectLock;
        /// <summary>
        /// Modules whose query thread has started; also serves as the lock object in
        /// StartQueryThreads and is emptied by DisconnectThread.
        /// </summary>
        private List<Module> initializedModules;
        /// <summary>
        /// Lets OnSecureGatewayComplete start query threads only once per connect even when several
        /// gateway callbacks arrive; reset by ConnectThread before the gateway check.
        /// </summary>
        private bool queryThreadsStarted;

        #region Public Properties

        public bool AllModulesAreInitialized { get; private set; }
        public IList<AutoIdItem> AutoIdItems { get; private set; }
        public ConnectionType ConnectionType
        {
            get { return this.connectionType; }
            private set
            {
                // Assigning the current value does nothing: no new session and no event. The
                // intermediate Connecting and Disconnecting states keep whatever SessionId is
                // already set.
                if (this.connectionType != value)
                {
                    this.connectionType = value;
                    switch (this.connectionType)
                    {
                        case ConnectionType.ConnectedToVehicle:
                            this.pendingDisconnectOneShot = false;
                            this.SessionId = Guid.NewGuid();
                            break;
                        case ConnectionType.Disconnected:
                            this.pendingDisconnectOneShot = false;
                            this.SessionId = Guid.Empty;
                            break;
                    }

                    // Raised on the thread doing the assignment: the root work item for
                    // ConnectComplete and DisconnectComplete, the caller's thread for
                    // BeginConnect, Connect and BeginDisconnect.
                    this.OnConnectionTypeChanged(EventArgs.Empty);
                }
            }
        }
        public int BlockPendingDisconnectLatch 
        {
            get
            {
                // Read under the same lock that Increment and Decrement take, so
                // DisconnectThread's polling sees a whole count.
                lock (this.blockPendingDisconnectLock)
                {
                    return this.blockPendingDisconnectCount;
                }
            }
        }
        public string HealthReport { get; private set; }
        private AutoIdScanMode ScanMode { get; set; }
        public Guid SessionId { get; private set; }

        #endregion

        #region Events

        public event EventHandler AllModulesInitialized;
        public event ConnectVehicleEventHandler ConnectVehicleStateChanged;
        public event EventHandler ConnectionTypeChanged;
        public event EventHandler<GenericEventArgs<Module>> ModuleInitialized;
        public event ModulesFailedToLoadEventHandler ModulesFailedToLoad;
        public event ProceedWithFailedModulesEventHandler ProceedWithFailedModules;
        public event EventHandler VehiclePendingConnect;
        public event EventHandler VehiclePendingDisconnect;

        #endregion

        #region Constructors

        /// <summary>
        /// Subscribes to client events at once, so power and status notifications can arrive before
        /// any connect call. Reads xvdsClient.PowerState, so the client must already expose a power
        /// state.
        /// </summary>
        [InjectionConstructor]
        public ConnectionService(
            [ServiceDependency] XvdsClient xvdsClient,
            [ServiceDependency] ISettings settings,
            [ServiceDependency] ILogService logService,
            [ServiceDependency] IActivationCodeManagerService activationCodeManager,
            [ServiceDependency] ISecureGatewayService secureGatewayService)
        {
            this.xvdsClient = xvdsClient;
            this.xvdsClient.ConnectionStatusReceived += xvdsClient_ConnectionStatusReceived;
            this.xvdsClient.PowerNotificationReceived += xvdsClient_PowerNotificationReceived;
            this.settings = settings;
            this.logService = logService;
            this.activationCodeManager = activationCodeManager;
            this.secureGatewayService = secureGatewayService;

            currentPowerSource = xvdsClient.PowerState.PowerSource;
            blockPendingDisconnectLock = new object();
            initializedModules = new List<Module>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Scan mode and items are stored whether or not a connect starts, so a call while not
        /// Disconnected still changes the ScanMode that VehicleLinkIsValid reads.
        /// </summary>
        public void BeginConnect(
            AutoIdScanMode scanMode,
            IList<AutoIdItem> autoIdItems)
        {
            ScanMode = scanMode;
            AutoIdItems = autoIdItems;
            if (ConnectionType == ConnectionType.Disconnected)
            {
                ConnectionType = ConnectionType.Connecting;
                // Returns at once; the outcome arrives later through ConnectVehicleStateChanged
                // and ConnectionTypeChanged.
                ThreadPool.QueueUserWorkItem(ConnectThread, autoIdItems);
            }
        }

        public void BeginDisconnect()
        {
            // Calls made while Connecting, Disconnecting or Disconnected are ignored.
            if (ConnectionType == ConnectionType.ConnectedToVehicle)
            {
                ConnectionType = ConnectionType.Disconnecting;
                ThreadPool.QueueUserWorkItem(DisconnectThread);
            }
        }

        /// <summary>
        /// Registration and fallback loading run on the caller's thread. Query threads and the
        /// final state change still complete later, on pool threads and through RootWorkItem.
        /// </summary>
        public void Connect(AutoIdScanMode scanMode, IList<AutoIdItem> autoIdItems)
        {
            ScanMode = scanMode;
            AutoIdItems = autoIdItems;
            if (ConnectionType == ConnectionType.Disconnected)
            {
                ConnectionType = ConnectionType.Connecting;
                ConnectThread(autoIdItems);
            }
        }

        #endregion

        #region Event Handlers

        private void OnConnectionTypeChanged(EventArgs e)
        {
            if (ConnectionTypeChanged != null)
                ConnectionTypeChanged(this, e);
        }

        private void OnConnectVehicleStateChanged(ConnectVehicleEventArgs e)
        {
            if (ConnectVehicleStateChanged != null)
                ConnectVehicleStateChanged(this, e);
        }

        private void OnModuleInitialized(Module module)
        {
            if (ModuleInitialized != null)
                ModuleInitialized(this, new GenericEventArgs<Module>(module));
        }

        private void OnVehiclePendingConnect(EventArgs e)
        {
            if (VehiclePendingConnect != null)
                VehiclePendingConnect(this, e);
        }

        /// <summary>
        /// The flag is cleared only by the ConnectionType setter, so repeated all-modules-lost
        /// reports in one session raise the event once.
        /// </summary>
        private void OnVehiclePendingDisconnect(EventArgs e)
        {
            if (!pendingDisconnectOneShot)
            {
                pendingDisconnectOneShot = true;
                if (VehiclePendingDisconnect != null)
                    VehiclePendingDisconnect(this, e);

            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Decrementing at zero throws, so every call must follow a matching
        /// IncrementBlockPendingDisconnectLatch.
        /// </summary>
        public void DecrementBlockPendingDisconnectLatch()
        {
            lock (blockPendingDisconnectLock)
            {
                if (blockPendingDisconnectCount == 0)
                    throw new InvalidOperationException("The block pending disconnect latch value cannot be less than 0");
                blockPendingDisconnectCount--;
            }
        }

        public void IncrementBlockPendingDisconnectLatch()
        {
            lock (blockPendingDisconnectLock)
                blockPendingDisconnectCount++;
        }

        /// <summary>
        /// Skipped entirely for loaner products. Each usage-count ID is counted at most once per
        /// call; for example, two qualifying modules sharing UsageCountModuleId 7 increment count 7
        /// once.
        /// </summary>
        private static void IncrementUsageCounts(IList<Module> modules)
        {
            if (!ProductBitsHelper.IsLoaner)
            {
                var visitedFamilies = new List<int>();
                foreach (var module in modules)
                {
                    // Incrememnt Usage Counts

                    // if it's not registered, visible, not module 1048, and we haven't hit that family before, increment the count
                    if ((module.RegistrationStatus == RegistrationStatus.NotRegistered) &&
                        module.Visible &&
                        module.ModuleId != 1048 &&
                        !visitedFamilies.Contains(module.UsageCountModuleId))
                    {
                        visitedFamilies.Add(module.UsageCountModuleId);
                        ActivationCodeDecoder.ActivationCodeManager.IncrementUsageCount(module.UsageCountModuleId);
                    }
                }
            }
        }

        private void ConnectThread(object state)
        {
            // This is the same list object given to BeginConnect or Connect and stored in
            // AutoIdItems, so clearing it below empties the caller's list too.
            var autoIdItems = (IList<AutoIdItem>)state;
            logService.WriteLine(GetType().Name + ".ConnectThread attempting to connect modules: " +
                                  string.Join(",",
                                              autoIdItems.Select(item => item.ApplicationName + "/" + item.EcuShortName)
                                                  .ToArray()));

            // With an empty list no modules are created. RegisterModules then returns the
            // vehicle-link result, and ProceedWithCurrentModules rejects the zero registered
            // modules, so the connect ends on a failure path.
            if (ScanMode == AutoIdScanMode.Replication && !CableIdIsValid())
            {
                autoIdItems.Clear();
            }

            var modules = CreateModules(autoIdItems);

            if (RegisterModules(modules))
            {
                // Returns a new list in which failed families are replaced by fallback modules;
                // the registered/unregistered split below is taken from that list.
                modules = LoadDefaultApplications(modules);

                // Modules that are not visible fall into neither list, so they neither block the
                // connect nor are counted.
                var registeredModules = modules.Where(m => m.Registered && m.Visible).ToList();
                var unregisteredModules = modules.Where(m => !m.Registered && m.Visible).ToList();

                // Proceeds only with at least one registered visible module and, if any visible
                // module failed, a listener that agrees.
                if (ProceedWithCurrentModules(registeredModules, unregisteredModules))
                {
                    IncrementUsageCounts(registeredModules);

                    // Registration succeeded perform any secure gateway check/activity.
                    queryThreadsStarted = false;
                    // True means at least one gateway screen was requested; the query threads then
                    // start from that screen's callback instead of here.
                    if (!CheckForSecureGateway())
                    {
                        // Don't wait for secure gateway activities to complete. Just immediately launch the next one.
                        OnSecureGatewayComplete();
                    }
                }
                else
                {
                    // Unregister the modules that did register, because the connection does not
                    // go on.
                    foreach (var module in modules.Where(m => m.Registered))
                    {
                        module.Unregister();
                    }

                    OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                    // ConnectComplete(false) runs on the root work item and returns the state to
                    // Disconnected, so a new connect can be started.
                    RootWorkItem.Invoke(() => ConnectComplete(false, null));
                    logService.WriteLine(GetType().Name +
                                         ".ConnectThread failed to connect. No modules registered or user opted not to continue with connection.");
                }
            }
            else
            {
                // Unregister any modules that have been registered
                // because we have failed to connect
                foreach (var module in modules.Where(m => m.Registered))
                {
                    module.Unregister();
                }

                OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                RootWorkItem.Invoke(() => ConnectComplete(false, null));
                logService.WriteLine(GetType().Name + ".ConnectThread failed to connect. No modules registered.");
            }
        }

        /// <summary>
        /// Rethrows a passed exception on the invoking thread; every call in this class passes
        /// null.
        /// </summary>
        private void ConnectComplete(bool result, Exception ex)
        {
            if (ex != null)
                throw ex;

            if (result)
            {
                ConnectionType = ConnectionType.ConnectedToVehicle;
                // Fault code groups are subscribed only on success and unsubscribed in
                // DisconnectThread.
                xvdsClient.SubscribeFaultCodeGroups();
            }
            else
            {
                ConnectionType = ConnectionType.Disconnected;
            }
        }

        private bool CheckForSecureGateway()
        {
            var rootWorkItemInvoked = false;
            // Every module is checked, not just the first match, so several gateway screens may be
            // requested. Each of them carries OnSecureGatewayComplete as its callback, which
            // starts the query threads only the first time.
            foreach (var module in xvdsClient.Modules)
            {
                var gatewayCheckRequested = CheckForSecureGateway(module);
                if (gatewayCheckRequested)
                {
                    rootWorkItemInvoked = true;
                }
            }

            return rootWorkItemInvoked;
        }
        private bool CheckForSecureGateway(Module module)
        {
            // A null configuration means this module needs no gateway step.
            var secureGatewayConfiguration = secureGatewayService.IsGatewayRequired(module);
            if (secureGatewayConfiguration == null)
            {
                return false;
            }

            // Only configurations with this OemId lead to the gateway screen; any other
            // configuration returns false and does not delay the query threads.
            if (secureGatewayConfiguration.OemId == "FCA")
            {
                var secureGatewayOptions = new SecureGatewayOptions
                {
                    Callback = OnSecureGatewayComplete,
                    Configuration = secureGatewayConfiguration,
                    Module = module,
                };

                // Navigation is queued on the root work item and not awaited; the screen later
                // calls OnSecureGatewayComplete through the options' Callback.
                RootWorkItem.Invoke(() => ApplicationController.NavigateTo("SecureGateway", secureGatewayOptions)
                );
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reached either directly from ConnectThread or from a gateway screen callback. Starts
        /// threads for every module the client holds, not only the registered list built in
        /// ConnectThread.
        /// </summary>
        private void OnSecureGatewayComplete()
        {
            if (!queryThreadsStarted)
            {
                queryThreadsStarted = true;
                StartQueryThreads(xvdsClient.Modules.ToList());
            }
        }

        private void StartQueryThreads(List<Module> registeredModules)
        {
            logService.WriteLine(GetType().Name + ".StartQueryThreads");
            foreach (var module in registeredModules)
            {
                // Each module is handed over as the work item state rather than captured by the
                // lambda, so each callback works on its own module.
                ThreadPool.QueueUserWorkItem(
                    obj =>
                        {
                            var m = (Module)obj;
                            logService.WriteLine(GetType().Name +
                                                 ".StartQueryThreads Starting query thread for module ID " +
                                                 m.ModuleId);
                            m.StartVehicleApplicationQueryThread();
                            logService.WriteLine(GetType().Name + ".StartQueryThreads Started query thread for module ID " + m.ModuleId);
                            // This runs on a pool thread for each module, and the shared list and
                            // completion check are reached from several threads at once. The
                            // completion check is made with the Add under one lock, so only the
                            // module whose Add completes the set sees it complete.
                            // Completion is judged against the modules xvdsClient currently holds,
                            // not the list passed in. With no modules at all, All is true, but the
                            // loop also queues nothing, so no completion is ever raised.
                            bool allInitialized;
                            lock (initializedModules)
                            {
                                initializedModules.Add(m);
                                AllModulesAreInitialized = xvdsClient.Modules.All(o => initializedModules.Contains(o));
                                allInitialized = AllModulesAreInitialized;
                            }
                            // Raised outside the lock, so handlers do not run while
                            // initializedModules is held.
                            OnModuleInitialized(m);

                            if (allInitialized)
                            {
                                 logService.WriteLine(GetType().Name + ".StartQueryThreads all modules initialized");

                                if (AllModulesInitialized != null)
                                    AllModulesInitialized(this, EventArgs.Empty);

                                // Checked again here because the power source can change while
                                // query threads start; in HdiqCheckup mode it always passes.
                                if (VehicleLinkIsValid())
                                {
                                    OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Success));
                                    RootWorkItem.Invoke(() => ConnectComplete(true, null));
                                    logService.WriteLine(GetType().Name + ".StartQueryThreads successfully connected.");
                                }
                                else
                                {
                                    OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                                    RootWorkItem.Invoke(() => ConnectComplete(false, null));
                                    logService.WriteLine(GetType().Name + ".StartQueryThreads failed to connect. Vehicle link is not valid.");
                                }
                            }
                        }, module);
            }
        }

        /// <summary>
        /// The cable is checked only when running on vehicle power; any other source counts as
        /// valid. The AutoId module is registered just for the check and disposed by the using
        /// block.
        /// </summary>
        private bool CableIdIsValid()
        {
            if (xvdsClient.PowerState.PowerSource == PowerSource.Vehicle)
            {
                using (var autoIdModule = new AutoId(settings.Language))
                {
                    autoIdModule.Register();
                    var result = autoIdModule.ValidateCableId();
                    autoIdModule.Unregister();
                    return result;
                }
            }
            return true;
        }

        // If this is an hdiq checkup, connect to the vsc, otherwise power source must be a vehicle
        private bool VehicleLinkIsValid()
        {
            // This is also checked before each module registers, so losing vehicle power
            // mid-connect stops RegisterByFamily.
            if (ScanMode == AutoIdScanMode.HdiqCheckup)
                return true;

            return xvdsClient.PowerState.PowerSource == PowerSource.Vehicle;
        }

        /// <summary>
        /// Families in which every critical module registered are kept as they are; a family with
        /// no critical modules also passes, since All on an empty set is true. In any other family,
        /// every module is unregistered, including those that registered. Each one with a
        /// FallbackModuleId above zero is replaced by a fallback module. Example: critical A
        /// failed, B registered with fallback 20; A stays unregistered, B is unregistered and
        /// module 20 takes its place.
        /// </summary>
        private List<Module> LoadDefaultApplications(List<Module> modules)
        {
            var validModules = new List<Module>();

            foreach (var familyIndex in modules.Select(m => m.FamilyIndex).Distinct())
            {
                // Copied so the FindAll lambda captures this iteration's value instead of the
                // shared loop variable.
                var familyIndex1 = familyIndex;
                var currentFamilyModules = modules.FindAll(m => m.FamilyIndex == familyIndex1);

                if (!currentFamilyModules.FindAll(m => m.Critical).All(m => m.Registered))
                {
                    foreach (var module in currentFamilyModules)
                    {
                        if (module.Registered)
                            module.Unregister();

                        if (module.FallbackModuleId > 0)
                        {
                            var item = new AutoIdItem()
                            {
                                ApplicationName = module.FallbackApplicationName,
                                Channel = module.Channel,
                                EcuId = (short) module.EcuId,
                                EcuLongName = module.Name,
                                EcuShortName = module.ShortName,
                                FamilyIndex = (short) module.FamilyIndex,
                                IsCritical = module.Critical,
                                IsVisible = module.Visible,
                                ModuleId = (short) module.FallbackModuleId,
                                Protocol = module.Protocol,
                                UsageCountModuleId = (short) module.FallbackModuleId
                            };
                            var fallbackModule = xvdsClient.CreateModule(item);
                            // Uses the same registration arguments and follow-up as
                            // RegisterByFamily. The fallback is added below even if this fails,
                            // and then counts as an unregistered module.
                            if (fallbackModule.Register(0, null, (int)activationCodeManager.ProductId))
                            {
                                fallbackModule.UpdateModuleInformation();
                                fallbackModule.UnitType = settings.Units == UnitOfMeasure.English
                                    ? UnitType.English
                                    : UnitType.Metric;
                            }

                            validModules.Add(fallbackModule);
                        }
                        // no fallback module for this module, add it to the list, will be filtered out later
                        else
                        {
                            validModules.Add(module);
                        }
                    }
                }
                else
                {
                    validModules.AddRange(currentFamilyModules);
                }
            }

            return validModules;
        }

        /// <summary>
        /// Example: two registered and one failed module asks ProceedWithFailedModules, and no
        /// subscriber counts as a refusal. With zero failed modules it returns true without asking.
        /// </summary>
        private bool ProceedWithCurrentModules(List<Module> registeredModules, List<Module> unregisteredModules)
        {
            if (registeredModules.Count == 0)
                return false;

            if (unregisteredModules.Count > 0 &&
                (ProceedWithFailedModules == null || !ProceedWithFailedModules(unregisteredModules)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the vehicle link is invalid before a module registers; the
        /// Started event then carries the whole module list rather than one family.
        /// </summary>
        private bool RegisterByFamily(List<Module> modules, IEnumerable<int> familyIndexes)
        {
            foreach (var familyIndex in familyIndexes)
            {
                var familyIndex1 = familyIndex;
                var modulesByFamily = modules.Where(m => m.FamilyIndex == familyIndex1).ToList();
                foreach (var module in modulesByFamily)
                {
                    if (!VehicleLinkIsValid())
                    {
                        OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Started, modules));
                        return false;
                    }

                    if (module.Register(0, null, (int)activationCodeManager.ProductId))
                    {
                        module.UpdateModuleInformation();
                        module.UnitType = settings.Units == UnitOfMeasure.English
                            ? UnitType.English
                            : UnitType.Metric;
                    }

                    if (ScanMode == AutoIdScanMode.HdiqCheckup)
                    {
                        // Pauses two seconds after each module in HdiqCheckup mode, so five
                        // modules add at least ten seconds.
                        Thread.Sleep(2000);
                    }
                }

                // Any failed critical module rolls back its whole family, leaving
                // LoadDefaultApplications to substitute fallbacks.
                var criticalUnregisteredModules = modulesByFamily.Where(m => m.Critical && !m.Registered).ToList();
                if (criticalUnregisteredModules.Count > 0)
                {
                    // Critical module did not register, unregister all modules in family
                    foreach (var module in modulesByFamily)
                    {
                        if (module.Registered)
                            module.Unregister();
                    }
                }

                // One progress event per finished family, carrying only that family's modules.
                OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Started, modulesByFamily));
            }

            return true;
        }

        /// <summary>
        /// Raises an initial Started event with no modules, then one per family. True means the
        /// registration pass finished with the vehicle link still valid, not that any module
        /// registered.
        /// </summary>
        private bool RegisterModules(List<Module> modules)
        {
            OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Started));
            var familyIndexes = modules.Select(m => m.FamilyIndex).Distinct().ToList();
            if (RegisterByFamily(modules, familyIndexes))
            {
                // Only critical top-level modules (ParentModuleId 0) are reported; the listener is
                // told, and the connect carries on.
                var failedModules =
                    modules.Where(m => m.Critical && m.ParentModuleId == 0 && !m.Registered).ToList();
                if (failedModules.Count > 0 && ModulesFailedToLoad != null)
                {
                    ModulesFailedToLoad(failedModules);
                }

                return VehicleLinkIsValid();
            }
            return false;
        }

        /// <summary>
        /// Runs on a pool thread and polls every 250 ms for as long as any hold on the latch
        /// remains, so each Increment must be matched before the disconnect can go on.
        /// </summary>
        private void DisconnectThread(object state)
        {
            logService.WriteLine(GetType().Name + ".DisconnectThread disconnecting...");

            // Wait until pending disconnect is cleared out.
            while (BlockPendingDisconnectLatch > 0)
            {
                Thread.Sleep(250);
            }

            xvdsClient.UnsubscribeFaultCodeGroups();

            // Unregisters every module the client holds, not only those registered by the last
            // connect.
            foreach (var module in xvdsClient.Modules)
            {
                module.Unregister();
            }

            // Emptied so the next connect's completion check in StartQueryThreads starts with no
            // modules counted.
            initializedModules.Clear();
            RootWorkItem.Invoke(() => DisconnectComplete());
            logService.WriteLine(GetType().Name + ".DisconnectThread disconnected...");
        }

        private void DisconnectComplete()
        {
            // Reset on the root work item alongside the state change, so AllModulesAreInitialized
            // does not stay true into the next session.
            AllModulesAreInitialized = false;
            ConnectionType = ConnectionType.Disconnected;
        }

        /// <summary>
        /// Creates one module per item, in item order; nothing is registered here.
        /// </summary>
        private List<Module> CreateModules(IList<AutoIdItem> autoIdItems)
        {
            var modules = new List<Module>();
            foreach (var item in autoIdItems)
            {
                // Create module object
                var module = xvdsClient.CreateModule(item);
                modules.Add(module);
            }
            return modules;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Acts only while fully connected and only when every module reports ConnectionNotFound;
        /// one lost module is not enough. With no modules, All is true and any status report
        /// qualifies.
        /// </summary>
        private void xvdsClient_ConnectionStatusReceived(object sender, ConnectionStatusReceivedEventArgs e)
        {
            // Check for connection not found on a module, if found disconnect
            if (connectionType == ConnectionType.ConnectedToVehicle)
            {
                if (xvdsClient.Modules.All(m => m.ConnectionStatus == ConnectionStatus.ConnectionNotFound))
                {
                    OnVehiclePendingDisconnect(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Nothing here starts a connection; it only raises VehiclePendingConnect when the source
        /// actually changes and the new state satisfies ConnectPending.
        /// </summary>
        private void xvdsClient_PowerNotificationReceived(object sender, PowerNotificationReceivedEventArgs e)
        {
            if (currentPowerSource != e.PowerSource)
            {
                currentPowerSource = e.PowerSource;
                if (ConnectPending)
                {
                    OnVehiclePendingConnect(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True when on vehicle power but not connected; DisconnectPending below is the mirror
        /// case, connected without vehicle power.
        /// </summary>
        public bool ConnectPending
        {
            get { return currentPowerSource == PowerSource.Vehicle && connectionType == ConnectionType.Disconnected; }
        }

        public bool DisconnectPending
        {
            get { return currentPowerSource != PowerSource.Vehicle && connectionType == ConnectionType.ConnectedToVehicle; }
        }

        #endregion
    }
}
