using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell;
using Dorvodor.Tests.Urs;
using Microsoft.Win32;
using OpenNETCF.IoC;
using Xunit;
using CabType = Dorvodor.IQ.Platform.InstallHelper.CabType;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// Installing a cab downloaded from the URS stand-in, removing it, registering it offline, and
    /// the network adapter the internet services wait for, through 023's services. The device's
    /// cab installer is the stand-in the device set-up lays in \Windows.
    /// </summary>
    public class SoftwareInstallTests : IClassFixture<UrsServerFixture>
    {
        /// <summary>
        /// Used as the manifest description and as the name uninstalled after each test.
        /// </summary>
        private const string Application = "Heavy Duty Engine";

        private readonly UrsServerFixture server;

        public SoftwareInstallTests(UrsServerFixture server)
        {
            this.server = server;
            // As the program's start does, downloads go through the Rebex HTTP stand-in.
            Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.RebexHttps").GetMethod("Register").Invoke(null, null);
            // Walks up from the output folder to the first ancestor holding "stubs". With none,
            // GetDirectoryName reaches null and Path.Combine throws.
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs);
            // Links wceload.exe and unload.exe in /Windows to the .py stubs. xUnit builds this
            // class for every test, so ln fails once the links exist; standard error is redirected
            // and the exit code ignored.
            foreach (string tool in new[] { "wceload", "unload" })
                Process.Start(new ProcessStartInfo("ln", string.Format("-s \"{0}/stubs/wince/{1}.py\" /Windows/{1}.exe", stubs, tool)) { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
        }

        [Fact]
        public void Application_is_downloaded_from_the_stand_in_and_installed()
        {
            CabItem cab = Install();
            try
            {
                Assert.Equal(CabStatus.InstallComplete, cab.Status);
                // The downloaded cab is deleted once installed.
                Assert.False(File.Exists(cab.LocalPath));
                Assert.True(File.Exists(@"\Program Files\Heavy Duty Engine\engine.txt"));
                Assert.Equal(Application, cab.VehicleApplication.Name);
                // Installing without an activation code leaves the application unregistered.
                Assert.False(cab.VehicleApplication.IsRegistered);
            }
            finally
            {
                Uninstall.UninstallApplication(Application);
            }
        }

        [Fact]
        public void Installed_application_is_uninstalled()
        {
            CabItem cab = Install();
            var uninstaller = new UninstallerService();
            var done = new ManualResetEvent(false);
            uninstaller.UninstallComplete += (s, e) => done.Set();

            uninstaller.BeginUninstallApplications(new[] { cab });

            // Uninstalling finishes on another thread; the test allows up to 30 seconds.
            Assert.True(done.WaitOne(30000));
            Assert.Equal(CabStatus.Uninstalled, cab.Status);
            // 12 is the id Install uses by default.
            Assert.Null(ActivationCodeManager.GetInstalledApplication(12));
            Assert.False(Directory.Exists(@"\Program Files\Heavy Duty Engine"));
        }

        [Fact]
        public void Activation_code_file_on_a_storage_card_is_read_and_refused()
        {
            CabItem cab = Install();
            using (RegistryKey profile = Registry.LocalMachine.CreateSubKey(@"System\StorageManager\Profiles\SDMemory"))
                profile.SetValue("Folder", "Storage Card");
            string codes = @"\Storage Card\engine.act";
            Directory.CreateDirectory(Path.GetDirectoryName(codes));
            File.WriteAllText(codes, "0123-4567-89AB-CDEF\n");
            var activation = new Fake<IActivationCodeManagerService>();
            var dialogs = new Fake<IMessageDialogService>();
            var asked = new ManualResetEvent(false);
            // Any call on the dialog service counts as the user being asked.
            dialogs.Called += (name, args) => asked.Set();
            // Use returns each instance, so the finally block removes exactly these.
            var services = new object[]
            {
                Use<ISoftwareRegistrationService>(new SoftwareRegistrationService(activation.Object, new Fake<IDeviceServiceWrapper>().Object)),
                Use<IMessageDialogService>(dialogs.Object),
                Use<ITaskDialogService>(new Fake<ITaskDialogService>().Object)
            };
            var view = new Fake<IUnregisteredSoftwareView>();
            try
            {
                RootWorkItem.Items.Add(new UnregisteredSoftwarePresenter(view.Object), "presenter:UnregisteredSoftware");

                view.Raise("RegisterApplication", new GenericEventArgs<VehicleApplication>(cab.VehicleApplication));

                Assert.True(asked.WaitOne(10000));
                Assert.Contains("RegisterApplication", activation.Calls);
                // Exactly one dialog is shown.
                Assert.Equal(new[] { "ShowDialog" }, dialogs.Calls);
                Assert.False(ActivationCodeManager.GetInstalledApplication(12).IsRegistered);
            }
            finally
            {
                // The root work item is shared by the tests of this run.
                foreach (object service in services)
                    RootWorkItem.Services.Remove(service);
                File.Delete(codes);
                Uninstall.UninstallApplication(Application);
            }
        }

        [Fact]
        public void Connected_adapter_is_reported_as_the_connected_ethernet_adapter()
        {
            var adapters = new NetworkAdapterService(new SignalStrengthService());
            var connected = new ManualResetEvent(false);
            adapters.EthernetAdapterConnected += (s, e) => connected.Set();
            adapters.Start();
            try
            {
                // Zero timeout: the event must already have been raised by Start.
                Assert.True(connected.WaitOne(0));
                Assert.True(adapters.EthernetConnected);
                Assert.NotEqual(IPAddress.Any, adapters.EthernetAdapter.CurrentIpAddress);
            }
            finally
            {
                adapters.Stop();
            }
        }

        [Fact]
        public void Upgrade_to_a_new_major_version_replaces_the_installed_version()
        {
            CabItem cab = Install(1101, "app1101_1_0.cab", CabType.Application);
            try
            {
                Assert.Equal(CabStatus.InstallComplete, cab.Status);
                // The installed version comes from the cab, not from the manifest's 2.5.
                Assert.Equal(new Version(1, 0, 0, 0), ActivationCodeManager.GetInstalledApplication(1101).Version);
            }
            finally
            {
                // The cab names its application "Engine", not the manifest description.
                Uninstall.UninstallApplication("Engine");
            }
        }

        [Fact]
        public void Installed_system_bundle_is_the_bundle_version_and_no_application()
        {
            CabItem cab = Install(1, "sb_3_2.cab", CabType.SystemBundle);
            try
            {
                Assert.Equal(CabStatus.InstallComplete, cab.Status);
                // The bundle's version is 3.2 from the cab, not the manifest's 2.5, and nothing is
                // registered under its id.
                Assert.Equal(new Version(3, 2, 0, 0), ActivationCodeManager.SystemBundleInformation.Version);
                Assert.Null(ActivationCodeManager.GetInstalledApplication(1));
            }
            finally
            {
                // A system bundle keeps no backup to uninstall with: the device's unload.exe removes it.
                Process.Start("/Windows/unload.exe", "\"Sample Vendor System Bundle\"").WaitForExit();
            }
        }

        [Fact]
        public void Owner_kept_from_the_account_is_asked_to_migrate_once_the_device_is_not_registered()
        {
            var registered = new Fake<IDeviceStatusService>().With("Owner", new Owner { FullName = "Demo User" });
            // The instance is not kept; it only has to react to the refresh raised next. The
            // finally block deletes the Owner.xml this leaves behind.
            new OwnerSettings(registered.Object);
            registered.Raise("DeviceStatusRefreshed", EventArgs.Empty);
            Type type = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.MainForm");
            // Created without running the constructor, so only the two fields set here are filled.
            object form = FormatterServices.GetUninitializedObject(type);
            type.GetField("settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new Fake<ISettings>().Object);
            // A second OwnerSettings, over a status service with no owner, supplies the owner kept
            // by the first.
            type.GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new OwnerSettings(new Fake<IDeviceStatusService>().Object).Owner);
            object status = Use<IDeviceStatusService>(new Fake<IDeviceStatusService>().Object);
            try
            {
                Assert.True((bool)type.GetMethod("MigrationToUrsRequired", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null));
            }
            finally
            {
                RootWorkItem.Services.Remove(status);
                // Removed so that later tests find no kept owner.
                File.Delete(Path.Combine(Paths.ApplicationDirectory, "Owner.xml"));
            }
        }

        private CabItem Install(int id = 12, string file = "app12_2_5.cab", CabType type = CabType.Application)
        {
            // The manifest version is always 2.5, whatever the file.
            var manifestItem = new ManifestItem
            {
                ApplicationId = id, CabType = type, Description = Application, Major = 2, Minor = 5,
                Link = server.BaseUrl + "updates/" + file
            };
            var cab = new CabItem(manifestItem, CabStatus.Pending);
            var installer = new InstallerService(new Fake<ISettings>().Object);
            var done = new ManualResetEvent(false);
            installer.InstallComplete += (s, e) => done.Set();

            installer.BeginInstallCabs(new[] { cab });

            Assert.True(done.WaitOne(30000));
            return cab;
        }

        private static T Use<T>(T service)
        {
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            return service;
        }
    }
}
