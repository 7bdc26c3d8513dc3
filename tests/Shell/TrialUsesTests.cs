using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Tests.Main;
using Dorvodor.Tests.Xvds;
using OpenNETCF.IoC;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// A session opened through Manual Select or an Auto-ID bypass file counts a trial use of the unregistered module's
    /// family, as a scan does; Manual Select marks a family whose uses are spent.
    /// </summary>
    public class TrialUsesTests
    {
        /// <summary>
        /// Several members reached below are private, and IncrementUsageCounts is invoked with a
        /// null target, so these flags cover both instance and static non-public members.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void Manual_select_counts_a_trial_use_of_the_loaded_module()
        {
            // The service container is shared across tests, so settings are added only when no
            // earlier test has already registered them.
            if (!RootWorkItem.Services.Contains<ISettings>())
                RootWorkItem.Services.Add<ISettings>(new Fake<ISettings>().Object);
            // Counted on a module the server refuses anyway, so that the count kept on the device spends no trial the
            // other tests use.
            string[] record = VehicleModules().First(r => r[10] != "0" && int.Parse(r[14]) > 0);
            // Read before the count, so its UsageCount is the baseline: a stored count of 2 must
            // read 3 afterwards.
            VehicleApplication application = ActivationCodeManager.GetInstalledApplication(int.Parse(record[1]));
            AutoIdItem detected;
            using (var autoId = new AutoId(XvdsClientTests.Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                // The form's row is built from a real Auto-ID result, so the test needs the first
                // visible item the scan found.
                detected = autoId.AutoIdItems.First(i => i.IsVisible);
            }

            // The form's Load: the detected module's row with the chosen application.
            Type formType = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Dialogs.ManualLoadForm");
            AutoIdItem item;
            // The second argument lets Activator use a non-public constructor. The row is read out
            // before the form is disposed.
            using (var form = (IDisposable)Activator.CreateInstance(formType, true))
            {
                formType.GetMethod("PopulateManualIdItems", Private).Invoke(form, new object[] { detected, application });
                item = ((IList<AutoIdItem>)formType.GetField("manualIdItems", Private).GetValue(form))[0];
            }

            Module module = XvdsClientTests.Client.CreateModule(item);
            // Called directly with the one module, the way a connection counts uses, without
            // opening a session.
            typeof(ConnectionService).GetMethod("IncrementUsageCounts", Private).Invoke(null, new object[] { new List<Module> { module } });
            // Re-read from ActivationCodeManager so the assertion sees the stored count, not the
            // object captured earlier.
            Assert.Equal(application.UsageCount + 1, ActivationCodeManager.GetInstalledApplication(application.ModuleId).UsageCount);
            module.Unregister();
        }

        [Fact]
        public void A_bypass_file_as_the_readme_shows_counts_a_trial_use_of_its_module()
        {
            // The shared client must exist before the scan, or CreateModule below fails for an
            // unrelated reason.
            Assert.NotNull(XvdsClientTests.Client);
            // The README's example with a module the server refuses anyway (as above).
            string[] record = VehicleModules().First(r => r[10] != "0" && int.Parse(r[14]) > 0);
            // Writing this file is expected to make the scan report BypassAutoId instead of
            // probing the vehicle.
            const string path = @"\Hard Disk\Dorvodor\xvds\Bypass.xml";
            Directory.CreateDirectory(@"\Hard Disk\Dorvodor\xvds");
            File.WriteAllText(path, "<ArrayOfAutoIdItem><AutoIdItem><ApplicationName>" + record[11] + "</ApplicationName><ModuleId>" +
                record[1] + "</ModuleId>\n<EcuLongName>" + record[12] + "</EcuLongName><EcuShortName>" + record[13] +
                "</EcuShortName><Protocol>J1939</Protocol>\n<Channel>1</Channel><IsVisible>true</IsVisible></AutoIdItem></ArrayOfAutoIdItem>\n");
            // The file is always deleted, so later scans in other tests are not answered from it.
            try
            {
                var service = new ScanVehicleService(new Fake<ISettings>().With("Language", "EN").Object, new Fake<ILogService>().Object);
                service.Scan(AutoIdScanMode.ReadAll);
                Assert.True(service.BypassAutoId);

                // Taken right before counting, because other tests may already have raised this
                // module's count.
                int before = ActivationCodeManager.GetInstalledApplication(int.Parse(record[1])).UsageCount;
                // The file lists exactly one item, so the scan must yield exactly one.
                Module module = XvdsClientTests.Client.CreateModule(Assert.Single(service.AutoIdItems));
                typeof(ConnectionService).GetMethod("IncrementUsageCounts", Private).Invoke(null, new object[] { new List<Module> { module } });
                Assert.Equal(before + 1, ActivationCodeManager.GetInstalledApplication(int.Parse(record[1])).UsageCount);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Manual_select_lists_a_family_whose_uses_are_spent_as_expired_and_greyed()
        {
            if (!RootWorkItem.Services.Contains<ISettings>())
                RootWorkItem.Services.Add<ISettings>(new Fake<ISettings>().Object);
            string[][] modules = VehicleModules();
            // Rows are matched by description, so Single throws if two installed applications
            // share one.
            string spent = ActivationCodeManager.GetInstalledApplication(int.Parse(modules.First(r => r[14] == "0")[1])).Description;
            string left = ActivationCodeManager.GetInstalledApplication(int.Parse(modules.First(r => int.Parse(r[14]) > 0)[1])).Description;

            // The form's Load: the installed applications' rows.
            Type formType = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Dialogs.ManualLoadForm");
            using (var form = (IDisposable)Activator.CreateInstance(formType, true))
            {
                formType.GetMethod("LoadInstalledApplications", Private).Invoke(form, null);
                // Items are cast to ListItem, which throws if the list holds anything else.
                ListItem[] rows = ((List)formType.GetField("listApplications", Private).GetValue(form)).Items.Cast<ListItem>().ToArray();

                ListItem expired = rows.Single(r => r.Text == spent);
                Assert.Equal("Expired", expired.SubItems[0].Text);
                Assert.False(expired.Enabled);
                ListItem evaluation = rows.Single(r => r.Text == left);
                Assert.Equal("Evaluation", evaluation.SubItems[0].Text);
                Assert.True(evaluation.Enabled);
            }
        }

        /// <summary>
        /// Each line is split on '|' and only rows whose first field is "module" are kept. Callers
        /// index up to field 14 and parse it as an int, so a shorter or non-numeric row throws.
        /// </summary>
        private static string[][] VehicleModules()
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIAPI.vehicle.txt"))
                .Select(l => l.Split('|')).Where(r => r[0] == "module").ToArray();
        }
    }
}
