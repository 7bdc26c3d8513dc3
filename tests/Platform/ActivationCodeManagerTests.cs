using System.Text;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Xunit;

namespace Dorvodor.Tests.Platform
{
    public class ActivationCodeManagerTests
    {
        [Fact]
        public void A_device_without_codes_has_no_licensed_application_and_refuses_a_typed_code()
        {
            Assert.Empty(ActivationCodeManager.GetInstalledApplications());
            Assert.Null(ActivationCodeManager.GetInstalledApplicationByMake("OBDII"));

            ActivationCodeManager.DeviceProductKey = "ABCD-EFGH";
            Assert.Equal(string.Empty, ActivationCodeManager.DeviceProductKey);

            var code = new ActivationCode(ApplicationId.EngineDemoMode, ActivationCodeManager.SerialNumber,
                Encoding.ASCII.GetBytes("1234-5678-9ABC"), new System.Version(1, 0));
            Assert.False(ActivationCodeManager.RegisterApplication(code));
            Assert.NotEqual(ActivationCodeManagerResult.NoError, ActivationCodeManager.LastResult);

            Assert.Null(ActivationCodeManager.GetInstalledApplication(ApplicationId.EngineDemoMode));
            Assert.False(ActivationCodeManager.IncrementUsageCount(1));
        }
    }
}
