using System;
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
            // Use replaces any service of the same type that another test left in the shared root
            // work item.
            Use<ISettings>(settings.Object);
            Use<IStorageCardService>(new Fake<IStorageCardService>().With("AttachedStorageCards", new System.Collections.Generic.List<string>()).Object);
            Use<IMessageDialogService>(new Fake<IMessageDialogService>().Object);
            ApplicationController.Register(navigation.Object);
            using (var view = new EulaView())
            {
                // The Guid keeps the item name unique across runs in the same container.
                RootWorkItem.Items.Add(new EulaPresenter(view), "presenter:Eula" + Guid.NewGuid());
                // Exactly one visible button may carry the text, and hidden buttons with the same
                // text are ignored.
                Func<string, ProlinkButton> button = text => view.Controls.OfType<ProlinkButton>().Single(b => b.Text == text && b.Visible);

                button("Decline").PerformClick();
                Assert.Equal(false, settings.Object.AcceptedEula);
                button("Accept").PerformClick();
                Assert.Equal(true, settings.Object.AcceptedEula);
                Assert.True(settings.Object.CollectVehicleSummaryReports);
                // Both Decline and Accept navigate back, hence two calls.
                Assert.Equal(2, navigation.Calls.Count(c => c == "NavigateBack"));
            }
        }

        [Fact]
        public void Demo_start_needs_the_demo_application()
        {
            Type program = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Program");
            int answered = 0;
            // ParseCommandLine blocks on a modal message. This timer ticks inside its message loop
            // and closes every open form, counting each one.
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

        /// <summary>
        /// This removes an existing service of type T first, so the one given here is the one
        /// resolved.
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
