using System;
using System.Linq;
using System.Net;
using System.Threading;
using Dorvodor.Tests.RepairConnect;
using MIMELOR.Authorization;
using Xunit;

namespace Dorvodor.Tests.Authorization
{
    public sealed class M1Server : StandInServer
    {
        public M1Server() : base("m1.py")
        {
        }
    }

    /// <summary>
    /// The M1 clients against the stand-in, in the order 023's SecureGatewayService calls them.
    /// </summary>
    public class M1ClientTests : IClassFixture<M1Server>
    {
        private const string AccessId = "ACCESS";
        private const string Serial = "PLU000123";
        private readonly M1Server server;

        /// <summary>
        /// xUnit shares one M1Server across this class's tests, so server state, such as logged-out
        /// id tokens, carries between them.
        /// </summary>
        public M1ClientTests(M1Server server)
        {
            this.server = server;
        }

        /// <summary>
        /// Each step feeds the next: the authorization code buys the token, the token reads the
        /// owner, and the owner's synch id and type go into the link request.
        /// </summary>
        private M1Response<M1AuthenticateLinkResponseData> AuthorizeAndLink(M1AuthHttpClient client, string oemId)
        {
            var discovery = client.DiscoverEndpoints(new Uri(server.BaseUrl), new[] { M1DiscoveryIds.AuthorizeDevice, M1DiscoveryIds.RequestToken, M1DiscoveryIds.ReadOwnerInfo, M1DiscoveryIds.AuthenticateLink });
            Assert.Equal(M1HttpStatusCode.OK, discovery.StatusCode);
            // Single throws unless discovery lists the name exactly once.
            Func<string, Uri> endpoint = name => discovery.Data.Endpoints.Single(o => o.Name == name).Uri;

            var authorization = client.AuthorizeDevice(endpoint(M1DiscoveryIds.AuthorizeDevice), AccessId, "activation-id", "activation-secret");
            Assert.Equal(M1HttpStatusCode.OK, authorization.StatusCode);
            var token = client.RequestToken(endpoint(M1DiscoveryIds.RequestToken), authorization.Data.Code, AccessId);
            Assert.Null(token.Exception);
            Assert.Contains("link.authenticate", token.Data.GetParsedScopes());
            var owner = client.ReadOwnerInfo(endpoint(M1DiscoveryIds.ReadOwnerInfo), Serial, token.Data.AccessToken);
            Assert.Equal(M1HttpStatusCode.OK, owner.StatusCode);

            return client.AuthenticateLink(endpoint(M1DiscoveryIds.AuthenticateLink), token.Data.AccessToken, new M1AuthenticateLinkRequestData
            {
                BundleAccessId = AccessId, EicSession = "0", OemId = oemId, OwnerAdminSynchId = owner.Data.AdminSynchId,
                OwnerAdminSynchTypeId = owner.Data.AdminSynchIdType, OwnerPin = "0", SerialNumber = Serial, Vin = "VIN"
            });
        }

        [Fact]
        public void Discovery_authorize_token_and_link_authentication()
        {
            var link = AuthorizeAndLink(new M1AuthHttpClient(), "FCA");
            Assert.Equal(M1HttpStatusCode.OK, link.StatusCode);
            Assert.Equal("FCA", link.Data.OemId);
            Assert.False(string.IsNullOrEmpty(link.Data.LinkId));
        }

        [Fact]
        public void Gateway_authenticate_initiate_sign_and_logout()
        {
            var link = AuthorizeAndLink(new M1AuthHttpClient(), "FCA").Data;
            var client = new M1AuthLinkHttpClient();
            var discovery = client.DiscoverEndpoints(new Uri(server.BaseUrl), new[] { M1DiscoveryIds.IssAuthentication, M1DiscoveryIds.IssAuthenticationInitiate, M1DiscoveryIds.IssAuthenticationSign, M1DiscoveryIds.IssAuthenticationLogout });
            Func<string, Uri> endpoint = name => discovery.Data.Endpoints.Single(o => o.Name == name).Uri;
            var request = new IssRequestData { BundleAccessId = AccessId, CountryCode = "US", DeviceSerialNumber = Serial, LinkId = link.LinkId };
            // The same linkData object carries EcuChallenge and SessionId into Sign, Logout and
            // the last Sign.
            var linkData = new IssLinkData { EicSessionId = "0", OemId = link.OemId, SecureGatewayId = link.SecureGatewayId, Vin = "VIN" };

            var auth = client.Authenticate(endpoint(M1DiscoveryIds.IssAuthentication), request, linkData);
            Assert.Equal(IssHttpStatusCode.Success, auth.Data.LinkData.LinkResponseStatusCode);
            string idToken = auth.Data.LinkData.LinkResponseContent.IdToken;

            // The unlock screen starts the challenge asynchronously.
            M1Response<IssInitiateResponseData> initiate = null;
            using (var done = new ManualResetEvent(false))
            {
                client.InitiateAsync(endpoint(M1DiscoveryIds.IssAuthenticationInitiate), request, linkData, idToken, r => { initiate = r; done.Set(); });
                // The callback may run on another thread. The event orders its write of initiate
                // before the reads below, and the 10 s cap fails a lost callback instead of
                // hanging.
                Assert.True(done.WaitOne(10000));
            }
            Assert.Null(initiate.Exception);
            Assert.Equal(IssHttpStatusCode.Success, initiate.Data.LinkData.LinkResponseStatusCode);

            // '+', '/' and '=' change meaning when sent unescaped in a URL or form body, so this
            // challenge checks the client's encoding.
            linkData.EcuChallenge = "q+/=challenge";
            linkData.SessionId = initiate.Data.LinkData.LinkResponseContent.SessionId;
            var sign = client.Sign(endpoint(M1DiscoveryIds.IssAuthenticationSign), request, linkData, idToken);
            Assert.Equal(IssHttpStatusCode.Success, sign.Data.LinkData.LinkResponseStatusCode);
            Assert.Equal(32, Convert.FromBase64String(sign.Data.LinkData.LinkResponseContent.ChallengeResponse).Length);

            Assert.Equal(IssHttpStatusCode.Success, client.Logout(endpoint(M1DiscoveryIds.IssAuthenticationLogout), request, linkData, idToken).Data.LinkData.LinkResponseStatusCode);
            // A logged-out id token no longer signs.
            Assert.Equal(IssHttpStatusCode.Unauthorized, client.Sign(endpoint(M1DiscoveryIds.IssAuthenticationSign), request, linkData, idToken).Data.LinkData.LinkResponseStatusCode);
        }

        [Fact]
        public void Refused_activation_and_bad_code_are_recorded_on_the_response()
        {
            var client = new M1AuthHttpClient();
            // Failures come back on the response rather than being thrown: the WebException sits
            // in Exception, the status in both StatusCode and ErrorData, and Data stays null.
            var activation = client.ActivateDevice(new Uri(server.BaseUrl + "/api/account/activate"), Serial, AccessId, "secret");
            Assert.IsType<WebException>(activation.Exception);
            Assert.Equal(HttpStatusCode.Forbidden, activation.StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, activation.ErrorData.HttpStatusCode);
            Assert.Null(activation.Data);

            // invalid_grant is OAuth 2's error for an authorization code the server never issued.
            var token = client.RequestToken(new Uri(server.BaseUrl + "/api/oauth2/token"), "not-issued", AccessId);
            Assert.Equal(HttpStatusCode.BadRequest, token.StatusCode);
            Assert.Equal("invalid_grant", token.ErrorData.Error);
        }
    }
}
