using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Shell.Entities;
using Xunit;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// The start's switches make the checks of the buttons they stand for.
    /// </summary>
    public class StartSwitchesTests
    {
        [Fact]
        public void Lmt_and_hmmwv_starts_need_their_licence()
        {
            Type program = Assembly.Load("Dorvodor.Prolink.Shell").GetType("Dorvodor.Prolink.Shell.Program");
            MethodInfo parse = program.GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Static);

            // No LMT or OBDII application is installed here and the device is no military kit:
            // as their buttons, the starts scan nothing.
            foreach (string start in new[] { "-lmt", "-hmmwv" })
            {
                parse.Invoke(null, new object[] { new[] { start } });
                Assert.Equal(AutoIdScanMode.NoScan, program.GetProperty("ScanMode").GetValue(null));
            }
        }

        [Fact]
        public void Lmt_list_module_without_a_channel_is_on_channel_1()
        {
            // As the serializer writes a module on channel 1 and of module id 6: both attributes left out.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<Configuration Description=\"Fleet\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                "<Item xsi:type=\"Vehicle\" Description=\"Truck\"><Item Description=\"Engine\" Protocol=\"J1939\" EcuId=\"0\" /></Item>" +
                "</Configuration>");
            try
            {
                LmtConfigRoot root = LmtConfigRoot.Create(file);
                ILmtConfigModule module = ((ILmtConfigVehicle)root.Items.Single()).Modules.Single();
                Assert.Equal(Protocol.J1939, module.Protocol);
                Assert.Equal(6, module.ModuleId);
                Assert.Equal(1, module.CanChannel);
                Assert.Equal(AutoIdScanMode.ByProtocol, module.AutoIdScanMode);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
