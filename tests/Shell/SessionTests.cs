using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Shell.Views;
using Dorvodor.Tests.Main;
using Dorvodor.Tests.Xvds;
using OpenNETCF.IoC;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// The first start's licence agreement, the demo start and the scans of a session.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void Eula_is_answered_with_its_own_buttons()
        {
            var settings = new Fake<ISettings>();
            var navigation = new Fake<INavigationWorkflow>();
            Use<ISettings>(settings.Object);
            Use<IStorageCardService>(new Fake<IStorageCardService>().With("AttachedStorageCards", new System.Collections.Generic.List<string>()).Object);
            Use<IMessageDialogService>(new Fake<IMessageDialogService>().Object);
            ApplicationController.Register(navigation.Object);
            using (var view = new EulaView())
            {
                RootWorkItem.Items.Add(new EulaPresenter(view), "presenter:Eula" + Guid.NewGuid());
                Func<string, ProlinkButton> button = text => view.Controls.OfType<ProlinkButton>().Single(b => b.Text == text && b.Visible);

                button("Decline").PerformClick();
                Assert.Equal(false, settings.Object.AcceptedEula);
                button("Accept").PerformClick();
                Assert.Equal(true, settings.Object.AcceptedEula);
                Assert.True(settings.Object.CollectVehicleSummaryReports);
                Assert.Equal(2, navigation.Calls.Count(c => c == "NavigateBack"));
            }
        }

        [Fact]
        public void Demo_start_needs_the_demo_application()
        {
            Type program = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Program");
            int answered = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    answered++;
                    form.Close();
                }
            };
            timer.Start();
            program.GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-demo" } });
            timer.Dispose();

            // No demo application is installed here: the start says so and scans nothing.
            Assert.Equal(1, answered);
            Assert.Equal(AutoIdScanMode.NoScan, program.GetProperty("ScanMode").GetValue(null));
        }

        [Fact]
        public void A_bypass_scan_does_not_carry_over_to_the_next_scan()
        {
            Assert.NotNull(XvdsClientTests.Client);
            var service = new ScanVehicleService(new Fake<ISettings>().With("Language", "EN").Object, new Fake<ILogService>().Object);
            // As after a scan that took its modules from the bypass list (none is laid here).
            typeof(ScanVehicleService).GetProperty("BypassAutoId").SetValue(service, true);

            service.Scan(AutoIdScanMode.ReadAll);
            Assert.False(service.BypassAutoId);
            Assert.Equal(ScanVehicleState.Scanned, service.ScanState);
        }

        [Fact]
        public void Vehicle_info_log_writes_the_module_heading_and_its_datapoints()
        {
            Module module = XvdsClientTests.Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            module.UpdateModuleInformation();
            var settings = new Fake<ISettings>().With("LogVehicleInfoMaxFileSize", 1 << 20);
            Type type = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Services.ModuleService");
            object service = Activator.CreateInstance(type, new Fake<IConnectionService>().Object, XvdsClientTests.Client, settings.Object);
            string log = @"\Hard Disk\Dorvodor\xvds\VehicleInfo.txt";
            File.Delete(log);
            type.GetMethod("LogVehicleInfoThread", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });
            var datapoints = (IList<Datapoint>)type.GetMethod("GetVehicleInfoDatapoints").Invoke(service, null);
            module.Unregister();

            string[] lines = File.ReadAllLines(log);
            Assert.NotEmpty(datapoints);
            Assert.Equal((module.Name + " - " + module.ApplicationName).ToUpper(), lines[1]);
            Assert.Equal(datapoints.Select(d => d.LongDescription + ": " + d.ValueWithUnit), lines.Skip(2));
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
