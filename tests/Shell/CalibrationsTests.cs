using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Tests.Main;
using Dorvodor.Tests.Xvds;
using Microsoft.Win32;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// The calibrations manager saves the engine's calibrations to a file and loads them back.
    /// </summary>
    public class CalibrationsTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void Calibrations_manager_saves_the_module_calibrations_and_loads_a_file_back()
        {
            // The file list finds the USB drive and the SD card as the device's set-up names them.
            foreach (string profile in new[] { "USBHDProfile:USB Hard Disk", "SDMemory:Storage Card" })
            {
                // Each entry is "key:folder", so "SDMemory:Storage Card" writes Folder = "Storage
                // Card" under the SDMemory profile key.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"System\StorageManager\Profiles\" + profile.Split(':')[0]))
                    key.SetValue("Folder", profile.Split(':')[1]);
            }
            Module module = XvdsClientTests.Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            Datapoint limit = module.CreateDatapoint(2501);
            // The value is read from the module first, so the file is checked against what the
            // engine holds.
            limit.UpdateAttributes(DatapointAttributes.Value);
            string before = limit.Value;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cal");
            var answered = new List<string>();
            Type type = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Views.CalibrationsManagerView");
            using (var view = (Control)Activator.CreateInstance(type))
            {
                // A fake dialog service stands in for the private one the container would set.
                type.GetProperty("TaskDialogService", Private).SetValue(view, new Fake<ITaskDialogService>().Object);
                type.GetProperty("Module").SetValue(view, module);
                // Reading Handle creates the window before the thread methods run on the view.
                Assert.NotEqual(IntPtr.Zero, view.Handle);
                // The helper is armed before each call because the call blocks on its modal
                // message box. The WinForms timer still ticks inside that box's message loop and
                // presses OK.
                Action<string> run = name =>
                {
                    AnswerMessage(answered);
                    type.GetMethod(name, Private).Invoke(view, new object[] { file });
                };

                run("SaveCalibrationsThread");
                Assert.Contains("2501=" + before, File.ReadAllLines(file));
                // Only the 2501 line changes, to 41, so the load has a visible effect on the
                // module.
                File.WriteAllText(file, File.ReadAllText(file).Replace("2501=" + before, "2501=41"));
                run("LoadCalibrationsThread");
            }

            limit.UpdateAttributes(DatapointAttributes.Value);
            Assert.Equal("41", limit.Value);
            // Save answers first and load second, with one message each.
            Assert.Equal(new[] { "The calibrations were saved.", "Calibrations loaded." }, answered);
            // Ends the calibration.
            module.RunVehicleAppCommand(VehicleAppCommand.USER_END);
            module.Unregister();
            File.Delete(file);
        }

        [Fact]
        public void Calibrations_preview_lists_the_file_and_a_module_that_cannot_prepare_it_only_closes_the_wait()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cal");
            File.WriteAllText(file, "2501=41\n");
            Type type = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Views.CalibrationsPreviewView");
            // The engine prepares the file; the transmission has no preview command, so its answer is a failure.
            foreach (int moduleId in new[] { 1101, 1102 })
            {
                Module module = XvdsClientTests.Client.CreateModule(moduleId, 0);
                Assert.True(module.Register());
                var tasks = new Fake<ITaskDialogService>();
                using (var view = (Control)Activator.CreateInstance(type))
                {
                    type.GetProperty("TaskDialogService", Private).SetValue(view, tasks.Object);
                    type.GetProperty("XvdsClient", Private).SetValue(view, XvdsClientTests.Client);
                    type.GetProperty("Module").SetValue(view, module);
                    type.GetProperty("CalibrationsPath").SetValue(view, file);
                    Assert.NotEqual(IntPtr.Zero, view.Handle);
                    type.GetMethod("PreviewCalibrationsThread", Private).Invoke(view, new object[] { null });

                    var list = (List)type.GetField("calibrationList1", Private).GetValue(view);
                    // From the one-line file the engine lists 5 items and the failing transmission
                    // lists none. The wait dialog is hidden either way.
                    Assert.Equal(moduleId == 1101 ? 5 : 0, list.Items.Count);
                    Assert.Contains("Hide", tasks.Calls);
                }
                module.Unregister();
            }
            File.Delete(file);
        }

        /// <summary>
        /// Once the message box is open, notes its text and presses OK.
        /// </summary>
        private static void AnswerMessage(List<string> answered)
        {
            // This polls every 200 ms. It disposes itself on the first modal form, so it answers
            // exactly one box.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (form == null)
                    return;
                timer.Dispose();
                // The last label of the box holds the message text.
                answered.Add(form.Controls.OfType<Label>().Last().Text);
                form.Controls.OfType<ProlinkButton>().Single(b => b.Text == "OK").PerformClick();
            };
            timer.Start();
        }
    }
}
