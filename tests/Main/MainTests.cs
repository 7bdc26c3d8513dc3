using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.Tests.BusDiagnostics;
using Dorvodor.Tests.RepairConnect;
using Dorvodor.Tests.Urs;
using Dorvodor.Tests.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
using Xunit;
using CabType = Dorvodor.IQ.Platform.InstallHelper.CabType;
using ManifestItem = Dorvodor.Prolink.Infrastructure.Entities.ManifestItem;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// 023's RepairConnect service as the shell builds it. The program has no RepairConnect
    /// address setting (the proxies keep their own addresses), so the requests reach the
    /// stand-in through the web proxy, as they would through the device's proxy setting.
    /// </summary>
    public class RepairConnectSessionTests : IClassFixture<RepairConnectServer>
    {
        private readonly RepairConnectServer server;

        public RepairConnectSessionTests(RepairConnectServer server)
        {
            this.server = server;
        }

        [Fact]
        public void Sign_in_then_decode_the_vin()
        {
            IWebProxy previous = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            try
            {
                RootWorkItem.Services.AddOnDemand<RepairConnectService, IRepairConnectService>();
                var service = RootWorkItem.Services.Get<IRepairConnectService>();

                Assert.Equal(CreateSessionResponseStatus.InvalidUsernamePassword, service.CreateSession("technician", "wrong").ResponseStatus);
                Assert.Null(service.SessionTicket);
                Assert.Equal(CreateSessionResponseStatus.StatusSuccess, service.CreateSession("technician", "repair-connect").ResponseStatus);
                Assert.False(string.IsNullOrEmpty(service.SessionTicket));

                Assert.Equal(0, service.DecodeVin("1XKYD49X5KJ123456").StatusCode);
                var chassis = service.Vehicle.Chassis;
                Assert.Equal("2019", chassis.Year.Name);
                Assert.Equal("Kenworth", chassis.Make.Name);
                Assert.Equal("T680", chassis.Model.Name);
                Assert.Contains(service.GetEngines(chassis.Model).SelectMany(e => e.Ecms.EcmList), ecm => ecm.Name == "MX-13 EPA 2017");

                Assert.NotEqual(0, service.DecodeVin("00000000000000000").StatusCode);
                Assert.Null(service.Vehicle);
                service.CloseSession();
                Assert.Null(service.SessionTicket);
            }
            finally
            {
                WebRequest.DefaultWebProxy = previous;
            }
        }
    }

    /// <summary>
    /// Sign-in and manifest discovery against the URS stand-in, through 023's presenter and
    /// service with the shell's parts replaced by fakes.
    /// </summary>
    public class UrsJobsTests : IClassFixture<UrsServerFixture>
    {
        private readonly UrsServerFixture server;

        public UrsJobsTests(UrsServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Login_reports_bad_password_then_signs_in()
        {
            var view = new Fake<ILoginView>();
            var shown = new AutoResetEvent(false);
            string error = null;
            view.Called += (name, args) =>
            {
                if (name == "ShowErrorMessage" && !string.IsNullOrEmpty((string)args[0]))
                {
                    error = (string)args[0];
                    shown.Set();
                }
            };
            RootWorkItem.Services.Add<IAccountServiceWrapper>(new AccountServiceWrapper { Url = server.BaseUrl + "AccountService.svc" });
            RootWorkItem.Services.Add<ITaskDialogService>(new Fake<ITaskDialogService>().Object);
            RootWorkItem.Services.Add<IDeviceStatusService>(new Fake<IDeviceStatusService>().Object);
            var presenter = new LoginPresenter(view.Object);
            RootWorkItem.Items.Add(presenter, "presenter:Login");
            SO_UserDetails signedIn = null;
            var loggedIn = new ManualResetEvent(false);
            presenter.Options = new LoginOptions { OnLoginSuccess = details => { signedIn = details; loggedIn.Set(); } };

            view.With("Username", "demo").With("Password", "wrong-pass").Raise("Login", EventArgs.Empty);
            Assert.True(shown.WaitOne(10000));
            Assert.Equal(UserResponseCodeLookup.GetMessage(UserResponseCode.UserCouldNotBeAuthenticated), error);

            view.With("Password", "Demo-2024").Raise("Login", EventArgs.Empty);
            Assert.True(loggedIn.WaitOne(10000));
            Assert.Equal("demo", signedIn.Username);
        }

        [Fact]
        public void Manifest_discovery_keeps_the_supported_packages()
        {
            var refreshed = new ManualResetEvent(false);
            var service = new RemoteManifestDiscoveryService(
                new ActivationCodeManagerService(),
                new DevicePowerService(),
                new DeviceServiceWrapper { Url = server.BaseUrl + "DeviceService.svc" },
                new ManifestData(),
                new Fake<ISettings>().Object);
            service.ManifestItemsRefreshed += (s, e) => refreshed.Set();
            service.Start();
            try
            {
                Assert.True(refreshed.WaitOne(30000));
                Assert.Equal(RefreshState.Success, service.RefreshState);
                var items = service.ManifestItems;
                var bundle = items.Single(i => i.ApplicationId == 1);
                Assert.Equal(CabType.SystemBundle, bundle.CabType);
                Assert.Equal(new Version(3, 2, 0, 0), bundle.Version);
                var application = items.Single(i => i.ApplicationId == 12);
                Assert.Equal(CabType.Application, application.CabType);
                Assert.Equal("Heavy Duty Engine", application.Description);
                Assert.All(items, i => Assert.NotEqual(CabType.Error, i.CabType));
            }
            finally
            {
                service.Stop();
            }
        }
    }

    /// <summary>
    /// Later manifest polls against a service that answers as the URS stand-in does: the whole
    /// manifest when an item was published after the date asked from, else nothing new.
    /// </summary>
    public class ManifestPollTests
    {
        private sealed class ManifestServer : RealProxy
        {
            private readonly List<Dorvodor.IQ.Urs.DeviceService.ManifestItem> items = new List<Dorvodor.IQ.Urs.DeviceService.ManifestItem>();

            public ManifestServer() : base(typeof(IDeviceServiceWrapper)) { }

            public void Publish(int appId, DateTime date)
            {
                lock (items)
                    items.Add(new Dorvodor.IQ.Urs.DeviceService.ManifestItem { AppId = appId, FileType = "AP", Major = 1, AppModifiedDt = date });
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                DateTime since = ((SO_ManifestReq)call.Args[0]).LastUpdateDt;
                lock (items)
                {
                    var code = items.Any(i => i.AppModifiedDt > since) ? DeviceResponseCode.Success : DeviceResponseCode.NoDataAvailable;
                    return new ReturnMessage(code, new object[] { call.Args[0], new SO_ManifestResp { Manifest = items.ToArray() } }, 2, call.LogicalCallContext, call);
                }
            }
        }

        [Fact]
        public void A_later_poll_fetches_an_item_published_since_the_last_one()
        {
            var server = new ManifestServer();
            server.Publish(12, new DateTime(2024, 4, 15));
            var service = new RemoteManifestDiscoveryService(new ActivationCodeManagerService(), new DevicePowerService(),
                (IDeviceServiceWrapper)server.GetTransparentProxy(),
                new Fake<IManifestData>().With("ManifestItems", new List<ManifestItem>()).Object, new Fake<ISettings>().Object);
            var refreshed = new AutoResetEvent(false);
            service.ManifestItemsRefreshed += (s, e) => refreshed.Set();
            service.Start();
            try
            {
                Assert.True(refreshed.WaitOne(30000));
                server.Publish(1101, DateTime.Now.AddMinutes(-1));
                service.Refresh();
                Assert.True(refreshed.WaitOne(30000));
                Assert.Equal(new[] { 12, 1101 }, service.ManifestItems.Select(i => i.ApplicationId).ToArray());
            }
            finally
            {
                service.Stop();
            }
        }
    }

    /// <summary>
    /// 023's connection service on the simulated vehicle: the modules' query threads, the secure
    /// gateway's callbacks and a connection the user declines.
    /// </summary>
    public class ConnectionTests : IDisposable
    {
        private static XvdsClient Client
        {
            get { return XvdsClientTests.Client; }
        }

        public void Dispose()
        {
            foreach (Module module in Client.Modules)
                module.Unregister();
        }

        private static ConnectionService Service()
        {
            return new ConnectionService(Client, new Fake<ISettings>().With("Language", "EN").Object, new Fake<ILogService>().Object,
                new Fake<IActivationCodeManagerService>().Object, new Fake<ISecureGatewayService>().Object);
        }

        private static AutoIdItem[] Scan()
        {
            using (var autoId = new AutoId(Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                return autoId.AutoIdItems;
            }
        }

        // Starts the query threads of the engine and the transmission as the given number of
        // secure gateway screens call back: each module is initialized once, and the connection
        // completes once.
        private static void AssertConnectsOnce(int gatewayCallbacks, Action onInitialized)
        {
            var service = Service();
            foreach (AutoIdItem item in Scan().Take(2))
                Assert.True(Client.CreateModule(item).Register());
            int initialized = 0, completed = 0;
            service.ModuleInitialized += (s, e) => { Interlocked.Increment(ref initialized); onInitialized(); };
            service.AllModulesInitialized += (s, e) => Interlocked.Increment(ref completed);
            for (int i = 0; i < gatewayCallbacks; i++)
                typeof(ConnectionService).GetMethod("OnSecureGatewayComplete", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
            for (int i = 0; i < 100 && completed == 0; i++)
                Thread.Sleep(100);
            Thread.Sleep(1000);
            Assert.Equal(ConnectionType.ConnectedToVehicle, service.ConnectionType);
            Assert.Equal(2, initialized);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void Modules_initialized_together_complete_the_connection_once()
        {
            // Both modules' query threads are up before either goes on.
            var barrier = new Barrier(2);
            AssertConnectsOnce(1, () => barrier.SignalAndWait(5000));
        }

        [Fact]
        public void Two_secure_gateways_start_each_query_thread_once()
        {
            AssertConnectsOnce(2, () => { });
        }

        [Fact]
        public void A_declined_connection_unregisters_the_modules_that_registered()
        {
            var service = Service();
            // The body controller's trial uses are spent: it fails, and the user does not go on.
            var body = new AutoIdItem { ApplicationName = "BodyApp", ModuleId = 1105, EcuLongName = "Body Controller #1", EcuShortName = "Body",
                Protocol = Protocol.J1939, Channel = 1, IsVisible = true };
            service.ProceedWithFailedModules += modules => false;
            service.Connect(AutoIdScanMode.ReadAll, new List<AutoIdItem> { Scan()[0], body });
            Assert.Equal(ConnectionType.Disconnected, service.ConnectionType);
            Assert.Empty(Client.Modules);
        }
    }

    public class BusDiagnosticsTests
    {
        /// <summary>
        /// The bus diagnostics screen's presenter reading the simulated J1939 bus of the RP1210
        /// adapter stand-in, with the screen's view replaced by a fake that ticks its timer.
        /// </summary>
        [Fact]
        public void Open_connection_shows_bus_messages_and_modules()
        {
            new BusMessageReaderTests(); // lays the adapter's ini files
            var view = new Fake<IBusDiagnosticsView>().With("FetchMessageListSize", (short)16);
            var connected = new AutoResetEvent(false);
            int shown = 0, modules = 0;
            string error = null;
            view.Called += (name, args) =>
            {
                if (name == "set_Connected")
                    connected.Set();
                else if (name == "AddMessageList")
                    shown += (int)args[1];
                else if (name == "UpdateModuleList")
                    modules = ((System.Collections.Generic.SortedList<string, double>)args[0]).Count;
                else if (name == "ShowRp1210Error")
                    error = (string)args[0];
            };
            var presenter = new BusDiagnosticsPresenter(view.Object);
            view.Raise("Activated", new GenericEventArgs<ISmartPart>(view.Object));
            Assert.True(connected.WaitOne(1000));
            view.Raise("ProtocolChanged", new GenericEventArgs<string>("J1939 - Ch1"));
            view.Raise("OpenConnection", EventArgs.Empty);
            Assert.True(connected.WaitOne(10000));
            Assert.Null(error);
            Assert.True(presenter.IsConnected);
            for (int tick = 0; tick < 50 && (shown == 0 || modules == 0); tick++)
            {
                Thread.Sleep(100);
                view.Raise("MessageTimerEvent", EventArgs.Empty);
            }
            view.Raise("CloseConnection", EventArgs.Empty);
            Assert.True(connected.WaitOne(10000));
            view.Raise("Deactivated", new GenericEventArgs<ISmartPart>(view.Object));
            Assert.False(presenter.IsConnected);
            Assert.Null(error);
            Assert.True(shown > 0);
            Assert.True(modules > 0);
        }
    }
}
