using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Rebex.Net;
using Xunit;

namespace Dorvodor.Tests.ProlinkCommon
{
    public class ProlinkCommonTests
    {
        [Fact]
        public void VinValidator_checks_and_fills_in_the_check_digit()
        {
            Assert.Equal(VinValidator.VinCheckStatus.Valid, VinValidator.CheckIsValid("1m8gdm9axkp042788"));
            Assert.Equal(VinValidator.VinCheckStatus.InvalidCheckDigit, VinValidator.CheckIsValid("1M8GDM9A5KP042788"));
            Assert.Equal(VinValidator.VinCheckStatus.InvalidCharacters, VinValidator.CheckIsValid("1M8GDM9AXKP04278O"));
            Assert.Equal(VinValidator.VinCheckStatus.TooShort, VinValidator.CheckIsValid("1M8GDM9AXKP0427"));
            Assert.Equal(VinValidator.VinCheckStatus.Empty, VinValidator.CheckIsValid(""));

            Assert.Equal("1M8GDM9AXKP042788", VinValidator.ConvertVin("1M8GDM9A_KP042788"));
            Assert.Equal("1M8GDM9A5KP042788", VinValidator.ConvertVin("1m8gdm9a5kp042788 "));
            Assert.Equal("1M8GDM9AXKP042788", VinValidator.ConvertVin("1m8gdm9a_kp042788"));
            Assert.Equal("1M8GDM9AXKP042788", VinValidator.ConvertVin("1M8GDM9A_KP042788 "));
        }

        [Fact]
        public void LoanerSettings_are_saved_encrypted_and_loaded_back()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Loaner.dat");
            var settings = new LoanerSettings(path);
            Assert.Null(settings.Loaner);
            int changed = 0;
            settings.SettingsChanged += (s, e) => changed++;

            settings.Save();
            Assert.Equal(DateTime.MinValue, new LoanerSettings(path).Loaner.LastRefresh);

            var refresh = new DateTime(2024, 5, 6, 7, 8, 9);
            settings.Loaner.LastRefresh = refresh;
            settings.Save();
            Assert.Equal(2, changed);
            Assert.Equal(refresh, new LoanerSettings(path).Loaner.LastRefresh);
            Assert.DoesNotContain("2024", File.ReadAllText(path));
        }

        [Fact]
        public void M1AuthSettings_keep_the_activation_in_the_application_directory()
        {
            string file = Path.Combine(Paths.ApplicationDirectory, "M1Auth.bin");
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                FileHelper.DeleteFile(file);
                Assert.Null(new M1AuthSettings().ActivationId);

                var settings = new M1AuthSettings { ActivationId = "act-1", ActivationSecret = "s3cret" };
                settings.Save();

                var loaded = new M1AuthSettings();
                Assert.Equal("act-1", loaded.ActivationId);
                Assert.Equal("s3cret", loaded.ActivationSecret);
            }
            finally
            {
                FileHelper.DeleteFile(file);
                if (saved != null)
                {
                    File.WriteAllBytes(file, saved);
                }
            }
        }

        [Fact]
        public void WebDownloader_downloads_with_progress_and_removes_a_failed_download()
        {
            new HttpRequestCreator().Register();
            byte[] content = new byte[100000];
            new Random(1).NextBytes(content);
            int port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = listener.GetContext();
                        bool truncated = context.Request.Url.AbsolutePath == "/short";
                        context.Response.ContentLength64 = content.Length;
                        context.Response.OutputStream.Write(content, 0, truncated ? 1000 : content.Length);
                        if (truncated)
                        {
                            context.Response.Abort();
                        }
                        else
                        {
                            context.Response.Close();
                        }
                    }
                });
                server.Start();

                string target = Path.GetTempFileName();
                int lastPercent = 0;
                using (var downloader = new WebDownloader("http://127.0.0.1:" + port + "/video.mp4"))
                {
                    Assert.Equal(content.Length, downloader.ContentLength);
                    downloader.Download(target, (s, e) => lastPercent = e.ProgressPercentage);
                    Assert.Null(downloader.Error);
                }

                Assert.Equal(100, lastPercent);
                Assert.Equal(content, File.ReadAllBytes(target));

                using (var downloader = new WebDownloader("http://127.0.0.1:" + port + "/short"))
                {
                    downloader.Download(target, null);
                    Assert.IsType<IOException>(downloader.Error);
                }

                Assert.False(File.Exists(target));
                server.Join(5000);
            }
        }

        [Fact]
        public void LogoHelper_loads_the_logo_of_the_requested_size()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (var bitmap = new Bitmap(48, 32))
            {
                bitmap.Save(Path.Combine(dir, "logo48x32.png"));
            }

            using (Bitmap logo = LogoHelper.GetLogo(dir, new Size(48, 32)))
            {
                Assert.Equal(48, logo.Width);
            }

            Assert.Null(LogoHelper.GetLogo(dir, new Size(150, 150)));
            Assert.Null(LogoHelper.GetLogo(null, new Size(48, 32)));
        }

        [Fact]
        public void Device_power_states_go_through_coredll_and_strings_are_embedded()
        {
            PowerManagement.SetDevicePowerState("BKL1:", DevicePowerState.D4);
            Assert.Equal(DevicePowerState.D4, PowerManagement.GetDevicePowerState("BKL1:"));
            PowerManagement.ResetSystemIdleTimer();

            var strings = new ResourceManager("Dorvodor.Prolink.Common.Strings", typeof(VinValidator).Assembly);
            Assert.Equal("The VIN is not valid.", strings.GetString("VinIsInvalid"));
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
