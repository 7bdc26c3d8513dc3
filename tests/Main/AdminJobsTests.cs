using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Tests.Urs;
using OpenNETCF.IoC;
using Xunit;
using CabType = Dorvodor.IQ.Platform.InstallHelper.CabType;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// The admin menu's update check, device status and software registration against the URS
    /// stand-in, through 023's services and presenters.
    /// </summary>
    public class AdminJobsTests : IClassFixture<UrsServerFixture>
    {
        /// <summary>
        /// One server is shared by all tests of this class.
        /// </summary>
        private readonly UrsServerFixture server;

        public AdminJobsTests(UrsServerFixture server)
        {
            this.server = server;
        }

        private DeviceServiceWrapper DeviceService()
        {
            // All service endpoints are relative to the server's base URL.
            return new DeviceServiceWrapper { Url = server.BaseUrl + "DeviceService.svc" };
        }

        [Fact]
        public void Update_check_offers_the_newer_system_bundle_only()
        {
            // The local fake has an empty manifest and is already loaded and running, so only the
            // remote result decides the updates.
            var local = new Fake<ILocalManifestDiscoveryService>()
                .With("ManifestItems", new List<ManifestItem>())
                .With("RefreshState", RefreshState.Loaded)
                .With("Running", true);
            var remote = new RemoteManifestDiscoveryService(new ActivationCodeManagerService(), new DevicePowerService(),
                DeviceService(), new ManifestData(), new Fake<ISettings>().Object);
            var updates = new SoftwareUpdateService(new ActivationCodeManagerService(), local.Object, remote);
            var refreshed = new ManualResetEvent(false);
            updates.UpdatesRefreshed += (s, e) => refreshed.Set();
            updates.Start();
            remote.Start();
            try
            {
                // Refreshing runs in the background, and the wait is capped at 30 seconds.
                Assert.True(refreshed.WaitOne(30000));
                Assert.Equal(RefreshState.Success, updates.RemoteUpdatesRefreshState);
                // No system bundle is recorded on this machine, and the application is not
                // installed, so only the bundle is an update.
                var update = Assert.Single(updates.Updates);
                Assert.Equal(CabType.SystemBundle, update.CabType);
                Assert.Equal(new Version(3, 2, 0, 0), update.Version);
            }
            finally
            {
                remote.Stop();
                updates.Stop();
            }
        }

        [Fact]
        public void Device_registration_is_reported_by_the_device_status()
        {
            var status = new DeviceStatusService(
                new AccountServiceWrapper { Url = server.BaseUrl + "AccountService.svc" },
                new ActivationCodeManagerService(),
                DeviceService());
            // AutoResetEvent resets after each wait. The second WaitOne therefore needs a new
            // refresh, the one that follows the successful registration.
            var refreshed = new AutoResetEvent(false);
            status.DeviceStatusRefreshed += (s, e) => refreshed.Set();
            try
            {
                // This code is refused with UserOrgMismatch, and the refresh after it still shows
                // the device as unregistered.
                Assert.Equal(RegistrationResponseCode.UserOrgMismatch, status.RegisterDevice("URS99999", "demo", null, "Bay 4"));
                status.Refresh();
                Assert.True(refreshed.WaitOne(30000));
                Assert.Equal(RefreshState.Loaded, status.RefreshState);
                Assert.False(status.IsRegistered);

                // The status is refreshed after this registration without calling Refresh.
                Assert.Equal(RegistrationResponseCode.Success, status.RegisterDevice("URS00000", "demo", null, "Bay 4"));
                Assert.True(refreshed.WaitOne(30000));
                Assert.True(status.IsRegistered);
                Assert.False(status.IsLocked);
                Assert.Equal("demo", status.OwnerId);
                Assert.Equal("Bay 4", status.DeviceNickname);
                Assert.Equal("Demo Fleet Service", status.OrgName);
                Assert.Equal("Demo User", status.Owner.FullName);
            }
            finally
            {
                status.Stop();
            }
        }

        [Fact]
        public void Registering_software_with_a_product_key_is_refused()
        {
            var view = new Fake<IRegisterSoftwareView>();
            // The error can arrive on another thread, so the test waits for it, for up to 10
            // seconds.
            var shown = new ManualResetEvent(false);
            string error = null;
            view.Called += (name, args) =>
            {
                // Calls with an empty message are ignored, so only a real error sets the event.
                if (name == "ShowErrorMessage" && !string.IsNullOrEmpty((string)args[0]))
                {
                    error = (string)args[0];
                    shown.Set();
                }
            };
            var dialogs = new Fake<IMessageDialogService>();
            // The array keeps exactly the instances added here, so finally removes those and
            // nothing else.
            var services = new object[]
            {
                Use<IActivationCodeManagerService>(new ActivationCodeManagerService()),
                Use<IDeviceServiceWrapper>(DeviceService()),
                Use<IMessageDialogService>(dialogs.Object),
                Use<ITaskDialogService>(new Fake<ITaskDialogService>().Object)
            };
            try
            {
                RootWorkItem.Items.Add(new RegisterSoftwarePresenter(view.Object), "presenter:RegisterSoftware");

                // The key has a product key's form and must be refused with
                // ParamProductKeyInvalid's message, shown inline and never as a dialog.
                view.With("Key", "ABCDEFGHJKLMN").Raise("RegisterSoftware", EventArgs.Empty);

                Assert.True(shown.WaitOne(10000));
                Assert.Equal(DeviceResponseCodeLookup.GetMessage(DeviceResponseCode.ParamProductKeyInvalid), error);
                Assert.DoesNotContain("ShowDialog", dialogs.Calls);
            }
            finally
            {
                // The root work item is shared by the tests of this run.
                foreach (object service in services)
                    RootWorkItem.Services.Remove(service);
            }
        }

        /// <summary>
        /// Any service already registered under T is replaced, so the instance passed in is the one
        /// that gets resolved.
        /// </summary>
        private static T Use<T>(T service)
        {
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            return service;
        }
    }
}
