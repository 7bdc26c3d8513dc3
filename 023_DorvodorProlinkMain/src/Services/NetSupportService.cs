/*
 * Runs a remote-access client and watches whether its gateway is reachable, reporting both through
 * change events. Start launches a background thread that reads the gateway address from the
 * client's ini file and polls a test page once a second, raising GatewayStatusChanged only when
 * reachability flips. EnableRemoteAccess writes proxy settings into the ini, runs the ini checker
 * and then launches the client, and a pool thread waits on that process to keep
 * RemoteAccessEnabled in step. Stop releases the process handle, ends the polling loop and joins
 * its thread.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Dorvodor.CE.IO;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using System;
using System.Diagnostics;
using System.IO;
using Dorvodor.IQ.Platform.DataReceiver;
using Dorvodor.IQ.Platform.Utilities;

namespace Dorvodor.Prolink.Main.Services
{
    public class NetSupportService : INetSupportService, IDisposable
    {
        private Process remoteAccessProcess;
        private Thread thread;
        private bool running;
        private bool gatewayAvailable;
        private bool remoteAccessEnabled;

        private static string NetSupportClient
        {
            get { return @"\Hard Disk\NetSupportManager\client32.exe"; }
        }

        private static string NetSupportClientUnloader
        {
            get { return @"\Hard Disk\NetSupportManager\clunload.exe"; }
        }

        private static string NetSupportClientIni
        {
            get { return @"\Hard Disk\NetSupportManager\client32.ini"; }
        }

        private static string NetSupportClientIniChecker
        {
            get { return @"\Hard Disk\NetSupportManager\cksini.exe"; }
        }

        [ServiceDependency]
        private INetworkAdapterService NetworkAdapterService { get; set; }

        [ServiceDependency]
        private IIqProxyProvider ProxyProvider { get; set; }

        private void CheckGatewayThread()
        {
            if(!IsNetSupportInstalled)
            {
                return;
            }

            var ini = IniFile.FromFile(NetSupportClientIni);
            var address = ini["HTTP"]["GatewayAddress"];
            if (!address.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase))
            {
                address = String.Format("http://{0}", address);
            }
            address = String.Format("{0}/testpage.htm", address);

            var status = false;
            // Starts at false, so the first event comes only once a fetch succeeds.
            var oldStatus = false;

            while (running)
            {
                status = NetworkAdapterService.CanFetchUrl(address, 1000);

                if (oldStatus != status)
                {
                    oldStatus = status;
                    GatewayAvailable = status;
                }

                // Each round takes the fetch time plus this sleep, which is also how long Stop may
                // wait in Join.
                Thread.Sleep(1000);
            }
        }
        
        public event EventHandler GatewayStatusChanged;

        public event EventHandler RemoteAccessStatusChanged;
        
        public bool GatewayAvailable
        {
            get { return gatewayAvailable; }
            private set
            {
                if (gatewayAvailable != value)
                {
                    gatewayAvailable = value;
                    // Handlers run on the polling thread, not on the thread that called Start.
                    if (GatewayStatusChanged != null)
                    {
                        GatewayStatusChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsNetSupportInstalled
        {
            get
            {
                return
                    File.Exists(NetSupportClient) &&
                    File.Exists(NetSupportClientIni) &&
                    File.Exists(NetSupportClientIniChecker) &&
                    File.Exists(NetSupportClientUnloader);
            }
        }

        public bool RemoteAccessEnabled
        {
            get { return remoteAccessEnabled; }
            private set
            {
                if(remoteAccessEnabled != value)
                {
                    remoteAccessEnabled = value;

                    if(RemoteAccessStatusChanged != null)
                    {
                        RemoteAccessStatusChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool Running
        {
            get { return thread != null && running; }
        }

        public void DisableRemoteAccess()
        {
            // Only launches the unloader without waiting. The tracked process and
            // RemoteAccessEnabled are updated by the waiting pool thread once the client exits.
            if(File.Exists(NetSupportClientUnloader))
            {
                new Process { StartInfo = { FileName = NetSupportClientUnloader } }.Start();
            }
        }

        public void EnableRemoteAccess()
        {
            if(!IsNetSupportInstalled)
            {
                throw new Exception("Support for remote access is not installed");
            }

            var ini = IniFile.FromFile(NetSupportClientIni);
            // Without a usable proxy address the ini is set to no web proxy, with an empty proxy
            // entry.
            var proxy = ProxyProvider.GetProxy();

            if(proxy != null && proxy.Address != null)
            {
                ini["HTTP"]["UseWebProxy"] = "1";
                ini["HTTP"]["WebProxy"] = proxy.Address.ToString();
            }
            else
            {
                ini["HTTP"]["UseWebProxy"] = "0";
                ini["HTTP"]["WebProxy"] = string.Empty;
            }

            var checker = new Process();
            checker.StartInfo.Arguments = "/q";
            checker.StartInfo.FileName = NetSupportClientIniChecker;
            checker.Start();
            // The client is launched only after the checker has finished with the ini.
            checker.WaitForExit();

            // A client already tracked is not launched again, though its proxy settings and the
            // checker still run.
            if(remoteAccessProcess == null)
            {
                remoteAccessProcess = new Process();
                remoteAccessProcess.StartInfo.FileName = NetSupportClient;
                remoteAccessProcess.Start();

                ThreadPool.QueueUserWorkItem(RemoteAccessProcessWaitThread, remoteAccessProcess);
            }
        }

        private void RemoteAccessProcessWaitThread(object state)
        {
            // Raised on a pool thread, before the wait starts.
            RemoteAccessEnabled = true;

            var process = (Process)state;
            try
            {
                process.WaitForExit();
            }
            catch (InvalidOperationException)
            {
                // The handle was closed by Stop while waiting.
            }
            // Clears the field only if it still holds this process, so a client tracked by a later
            // call is not dropped.
            Interlocked.CompareExchange(ref remoteAccessProcess, null, process);
            RemoteAccessEnabled = false;
        }

        public void Start()
        {
            if (!running)
            {
                running = true;
                thread = new Thread(CheckGatewayThread);
                thread.Name = "NetSupport Check Gateway Thread";
                thread.Start();
            }
        }

        public void Stop()
        {
            // Runs before the polling thread is stopped and whether or not polling was started.
            if (remoteAccessProcess != null)
            {
                // Close releases only this object's handle. The client keeps running, and the pool
                // thread still waiting on it will later report the change.
                remoteAccessProcess.Close();
                remoteAccessProcess = null;
            }

            if (running)
            {
                // Clearing the flag ends the loop at its next check, and Join then waits for that
                // thread to finish.
                running = false;
                thread.Join();
                thread = null;
            }
        }

        public void Dispose()
        {
            // Disposing is the same as stopping, and a later Start can begin polling again.
            this.Stop();
        }
    }
}
