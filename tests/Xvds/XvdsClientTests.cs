using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Xunit;

namespace Dorvodor.Tests.Xvds
{
    /// <summary>
    /// Drives Dorvodor.IQ.Xvds against the GUIAPI.dll stand-in, which serves the vehicle in
    /// GUIAPI.vehicle.txt beside it; the expected values are read from that file. Like the program,
    /// the tests share one client: each client adds its handlers to the static callback delegates,
    /// and Mono cannot call a combined delegate through a native function pointer.
    /// </summary>
    public class XvdsClientTests : IDisposable
    {
        internal static readonly XvdsClient Client = new XvdsClient();

        private static readonly string[][] Records = File.ReadAllLines(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIAPI.vehicle.txt"), Encoding.UTF8)
            .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split('|')).ToArray();

        private static string Vin
        {
            get { return Records.First(r => r[0] == "vin")[1]; }
        }

        // Each test leaves the shared client without registered modules.
        public void Dispose()
        {
            foreach (Module module in Client.Modules)
            {
                module.Unregister();
            }
        }

        private static string[] ModuleRecord(Func<string[], bool> match)
        {
            return Records.First(r => r[0] == "module" && match(r));
        }

        // The records of one kind that follow the given module's record, up to the next module.
        private static IEnumerable<string[]> Within(string moduleId, string kind)
        {
            return Records.SkipWhile(r => r[0] != "module" || r[1] != moduleId).Skip(1)
                .TakeWhile(r => r[0] != "module").Where(r => r[0] == kind);
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        // Scans, then registers the first module the scan finds that the server accepts.
        private static Module RegisterFirstModule(out string[] record)
        {
            AutoIdItem[] items;
            using (AutoId autoId = new AutoId(Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                items = autoId.AutoIdItems;
            }

            string[] found = ModuleRecord(r => r[8] == "1" && r[10] == "0");
            record = found;
            Module module = Client.CreateModule(items.First(i => i.ModuleId.ToString() == found[1]));
            Assert.True(module.Register());
            module.UpdateModuleInformation();
            return module;
        }

        [Fact]
        public void AutoId_scan_finds_the_vin_and_the_modules_of_the_vehicle()
        {
            using (AutoId autoId = new AutoId(Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));

                string[] expected = Records.Where(r => r[0] == "module" && r[8] == "1").Select(r => r[1]).ToArray();
                Assert.Equal(expected, autoId.AutoIdItems.Select(i => i.ModuleId.ToString()).ToArray());
                Assert.Equal(ModuleRecord(r => r[1] == expected[0])[11], autoId.AutoIdItems[0].ApplicationName);

                bool valid;
                Assert.Equal(Vin, autoId.GetVin(out valid));
                Assert.True(valid);
            }
        }

        [Fact]
        public void AutoId_must_be_registered_before_a_scan()
        {
            using (AutoId autoId = new AutoId("EN"))
            {
                Assert.Throws<InvalidOperationException>(() => autoId.Scan(AutoIdScanMode.ReadAll));
            }
        }

        [Fact]
        public void Registered_module_stays_unlicensed_and_reads_its_fault_codes_with_details()
        {
            var statuses = new List<ConnectionStatus>();
            ConnectionStatusReceivedEventHandler handler = (s, e) => statuses.Add(e.ConnectionStatus);
            Client.ConnectionStatusReceived += handler;
            try
            {
                string[] record;
                Module module = RegisterFirstModule(out record);
                Assert.True(module.Registered);
                Assert.Equal((RegistrationStatus)short.Parse(record[9]), module.RegistrationStatus);
                Assert.Equal(RegistrationStatus.NotRegistered, module.RegistrationStatus);
                Assert.Equal(ConnectionStatus.VehicleConnected, Assert.Single(statuses));

                string[][] faults = Within(record[1], "fault").ToArray();
                module.SubscribeFaultCodeGroups();
                WaitFor(() => module.FaultCodes.Length == faults.Length);
                foreach (string[] expected in faults)
                {
                    FaultCode fault = module.FaultCodes.Single(f => f.FaultId.ToString() == expected[1]);
                    Assert.True(fault.IsDefined);
                    Assert.Equal(expected[5], fault.Description);
                    Assert.Equal(expected[8], fault.GetCodeTips());
                    string attributes = ";" + expected[10] + ";";
                    Assert.Contains(";FMI=" + fault.Fmi.Value + ";", attributes);
                    Assert.Contains(";FMI_DESCRIPTION=" + fault.FmiDescription.Value + ";", attributes);
                    Assert.Equal(attributes.Contains(";STATUS=Active;"), fault.IsActive);
                }

                Assert.True(module.Unregister());
                Assert.Equal(ConnectionStatus.VehicleDisconnected, statuses.Last());
            }
            finally
            {
                Client.ConnectionStatusReceived -= handler;
            }
        }

        [Fact]
        public void Subscribed_datapoints_of_a_category_receive_changing_values()
        {
            string[] record;
            Module module = RegisterFirstModule(out record);
            string[] catRecord = Within(record[1], "cat").First(c => c[2] == "1" && c[3] == "1");
            Category category = module.GetCategories(CategoryType.DataList).Single(c => c.SymbolicName == catRecord[4]);
            Assert.Equal(catRecord[5], category.Description);

            // Two datapoints of the category whose value moves each tick (step > 0).
            string[][] moving = Within(record[1], "dp")
                .Where(d => catRecord[6].Split(',').Contains(d[1]) && double.Parse(d[14], CultureInfo.InvariantCulture) > 0)
                .Take(2).ToArray();
            Assert.Equal(2, moving.Length);
            List<Datapoint> datapoints = category.GetDatapoints(DatapointAttributes.All, true, true)
                .Where(d => moving.Any(m => m[1] == d.Id.ToString())).ToList();
            Assert.Equal(moving.Select(m => m[5]), datapoints.Select(d => d.LongDescription));
            Assert.Equal(moving.Select(m => m[6]), datapoints.Select(d => d.Units));
            string[] symbolic = Within(record[1], "cat").Where(c => c[2] == "4" && c[6].Split(',').Contains(moving[0][1])).Select(c => c[4]).ToArray();
            Assert.Equal(symbolic, datapoints[0].GetContainerCategories(CategoryType.Symbolic).Select(c => c.SymbolicName));

            var values = new Dictionary<uint, HashSet<string>>();
            module.DatapointReceived += (s, e) =>
            {
                lock (values)
                {
                    if (!values.ContainsKey(e.Datapoint.Id)) values[e.Datapoint.Id] = new HashSet<string>();
                    values[e.Datapoint.Id].Add(e.Datapoint.Value);
                }
            };
            Assert.True(module.SubscribeDatapoints(datapoints, true));
            Assert.True(datapoints.All(d => d.Subscribed));
            WaitFor(() => { lock (values) return datapoints.All(d => values.ContainsKey(d.Id) && values[d.Id].Count >= 3); });
            Assert.True(datapoints.All(d => d.IsValidValue && d.ValueWithUnit == d.Value + " " + d.Units));

            Assert.True(module.UnsubscribeDatapoints());
            Assert.DoesNotContain(datapoints, d => d.Subscribed);
        }

        [Fact]
        public void Vehicle_app_commands_answer_from_the_module()
        {
            string[] record;
            Module module = RegisterFirstModule(out record);
            Dictionary<int, string[]> apps = Within(record[1], "app").ToDictionary(a => int.Parse(a[1]));
            Assert.Equal(apps[(int)VehicleAppCommand.DoesAppNeedGuiSupport][2] == "1", module.NeedsGuiSupport);
            Assert.Equal(apps[(int)VehicleAppCommand.CanClearAllFaults][2] == "1", module.CanClearAllFaults);
            Assert.Equal(apps[(int)VehicleAppCommand.GetEventGroups][3].Split('§').Select(int.Parse), module.EventGroups);

            StringBuilder vin = new StringBuilder(64);
            bool ok = false;
            Assert.Equal(XvdsResult.Success, module.RunVehicleAppCommand(VehicleAppCommand.GetVin, vin, ref ok));
            Assert.True(ok);
            Assert.Equal(Vin, vin.ToString());
        }

        [Fact]
        public void Fault_and_enumeration_look_ups_hand_back_their_lists_and_texts()
        {
            string[] record;
            Module module = RegisterFirstModule(out record);
            Type api = typeof(XvdsClient).Assembly.GetType("Dorvodor.IQ.Xvds.XvdsApi");
            Func<string, object[], object[]> call = (name, args) =>
            {
                Assert.Equal((short)0, api.GetMethod(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Invoke(null, args));
                return args;
            };

            string[] fault = Within(record[1], "fault").First(f => f[6].Length > 0);
            int[] ids = new int[8];
            object[] got = call("WI_GetExtendedFaultCodeInfo", new object[] { module.Handle, long.Parse(fault[1]), false, 0, (short)0, (short)ids.Length, ids, null });
            Assert.Equal(fault[6].Split(',').Select(int.Parse), ids.Take((short)got[7]));

            // The first enumeration item of the module's first datapoint that has some.
            string[] dp = Records.SkipWhile(r => r != record).TakeWhile(r => r[0] != "enum").Last();
            got = call("WI_GetDPEnumGroupItemInfo", new object[] { module.Handle, uint.Parse(dp[1]), (short)0, (short)0, null, null, null, null });
            Assert.Equal(Records.SkipWhile(r => r != dp).Skip(1).First()[2], got[7]);
        }

        [Fact]
        public void Registering_an_unknown_module_fails()
        {
            int unknown = Records.Where(r => r[0] == "module").Max(r => int.Parse(r[1])) + 1;
            Module module = Client.CreateModule(unknown, 0);
            Assert.False(module.Register());
            Assert.False(module.Registered);
            Assert.Equal((int)XvdsResult.ErrorInvalidModuleId, module.RegistrationResult);
            Assert.Empty(Client.Modules);
        }

        [Fact]
        public void A_module_the_server_refuses_keeps_the_failed_registration_result()
        {
            string[] refused = ModuleRecord(r => r[10] != "0");
            Module module = Client.CreateModule(int.Parse(refused[1]), int.Parse(refused[2]));
            Assert.False(module.Register());
            Assert.Equal(int.Parse(refused[10]), module.RegistrationResult);
            Assert.Empty(Client.Modules);
        }

        [Fact]
        public void The_client_does_not_start_without_a_server()
        {
            // A copy of the library and the stand-in without the data file, in a domain of its own:
            // the copy is loaded apart from the one the other tests use, and finds no vehicle.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string from = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in new[] { "Dorvodor.IQ.Xvds.dll", "Dorvodor.IQ.Xvds.dll.config", "libGUIAPI.so" })
            {
                if (File.Exists(Path.Combine(from, file))) File.Copy(Path.Combine(from, file), Path.Combine(dir, file));
            }
            File.Copy(typeof(NoServer).Assembly.Location, Path.Combine(dir, Path.GetFileName(typeof(NoServer).Assembly.Location)));

            AppDomain domain = AppDomain.CreateDomain("no server", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                domain.DoCallBack(NoServer.Start);
                Assert.Equal(typeof(InvalidOperationException).FullName, domain.GetData(NoServer.Result));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    internal static class NoServer
    {
        public const string Result = "result";

        public static void Start()
        {
            try
            {
                new XvdsClient().Dispose();
                AppDomain.CurrentDomain.SetData(Result, "started");
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData(Result, e.GetType().FullName);
            }
        }
    }
}
