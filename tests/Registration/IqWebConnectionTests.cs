using Dorvodor.IQ.Registration;
using Dorvodor.Tests.RepairConnect;
using Xunit;

namespace Dorvodor.Tests.Registration
{
    /// <summary>
    /// One python3 process serves the whole class: xUnit builds this fixture once for
    /// IqWebConnectionTests and disposes it after the last test.
    /// </summary>
    public sealed class IqwsServer : StandInServer
    {
        public IqwsServer() : base("iqws.py")
        {
        }
    }

    /// <summary>
    /// 011's IqWebConnection against stubs/servers/iqws.py, its address set through its Url.
    /// </summary>
    public class IqWebConnectionTests : IClassFixture<IqwsServer>
    {
        private readonly IqwsServer server;

        public IqWebConnectionTests(IqwsServer server)
        {
            this.server = server;
        }

        [Fact]
        public void Gets_a_user_and_is_refused_device_registration()
        {
            using (var iq = new IqWebConnection { Url = server.BaseUrl + "/iqws/Service.svc", Timeout = 10000 })
            {
                UserInfo user;
                Assert.Equal((int)IqErrorCode.Success, iq.GetUser("demo", out user));
                Assert.Equal("Demo Fleet Service", user.CompanyName);
                Assert.True(user.IsActive);
                // An unknown user answers ParameterUserID and also sets the out value to null.
                Assert.Equal((int)IqErrorCode.ParameterUserID, iq.GetUser("nobody", out user));
                Assert.Null(user);
                Assert.Equal((int)IqErrorCode.InvalidProductKey, iq.RegisterDevice("demo"));
            }
        }
    }
}
