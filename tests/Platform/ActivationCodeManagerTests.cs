using AppDomain = System.AppDomain;
using System.IO;
using System.Linq;
using System.Text;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Xvds;
using Dorvodor.Tests.Xvds;
using Xunit;

namespace Dorvodor.Tests.Platform
{
    public class ActivationCodeManagerTests
    {
        [Fact]
        public void A_device_without_codes_has_no_licensed_application_and_refuses_a_typed_code()
        {
            Assert.DoesNotContain(ActivationCodeManager.GetInstalledApplications(), a => a.IsRegistered);
            Assert.Null(ActivationCodeManager.GetInstalledApplicationByMake("OBDII"));

            // On a device without codes a product key does not take; it reads back empty.
            ActivationCodeManager.DeviceProductKey = "ABCD-EFGH";
            Assert.Equal(string.Empty, ActivationCodeManager.DeviceProductKey);

            var code = new ActivationCode(ApplicationId.EngineDemoMode, ActivationCodeManager.SerialNumber,
                Encoding.ASCII.GetBytes("1234-5678-9ABC"), new System.Version(1, 0));
            // The typed code is refused and LastResult holds a result other than NoError.
            Assert.False(ActivationCodeManager.RegisterApplication(code));
            Assert.NotEqual(ActivationCodeManagerResult.NoError, ActivationCodeManager.LastResult);

            Assert.Null(ActivationCodeManager.GetInstalledApplication(ApplicationId.EngineDemoMode));
            Assert.False(ActivationCodeManager.IncrementUsageCount(1));
        }

        [Fact]
        public void Trial_uses_count_up_per_family_and_a_module_whose_uses_are_spent_is_refused()
        {
            // Pipe-separated rows of the vehicle list. Only "module" rows are kept, and columns
            // are read by index.
            string[][] modules = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIAPI.vehicle.txt"))
                .Select(l => l.Split('|')).Where(r => r[0] == "module").ToArray();
            // Counted on a module the server refuses anyway, so that the count kept on the device
            // spends no trial the other tests use.
            int counted = int.Parse(modules.First(r => r[10] != "0" && int.Parse(r[14]) > 0)[1]);
            int before = ActivationCodeManager.GetInstalledApplication(counted).UsageCount;
            Assert.True(ActivationCodeManager.IncrementUsageCount(counted));
            // Each increment raises the count kept on the device by one, so the count grows across
            // runs.
            Assert.Equal(before + 1, ActivationCodeManager.GetInstalledApplication(counted).UsageCount);

            // A row whose column 14 is 0 is expired on the device and refused by the server.
            string[] spent = modules.First(r => r[14] == "0");
            Assert.True(ActivationCodeManager.GetInstalledApplication(int.Parse(spent[1])).IsExpired);
            Module module = XvdsClientTests.Client.CreateModule(int.Parse(spent[1]), int.Parse(spent[2]));
            Assert.False(module.Register());
            Assert.Equal(17, module.RegistrationResult);
        }
    }
}
