/*
 * Gathers service identifier strings as constants in two groups. Six cover activation, OAuth2
 * authorization, token request and validation, owner reading and link authentication. Five cover
 * the secure gateway's ISS operations. In the first group the names mirror the M1AuthHttpClient
 * methods.
 */
namespace MIMELOR.Authorization
{
    public class M1DiscoveryIds
    {
        #region MIMELOR
        public const string ActivateDevice = "vendor/vnd.m1.account.activate.v1";
        public const string AuthorizeDevice = "vendor/vnd.m1.oauth2.authorize.v1";
        public const string RequestToken = "vendor/vnd.m1.oauth2.token.v1";
        public const string ReadOwnerInfo = "vendor/vnd.m1.device.owner.information.read.v1";
        public const string ValidateToken = "vendor/vnd.m1.oauth2.validate.v1";
        public const string AuthenticateLink = "vendor/vnd.m1.device.link.authentication.v1";
        #endregion

        #region ISS
        /// <summary>
        /// IssAuthenticationInitiate and IssAuthenticationSign hold ids under iss.authorization;
        /// the other three are under iss.authentication.
        /// </summary>
        public const string IssAuthentication = "vendor/vnd.m1.securegateway.iss.authentication.v1";
        public const string IssAuthenticationRefresh = "vendor/vnd.m1.securegateway.iss.authentication.refresh.v1";
        public const string IssAuthenticationLogout = "vendor/vnd.m1.securegateway.iss.authentication.logout.v1";
        public const string IssAuthenticationInitiate = "vendor/vnd.m1.securegateway.iss.authorization.initiate.v1";
        public const string IssAuthenticationSign = "vendor/vnd.m1.securegateway.iss.authorization.sign.v1";
        #endregion
    }
}
