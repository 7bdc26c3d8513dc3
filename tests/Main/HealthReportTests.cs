using System;
using System.IO;
using System.Linq;
using System.Threading;
using Dorvodor.CE.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Tests.Urs;
using Xunit;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// A vehicle health report that a module writes while the program runs goes to the URS
    /// stand-in through 023's upload service.
    /// </summary>
    public class HealthReportTests : IClassFixture<UrsServerFixture>
    {
        private readonly UrsServerFixture server;

        public HealthReportTests(UrsServerFixture server)
        {
            this.server = server;
            // As the README's start runs the program: Mono's own file watcher, which sees the
            // device's backslash paths through MONO_IOMAP (the kernel's does not).
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "1");
        }

        [Fact]
        public void A_report_written_while_the_program_runs_is_uploaded_once_its_writer_lets_go()
        {
            Directory.CreateDirectory(Paths.VehicleHealthReportsToTransfer);
            var wrapper = new VehicleSummaryServiceWrapper { Url = server.BaseUrl + "VehicleSummary.svc" };
            using (var service = new VehicleSummaryReportUploadService(new ActivationCodeManagerService(), wrapper))
            {
                service.Start();
                Thread.Sleep(1000);

                // The report is written as ModuleService has its module write it: holding the
                // upload mutex.
                string vin = Guid.NewGuid().ToString("N");
                string report = Path.Combine(Paths.VehicleHealthReportsToTransfer, vin + ".xml");
                using (var writer = new MutexEx(false, "VehicleHealthReportsUploadMutex"))
                {
                    writer.WaitOne();
                    File.WriteAllText(report, "<HealthReport Vin=\"" + vin + "\" />");
                    Thread.Sleep(500);
                    writer.ReleaseMutex();
                }

                for (int i = 0; i < 100 && File.Exists(report); i++) Thread.Sleep(100);
                Assert.False(File.Exists(report));
                Assert.Contains(Directory.GetFiles(server.ReportsFolder), f => File.ReadAllText(f).Contains(vin));
            }
        }
    }
}
