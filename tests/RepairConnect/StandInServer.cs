using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Rebex.Net;

namespace Dorvodor.Tests.RepairConnect
{
    /// <summary>
    /// Runs one stand-in server script (stubs/servers/NAME.py) with python3 on a free local port,
    /// with HTTP(S) requests going through the request creator as after the program's start.
    /// </summary>
    public class StandInServer : IDisposable
    {
        private static readonly HttpRequestCreator Creator = new HttpRequestCreator();
        private readonly Process process;

        protected StandInServer(string script)
        {
            Creator.Register();
            Port = FreePort();
            BaseUrl = "http://127.0.0.1:" + Port;
            process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1}", FindScript(script), Port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Stdout is redirected, so this waits for the script's first line before the port is
            // probed.
            process.StandardOutput.ReadLine();
            // This makes up to 50 tries 100 ms apart, about 5 s. If none connects, the constructor
            // returns anyway and the tests fail on their first call.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public int Port { get; private set; }

        public string BaseUrl { get; private set; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill on a process that has already exited throws, hence the check.
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }

        private static string FindScript(string script)
        {
            // This walks up from the test binaries' folder, so the script is found at any output
            // depth. It throws FileNotFoundException if no ancestor holds it.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "servers", script);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("stubs/servers/" + script);
        }
    }

    public sealed class RepairConnectServer : StandInServer
    {
        public RepairConnectServer() : base("repairconnect.py")
        {
        }
    }
}
