/*
 * Maps a view name plus an optional argument to a screen and shows it in a workspace. The order of
 * smart parts inside each workspace serves as that workspace's back stack. NavigateTo wraps the
 * name and argument in a NavigationItem and can first close every smart part above an earlier
 * visit to the same view in the default workspace. It then calls NavigateToInternal, whose switch
 * fetches or creates the view and presenter from RootWorkItem, passes the argument on and calls
 * Show. Show writes the item into the control's Tag, which NavigateBack and the closing loop read
 * back to tell screens apart, and views and presenters stay cached under "view:" and "presenter:"
 * ids so each screen is built once and reused.
 */
using System.Windows.Forms;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Shell.Views;
using Dorvodor.Prolink.Shell.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.Prolink.Shell
{
    /// <summary>
    /// Holds only the default workspace; every cached view and presenter lives in RootWorkItem, so
    /// the screens and their state outlast any single navigation call and are shared by everything
    /// that uses that root work item.
    /// </summary>
    internal class NavigationWorkflow : INavigationWorkflow
    {
        /// <summary>
        /// A pair of registry ids derived from a view name by GetNavigationKey. Only the
        /// DeviceNickname and MigrateToUrs cases read it; every other case writes out its ids as
        /// literals.
        /// </summary>
        private class NavigationKey
        {
            /// <summary>
            /// Id under which the view is registered in RootWorkItem.SmartParts, for example
            /// "view:Login".
            /// </summary>
            public string View { get; set; }
            /// <summary>
            /// Id under which the presenter is registered in RootWorkItem.Items, for example
            /// "presenter:Login".
            /// </summary>
            public string Presenter { get; set; }
        }

        /// <summary>
        /// The workspace given here is the default target of Show and of NavigateBack(). It is also
        /// the only workspace that NavigateTo searches and prunes when asked to close views above a
        /// target.
        /// </summary>
        public NavigationWorkflow(IWorkspace workspace)
        {
            // A null workspace is rejected at once with an ArgumentNullException that carries no
            // parameter name, so Workspace is never null once construction succeeds.
            if (workspace == null)
            {
                throw new ArgumentNullException();
            }

            Workspace = workspace;
        }

        /// <summary>
        /// Set only by the constructor. Every case that does not fetch a named workspace from
        /// RootWorkItem.Workspaces shows its view here.
        /// </summary>
        private IWorkspace Workspace { get; set; }

        /// <summary>
        /// Builds or reuses the screen for item.View and shows it. Most cases follow one pattern:
        /// GetOrCreate the view by its "view:" id, look up the presenter by its "presenter:" id,
        /// and create and register it on a miss. The case then copies item.Argument into the view
        /// or presenter and calls Show with either the default workspace or a named one. Several
        /// screens have no presenter, and some ignore the argument apart from the Tag that Show
        /// sets.
        /// </summary>
        private void NavigateToInternal(NavigationItem item)
        {
            // The log service is optional. When none is registered the message is skipped and
            // navigation carries on; otherwise, for "Login", the line reads the runtime type name
            // followed by ".NavigateToInternal navigating to Login".
            var logService = RootWorkItem.Services.Get<ILogService>();
            if (logService != null)
            {
                    logService.WriteLine(this.GetType().Name + ".NavigateToInternal navigating to " + item.View);
            }

            // Every navigation runs a full blocking garbage collection and then waits for all
            // pending finalizers before the next screen is built. The pause is paid on each call,
            // including calls that end in the default case's exception.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Computed for every item but read only by the DeviceNickname and MigrateToUrs cases
            // further down.
            var key = GetNavigationKey(item);

            // The match is on the exact, case-sensitive view string, so "login" does not reach the
            // "Login" case. Names not listed fall through to the default case, which throws.
            switch (item.View)
            {
                case "AdvancedTools":
                    {
                       
                        // GetOrCreate returns the view already registered under this id or creates
                        // and registers one. The same instance therefore comes back on every later
                        // visit and keeps whatever state it had.
                        var advancedToolsView = RootWorkItem.SmartParts.GetOrCreate<AdvancedToolsView>("view:AdvancedTools");
                        AdvancedToolsPresenter advancedToolsPresenter = RootWorkItem.Items.Get<AdvancedToolsPresenter>("presenter:AdvancedTools");
                        // A null from Items.Get means this is the first visit. The new presenter
                        // is bound to the cached view and registered under its id, so later visits
                        // find it instead of building a second presenter for the same view.
                        if (advancedToolsPresenter == null)
                        {
                            advancedToolsPresenter = new AdvancedToolsPresenter(advancedToolsView);
                            RootWorkItem.Items.Add(advancedToolsPresenter, "presenter:AdvancedTools");
                        }
                        // Nothing from the argument is handed to the view or presenter here. The
                        // item still reaches Show and ends up in the view's Tag.
                        Show(advancedToolsView, item);
                    }
                    break;

                case "ApplicationInfo":
                    {
                        
                        var applicationInfoView = RootWorkItem.SmartParts.GetOrCreate<ApplicationInfoView>("view:ApplicationInfo");
                        ApplicationInfoPresenter applicationInfoPresenter = RootWorkItem.Items.Get<ApplicationInfoPresenter>("presenter:ApplicationInfo");
                        if (applicationInfoPresenter == null)
                        {
                            applicationInfoPresenter = new ApplicationInfoPresenter(applicationInfoView);
                            RootWorkItem.Items.Add(applicationInfoPresenter, "presenter:ApplicationInfo");
                        }
                        // The as-cast leaves Options null when the argument is missing or of
                        // another type. Because the assignment runs on every visit, a value from
                        // an earlier navigation is always replaced, never carried over.
                        applicationInfoPresenter.Options = item.Argument as ApplicationInfoOptions;               

                        // The target is the workspace registered as
                        // "workspace:ManageApplications", looked up on every visit rather than the
                        // constructor's workspace. Show still stamps the item into the view's Tag,
                        // so NavigateBack must be given that workspace to step back within it.
                        var workspace = RootWorkItem.Workspaces.Get("workspace:ManageApplications");
                        Show(workspace, applicationInfoView, item);
                    }
                    break;

                case "Applications":
                    {
                        
                        var applicationsView = RootWorkItem.SmartParts.GetOrCreate<ApplicationsView>("view:Applications");

                        ApplicationsPresenter applicationsPresenter = RootWorkItem.Items.Get<ApplicationsPresenter>("presenter:Applications");
                        if (applicationsPresenter == null)
                        {
                            applicationsPresenter = new ApplicationsPresenter(applicationsView);
                            RootWorkItem.Items.Add(applicationsPresenter, "presenter:Applications");
                        }
                        // Applications goes to the default workspace, unlike the application
                        // sub-screens that use the ManageApplications workspace.
                        Show(applicationsView, item);
                    }
                    break;

                case "AvailableApplications":
                    {

                        var availableApplicationsView = RootWorkItem.SmartParts.GetOrCreate<AvailableApplicationsView>("view:AvailableApplications");

                        var availableApplicationsPresenter = RootWorkItem.Items.Get<AvailableApplicationsPresenter>("presenter:AvailableApplications");
                        if (availableApplicationsPresenter == null)
                        {
                            availableApplicationsPresenter = new AvailableApplicationsPresenter(availableApplicationsView);
                            RootWorkItem.Items.Add(availableApplicationsPresenter, "presenter:AvailableApplications");
                        }

                        // Five screens are placed in the ManageApplications workspace:
                        // ApplicationInfo, AvailableApplications, AvailableUpgrades,
                        // ComingSoonApplications and InstalledApplications. They therefore stack
                        // on one another inside that workspace.
                        var workspace = RootWorkItem.Workspaces.Get("workspace:ManageApplications");
                        Show(workspace, availableApplicationsView, item);
                    }
                    break;

                case "AvailableUpgrades":
                    {
                       
                        var availableUpgradesView = RootWorkItem.SmartParts.GetOrCreate<AvailableUpgradesView>("view:AvailableUpgrades");

                        var availableUpgradesPresenter = RootWorkItem.Items.Get<AvailableUpgradesPresenter>("presenter:AvailableUpgrades");
                        if (availableUpgradesPresenter == null)
                        {
                            availableUpgradesPresenter = new AvailableUpgradesPresenter(availableUpgradesView);
                            RootWorkItem.Items.Add(availableUpgradesPresenter, "presenter:AvailableUpgrades");
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:ManageApplications");
                        Show(workspace, availableUpgradesView, item);
                    }
                    break;

                case "BrowseVideos":
                    {
                        var browseVideosView = RootWorkItem.SmartParts.GetOrCreate<BrowseVideosView>("view:BrowseVideos");
                        var browseVideosPresenter = RootWorkItem.Items.Get<BrowseVideosPresenter>("presenter:BrowseVideos");
                        if(browseVideosPresenter == null)
                        {
                            browseVideosPresenter = new BrowseVideosPresenter(browseVideosView);
                            RootWorkItem.Items.Add(browseVideosPresenter, "presenter:BrowseVideos");
                        }

                        Show(browseVideosView, item);
                    }
                    break;

                case "BusDiagnostics":
                    {
                        
                        var busDiagnosticsView = RootWorkItem.SmartParts.GetOrCreate<BusDiagnosticsView>("view:BusDiagnostics");

                        var busDiagnosticsPresenter = RootWorkItem.Items.Get<BusDiagnosticsPresenter>("presenter:BusDiagnostics");
                        if (busDiagnosticsPresenter == null)
                        {
                            busDiagnosticsPresenter = new BusDiagnosticsPresenter(busDiagnosticsView);
                            RootWorkItem.Items.Add(busDiagnosticsPresenter, "presenter:BusDiagnostics");
                        }

                        Show(busDiagnosticsView, item);
                    }
                    break;

                case "CalibrationsManager":
                    {
                        

                        // No presenter is involved; the view receives the module directly.
                        var calibrationsManager = RootWorkItem.SmartParts.GetOrCreate<CalibrationsManagerView>("view:CalibrationsManager");
                        
                        // This is a direct cast, unlike the as-casts in most other cases, so an
                        // argument of any other type throws InvalidCastException before anything
                        // is shown.
                        calibrationsManager.Module = (Module)item.Argument;

                        Show(calibrationsManager, item);
                    }
                    break;

                case "CalibrationsPreview":
                    {
                        
                        var calibrationsPreset = RootWorkItem.SmartParts.GetOrCreate<CalibrationsPreviewView>("view:CalibrationsPreview");
                        
                        // A direct cast followed by member access: the argument must be a
                        // CalibrationsPreviewSettings. Another type throws InvalidCastException,
                        // and a null argument fails with NullReferenceException when Module is
                        // read.
                        var settings = (CalibrationsPreviewSettings)item.Argument;

                        calibrationsPreset.Module = settings.Module;
                        calibrationsPreset.CalibrationsPath = settings.CalibrationsPath;

                        Show(calibrationsPreset, item);
                    }
                    break;

                case "ChangeLiveParameters":
                    {
                        
                        // A view-only screen: no presenter is registered and no property is set
                        // from the argument, which survives only in the view's Tag.
                        // ChangeSnapshotParameters, EventList, FaultList, Main, CreateReport,
                        // Scan, SelectCategory, VehicleSpecs and CaptivePortal follow the same
                        // shape.
                        var changeLiveParametersView = RootWorkItem.SmartParts.GetOrCreate<ChangeLiveParametersView>("view:ChangeLiveParameters");

                        Show(changeLiveParametersView, item);
                    }
                    break;

                case "ChangeSnapshotParameters":
                    {
                        
                        var changeSnapshotParametersView = RootWorkItem.SmartParts.GetOrCreate<ChangeSnapshotParametersView>("view:ChangeSnapshotParameters");

                        Show(changeSnapshotParametersView, item);
                    }
                    break;

                case "ComingSoonApplications":
                    {
                        
                        // The presenter created here receives nothing from the argument; it is
                        // shown in the ManageApplications workspace along with the other
                        // application screens.
                        var comingSoonApplicationsView = RootWorkItem.SmartParts.GetOrCreate<ComingSoonApplicationsView>("view:ComingSoonApplications");

                        var comingSoonApplicationsPresenter = RootWorkItem.Items.Get<ComingSoonApplicationsPresenter>("presenter:ComingSoonApplications");
                        if (comingSoonApplicationsPresenter == null)
                        {
                            comingSoonApplicationsPresenter = new ComingSoonApplicationsPresenter(comingSoonApplicationsView);
                            RootWorkItem.Items.Add(comingSoonApplicationsPresenter, "presenter:ComingSoonApplications");
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:ManageApplications");
                        Show(workspace, comingSoonApplicationsView, item);
                    }
                    break;

                case "Eula":
                    {
                        
                        var eulaView = RootWorkItem.SmartParts.GetOrCreate<EulaView>("view:Eula");

                        EulaPresenter eulaPresenter = RootWorkItem.Items.Get<EulaPresenter>("presenter:Eula");
                        if (eulaPresenter == null)
                        {
                            eulaPresenter = new EulaPresenter(eulaView);
                            RootWorkItem.Items.Add(eulaPresenter, "presenter:Eula");
                        }

                        Show(eulaView, item);
                    }
                    break;

                case "Event":
                    {
                        
                        // Event hands fault details to its presenter, whereas EventList below has
                        // no presenter and ignores its argument.
                        var eventView = RootWorkItem.SmartParts.GetOrCreate<EventView>("view:Event");
                        
                        var eventPresenter = RootWorkItem.Items.Get<EventPresenter>("presenter:Event");
                        if (eventPresenter == null)
                        {
                            eventPresenter = new EventPresenter(eventView);
                            RootWorkItem.Items.Add(eventPresenter, "presenter:Event");
                        }

                        // FaultInformation is replaced on every visit; when the argument is not a
                        // FaultInformationReceivedEventArgs it becomes null.
                        eventPresenter.FaultInformation = item.Argument as FaultInformationReceivedEventArgs;

                        // Event and EventList are both shown in the workspace registered as
                        // "workspace:EventPage".
                        var workspace = RootWorkItem.Workspaces.Get("workspace:EventPage");
                        Show(workspace, eventView, item);
                    }
                    break;

                case "EventList":
                    {
                        
                        var eventListView = RootWorkItem.SmartParts.GetOrCreate<EventListView>("view:EventList");
                        var workspace = RootWorkItem.Workspaces.Get("workspace:EventPage");
                        Show(workspace, eventListView, item);
                    }
                    break;

                case "Fault":
                    {
                        
                        // The view id here is "view:Faults" while the presenter id is
                        // "presenter:Fault". GetNavigationKey would produce "view:Fault", so
                        // switching this case to the key would look up a different registered
                        // view.
                        var faultView = RootWorkItem.SmartParts.GetOrCreate<FaultView>("view:Faults");

                        var faultPresenter = RootWorkItem.Items.Get<FaultPresenter>("presenter:Fault");
                        if (faultPresenter == null)
                        {
                            faultPresenter = new FaultPresenter(faultView);
                            RootWorkItem.Items.Add(faultPresenter, "presenter:Fault");
                        }

                        // An argument that is not a FaultCode clears FaultCode to null.
                        faultPresenter.FaultCode = item.Argument as FaultCode;

                        // Fault and FaultList are both placed in the workspace registered as
                        // "workspace:FaultPage".
                        var workspace = RootWorkItem.Workspaces.Get("workspace:FaultPage");
                        Show(workspace, faultView, item);
                    }
                    break;

                case "FaultList":
                    {
                       
                        var faultListView = RootWorkItem.SmartParts.GetOrCreate<FaultListView>("view:FaultList");
                        var workspace = RootWorkItem.Workspaces.Get("workspace:FaultPage");
                        Show(workspace, faultListView, item);
                    }
                    break;

                case "GetConnected":
                    {
                        
                        GetConnectedView getConnectedView = RootWorkItem.SmartParts.GetOrCreate<GetConnectedView>("view:GetConnected");

                        GetConnectedPresenter getConnectedPresenter = RootWorkItem.Items.Get<GetConnectedPresenter>("presenter:GetConnected");
                        if (getConnectedPresenter == null)
                        {
                            getConnectedPresenter = new GetConnectedPresenter(getConnectedView);
                            RootWorkItem.Items.Add(getConnectedPresenter, "presenter:GetConnected");
                        }

                        Show(getConnectedView, item);
                    }
                    break;

                case "GraphLiveData":
                    {
                        
                        var graphLiveDataView = RootWorkItem.SmartParts.GetOrCreate<GraphLiveDataView>("view:GraphLiveData");
                        // Datapoints becomes null when the argument is not an
                        // IEnumerable<Datapoint>. The Record case feeds its own view the same way.
                        graphLiveDataView.Datapoints = item.Argument as IEnumerable<Datapoint>;
                        Show(graphLiveDataView, item);
                    }
                    break;

                case "InstalledApplications":
                    {

                        var installedApplicationsView = RootWorkItem.SmartParts.GetOrCreate<InstalledApplicationsView>("view:InstalledApplications");

                        var installedApplicationsPresenter = RootWorkItem.Items.Get<InstalledApplicationsPresenter>("presenter:InstalledApplications");
                        if (installedApplicationsPresenter == null)
                        {
                            installedApplicationsPresenter = new InstalledApplicationsPresenter(installedApplicationsView);
                            RootWorkItem.Items.Add(installedApplicationsPresenter, "presenter:InstalledApplications");
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:ManageApplications");
                        Show(workspace, installedApplicationsView, item);
                    }
                    break;

                case "Main":
                    {
                        
                        var mainView = RootWorkItem.SmartParts.GetOrCreate<MainView>("view:Main");

                        Show(mainView, item);
                    }
                    break;

                case "ManageApplications":
                    {
                        
                        // ManageApplications itself is shown in the default workspace, while the
                        // application screens above use the workspace registered as
                        // "workspace:ManageApplications".
                        var manageApplicationsView = RootWorkItem.SmartParts.GetOrCreate<ManageApplicationsView>("view:ManageApplications");

                        ManageApplicationsPresenter manageApplicationsPresenter = RootWorkItem.Items.Get<ManageApplicationsPresenter>("presenter:ManageApplications");
                        if (manageApplicationsPresenter == null)
                        {
                            manageApplicationsPresenter = new ManageApplicationsPresenter(manageApplicationsView);
                            RootWorkItem.Items.Add(manageApplicationsPresenter, "presenter:ManageApplications");
                        }

                        Show(manageApplicationsView, item);
                    }
                    break;

                case "CreateReport":
                    {
                        
                        var createReportView = RootWorkItem.SmartParts.GetOrCreate<CreateReportView>("view:CreateReport");
                        
                        Show(createReportView, item);
                    }
                    break;

                case "Record":
                    {

                        var recordView = RootWorkItem.SmartParts.GetOrCreate<RecordView>("view:Record");
                        recordView.Datapoints = item.Argument as IEnumerable<Datapoint>;
                        
                        Show(recordView, item);
                    }
                    break;

                case "Results":
                    {
                        var resultsView = RootWorkItem.SmartParts.GetOrCreate<ResultsView>("view:Results");
                        // Two argument shapes are accepted: a string sets RecordingName and a
                        // List<SnapshotParameterDetail> sets Parameters. Any other value, null
                        // included, changes neither, so the reused view keeps what it had from its
                        // previous visit. The List test matches that generic list type or a
                        // subclass, not other collections of the same items.
                        if (item.Argument is string)
                        {
                            resultsView.RecordingName = item.Argument as string;
                        }
                        else if (item.Argument is List<SnapshotParameterDetail>)
                        {
                            resultsView.Parameters = item.Argument as List<SnapshotParameterDetail>;
                        }
                        
                        Show(resultsView, item);
                    }
                    break;

                case "Scan":
                    {
                        var scanView = RootWorkItem.SmartParts.GetOrCreate<ScanView>("view:Scan");
                        
                        Show(scanView, item);
                    }
                    break;

                case "SelectCategory":
                    {
                        
                        var selecteCategoryView = RootWorkItem.SmartParts.GetOrCreate<SelectCategoryView>("view:SelectCategory");

                        Show(selecteCategoryView, item);
                    }
                    break;

                case "VehicleSpecs":
                    {
                        
                        var vehicleSpecsView = RootWorkItem.SmartParts.GetOrCreate<VehicleSpecsView>("view:VehicleSpecs");

                        Show(vehicleSpecsView, item);
                    }
                    break;

                case "VideoPlayer":
                    {

                        var videoPlayerView = RootWorkItem.SmartParts.GetOrCreate<VideoPlayerView>("view:VideoPlayer");

                        var videoPlayerPresenter = RootWorkItem.Items.Get<VideoPlayerPresenter>("presenter:VideoPlayer");
                        if (videoPlayerPresenter == null)
                        {
                            videoPlayerPresenter = new VideoPlayerPresenter(videoPlayerView);
                            RootWorkItem.Items.Add(videoPlayerPresenter, "presenter:VideoPlayer");
                        }

                        // Path receives the argument only when it is a string; otherwise the
                        // presenter's Path becomes null.
                        videoPlayerPresenter.Path = item.Argument as string;

                        Show(videoPlayerView, item);
                    }
                    break;

                case "Admin":
                    {
                        
                        var adminView = RootWorkItem.SmartParts.GetOrCreate<AdminView>("view:Admin");

                        AdminPresenter adminPresenter = RootWorkItem.Items.Get<AdminPresenter>("presenter:Admin");
                        if (adminPresenter == null)
                        {
                            adminPresenter = new AdminPresenter(adminView);
                            RootWorkItem.Items.Add(adminPresenter, "presenter:Admin");
                        }

                        Show(adminView, item);
                    }
                    break;

                case "ConfigureDevice":
                    {
                        
                        var configureDeviceView = RootWorkItem.SmartParts.GetOrCreate<ConfigureDeviceView>("view:ConfigureDevice");

                        ConfigureDevicePresenter configureDevicePresenter = RootWorkItem.Items.Get<ConfigureDevicePresenter>("presenter:ConfigureDevice");
                        if (configureDevicePresenter == null)
                        {
                            configureDevicePresenter = new ConfigureDevicePresenter(configureDeviceView);
                            RootWorkItem.Items.Add(configureDevicePresenter, "presenter:ConfigureDevice");
                        }

                        Show(configureDeviceView, item);
                    }
                    break;

                case "ManageNetworks":
                    {
                        
                        var manageNetworksView = RootWorkItem.SmartParts.GetOrCreate<ManageNetworksView>("view:ManageNetworks");

                        ManageNetworksPresenter manageNetworksPresenter = RootWorkItem.Items.Get<ManageNetworksPresenter>("presenter:ManageNetworks");
                        if (manageNetworksPresenter == null)
                        {
                            manageNetworksPresenter = new ManageNetworksPresenter(manageNetworksView);
                            RootWorkItem.Items.Add(manageNetworksPresenter, "presenter:ManageNetworks");
                        }

                        Show(manageNetworksView, item);
                    }
                    break;

                case "WirelessNetworks":
                    {
                        
                        var wirelessNetworksView = RootWorkItem.SmartParts.GetOrCreate<WirelessNetworksView>("view:WirelessNetworks");

                        WirelessNetworksPresenter wirelessNetworksPresenter = RootWorkItem.Items.Get<WirelessNetworksPresenter>("presenter:WirelessNetworks");
                        if (wirelessNetworksPresenter == null)
                        {
                            wirelessNetworksPresenter = new WirelessNetworksPresenter(wirelessNetworksView);
                            RootWorkItem.Items.Add(wirelessNetworksPresenter, "presenter:WirelessNetworks");
                        }

                        Show(wirelessNetworksView, item);
                    }
                    break;

                case "AddWirelessNetwork":
                    {
                        
                        var addWirelessNetworkView = RootWorkItem.SmartParts.GetOrCreate<AddWirelessNetworkView>("view:AddWirelessNetwork");

                        AddWirelessNetworkPresenter addWirelessNetworkPresenter = RootWorkItem.Items.Get<AddWirelessNetworkPresenter>("presenter:AddWirelessNetwork");
                        if (addWirelessNetworkPresenter == null)
                        {
                            addWirelessNetworkPresenter = new AddWirelessNetworkPresenter(addWirelessNetworkView);
                            RootWorkItem.Items.Add(addWirelessNetworkPresenter, "presenter:AddWirelessNetwork");
                        }

                        // An argument that is not a WirelessSettings clears the presenter's
                        // WirelessSettings to null.
                        addWirelessNetworkPresenter.WirelessSettings = item.Argument as WirelessSettings;

                        Show(addWirelessNetworkView, item);
                    }
                    break;

                case "ConfigureEthernetAdapter":
                    {
                        
                        // ConfigureEthernetAdapter and ConfigureWirelessAdapter use the same view
                        // and presenter types under different ids. Two independent view and
                        // presenter pairs therefore exist, and each keeps its own
                        // NetworkAdapterName.
                        var configureAdapterView = RootWorkItem.SmartParts.GetOrCreate<ConfigureAdapterView>("view:ConfigureEthernetAdapter");

                        ConfigureAdapterPresenter configureAdapterPresenter = RootWorkItem.Items.Get<ConfigureAdapterPresenter>("presenter:ConfigureEthernetAdapter");
                        if (configureAdapterPresenter == null)
                        {
                            configureAdapterPresenter = new ConfigureAdapterPresenter(configureAdapterView);
                            RootWorkItem.Items.Add(configureAdapterPresenter, "presenter:ConfigureEthernetAdapter");
                        }

                        // The adapter name arrives as a string argument; any other argument sets
                        // it to null.
                        configureAdapterPresenter.NetworkAdapterName = item.Argument as string;

                        Show(configureAdapterView, item);
                    }
                    break;

                case "ConfigureWirelessAdapter":
                    {
                        
                        var configureAdapterView = RootWorkItem.SmartParts.GetOrCreate<ConfigureAdapterView>("view:ConfigureWirelessAdapter");

                        ConfigureAdapterPresenter configureAdapterPresenter = RootWorkItem.Items.Get<ConfigureAdapterPresenter>("presenter:ConfigureWirelessAdapter");
                        if (configureAdapterPresenter == null)
                        {
                            configureAdapterPresenter = new ConfigureAdapterPresenter(configureAdapterView);
                            RootWorkItem.Items.Add(configureAdapterPresenter, "presenter:ConfigureWirelessAdapter");
                        }

                        configureAdapterPresenter.NetworkAdapterName = item.Argument as string;

                        Show(configureAdapterView, item);
                    }
                    break;

                case "ConfigureProxy":
                    {
                        
                        var configureProxyView = RootWorkItem.SmartParts.GetOrCreate<ConfigureProxyView>("view:ConfigureProxy");

                        ConfigureProxyPresenter configureProxyPresenter = RootWorkItem.Items.Get<ConfigureProxyPresenter>("presenter:ConfigureProxy");
                        if (configureProxyPresenter == null)
                        {
                            configureProxyPresenter = new ConfigureProxyPresenter(configureProxyView);
                            RootWorkItem.Items.Add(configureProxyPresenter, "presenter:ConfigureProxy");
                        }

                        Show(configureProxyView, item);
                    }
                    break;

                case "Login":
                    {
                        
                        var loginView = RootWorkItem.SmartParts.GetOrCreate<LoginView>("view:Login");

                        LoginPresenter loginPresenter = RootWorkItem.Items.Get<LoginPresenter>("presenter:Login");
                        if (loginPresenter == null)
                        {
                            loginPresenter = new LoginPresenter(loginView);
                            RootWorkItem.Items.Add(loginPresenter, "presenter:Login");
                        }
                        // Login options are replaced on every visit; a missing or mistyped
                        // argument leaves Options null.
                        loginPresenter.Options = item.Argument as LoginOptions;

                        Show(loginView, item);
                    }
                    break;

                case "DeviceNickname":
                    {
                        
                        // Uses the ids from GetNavigationKey, which here are "view:DeviceNickname"
                        // and "presenter:DeviceNickname", the same form the other cases write out
                        // by hand.
                        var deviceNicknameView = RootWorkItem.SmartParts.GetOrCreate<DeviceNicknameView>(key.View);
                        
                        var deviceNicknamePresenter = RootWorkItem.Items.Get<DeviceNicknamePresenter>(key.Presenter);
                        if (deviceNicknamePresenter == null)
                        {
                            deviceNicknamePresenter = new DeviceNicknamePresenter(deviceNicknameView);
                            RootWorkItem.Items.Add(deviceNicknamePresenter, key.Presenter);
                        }

                        // DeviceNicknameOptions is taken through an as-cast, so any other argument
                        // clears Options.
                        deviceNicknamePresenter.Options = item.Argument as DeviceNicknameOptions;

                        Show(deviceNicknameView, item);
                    }
                    break;

                case "CreateAccount":
                    {
                        
                        var createAccountView = RootWorkItem.SmartParts.GetOrCreate<CreateAccountView>("view:CreateAccount");

                        CreateAccountPresenter createAccountPresenter = RootWorkItem.Items.Get<CreateAccountPresenter>("presenter:CreateAccount");
                        if (createAccountPresenter == null)
                        {
                            createAccountPresenter = new CreateAccountPresenter(createAccountView);
                            RootWorkItem.Items.Add(createAccountPresenter, "presenter:CreateAccount");
                        }

                        // The argument must be an Action<SO_UserDetails> callback. A delegate of
                        // another signature, such as a plain Action, fails the as-cast and leaves
                        // OnSuccessAction null.
                        createAccountPresenter.OnSuccessAction = item.Argument as Action<SO_UserDetails>;

                        Show(createAccountView, item);
                    }
                    break;

                case "AccountDetails":
                    {
                        
                        var accountDetailsView = RootWorkItem.SmartParts.GetOrCreate<AccountDetailsView>("view:AccountDetails");

                        AccountDetailsPresenter accountDetailsPresenter = RootWorkItem.Items.Get<AccountDetailsPresenter>("presenter:AccountDetails");
                        if (accountDetailsPresenter == null)
                        {
                            accountDetailsPresenter = new AccountDetailsPresenter(accountDetailsView);
                            RootWorkItem.Items.Add(accountDetailsPresenter, "presenter:AccountDetails");
                        }

                        Show(accountDetailsView, item);
                    }
                    break;

                case "InstallUpdates":
                    {
                        
                        var installUpdatesView = RootWorkItem.SmartParts.GetOrCreate<InstallUpdatesView>("view:InstallUpdates");

                        InstallUpdatesPresenter installUpdatesPresenter = RootWorkItem.Items.Get<InstallUpdatesPresenter>("presenter:InstallUpdates");
                        if (installUpdatesPresenter == null)
                        {
                            installUpdatesPresenter = new InstallUpdatesPresenter(installUpdatesView);
                            RootWorkItem.Items.Add(installUpdatesPresenter, "presenter:InstallUpdates");
                        }

                        // Convert.ToBoolean turns a null argument into false, passes a bool
                        // through and parses "True" or "False" strings case-insensitively. Any
                        // other string throws FormatException, and an object that does not
                        // implement IConvertible throws InvalidCastException.
                        installUpdatesPresenter.Nag = Convert.ToBoolean(item.Argument);

                        Show(installUpdatesView, item);
                    }
                    break;

                case "RemoteAccess":
                    {
                        
                        var remoteAccessView = RootWorkItem.SmartParts.GetOrCreate<RemoteAccessView>("view:RemoteAccess");

                        RemoteAccessPresenter remoteAccessPresenter = RootWorkItem.Items.Get<RemoteAccessPresenter>("presenter:RemoteAccess");
                        if (remoteAccessPresenter == null)
                        {
                            remoteAccessPresenter = new RemoteAccessPresenter(remoteAccessView);
                            RootWorkItem.Items.Add(remoteAccessPresenter, "presenter:RemoteAccess");
                        }

                        Show(remoteAccessView, item);
                    }
                    break;

                case "SystemDetails":
                    {
                        var configureSystemView = RootWorkItem.SmartParts.GetOrCreate<SystemDetailsView>("view:SystemDetails");

                        var configureSystem = RootWorkItem.Items.Get<SystemDetailsPresenter>("presenter:SystemDetails");
                        if (configureSystem == null)
                        {
                            configureSystem = new SystemDetailsPresenter(configureSystemView);
                            RootWorkItem.Items.Add(configureSystem, "presenter:SystemDetails");
                        }

                        Show(configureSystemView, item);
                    }
                    break;

                case "FactoryReset":
                    {
                        var factoryResetView = RootWorkItem.SmartParts.GetOrCreate<FactoryResetView>("view:FactoryReset");

                        var factoryResetPresenter = RootWorkItem.Items.Get<FactoryResetPresenter>("presenter:FactoryReset");
                        if (factoryResetPresenter == null)
                        {
                            factoryResetPresenter = new FactoryResetPresenter(factoryResetView);
                            RootWorkItem.Items.Add(factoryResetPresenter, "presenter:FactoryReset");
                        }
                        Show(factoryResetView, item);
                    }
                    break;
 
                case "ManagePrinters":
                    {
                        var managePrintersView = RootWorkItem.SmartParts.GetOrCreate<ManagePrintersView>("view:ManagePrinters");

                        ManagePrintersPresenter managePrintersPresenter = RootWorkItem.Items.Get<ManagePrintersPresenter>("presenter:ManagePrinters");
                        if (managePrintersPresenter == null)
                        {
                            managePrintersPresenter = new ManagePrintersPresenter(managePrintersView);
                            RootWorkItem.Items.Add(managePrintersPresenter, "presenter:ManagePrinters");
                        }

                        Show(managePrintersView, item);
                    }
                    break;

                case "AddPrinter":
                    {
                        
                        var addPrinterView = RootWorkItem.SmartParts.GetOrCreate<AddPrinterView>("view:AddPrinter");

                        AddPrinterPresenter addPrinterPresenter = RootWorkItem.Items.Get<AddPrinterPresenter>("presenter:AddPrinter");
                        if (addPrinterPresenter == null)
                        {
                            addPrinterPresenter = new AddPrinterPresenter(addPrinterView);
                            RootWorkItem.Items.Add(addPrinterPresenter, "presenter:AddPrinter");
                        }

                        // The printer type is given fully qualified as
                        // Dorvodor.Prolink.Common.Printer; an argument of another type clears the
                        // presenter's Printer.
                        addPrinterPresenter.Printer = item.Argument as Dorvodor.Prolink.Common.Printer;

                        Show(addPrinterView, item);
                    }
                    break;

                case "ManageReports":
                    {
                        
                        var manageReportsView = RootWorkItem.SmartParts.GetOrCreate<ManageReportsView>("view:ManageReports");

                        ManageReportsPresenter manageReportsPresenter = RootWorkItem.Items.Get<ManageReportsPresenter>("presenter:ManageReports");
                        if (manageReportsPresenter == null)
                        {
                            manageReportsPresenter = new ManageReportsPresenter(manageReportsView);
                            RootWorkItem.Items.Add(manageReportsPresenter, "presenter:ManageReports");
                        }

                        Show(manageReportsView, item);
                    }
                    break;

                case "SelectDestination":
                    {
                        var selectDestinationView = RootWorkItem.SmartParts.GetOrCreate<SelectDestinationView>("view:SelectDestination");
                        var selectDestinationPresenter = RootWorkItem.Items.Get<SelectDestinationPresenter>("presenter:SelectDestination");
                        if (selectDestinationPresenter == null)
                        {
                            selectDestinationPresenter = new SelectDestinationPresenter(selectDestinationView);
                            RootWorkItem.Items.Add(selectDestinationPresenter, "presenter:SelectDestination");
                        }

                        // SelectDestination, SelectPrinter and PreviewReport each copy their
                        // argument into one presenter property through an as-cast. A wrong type or
                        // missing argument resets that property to null rather than keeping the
                        // previous value.
                        selectDestinationPresenter.Options = item.Argument as SelectDestinationOptions;

                        Show(selectDestinationView, item);
                    }
                    break;

                case "SelectPrinter":
                    {
                        var selectPrinterView = RootWorkItem.SmartParts.GetOrCreate<SelectPrinterView>("view:SelectPrinter");
                        var selectPrinterPresenter = RootWorkItem.Items.Get<SelectPrinterPresenter>("presenter:SelectPrinter");
                        if (selectPrinterPresenter == null)
                        {
                            selectPrinterPresenter = new SelectPrinterPresenter(selectPrinterView);
                            RootWorkItem.Items.Add(selectPrinterPresenter, "presenter:SelectPrinter");
                        }

                        selectPrinterPresenter.Settings = item.Argument as SelectPrinterSettings;

                        Show(selectPrinterView, item);
                    }
                    break;

                case "PreviewReport":
                    {
                        var previewReportView = RootWorkItem.SmartParts.GetOrCreate<PreviewReportView>("view:PreviewReport");

                        var previewReportPresenter = RootWorkItem.Items.Get<PreviewReportPresenter>("presenter:PreviewReport");
                        if (previewReportPresenter == null)
                        {
                            previewReportPresenter = new PreviewReportPresenter(previewReportView);
                            RootWorkItem.Items.Add(previewReportPresenter, "presenter:PreviewReport");
                        }

                        previewReportPresenter.ReportPath = item.Argument as string;

                        Show(previewReportView, item);
                    }
                    break;

                case "DateTime":
                    {
                        var dateTimeView = RootWorkItem.SmartParts.GetOrCreate<DateTimeView>("view:DateTime");

                        var dateTimePresenter = RootWorkItem.Items.Get<DateTimePresenter>("presenter:DateTime");
                        if (dateTimePresenter == null)
                        {
                            dateTimePresenter = new DateTimePresenter(dateTimeView);
                            RootWorkItem.Items.Add(dateTimePresenter, "presenter:DateTime");
                        }

                        Show(dateTimeView, item);
                    }
                    break;

                case "RegisterSoftware":
                    {
                        var registerSoftwareView = RootWorkItem.SmartParts.GetOrCreate<RegisterSoftwareView>("view:RegisterSoftware");

                        var registerSoftwarePresenter = RootWorkItem.Items.Get<RegisterSoftwarePresenter>("presenter:RegisterSoftware");
                        if (registerSoftwarePresenter == null)
                        {
                            registerSoftwarePresenter = new RegisterSoftwarePresenter(registerSoftwareView);
                            RootWorkItem.Items.Add(registerSoftwarePresenter, "presenter:RegisterSoftware");
                        }

                        Show(registerSoftwareView, item);
                    }
                    break;

                case "ForgotPassword":
                    {
                        var forgotPasswordView = RootWorkItem.SmartParts.GetOrCreate<ForgotPasswordView>("view:ForgotPassword");

                        var forgotPasswordPresenter = RootWorkItem.Items.Get<ForgotPasswordPresenter>("presenter:ForgotPassword");
                        if (forgotPasswordPresenter == null)
                        {
                            forgotPasswordPresenter = new ForgotPasswordPresenter(forgotPasswordView);
                            RootWorkItem.Items.Add(forgotPasswordPresenter, "presenter:ForgotPassword");
                        }

                        Show(forgotPasswordView, item);
                    }
                    break;

                case "UnregisteredSoftware":
                    {
                        var unregisteredSoftwareView = RootWorkItem.SmartParts.GetOrCreate<UnregisteredSoftwareView>("view:UnregisteredSoftware");

                        var unregisteredSoftwarePresenter = RootWorkItem.Items.Get<UnregisteredSoftwarePresenter>("presenter:UnregisteredSoftware");
                        if (unregisteredSoftwarePresenter == null)
                        {
                            unregisteredSoftwarePresenter = new UnregisteredSoftwarePresenter(unregisteredSoftwareView);
                            RootWorkItem.Items.Add(unregisteredSoftwarePresenter, "presenter:UnregisteredSoftware");
                        }

                        Show(unregisteredSoftwareView, item);
                    }
                    break;


                case "EnterActivationCode":
                    {
                        var enterActivationCodeView = RootWorkItem.SmartParts.GetOrCreate<EnterActivationCodeView>("view:EnterActivationCode");

                        var enterActivationCodePresenter = RootWorkItem.Items.Get<EnterActivationCodePresenter>("presenter:EnterActivationCode");
                        if (enterActivationCodePresenter == null)
                        {
                            enterActivationCodePresenter = new EnterActivationCodePresenter(enterActivationCodeView);
                            RootWorkItem.Items.Add(enterActivationCodePresenter, "presenter:EnterActivationCode");
                        }

                        // The activation screen's presenter receives the VehicleApplication, or
                        // null when the argument has another type.
                        enterActivationCodePresenter.VehicleApplication = item.Argument as VehicleApplication;

                        Show(enterActivationCodeView, item);
                    }
                    break;

                case "NetworkAdapterStatus":
                    {
                        var activationStatusView = RootWorkItem.SmartParts.GetOrCreate<NetworkAdapterStatusView>("view:NetworkAdapterStatus");

                        var activationStatusPresenter = RootWorkItem.Items.Get<NetworkAdapterStatusPresenter>("presenter:NetworkAdapterStatus");
                        if (activationStatusPresenter == null)
                        {
                            activationStatusPresenter = new NetworkAdapterStatusPresenter(activationStatusView);
                            RootWorkItem.Items.Add(activationStatusPresenter, "presenter:NetworkAdapterStatus");
                        }

                        Show(activationStatusView, item);
                    }
                    break;

                case "RepairConnectImage":
                    {
                        var repairConnectImageView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectImageView>("view:RepairConnectImage");

                        var repairConnectImagePresenter = RootWorkItem.Items.Get<RepairConnectImagePresenter>("presenter:RepairConnectImage");
                        if (repairConnectImagePresenter == null)
                        {
                            repairConnectImagePresenter = new RepairConnectImagePresenter(repairConnectImageView);
                            RootWorkItem.Items.Add(repairConnectImagePresenter, "presenter:RepairConnectImage");
                        }
                        // ImageSet is taken through an as-cast and becomes null for any other
                        // argument.
                        repairConnectImagePresenter.ImageSet = item.Argument as RepairConnectImageSet;

                        // RepairConnectImage, RepairConnectImageData and RepairConnectImageMenu
                        // are all shown in the workspace registered as
                        // "workspace:RepairConnectImage".
                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectImage");
                        Show(workspace, repairConnectImageView, item);
                    }
                    break;

                case "RepairConnectImageData":
                    {
                        // RepairConnectDataView is registered under three ids here, for image,
                        // remove-install and testing data, so each has its own instance. Data is
                        // the string argument, or null for anything else.
                        var dataView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectDataView>("view:RepairConnectImageData");
                        dataView.Data = item.Argument as string;
                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectImage");
                        Show(workspace, dataView, item);
                    }
                    break;

                case "RepairConnectImageMenu":
                    {
                        var menuView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectMenuView>("view:RepairConnectImageMenu");

                        var menuPresenter = RootWorkItem.Items.Get<RepairConnectMenuPresenter>("presenter:RepairConnectImageMenu");
                        if (menuPresenter == null)
                        {
                            menuPresenter = new RepairConnectMenuPresenter(menuView);
                            RootWorkItem.Items.Add(menuPresenter, "presenter:RepairConnectImageMenu");
                        }
                        // The menu presenter's Items and OnItemSelected are replaced only when a
                        // RepairConnectMenuOptions arrives. With any other argument the presenter
                        // keeps the items and callback from its previous visit.
                        var menuOptions = item.Argument as RepairConnectMenuOptions;
                        if (menuOptions != null)
                        {
                            menuPresenter.Items = menuOptions.Items;
                            menuPresenter.OnItemSelected = menuOptions.OnItemSelected;
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectImage");
                        Show(workspace, menuView, item);
                    }
                    break;

                case "RepairConnectLogin":
                    {
                        var loginView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectLoginView>("view:RepairConnectLogin");

                        var loginPresenter = RootWorkItem.Items.Get<RepairConnectLoginPresenter>("presenter:RepairConnectLogin");
                        if (loginPresenter == null)
                        {
                            loginPresenter = new RepairConnectLoginPresenter(loginView);
                            RootWorkItem.Items.Add(loginPresenter, "presenter:RepairConnectLogin");
                        }

                        // A plain Action callback. RepairConnectLogin, RepairConnectLookup,
                        // RepairConnectMessage and RepairConnectUsername are all shown in the
                        // workspace registered as "workspace:RepairConnectLogin".
                        loginPresenter.OnSuccessAction = item.Argument as Action;

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectLogin");
                        Show(workspace, loginView, item);
                    }
                    break;

                case "RepairConnectLookup":
                    {
                        var lookupView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectLookupView>("view:RepairConnectLookup");

                        var lookupPresenter = RootWorkItem.Items.Get<RepairConnectLookupPresenter>("presenter:RepairConnectLookup");
                        if (lookupPresenter == null)
                        {
                            lookupPresenter = new RepairConnectLookupPresenter(lookupView);
                            RootWorkItem.Items.Add(lookupPresenter, "presenter:RepairConnectLookup");
                        }

                        lookupPresenter.OnSuccessAction = item.Argument as Action;

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectLogin");
                        Show(workspace, lookupView, item);
                    }
                    break;

                case "RepairConnectMessage":
                    {
                        var messageView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectMessageView>("view:RepairConnectMessage");
                        var messageOptions = item.Argument as RepairConnectMessageOptions;
                        // The message view has no presenter; button action, button text and
                        // message are copied straight onto it. This happens only when the argument
                        // is a RepairConnectMessageOptions, so otherwise the previous message
                        // stays on the reused view.
                        if (messageOptions != null)
                        {
                            messageView.Button1Action = messageOptions.Button1Action;
                            messageView.Button1Text = messageOptions.Button1Text;
                            messageView.Message = messageOptions.Message;
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectLogin");
                        Show(workspace, messageView, item);
                    }
                    break;

                case "RepairConnectRemoveInstallData":
                    {
                        var dataView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectDataView>("view:RepairConnectRemoveInstallData");
                        dataView.Data = item.Argument as string;
                        // RepairConnectRemoveInstallData and RepairConnectRemoveInstallMenu share
                        // the workspace registered as "workspace:RepairConnectRemoveInstall".
                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectRemoveInstall");
                        Show(workspace, dataView, item);
                    }
                    break;

                case "RepairConnectRemoveInstallMenu":
                    {
                        // A third RepairConnectMenuView and presenter pair, separate from the
                        // image and testing menus, each kept under its own ids with its own items
                        // and callback.
                        var menuView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectMenuView>("view:RepairConnectRemoveInstallMenu");

                        var menuPresenter = RootWorkItem.Items.Get<RepairConnectMenuPresenter>("presenter:RepairConnectRemoveInstallMenu");
                        if (menuPresenter == null)
                        {
                            menuPresenter = new RepairConnectMenuPresenter(menuView);
                            RootWorkItem.Items.Add(menuPresenter, "presenter:RepairConnectRemoveInstallMenu");
                        }
                        var menuOptions = item.Argument as RepairConnectMenuOptions;
                        if (menuOptions != null)
                        {
                            menuPresenter.Items = menuOptions.Items;
                            menuPresenter.OnItemSelected = menuOptions.OnItemSelected;
                        }

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectRemoveInstall");
                        Show(workspace, menuView, item);
                    }
                    break;

                case "RepairConnectTestingData":
                    {
                        var dataView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectDataView>("view:RepairConnectTestingData");
                        var uri = item.Argument as Uri;
                        // A Uri argument sets Uri and leaves Data untouched. Anything else sets
                        // Data from the string cast, null when not a string, and leaves Uri
                        // untouched. Across visits the reused view can therefore hold a Uri from
                        // one navigation and Data from another.
                        if (uri != null)
                        {
                            dataView.Uri = uri;
                        }
                        else
                        {
                            dataView.Data = item.Argument as string;
                        }
                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectTesting");
                        Show(workspace, dataView, item);
                    }
                    break;

                case "RepairConnectTestingMenu":
                    {
                        var menuView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectMenuView>("view:RepairConnectTestingMenu");

                        var menuPresenter = RootWorkItem.Items.Get<RepairConnectMenuPresenter>("presenter:RepairConnectTestingMenu");
                        if (menuPresenter == null)
                        {
                            menuPresenter = new RepairConnectMenuPresenter(menuView);
                            RootWorkItem.Items.Add(menuPresenter, "presenter:RepairConnectTestingMenu");
                        }
                        var menuOptions = item.Argument as RepairConnectMenuOptions;
                        if (menuOptions != null)
                        {
                            menuPresenter.Items = menuOptions.Items;
                            menuPresenter.OnItemSelected = menuOptions.OnItemSelected;
                        }

                        // RepairConnectTestingData and RepairConnectTestingMenu share the
                        // workspace registered as "workspace:RepairConnectTesting".
                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectTesting");
                        Show(workspace, menuView, item);
                    }
                    break;

                case "RepairConnectUsername":
                    {
                        var usernameView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectUsernameView>("view:RepairConnectUsername");

                        var usernamePresenter = RootWorkItem.Items.Get<RepairConnectUsernamePresenter>("presenter:RepairConnectUsername");
                        if (usernamePresenter == null)
                        {
                            usernamePresenter = new RepairConnectUsernamePresenter(usernameView);
                            RootWorkItem.Items.Add(usernamePresenter, "presenter:RepairConnectUsername");
                        }

                        usernamePresenter.OnSuccessAction = item.Argument as Action;

                        var workspace = RootWorkItem.Workspaces.Get("workspace:RepairConnectLogin");
                        Show(workspace, usernameView, item);
                    }
                    break;

                case "FullScreenImage":
                    {
                        var fullScreenImageView = RootWorkItem.SmartParts.GetOrCreate<FullScreenImageView>("view:FullScreenImage");
                        var fullScreenImagePresenter = RootWorkItem.Items.Get<FullScreenImagePresenter>("presenter:FullScreenImage");
                        if (fullScreenImagePresenter == null)
                        {
                            fullScreenImagePresenter = new FullScreenImagePresenter(fullScreenImageView);
                            RootWorkItem.Items.Add(fullScreenImagePresenter, "presenter:FullScreenImage");
                        }

                        // Both properties are assigned from the same argument, and one object
                        // cannot be both an Image and a byte[], so at least one is null after
                        // every visit. Passing an Image clears earlier SVG bytes, passing bytes
                        // clears an earlier Image, and any other argument clears both.
                        fullScreenImagePresenter.Image = item.Argument as System.Drawing.Image;
                        fullScreenImagePresenter.SvgData = item.Argument as byte[];

                        Show(fullScreenImageView, item);
                    }
                    break;

                case "CaptivePortal":
                    {
                        
                        var captivePortalView = RootWorkItem.SmartParts.GetOrCreate<CaptivePortalView>("view:CaptivePortal");

                        Show(captivePortalView, item);
                    }
                    break;

                case "EnterBpCode":
                    {
                        var enterBpCodeView = RootWorkItem.SmartParts.GetOrCreate<EnterBpCodeView>("view:EnterBpCode");

                        var enterBpCodePresenter = RootWorkItem.Items.Get<EnterBpCodePresenter>("presenter:EnterBpCode");
                        if (enterBpCodePresenter == null)
                        {
                            enterBpCodePresenter = new EnterBpCodePresenter(enterBpCodeView);
                            RootWorkItem.Items.Add(enterBpCodePresenter, "presenter:EnterBpCode");
                        }

                        // The presenter is created and registered, but no value from the argument
                        // is passed to it.
                        Show(enterBpCodeView, item);
                    }
                    break;


                case "TroubleshootingTips":
                    {
                        var troubleshootingTipsView = RootWorkItem.SmartParts.GetOrCreate<TroubleshootingTipsView>("view:TroubleshootingTips");
                        // Convert.ToInt32 maps a null argument to 0 and accepts numeric types and
                        // numeric strings. A non-numeric string throws FormatException, and a
                        // value outside the Int32 range throws OverflowException.
                        troubleshootingTipsView.ModuleId = Convert.ToInt32(item.Argument);

                        Show(troubleshootingTipsView, item);
                    }
                    break;


                case "SecureGateway":
                    {
                        var view = RootWorkItem.SmartParts.GetOrCreate<SecureGatewayView>("view:SecureGateway");

                        var presenter = RootWorkItem.Items.Get<SecureGatewayPresenter>("presenter:SecureGateway");
                        if (presenter == null)
                        {
                            presenter = new SecureGatewayPresenter(view);
                            RootWorkItem.Items.Add(presenter, "presenter:SecureGateway");
                        }
                        // SecureGatewayOptions is taken through an as-cast, so any other argument
                        // leaves Options null.
                        presenter.Options = item.Argument as SecureGatewayOptions;

                        Show(view, item);
                    }
                    break;


                case "MigrateToUrs":
                    {
                        // Like DeviceNickname, this case takes its ids from GetNavigationKey:
                        // "view:MigrateToUrs" and "presenter:MigrateToUrs".
                        var view = RootWorkItem.SmartParts.GetOrCreate<MigrateToUrsView>(key.View);

                        var presenter = RootWorkItem.Items.Get<MigrateToUrsPresenter>(key.Presenter);
                        if (presenter == null)
                        {
                            presenter = new MigrateToUrsPresenter(view);
                            RootWorkItem.Items.Add(presenter, key.Presenter);
                        }
                        
                        Show(view, item);
                    }
                    break;

                default:
                    // An unknown name throws ArgumentException naming the view. The log line and
                    // the forced collection have already run by then, and any views NavigateTo
                    // closed beforehand stay closed, but nothing new is shown.
                    throw new ArgumentException(string.Format("The view '{0}' is not valid", item.View));
            }
        }

        /// <summary>
        /// Shortcut that targets the constructor's workspace.
        /// </summary>
        private void Show(ISmartPart smartPart, NavigationItem item)
        {
            Show(Workspace, smartPart, item);
        }

        /// <summary>
        /// The NavigationItem goes into the control's Tag before the workspace shows it.
        /// NavigateBack, NavigateTo's closing loop and OutputBackStack all identify screens by
        /// reading this Tag back. Every smart part passed here must therefore be a Control, or the
        /// cast throws InvalidCastException, and a reused view's Tag is replaced by the newest
        /// item.
        /// </summary>
        private void Show(IWorkspace workspace, ISmartPart smartPart, NavigationItem item)
        {
            ((Control)smartPart).Tag = item;

            workspace.Show(smartPart);
        }

        /// <summary>
        /// Reverse lookup from a workspace object to its id in RootWorkItem.Workspaces, used for
        /// the header of the back-stack text. Matching uses == on the interface type, which
        /// compares references.
        /// </summary>
        private string FindWorkspaceId(IWorkspace workspace)
        {
            string workspaceId = null;

            // The using block disposes the enumerator once the search ends.
            using (var enumerator = RootWorkItem.Workspaces.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    if (current.Value == workspace)
                    {
                        break;
                    }
                }

                // Current is tested again after the loop, so the key is read only when the loop
                // stopped on a matching entry; otherwise workspaceId stays null.
                if (enumerator.Current.Value == workspace)
                {
                    workspaceId = enumerator.Current.Key;
                }
            }
            
            return workspaceId;
        }

        /// <summary>
        /// Example: a view name of "Login" yields View "view:Login" and Presenter
        /// "presenter:Login". The name is inserted exactly as given, with no trimming or change of
        /// case, so the ids stay case-sensitive.
        /// </summary>
        private static NavigationKey GetNavigationKey(NavigationItem item)
        {
            var navigationKey = new NavigationKey();

            var view = item.View;

            navigationKey.Presenter = string.Format("presenter:{0}", view);
            navigationKey.View = string.Format("view:{0}", view);

            return navigationKey;
        }

        /// <summary>
        /// Builds a description of the internal back stack for a specific work space. For debugging purposes only.
        /// </summary>
        [Conditional("DEBUG")]
        private void OutputBackStack(IWorkspace workspace)
        {
            // Calls to this method take effect only when the DEBUG symbol is defined where they
            // are made. The id is null for a workspace not registered in RootWorkItem.Workspaces,
            // and AppendFormat then prints an empty slot in the header.
            var workspaceId = FindWorkspaceId(workspace);

            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("BackStack [{0}]: ", workspaceId);

            // Smart parts are walked in workspace order. Each one adds its view name from the Tag,
            // or its own ToString when the Tag holds no NavigationItem, and the walk stops right
            // after the first visible control. Example: hidden Main, visible Login, hidden Scan
            // gives "BackStack [id]: Main, Login" with no trailing separator.
            foreach (var item in workspace.SmartParts)
            {
                // A smart part that is not a Control throws InvalidCastException here, the same
                // requirement Show imposes.
                var control = (Control)item;
                var viewName = (control.Tag as NavigationItem);
                if (viewName != null)
                {
                    stringBuilder.Append(viewName.View);
                }
                else
                {
                    stringBuilder.Append(item);
                }

                if (control.Visible)
                {
                    break;
                }
                else
                {
                    stringBuilder.Append(", ");
                }
            }
        }

        /// <summary>
        /// Steps back within the constructor's workspace.
        /// </summary>
        public void NavigateBack()
        {
            NavigateBack(Workspace);
        }

        /// <summary>
        /// Nothing happens when the workspace holds one smart part or none, so the bottom screen is
        /// never closed. Otherwise the top smart part is closed and the new last one is shown again
        /// with the item still in its Tag. The switch in NavigateToInternal is not entered, so
        /// presenters receive no fresh argument, and no forced collection or argument handling
        /// runs.
        /// </summary>
        public void NavigateBack(IWorkspace workspace)
        {
            if (workspace.SmartParts.Count > 1)
            {
                // The last entry in the workspace's SmartParts is treated as the screen currently
                // on top.
                var topview = workspace.SmartParts.Last();
                workspace.Close(topview);

                // Show the next view
                var view = workspace.SmartParts.Last();
                // A smart part that never went through Show may have no NavigationItem in its Tag.
                // In that case item is null, the log prints "(null)", and Show writes null back
                // into the Tag.
                var item = ((Control)view).Tag as NavigationItem;

                var logService = RootWorkItem.Services.Get<ILogService>();
                if (logService != null)
                {
                    string message = (item == null) ? "(null)" : item.View;
                    logService.WriteLine(this.GetType().Name + ".NavigateBack navigating to " + message);
                }

                Show(workspace, view, item);
            }
        }

        /// <summary>
        /// Closing views above the target looks only in the constructor's workspace, so a target
        /// shown in a named workspace is never found and nothing is closed.
        /// </summary>
        public void NavigateTo(string view, object argument, bool disposeViewsAboveTarget)
        {
            // The item carries the argument, but equality compares the view name only. The
            // searches below therefore match any earlier visit to the same screen, whatever
            // argument that visit had.
            var item = new NavigationItem(view, argument);

            // If specified, dispose the views above the target
            if (disposeViewsAboveTarget)
            {
                // Check if the intended view exists
                var f = Workspace.SmartParts.SingleOrDefault(s => ((Control)s).Tag as NavigationItem == item);
                // SingleOrDefault returns null when no smart part carries an item for this view
                // and throws InvalidOperationException if two or more do. The comparison uses the
                // NavigationItem == operator because the as-expression's static type is
                // NavigationItem. When the target is absent, nothing is closed and navigation
                // carries on normally.
                if (f != null)
                {
                    // Close the views above this one
                    for (int i = Workspace.SmartParts.Count - 1; i >= 0; i--)
                    {
                        // Get the smartpart at this index
                        var wSmartPart = Workspace.SmartParts.ElementAt(i);
                        // The loop runs from the top of the stack downwards, so closing the
                        // element at i does not shift the indices still to be visited. The direct
                        // cast makes a null Tag give a null wItem, which never equals item, so
                        // that smart part is closed. A Tag of any other type throws
                        // InvalidCastException.
                        var wItem = (NavigationItem)((Control)wSmartPart).Tag;

                        // If our smartpart is the intended one, cool
                        if (wItem == item)
                        {
                            // The target itself stays open. NavigateToInternal then fetches the
                            // view by its id and shows it again with the new argument and a new
                            // Tag.
                            break;
                        }

                        // Not the intended smartpart - close it
                        Workspace.Close(wSmartPart);
                    }
                }
            }

            // Runs whether or not anything was closed above.
            NavigateToInternal(item);
        }

        /// <summary>
        /// An immutable pair of view name and argument, stored in each shown control's Tag. Its
        /// identity is the view name alone: Equals, GetHashCode, == and != all ignore the argument.
        /// </summary>
        private class NavigationItem
        {
            private string view;
            private object argument;

            /// <summary>
            /// Convenience form that leaves the argument null.
            /// </summary>
            public NavigationItem(string view)
                : this(view, null)
            {
            }

            public NavigationItem(string view, object argument)
            {
                // A null view name is rejected with ArgumentNullException, which lets Equals,
                // GetHashCode and the operators read view without a null check.
                if (view == null)
                {
                    throw new ArgumentNullException();
                }

                this.view = view;
                this.argument = argument;
            }

            public string View
            {
                get
                {
                    return view;
                }
            }

            public object Argument
            {
                get
                {
                    return argument;
                }
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                var item = obj as NavigationItem;
                if (item == null)
                {
                    return false;
                }

                // An ordinal, case-sensitive comparison of view names. The argument is not
                // compared, so ("Login", a) equals ("Login", b).
                return item.view == view;
            }

            public override int GetHashCode()
            {
                // The hash comes from the view name alone, consistent with Equals: items equal by
                // view always share a hash.
                return view.GetHashCode();
            }

            public override string ToString()
            {
                // Example: view "Results" with argument "run1" prints "View = Results, Argument =
                // run1"; a null argument prints as an empty value.
                return string.Format("View = {0}, Argument = {1}", view, argument);
            }

            public static bool operator ==(NavigationItem item1, NavigationItem item2)
            {
                // The reference check covers the case where both sides are null, returning true.
                // The casts to object below test for null without calling this operator
                // recursively.
                if (ReferenceEquals(item1, item2))
                {
                    return true;
                }
                else if (((object)item1 == null) || ((object)item2 == null))
                {
                    return false;
                }

                return item1.view == item2.view;
            }

            public static bool operator !=(NavigationItem item1, NavigationItem item2)
            {
                // Defined as the negation of ==, so the two operators can never disagree.
                return !(item1 == item2);
            }
        }
    }
}
