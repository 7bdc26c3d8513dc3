using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Dorvodor.CE.Net;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Tests.RepairConnect;
using Microsoft.Win32;
using NativeWifi;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using ApplicationController = Dorvodor.Prolink.Main.ApplicationController;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// Configure Device and Manage Networks: wireless networks, an adapter's static address, the
    /// time zone, Get Connected's PIN, and the internet checks through the program's proxy.
    /// </summary>
    public class DeviceSettingsTests : IClassFixture<RepairConnectServer>
    {
        /// <summary>
        /// The wireless profiles under this key are what AddNetwork writes and ForgetNetwork
        /// removes, so the assertions read them from the registry rather than through the service.
        /// </summary>
        private const string WlanProfilesKey = @"Software\Microsoft\Wlansvc\Interfaces\{1675232F-7A7A-6B9C-3ED9-79A9DBD7BC6D}";
        private readonly RepairConnectServer server;

        public DeviceSettingsTests(RepairConnectServer server)
        {
            this.server = server;
        }

        [Fact]
        public void Wireless_network_is_listed_added_connected_and_forgotten()
        {
            var service = new AccessPointService();
            // The service reports through events, so the test blocks on these handles, and each
            // wait is capped at ten seconds.
            var refreshed = new ManualResetEvent(false);
            var connected = new ManualResetEvent(false);
            service.AccessPointsRefreshed += (s, e) => refreshed.Set();
            service.ConnectionManagerNotification += n =>
            {
                // Only a completed connection to this SSID counts; notifications for other
                // connections or other states are ignored.
                if (n.Type == CM.CM_NOTIFICATION_TYPE.CONNECTION_COMPLETE && n.StateUpdate.szConnection == "Workshop")
                    connected.Set();
            };
            service.Start();
            try
            {
                Assert.True(refreshed.WaitOne(10000));
                // The SSID is a fixed-size byte buffer; only the first SSIDLength bytes are the
                // name, and decoding the whole buffer would put the unused bytes into the string.
                Assert.Contains("Workshop", service.AvailableNetworks.Select(n => Encoding.ASCII.GetString(n.dot11Ssid.SSID, 0, (int)n.dot11Ssid.SSIDLength)));

                // Adds a WPA2-personal profile (RSNA_PSK with CCMP) with this passphrase; it must
                // then show both in the service's list and in the stored profiles.
                Assert.True(service.AddNetwork("Workshop", Wlan.Dot11AuthAlgorithm.RSNA_PSK, Wlan.Dot11CipherAlgorithm.CCMP, "diesel-bay-7", 0, false));
                Assert.Contains("Workshop", service.PreferredNetworks);
                Assert.Contains(Profiles(), xml => xml.Contains("<name>Workshop</name>"));

                Assert.True(service.AcquireNetwork("Workshop"));
                Assert.True(connected.WaitOne(10000));
                Assert.Equal("Workshop", service.AssociatedNetwork);

                // Forgetting the associated network must also drop the association, hence the null
                // check below.
                Assert.True(service.ForgetNetwork("Workshop"));
                Assert.DoesNotContain("Workshop", service.PreferredNetworks);
                Assert.DoesNotContain(Profiles(), xml => xml.Contains("<name>Workshop</name>"));
                Assert.Null(service.AssociatedNetwork);
            }
            finally
            {
                // Runs after a failed assertion too, so the next test starts with the service
                // stopped.
                service.Stop();
                service.Dispose();
            }
        }

        /// <summary>
        /// The profile XML of every name in ProfileList, one subkey per name. A missing key or
        /// ProfileList value makes this throw rather than return an empty list.
        /// </summary>
        private static List<string> Profiles()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(WlanProfilesKey))
            {
                return ((string[])key.GetValue("ProfileList")).Select(p => (string)Registry.LocalMachine
                    .OpenSubKey(WlanProfilesKey + @"\Profiles\" + p).GetValue("ProfileXml")).ToList();
            }
        }

        [Fact]
        public void Static_address_is_written_to_the_adapter_key_and_read_back()
        {
            // Seeds the adapter with DHCP on, so the first view must show DHCP enabled and the
            // later read-back proves the presenter turned it off.
            Registry.LocalMachine.CreateSubKey(@"Comm\TESTNIC1\Parms\Tcpip").SetValue("EnableDHCP", 1);
            var navigation = new Fake<INavigationWorkflow>();
            var back = new ManualResetEvent(false);
            // UpdateSettings ends with NavigateBack, and the test treats that as the sign the
            // write is done.
            navigation.Called += (name, args) => { if (name == "NavigateBack") back.Set(); };
            ApplicationController.Register(navigation.Object);
            // Use returns each fake, so finally removes exactly these instances.
            var services = new object[]
            {
                Use<INetworkAdapterService>(new Fake<INetworkAdapterService>().Object),
                Use<ISignalStrengthService>(new Fake<ISignalStrengthService>().Object),
                Use<ITaskDialogService>(new Fake<ITaskDialogService>().Object)
            };
            try
            {
                var view = new Fake<IConfigureAdapterView>();
                // The first presenter stays in RootWorkItem.Items, so the second one is added
                // under a distinct key.
                RootWorkItem.Items.Add(new ConfigureAdapterPresenter(view.Object) { NetworkAdapterName = "TESTNIC1" }, "presenter:ConfigureAdapter");
                view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
                Assert.True(view.Object.IsDhcpEnabled);

                view.With("IsAdapterEnabled", true).With("IsDhcpEnabled", false).With("IPAddress", "10.1.2.3")
                    .With("SubnetMask", "255.255.255.0").With("Gateway", "10.1.2.1").With("PrimaryDns", "10.1.2.53");
                view.Raise("UpdateSettings", EventArgs.Empty);
                Assert.True(back.WaitOne(10000));

                // A fresh view and presenter can only get these values from the registry, not from
                // the first view.
                var reopened = new Fake<IConfigureAdapterView>();
                RootWorkItem.Items.Add(new ConfigureAdapterPresenter(reopened.Object) { NetworkAdapterName = "TESTNIC1" }, "presenter:ConfigureAdapter2");
                reopened.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
                Assert.False(reopened.Object.IsDhcpEnabled);
                Assert.Equal("10.1.2.3", reopened.Object.IPAddress);
                Assert.Equal("255.255.255.0", reopened.Object.SubnetMask);
                Assert.Equal("10.1.2.1", reopened.Object.Gateway);
                Assert.Equal("10.1.2.53", reopened.Object.PrimaryDns);
            }
            finally
            {
                foreach (object service in services)
                    RootWorkItem.Services.Remove(service);
                // false means no exception if the key is already gone; the whole adapter tree the
                // test created is removed.
                Registry.LocalMachine.DeleteSubKeyTree(@"Comm\TESTNIC1", false);
            }
        }

        [Fact]
        public void Date_time_opens_with_the_local_zone_selected_by_id()
        {
            var view = new Fake<IDateTimeView>();
            IEnumerable<string> zones = null;
            // Copied with ToList so the assertions see the list as it was passed.
            view.Called += (name, args) => { if (name == "DisplayTimeZones") zones = ((IEnumerable<string>)args[0]).ToList(); };
            RootWorkItem.Items.Add(new DateTimePresenter(view.Object), "presenter:DateTime");

            view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));

            // Selection is by TimeZoneInfo id, so the local id must be in the list, and the list
            // must hold each id only once.
            Assert.Equal(TimeZoneInfo.Local.Id, view.Object.SelectedTimeZone);
            Assert.Contains(TimeZoneInfo.Local.Id, zones);
            Assert.Equal(zones.Count(), zones.Distinct().Count());
        }

        [Fact]
        public void Get_connected_shows_a_new_pin()
        {
            // The real service, so the PIN comes from its own generator.
            var service = Use<IActivationCodeManagerService>(new ActivationCodeManagerService());
            try
            {
                var view = new Fake<IGetConnectedView>();
                RootWorkItem.Items.Add(new GetConnectedPresenter(view.Object), "presenter:GetConnected");

                view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));

                // The anchors make it exactly six digits.
                Assert.Matches("^[0-9]{6}$", view.Object.PinCode);
            }
            finally
            {
                RootWorkItem.Services.Remove(service);
            }
        }

        [Fact]
        public void Internet_check_tells_a_connection_from_a_captive_portal()
        {
            // WebRequest.DefaultWebProxy is process-wide; the previous proxy is restored in
            // finally so other tests' requests are not redirected.
            IWebProxy previous = WebRequest.DefaultWebProxy;
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
                // Waits until the named flag turns true or about ten seconds pass; the opposite
                // flag is asserted afterwards.
                var open = Check(s => s.InternetConnected);
                Assert.True(open.InternetConnected);
                Assert.False(open.CaptivePortalDetected);

                Environment.SetEnvironmentVariable("CAPTIVE_PORTAL", "1");
                using (var portal = new RepairConnectServer())
                {
                    WebRequest.DefaultWebProxy = new WebProxy(portal.BaseUrl);
                    var captive = Check(s => s.CaptivePortalDetected);
                    Assert.True(captive.CaptivePortalDetected);
                    Assert.False(captive.InternetConnected);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("CAPTIVE_PORTAL", null);
                WebRequest.DefaultWebProxy = previous;
            }
        }

        [Fact]
        public void Proxy_server_name_with_a_space_is_refused_with_a_message()
        {
            // A new folder for each run, so the provider starts with no stored proxy; it is
            // deleted with its contents in finally.
            string directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "proxy-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(directory);
            var provider = new Dorvodor.IQ.Common.IqProxyProvider(directory);
            var services = new object[]
            {
                Use<Dorvodor.IQ.Common.IIqProxyProvider>(provider),
                Use<ICheckInternetService>(new Fake<ICheckInternetService>().Object)
            };
            try
            {
                var view = new Fake<IConfigureProxyView>();
                string message = null;
                view.Called += (name, args) => { if (name == "ShowErrorMessage") message = (string)args[0]; };
                RootWorkItem.Items.Add(new ConfigureProxyPresenter(view.Object), "presenter:ConfigureProxy");

                // Only the server name is unusual here, so the refusal must be about it.
                view.With("UseProxy", true).With("Server", "workshop proxy").With("Port", "8080");
                view.Raise("UpdateSettings", EventArgs.Empty);

                Assert.False(string.IsNullOrEmpty(message));
                // Nothing is stored when the settings are refused: the proxy keeps no address.
                Assert.Null(provider.GetProxy().Address);
            }
            finally
            {
                foreach (object service in services)
                    RootWorkItem.Services.Remove(service);
                System.IO.Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void Video_player_sets_the_wave_out_level_on_both_channels()
        {
            // Both channels are set to zero first, so a full level read afterwards can only come
            // from the presenter.
            VideoPlayerPresenter.waveOutSetVolume(IntPtr.Zero, 0);
            // Use replaces any registered ISettings, so the existing one is kept and put back in
            // finally.
            var previous = RootWorkItem.Services.Contains<Dorvodor.Prolink.Common.ISettings>()
                ? RootWorkItem.Services.Get<Dorvodor.Prolink.Common.ISettings>() : null;
            var settings = Use<Dorvodor.Prolink.Common.ISettings>(new Fake<Dorvodor.Prolink.Common.ISettings>().With("MediaVolume", 50).Object);
            try
            {
                var view = new Fake<IVideoPlayerView>();
                RootWorkItem.Items.Add(new VideoPlayerPresenter(view.Object) { Path = "tutorial.wmv" }, "presenter:VideoPlayer");

                view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));

                int volume = 0;
                VideoPlayerPresenter.waveOutGetVolume(IntPtr.Zero, ref volume);
                // Low word is the left channel, high word the right one.
                Assert.Equal(0xffff, volume & 0xffff);
                // Both halves must be 0xffff, the top of each 16-bit channel range.
                Assert.Equal(0xffff, (volume >> 16) & 0xffff);
            }
            finally
            {
                RootWorkItem.Services.Remove(settings);
                if (previous != null)
                    RootWorkItem.Services.Add<Dorvodor.Prolink.Common.ISettings>(previous);
            }
        }

        /// <summary>
        /// Polls every 100 ms, at most 100 times (about ten seconds), and stops early once until
        /// returns true. The service is stopped either way and returned so the caller can assert on
        /// its flags.
        /// </summary>
        private static CheckInternetService Check(Func<CheckInternetService, bool> until)
        {
            var service = new CheckInternetService();
            service.Start();
            for (int i = 0; i < 100 && !until(service); i++)
                Thread.Sleep(100);
            service.Stop();
            return service;
        }

        /// <summary>
        /// Replaces any service already registered for T, so a test does not depend on what earlier
        /// tests left registered.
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
