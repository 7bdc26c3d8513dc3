using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dorvodor.Tests.Urs
{
    /// <summary>
    /// Starts the URS stand-in (stubs/servers/urs.py) on a free local port for the tests of a class.
    /// </summary>
    public sealed class UrsServerFixture : IDisposable
    {
        private readonly Process process;

        public UrsServerFixture()
        {
            // Port 0 lets the OS choose a free port. The listener is stopped so the script can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            ReportsFolder = Path.Combine(Path.GetTempPath(), "urs-reports-" + Guid.NewGuid().ToString("N"));
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // python3 must be on the PATH, and stdout is redirected so the script's first line can
            // be read.
            process = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --port {1} --reports \"{2}\"", FindScript(), port, ReportsFolder))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script writes a line or closes its output.
            process.StandardOutput.ReadLine();
            // Up to 50 tries 100 ms apart, about 5 s. If none connects, the constructor returns
            // anyway and the first request fails.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public string BaseUrl { get; private set; }

        public string ReportsFolder { get; private set; }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
            if (Directory.Exists(ReportsFolder))
                Directory.Delete(ReportsFolder, true);
        }

        private static string FindScript()
        {
            // Walks up from the test binary folder, so the script is found at any build output
            // depth.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "servers", "urs.py");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("stubs/servers/urs.py");
        }
    }
}
