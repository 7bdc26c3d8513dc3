using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Tests.Main;
using Xunit;

namespace Dorvodor.Tests.Shell
{
    public class CreateReportTests
    {
        [Fact]
        public void Session_report_names_the_vehicle()
        {
            Type type = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Views.CreateReportView");
            var module = new Fake<IModuleService>().With("Vin", "1XKYD49X2PJ401234").With("VehicleId", "PJ401234");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // Not disposed: disposing unsubscribes the vehicle's modules, and there is no vehicle here.
            var view = (Control)Activator.CreateInstance(type, true);
            type.GetProperty("ModuleService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, module.Object);
            type.GetProperty("OwnerSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, new Fake<IOwnerSettings>().Object);
            type.GetProperty("TaskDialogService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, new Fake<ITaskDialogService>().Object);
            // The control is created before GetReport is called, with all three private services
            // already set.
            view.CreateControl();

            // No section is checked: the report is its header.
            var report = (IReport)type.GetMethod("GetReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, null);
            using (var controller = new PdfPrintController { Filename = path })
            {
                controller.StartDocument();
                report.PrintController = controller;
                report.Print();
                controller.EndDocument();
            }

            using (var reader = new PdfReader(path))
            {
                Assert.True(reader.IndexOf("1XKYD49X2PJ401234") > 0);
                // The closing parenthesis ends a PDF string, so this finds the vehicle id as its
                // own string and not the same eight characters inside the VIN.
                Assert.True(reader.IndexOf("PJ401234)") > 0);
            }
        }
    }
}
