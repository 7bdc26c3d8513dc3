using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Tests.Main;
using Dorvodor.Tests.Xvds;
using OpenNETCF.IoC;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// A session opened through Manual Select counts a trial use of the unregistered module's family, as a scan does.
    /// </summary>
    public class TrialUsesTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void Manual_select_counts_a_trial_use_of_the_loaded_module()
        {
            if (!RootWorkItem.Services.Contains<ISettings>())
                RootWorkItem.Services.Add<ISettings>(new Fake<ISettings>().Object);
            // Counted on a module the server refuses anyway, so that the count kept on the device spends no trial the
            // other tests use.
            string[] record = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIAPI.vehicle.txt"))
                .Select(l => l.Split('|')).First(r => r[0] == "module" && r[10] != "0" && int.Parse(r[14]) > 0);
            VehicleApplication application = ActivationCodeManager.GetInstalledApplication(int.Parse(record[1]));
            AutoIdItem detected;
            using (var autoId = new AutoId(XvdsClientTests.Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                detected = autoId.AutoIdItems.First(i => i.IsVisible);
            }

            // The form's Load: the detected module's row with the chosen application.
            Type formType = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Dialogs.ManualLoadForm");
            AutoIdItem item;
            using (var form = (IDisposable)Activator.CreateInstance(formType, true))
            {
                formType.GetMethod("PopulateManualIdItems", Private).Invoke(form, new object[] { detected, application });
                item = ((IList<AutoIdItem>)formType.GetField("manualIdItems", Private).GetValue(form))[0];
            }

            Module module = XvdsClientTests.Client.CreateModule(item);
            typeof(ConnectionService).GetMethod("IncrementUsageCounts", Private).Invoke(null, new object[] { new List<Module> { module } });
            Assert.Equal(application.UsageCount + 1, ActivationCodeManager.GetInstalledApplication(application.ModuleId).UsageCount);
            module.Unregister();
        }
    }
}
