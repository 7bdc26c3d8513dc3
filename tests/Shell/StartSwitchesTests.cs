using System;
using System.Reflection;
using Dorvodor.IQ.Xvds;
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
    }
}
