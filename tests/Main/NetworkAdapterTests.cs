using System.Threading;
using Dorvodor.Prolink.Main.Services;
using Microsoft.Win32;
using Xunit;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// Configure Adapter's "Adapter Enabled": an adapter with TCP/IP settings is bound to TCPIP at start and reads
    /// as enabled; disabling it unbinds it and it reads back disabled, enabling binds it again.
    /// </summary>
    public class NetworkAdapterTests
    {
        [Fact]
        public void Adapter_bound_to_tcpip_reads_enabled_and_disabled_reads_back_disabled()
        {
            Registry.LocalMachine.CreateSubKey(@"Comm\NDISTEST1\Parms\Tcpip").SetValue("EnableDHCP", 1);
            var adapters = new NetworkAdapterService(new SignalStrengthService());
            adapters.Start();
            try
            {
                Assert.True(adapters.IsAdapterEnabled("NDISTEST1"));
                // Disabling waits for the unbind notification.
                var disabled = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(state => { adapters.DisableAdapter("NDISTEST1"); disabled.Set(); });
                Assert.True(disabled.WaitOne(10000));
                Assert.False(adapters.IsAdapterEnabled("NDISTEST1"));
                adapters.EnableAdapter("NDISTEST1");
                Assert.True(adapters.IsAdapterEnabled("NDISTEST1"));
            }
            finally
            {
                adapters.Stop();
                Registry.LocalMachine.DeleteSubKeyTree(@"Comm\NDISTEST1", false);
                Registry.LocalMachine.CreateSubKey(@"Comm\NdisPower").DeleteValue("NDISTEST1", false);
            }
        }
    }
}
