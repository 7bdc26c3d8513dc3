using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Presenters;
using Xunit;

namespace Dorvodor.Tests.Xvds
{
    /// <summary>
    /// The messages a module of GUIAPI.vehicle.txt sends while a command runs, and the answers
    /// that go back to it, through the one shared client.
    /// </summary>
    public class ModuleMessagesTests : IDisposable
    {
        /// <summary>
        /// Uses the client of XvdsClientTests instead of a new one, because each client adds its
        /// handlers to the static callback delegates.
        /// </summary>
        private static XvdsClient Client
        {
            get { return XvdsClientTests.Client; }
        }

        /// <summary>
        /// Each test leaves the shared client without registered modules, so the next test starts
        /// with an empty Client.Modules.
        /// </summary>
        public void Dispose()
        {
            foreach (Module module in Client.Modules)
            {
                module.Unregister();
            }
        }

        /// <summary>
        /// Scans, then registers the module whose EcuId is 0; First throws if the scan finds no
        /// such module.
        /// </summary>
        private static Module RegisterEngine()
        {
            AutoIdItem item;
            using (AutoId autoId = new AutoId(Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                item = autoId.AutoIdItems.First(i => i.EcuId == 0);
            }

            Module module = Client.CreateModule(item);
            Assert.True(module.Register());
            module.UpdateModuleInformation();
            return module;
        }

        /// <summary>
        /// Reads through a new datapoint after asking for its Value attribute.
        /// </summary>
        internal static string Value(Module module, uint id)
        {
            Datapoint datapoint = module.CreateDatapoint(id);
            datapoint.UpdateAttributes(DatapointAttributes.Value);
            return datapoint.Value;
        }

        [Fact]
        public void A_scan_is_logged_to_the_windows_path_the_program_names()
        {
            // As Advanced Tools names it: another case than the folders, backslashes.
            string folder = @"\hard disk\dorvodor\xvds\ScanVehicleLogs";
            // A new file name each run, so the file read afterwards holds only this scan.
            string log = Path.Combine(folder, "AutoId_" + Guid.NewGuid().ToString("N") + ".log");
            Directory.CreateDirectory(folder);
            XvdsLogger.Start(log, 100000, new[] { LogAuthor.AutoId }, LogFileOptions.OverwriteExisting);
            try
            {
                using (AutoId autoId = new AutoId(Client.Language))
                {
                    autoId.Register();
                    Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                }
            }
            finally
            {
                // Stopped in finally so a failed scan does not leave the logger running for later
                // tests; the log is read only after Stop.
                XvdsLogger.Stop();
            }

            Assert.Contains("Found module", File.ReadAllText(log));
        }

        [Fact]
        public void A_calibration_screen_stages_the_typed_value_and_programming_keeps_it()
        {
            Module module = RegisterEngine();
            Category calibrations = module.GetCategories(CategoryType.Programmable).Single();
            Datapoint datapoint = calibrations.GetDatapoints(DatapointAttributes.ReadOnly, true, true).First(d => !d.IsReadOnly);
            string before = Value(module, datapoint.Id);
            // The typed value always differs from the current one: 50, or 55 when the value is
            // already 50. A later read equal to it shows the screen's value took effect.
            string typed = before == "50" ? "55" : "50";

            var messages = new List<string>();
            module.DataInputMessageReceived += (s, e) =>
            {
                // Locked because the messages can arrive on another thread.
                lock (messages) messages.Add(e.Message);
                // The screen's answers: plug-in loaded, the value typed, then Close.
                string answer = e.Message.StartsWith("221") ? "0" : e.Message.StartsWith("201") ? "201§" + typed + "§" : e.Message.StartsWith("200") ? "215§" : null;
                // The answer goes from a pool thread after 100 ms, not from inside the handler
                // that received the message. Messages with other codes get no answer.
                if (answer != null) ThreadPool.QueueUserWorkItem(o => { Thread.Sleep(100); module.SendMessageResponse(0, answer); });
            };
            Assert.Equal(XvdsResult.Success, module.RunVehicleAppCommand(VehicleAppCommand.RunProcedureByVdsid, new StringBuilder(datapoint.Id.ToString(), 64)));
            // Only the code before the first '§' is compared, and the order must be 221, 201, 200.
            Assert.Equal(new[] { "221", "201", "200" }, messages.Select(m => m.Split('§')[0]));

            bool required = false;
            // Before programming, the value already reads back as typed and passwords are still
            // required.
            module.RunVehicleAppCommand(VehicleAppCommand.PromptForCalibrationPasswords, ref required);
            Assert.True(required);
            Assert.Equal(typed, Value(module, datapoint.Id));

            bool programmed = false;
            Assert.Equal(XvdsResult.Success, module.RunVehicleAppCommand(VehicleAppCommand.ProgramCalibrations, ref programmed));
            // After programming, no passwords are required and the typed value stays.
            module.RunVehicleAppCommand(VehicleAppCommand.PromptForCalibrationPasswords, ref required);
            Assert.False(required);
            Assert.Equal(typed, Value(module, datapoint.Id));
            Assert.Equal(XvdsResult.UnsupportedOperation, module.RunVehicleAppCommand(VehicleAppCommand.ControllerUpgrade));
        }

        [Fact]
        public void An_event_shows_its_text_and_freeze_frame_through_the_fault_information()
        {
            Module module = RegisterEngine();
            Assert.Contains(module.EventGroups[0], module.ExtendedFaultInfoGroups);
            module.SubscribeFaultCodeGroups();
            // Waits at most 100 × 50 ms = 5 s for an event; if none comes, First below throws.
            for (int i = 0; i < 100 && !module.FaultCodes.Any(f => f.IsEvent); i++) Thread.Sleep(50);
            FaultCode fault = module.FaultCodes.First(f => f.CanDisplayExtendedInfo && f.Id.Value != null);

            FaultInformationReceivedEventArgs info = null;
            module.FaultInformationReceived += (s, e) => info = e;
            // The argument is group, fault and key joined by '§', with the fault data passed
            // beside it.
            module.RunVehicleAppCommand((VehicleAppCommand)1009, new StringBuilder(fault.GroupId + "§" + fault.FaultId + "§" + fault.Key), fault.FaultData);

            // There is no wait, so FaultInformationReceived must be raised before the command
            // returns.
            Assert.NotNull(info);
            Assert.Contains(fault.Id.Value, info.HeaderText);
            Assert.Contains(fault.Description, info.FaultText);
            // The tips appear in the fault text without their body tags.
            Assert.Contains(fault.GetCodeTips().Replace("<body>", "").Replace("</body>", ""), info.FaultText);
        }

        [Fact]
        public void A_fault_the_module_turns_active_reaches_the_client_active()
        {
            Module module = RegisterEngine();
            var active = new ManualResetEvent(false);
            FaultCodeReceivedEventHandler handler = (s, e) => { if (e.FaultCode.FaultId == 3201 && e.FaultCode.IsActive) active.Set(); };
            Client.FaultCodeReceived += handler;
            try
            {
                module.SubscribeFaultCodeGroups();
                // Fault 3201 must be reported active within 30 s.
                Assert.True(active.WaitOne(30000));
            }
            finally
            {
                // Removed in finally because the client, and so its event, is shared by all tests.
                Client.FaultCodeReceived -= handler;
            }
            Assert.True(module.FaultCodes.Single(f => f.FaultId == 3201).IsActive);
        }

        [Fact]
        public void A_faults_freeze_frame_lists_its_values_and_units()
        {
            Module module = RegisterEngine();
            module.SubscribeFaultCodeGroups();
            // Waits at most 5 s for fault 3520; First below throws if it never arrives.
            for (int i = 0; i < 100 && !module.FaultCodes.Any(f => f.FaultId == 3520); i++) Thread.Sleep(50);

            FreezeFrame frame = Assert.Single(FaultPresenter.GetFreezeFrameData(module.FaultCodes.First(f => f.FaultId == 3520)));
            Assert.Equal(new[] { "1450", "226", "52.5" }, frame.Datapoints.Select(d => d.Value));
            Assert.Equal("rpm", frame.Datapoints[0].Units);
        }

        [Fact]
        public void The_users_answers_to_a_modules_prompts_reach_the_module()
        {
            Module module = RegisterEngine();
            Category tests = module.GetCategories(CategoryType.HasTests).Single();
            Datapoint selfTest = tests.GetDatapoints(DatapointAttributes.ReadOnly, true, true).Single(d => d.Id == 2603);

            var general = new List<int>();
            GeneralMessageReceivedEventHandler onGeneral = (s, e) => general.Add(e.Reason);
            // The input answer is the text the test later looks for among the data list values.
            GenericDataInputMessageReceivedEventHandler onInput = (s, e) => { e.ResponseMessage = "Pat Tech"; e.Result = 1; };
            GenericMessageReceivedEventHandler onMessage = (s, e) => e.Result = 7;
            Client.GeneralMessageReceived += onGeneral;
            Client.GenericDataInputMessageReceived += onInput;
            Client.GenericMessageReceived += onMessage;
            try
            {
                Assert.Equal(XvdsResult.Success, module.RunVehicleAppCommand(VehicleAppCommand.RunProcedureByVdsid, new StringBuilder(selfTest.Id.ToString(), 64)));
            }
            finally
            {
                Client.GeneralMessageReceived -= onGeneral;
                Client.GenericDataInputMessageReceived -= onInput;
                Client.GenericMessageReceived -= onMessage;
            }

            // The first two general messages must open and then close the please-wait state.
            Assert.Equal(new[] { (int)ReasonIdentifiers.PleaseWaitStart, (int)ReasonIdentifiers.PleaseWaitEnd }, general.Take(2));
            // The answer reached the module if a data list value now equals it.
            Assert.Contains(module.GetCategories(CategoryType.DataList).SelectMany(c => c.GetDatapoints()).Select(d => Value(module, d.Id)), v => v == "Pat Tech");
        }
    }
}
