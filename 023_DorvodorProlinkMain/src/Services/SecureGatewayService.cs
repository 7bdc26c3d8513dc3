/*
 * Unlocks a vehicle's secure gateway by working on two sides: the vehicle module, reached through
 * RunVehicleAppCommand with '§'-joined text commands, and the M1 auth and link web services,
 * reached over HTTP. Authorize must succeed first, because it discovers endpoints, activates and
 * authorizes the device, gets a token, links the device and authenticates with the ISS, and it
 * keeps the endpoint lists and link and ISS responses in fields. Initiate, Sign and AuthLinkLogout
 * read those fields. On the module side, IsGatewayRequired identifies the gateway,
 * GetChallengeResponse passes a challenge through, and Unlock sends the signed answer; if either
 * of the last two fails, the link session is logged out. Each Async variant runs its synchronous
 * counterpart on the thread pool, or builds the request and hands it to the HTTP client's async
 * call, and reports through a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIMELOR.Authorization;
using MIMELOR.Authorization.Extensions;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using System.Threading;

namespace Dorvodor.Prolink.Main.Services {
    /// <summary>
    /// Handles sending security activation and security layer unlock requests to the ISS
    /// </summary>
    public class SecureGatewayService : ISecureGatewayService {

        /// <summary>
        /// Sent as the access ID in the activation, authorization and token calls, and as
        /// BundleAccessId in every link and ISS request built here.
        /// </summary>
        public const string M1AccessId = "YOUR_M1_ACCESS_ID";

        /// <summary>
        /// Sent as ToolMfgUuid in the link data of Initiate, InitiateAsync, Sign and SignAsync.
        /// </summary>
        private const string DortatroMfgUUID = "YOUR_TOOL_MFG_UUID"; // tool manufacturer (stored in M1's system)
        /// <summary>
        /// Sent as ToolModelUuid in the same four requests as the manufacturer UUID.
        /// </summary>
        private const string DortatroModelUUID = "YOUR_TOOL_MODEL_UUID"; // tool model (stored in M1's system)
        /// <summary>
        /// Used as EicSession in the link authentication request and as EicSessionId in every ISS
        /// link payload.
        /// </summary>
        private const string EicSession = "0"; // always zero per M1
        private readonly IM1AuthSettings m1AuthSettings;
        private readonly ILogService logService;
        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly ISettings settings;
        /// <summary>
        /// Client for the M1 auth service, used for discovery, activation, authorization, token,
        /// owner info and link authentication.
        /// </summary>
        private M1AuthHttpClient authClient = new M1AuthHttpClient();
        /// <summary>
        /// Null until discovery runs in Authorize or ActivateDevice; ActivateDevice checks for
        /// null, AuthorizeDevice does not, so AuthorizeDevice needs discovery to have run first.
        /// </summary>
        private M1Endpoint[] authEndpoints;
        /// <summary>
        /// Client used by Initiate, Sign, AuthLinkLogout and the async forms to call the ISS
        /// endpoints.
        /// </summary>
        private M1AuthLinkHttpClient authLinkClient = new M1AuthLinkHttpClient();
        /// <summary>
        /// Set only by Authorize; the later lookups use Single, which throws if the list is null or
        /// the named endpoint is absent.
        /// </summary>
        private M1LinkEndpoint[] authLinkEndpoints;
        /// <summary>
        /// Kept from Authorize; its LinkId, OemId and SecureGatewayId go into every later ISS
        /// request, so those calls need a successful Authorize first.
        /// </summary>
        private M1Response<M1AuthenticateLinkResponseData> authenticateLinkResponse;
        /// <summary>
        /// Kept from Authorize; its IdToken is passed to every link client call made after
        /// authentication.
        /// </summary>
        private M1Response<IssAuthenticateResponseData> issAuthenticateResponse;

        /// <summary>
        /// Constructs a new SecureGatewayService
        /// </summary>
        [OpenNETCF.IoC.InjectionConstructor]
        public SecureGatewayService([OpenNETCF.IoC.ServiceDependency] IM1AuthSettings m1AuthSettings, 
            [OpenNETCF.IoC.ServiceDependency] ILogService logService,
            [OpenNETCF.IoC.ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
            [OpenNETCF.IoC.ServiceDependency] ISettings settings) {
            // The container injects the dependencies; the constructor only stores them and makes
            // no module or network call.
            this.m1AuthSettings = m1AuthSettings;
            this.logService = logService;
            this.activationCodeManagerService = activationCodeManagerService;
            this.settings = settings;
        }

        /// <summary>
        /// ServicePRO Tool Serial Number
        /// </summary>
        public string SerialNumber {
            // For an integer serial of 1234 the format gives "PLU001234"; a value longer than six
            // digits is written in full, not cut.
            get {
                // "PLU" (Phase 2 ProLink Unit) followed by 6-character zero-padded left ProLink Serial Number
                return string.Format("PLU{0:000000}", this.activationCodeManagerService.SerialNumber);
            }
        }

        /// <summary>
        /// Determines if the Security Gateway is required before reading modules
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public SecureGatewayConfiguration IsGatewayRequired(Module module) {
            // The first list entry is the command code as decimal text; SendCloudSecurityCommand
            // replaces the list with the module's reply fields.
            var gatewayParameters = new List<string>();
            gatewayParameters.Add(((uint)DorvodorGatewayUtilities.IssCommand._IDENTIFY_GATEWAY).ToString());

            // A failed command and an empty reply are both reported as null, the same as "no
            // usable gateway configuration".
            if (!this.SendCloudSecurityCommand(module, ref gatewayParameters) || gatewayParameters.Count == 0) {
                return null;
            }

            // Only the "key=value" entries of the reply survive the conversion.
            Dictionary<string, string> gatewayResult = SecureGatewayService.ConvertGatewayParametersToDictionary(gatewayParameters);

            // A reply without an oemID field gives no configuration.
            if (!gatewayResult.ContainsKey("oemID")) {
                return null;
            }

            string gatewayOemId = gatewayResult["oemID"];

            // Only one OEM ID produces a configuration; any other value returns null even though
            // the gateway answered.
            switch (gatewayOemId) {
                case "FCA":
                    // The recognized case indexes ecuSN, policyType, ecuPKIUUID and vin directly,
                    // so a reply missing any of them throws KeyNotFoundException.
                    return new SecureGatewayConfiguration(gatewayOemId, gatewayResult["ecuSN"], gatewayResult["policyType"], gatewayResult["ecuPKIUUID"], gatewayResult["vin"]);
                default:
                    // Gateway unlock with ISS is required, but OEM ID is unknown
                    return null;
            }
        }

        /// <summary>
        /// Retrieves the response to the Gateway lock mechanism challenge.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="oemId"></param>
        /// <param name="challenge"></param>
        /// <returns></returns>
        public SecureGatewayResult<string> GetChallengeResponse(Module module, string oemId, string vin, string challenge) {
            // The challenge arrives as base64 and must be valid, or FromBase64String throws
            // FormatException; for example "AQI=" decodes to bytes 01 02 and becomes "0102".
            var challengeHexStringBytes = Convert.FromBase64String(challenge);
            var challengeHexString = SecureGatewayService.ConvertToHexString(challengeHexStringBytes);

            // Logs the hex form that is sent to the module as oemBuffer.
            logService.WriteLine(string.Format("SecureGatewayService: Challenge/Certificate hex string: '{0}'", challengeHexString));

            var gatewayParameters = new List<string>();
            gatewayParameters.Clear();
            // The request is the command code followed by oemID and oemBuffer entries, which are
            // joined with '§' before they reach the module.
            gatewayParameters.Add(((uint)DorvodorGatewayUtilities.IssCommand._GENERATE_CHALLENGE_RESPONSE).ToString());
            gatewayParameters.Add(string.Format("oemID={0}", oemId));
            gatewayParameters.Add(string.Format("oemBuffer={0}", challengeHexString));

            // Failure includes a successful command that returns no fields; the ISS link session
            // is then logged out, which needs Authorize to have run.
            if (!this.SendCloudSecurityCommand(module, ref gatewayParameters) || gatewayParameters.Count == 0) {
                logService.WriteLine("SecureGatewayService: Sending the tunnel status to the security gateway failed");
                this.AuthLinkLogout(vin);

                // Looks for an ErrorMessage field in whatever list the send left behind; the
                // message is null when there is none.
                var gatewayResultError = SecureGatewayService.ConvertGatewayParametersToDictionary(gatewayParameters);
                var gatewayResultErrorMessage = gatewayResultError.ContainsKey("ErrorMessage") ? gatewayResultError["ErrorMessage"] : null;
                return new SecureGatewayResult<string>(null, string.Format("Error sending the challenge to the secure gateway: {0}", gatewayResultErrorMessage));
            }

            Dictionary<string, string> gatewayResult = SecureGatewayService.ConvertGatewayParametersToDictionary(gatewayParameters);
            // The ecuChallenge field is read directly, so a reply without it throws; the async
            // wrapper turns that into an error result.
            var ecuChallengeResponse = gatewayResult["ecuChallenge"];

            logService.WriteLine(string.Format("SecureGatewayService: ECU challenge response as a hex string: '{0}'", ecuChallengeResponse));

            // The module answers in hex; for example "0A1B" becomes bytes 0A 1B.
            var ecuChallengeResponseBytes = HexStringToHexArray(ecuChallengeResponse);

            // base64-encode bytes
            var ecuChallengeResponseBase64 = Convert.ToBase64String(ecuChallengeResponseBytes);

            // Logs the base64 form returned to the caller. The challenge goes out as hex and comes
            // back as base64.
            logService.WriteLine(string.Format("SecureGatewayService: ECU challenge response as a base64 string: '{0}'", ecuChallengeResponseBase64));

            // Success carries the base64 ECU challenge as the result value.
            return new SecureGatewayResult<string>(ecuChallengeResponseBase64);
        }

        /// <summary>
        /// Retrieves the response to get the security gateway encryption key, asynchronously
        /// </summary>
        /// <param name="module"></param>
        /// <param name="challenge"></param>
        /// <param name="callback"></param>
        public void GetChallengeResponseAsync(Module module, string oemId, string vin, string challenge, Action<SecureGatewayResult<string>> callback) {
            this.logService.WriteLine("SecureGatewayService.GetChallengeResponseAsync");

            // The work runs on a thread-pool thread, and any exception becomes an error result, so
            // the callback is still called once.
            System.Threading.ThreadPool.QueueUserWorkItem(obj => {
                SecureGatewayResult<string> result = null;
                try {
                    result = this.GetChallengeResponse(module, oemId, vin, challenge);
                }
                catch (Exception ex) {
                    this.logService.WriteLine("SecureGatewayService.GetChallengeResponseAsync threw an exception: " + ex.ToString());
                    result = new SecureGatewayResult<string>(null, "Error acquiring challenge response from secure gateway", ex);
                }
                // The callback runs on the worker thread, not on the thread that called
                // GetChallengeResponseAsync.
                callback(result);
            });
        }

        /// <summary>
        /// Sends the signed challenge response to the ISS to verify that we can access the secure gateway.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="signedChallengeResponse"></param>
        public SecureGatewayResult<string> Unlock(Module module, string oemId, string vin, string signedChallengeResponse) {
            // The signed response is base64 and is turned into upper-case hex, the form the module
            // command takes.
            var signedChallengeResponseBytes = Convert.FromBase64String(signedChallengeResponse);
            var signedChallengeResponseHexString = SecureGatewayService.ConvertToHexString(signedChallengeResponseBytes);

            logService.WriteLine(string.Format("SecureGatewayService: Signed Challenge Response base64 string: '{0}'", signedChallengeResponse));
            logService.WriteLine(string.Format("SecureGatewayService: Signed Challenge Response hex string: '{0}'", signedChallengeResponseHexString));

            var gatewayParameters = new List<string>();
            gatewayParameters.Clear();
            // The request is the unlock command code, the OEM ID and the signed response as
            // ecuChallengeResponse.
            gatewayParameters.Add(((uint)DorvodorGatewayUtilities.IssCommand._UNLOCK_GATEWAY).ToString());
            gatewayParameters.Add(string.Format("oemID={0}", oemId));
            gatewayParameters.Add(string.Format("ecuChallengeResponse={0}", signedChallengeResponseHexString));

            // Unlike the challenge step, success here needs only a good command status and the
            // side-effect flag, not a non-empty reply.
            if (!this.SendCloudSecurityCommand(module, ref gatewayParameters)) {
                logService.WriteLine("SecureGatewayService: Unlocking the secure gateway failed");
                // Ends the ISS link session before reporting the failure.
                this.AuthLinkLogout(vin);

                var gatewayResultError = SecureGatewayService.ConvertGatewayParametersToDictionary(gatewayParameters);
                var gatewayResultErrorMessage = gatewayResultError.ContainsKey("ErrorMessage") ? gatewayResultError["ErrorMessage"] : null;
                return new SecureGatewayResult<string>(null, string.Format("Error unlocking the secure gateway: {0}", gatewayResultErrorMessage));
            }

            // Success carries no value; only the absence of an error message matters to the
            // caller.
            return new SecureGatewayResult<string>(null);
        }

        /// <summary>
        /// Sends the signed challenge response to the ISS to verify that we can access the secure gateway, asynchronously
        /// </summary>
        /// <param name="module"></param>
        /// <param name="signedChallengeResponse"></param>
        /// <param name="callback"></param>
        public void UnlockAsync(Module module, string oemId, string vin, string signedChallengeResponse, Action<SecureGatewayResult<string>> callback) {
            this.logService.WriteLine("SecureGatewayService.UnlockAsync");

            // Same pattern as GetChallengeResponseAsync: the work runs on the pool, exceptions
            // become an error result, and the callback runs on the worker thread.
            System.Threading.ThreadPool.QueueUserWorkItem(obj => {
                SecureGatewayResult<string> result = null;
                try {
                    result = this.Unlock(module, oemId, vin, signedChallengeResponse);
                }
                catch (Exception ex) {
                    this.logService.WriteLine("SecureGatewayService.UnlockAsync threw an exception: " + ex.ToString());
                    result = new SecureGatewayResult<string>(null, "Error unlocking secure gateway", ex);
                }
                callback(result);
            });
        }

        /// <summary>
        /// Converts a list of 'key=value' strings to a dictionary of those key/value pairs
        /// </summary>
        /// <param name="gatewayParameters"></param>
        /// <returns></returns>
        private static Dictionary<string, string> ConvertGatewayParametersToDictionary(List<string> gatewayParameters) {
            // Builds a fresh dictionary each call; the input list is not changed.
            var result = new Dictionary<string, string>();

            string[] keyValuePair;
            foreach (var setting in gatewayParameters) {
                // Splits on every '=', so "oemID=X" gives two parts, a bare command code gives
                // one, and "a=b=c" gives three.
                keyValuePair = setting.Split('=');
                // Only entries with exactly one '=' are kept; "key=" is kept with an empty value,
                // and values containing '=' are dropped.
                if (keyValuePair.Length == 2) {
                    // Add throws ArgumentException if the same key appears twice in one reply.
                    result.Add(keyValuePair[0], keyValuePair[1]);
                }
            }

            return result;
        }

        /// <summary>
        /// Send a message to the Security Gateway
        /// </summary>
        /// <param name="module"></param>
        /// <param name="moduleData"></param>
        /// <returns></returns>
        private bool SendCloudSecurityCommand(Module module, ref List<string> moduleData) {
            // One StringBuilder is both the request and the reply buffer: the list is joined with
            // '§' (for example [code, "oemID=X"] becomes code§oemID=X), and the module writes its
            // answer back into the same builder.
            var moduleParameters = new StringBuilder(2048);
            moduleParameters.Insert(0, string.Join("§", moduleData.ToArray()));

            // Byte buffer passed to the module command along with the text buffer.
            var iMsg = new byte[2048];
            // The module sets this flag by reference; success needs both a Success result and a
            // true flag.
            bool sideEffect = false;

            XvdsResult response = module.RunVehicleAppCommand(VehicleAppCommand.CorteezSecurityGateway, moduleParameters, iMsg, ref sideEffect);

            // The list is emptied before the result is checked, so on failure the caller's list is
            // empty.
            moduleData.Clear();
            // Logs the module identity with the status and flag so a failed send can be traced to
            // its ECU.
            if (response != XvdsResult.Success || !sideEffect) {
                logService.WriteLine(string.Format("{0}-{1}-{2} ::: {3} and {4}", module.Name, module.ModuleId, module.EcuId, response, sideEffect));

                return false;
            }

            // An empty reply leaves the list empty but still returns true, which is why some
            // callers also check Count.
            if (moduleParameters.Length > 0) {
                // The reply uses the same '§' separator as the request; each field becomes one
                // list entry.
                string[] result = moduleParameters.ToString().Split('§');
                logService.WriteLine(string.Format("{0}-{1}-{2} ::: Returned: {3}", module.Name, module.ModuleId, module.EcuId, moduleParameters.ToString()));

                moduleData.AddRange(result);
            }

            return true;
        }

        /// <summary>
        /// Acquires an Activation ID and secret during the request for a secure gateway connection
        /// </summary>
        /// <returns></returns>
        public SecureGatewayResult Authorize(string oemId, string vin) {
            // Endpoint names requested from the auth service discovery call; the names looked up
            // below must come back in its response.
            string[] discoveryEndpoints = new string[] {
                "vendor/vnd.m1.account.activate.v1",
                "vendor/vnd.m1.oauth2.authorize.v1",
                "vendor/vnd.m1.device.owner.information.read.v1",
                "vendor/vnd.m1.oauth2.token.v1",
                "vendor/vnd.m1.device.link.authentication.v1",
            };

            // Each step below checks both Exception and StatusCode OK, and the first failing step
            // returns its own response with a message.
            M1Response<M1DiscoveryResponseData> discoveryResponse = authClient.DiscoverEndpoints(new Uri(settings.M1AuthServiceUrl), discoveryEndpoints);
            if (discoveryResponse.Exception != null || discoveryResponse.StatusCode != MIMELOR.Authorization.M1HttpStatusCode.OK) {
                return new SecureGatewayResult(discoveryResponse, "Error discovering M1 Auth Service endpoints");
            }

            // Stored in the field so ActivateDevice and AuthorizeDevice can use the endpoints
            // without discovering them again.
            authEndpoints = discoveryResponse.Data.Endpoints;

            // SingleOrDefault gives null for a name that was not returned and throws if a name
            // appears more than once; calling Uri on a null endpoint throws
            // NullReferenceException.
            M1Endpoint activateEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.account.activate.v1");
            M1Endpoint authorizeEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.oauth2.authorize.v1");
            M1Endpoint tokenEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.oauth2.token.v1");
            M1Endpoint readOwnerInfoEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.device.owner.information.read.v1");
            M1Endpoint validateTokenEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.oauth2.validate.v1");
            M1Endpoint authLinkEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.device.link.authentication.v1");

            // Loads the stored activation ID and secret so the checks below and AuthorizeDevice
            // use the current values.
            m1AuthSettings.Load();

            // determine if we need to activate
            if (String.IsNullOrEmpty(m1AuthSettings.ActivationId) || String.IsNullOrEmpty(m1AuthSettings.ActivationSecret)) {
                // With no stored credentials the device activates first; ActivateDevice saves the
                // new ID and secret before authorization reads them.
                logService.WriteLine("SecureGatewayService.Authorize stored Activation ID or Secret is empty");
                // attempt to activate, but fail if we can't
                var activationResult = ActivateDevice();
                if (!activationResult.Success) {
                    return activationResult;
                }
            }

            // authorize the device with M1
            M1Response<M1AuthorizationResponseData> authorizationResponse = AuthorizeDevice();
            // AuthorizeDevice has already reactivated and retried once on Unauthorized; this
            // branch runs only when it still returns Unauthorized, and it adds one more
            // activate-and-authorize round.
            if (authorizationResponse.Exception != null || authorizationResponse.StatusCode != M1HttpStatusCode.OK) {
                if (authorizationResponse.StatusCode == M1HttpStatusCode.Unauthorized) {
                    // probably invalid activation ID or secret, so try reactivation and re-authorization, but fail if we can't
                    var activationResult = ActivateDevice();
                    if (activationResult.Success) {
                        authorizationResponse = AuthorizeDevice();
                        if (authorizationResponse.Exception != null || authorizationResponse.StatusCode != M1HttpStatusCode.OK) {
                            return new SecureGatewayResult(authorizationResponse, "Error authorizing device in M1 Auth Service");
                        }
                    }
                    else {
                        return activationResult;
                    }
                }
                else {
                    // An exception or any other non-OK status fails at once without reactivation.
                    return new SecureGatewayResult(authorizationResponse, "Error authorizing device in M1 Auth Service");
                }
            }

            // request an access token from M1
            M1Response<M1TokenResponseData> tokenResponse = authClient.RequestToken(tokenEndpoint.Uri, authorizationResponse.Data.Code, M1AccessId);
            // The token request trades the authorization Code for an access token, which the owner
            // info and link authentication calls both carry.
            if (tokenResponse.Exception != null || tokenResponse.StatusCode != M1HttpStatusCode.OK) {
                return new SecureGatewayResult(tokenResponse, "Error requesting token");
            }

            // read the vehicle owner's information
            M1Response<M1ReadOwnerInfoResponseData> readOwnerInfoResponse = authClient.ReadOwnerInfo(readOwnerInfoEndpoint.Uri, SerialNumber, tokenResponse.Data.AccessToken);
            // The owner's AdminSynchId and its type come from this reply and go into the link
            // authentication request.
            if (readOwnerInfoResponse.Exception != null || readOwnerInfoResponse.StatusCode != M1HttpStatusCode.OK) {
                return new SecureGatewayResult(readOwnerInfoResponse, "Error reading owner info");
            }

            // authenticate ServicePRO device against M1 Link service
            var authenticateLinkRequest = new M1AuthenticateLinkRequestData {
                BundleAccessId = M1AccessId,
                EicSession = EicSession,
                OemId = oemId,
                OwnerAdminSynchId = readOwnerInfoResponse.Data.AdminSynchId,
                OwnerAdminSynchTypeId = readOwnerInfoResponse.Data.AdminSynchIdType,
                OwnerPin = "0",
                SerialNumber = SerialNumber,
                Vin = vin,
            };

            // The reply is kept in a field; its LinkId, OemId and SecureGatewayId identify the
            // session in every ISS request from here on.
            authenticateLinkResponse = authClient.AuthenticateLink(authLinkEndpoint.Uri, tokenResponse.Data.AccessToken, authenticateLinkRequest);
            if (authenticateLinkResponse.Exception != null || authenticateLinkResponse.StatusCode != M1HttpStatusCode.OK) {
                return new SecureGatewayResult(authenticateLinkResponse, "Error authenticating OEM secure gateway link");
            }

            // discover M1 Link Service endpoints
            M1AuthLinkHttpClient authLinkClient = new M1AuthLinkHttpClient();

            // Endpoint names requested from the link service: authentication, initiate, logout,
            // refresh and sign.
            string[] linkDiscoveryEndpoints = new string[] {
                "vendor/vnd.m1.securegateway.iss.authentication.v1",
                "vendor/vnd.m1.securegateway.iss.authorization.initiate.v1",
                "vendor/vnd.m1.securegateway.iss.authentication.logout.v1",
                "vendor/vnd.m1.securegateway.iss.authentication.refresh.v1",
                "vendor/vnd.m1.securegateway.iss.authorization.sign.v1",
            };

            // Discovery uses the link service URL from settings, separate from the auth service
            // URL used above.
            M1Response<M1LinkDiscoveryResponseData> linkDiscoveryResponse = authLinkClient.DiscoverEndpoints(new Uri(settings.M1AuthLinkServiceUrl), linkDiscoveryEndpoints);
            if (linkDiscoveryResponse.Exception != null || linkDiscoveryResponse.StatusCode != M1HttpStatusCode.OK) {
                return new SecureGatewayResult(linkDiscoveryResponse, "Error discoverying M1 Link Service endpoints");
            }

            // Stored for Initiate, Sign and AuthLinkLogout, which look up their endpoints in this
            // list.
            authLinkEndpoints = linkDiscoveryResponse.Data.Endpoints;

            // Null if discovery did not return this name; the Uri access below would then throw.
            M1LinkEndpoint issAuthentication = authLinkEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.securegateway.iss.authentication.v1");

            // authenticate with ISS
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // OemId and SecureGatewayId come from the link authentication reply, not from the
            // oemId argument.
            var issLink = new IssLinkData {
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                Vin = vin,
            };

            // Kept in a field because later calls read its IdToken.
            issAuthenticateResponse = authLinkClient.Authenticate(issAuthentication.Uri, issRequest, issLink);
            // The last response goes to SecureGatewayResult with its error message, and the
            // result's own evaluation decides success.
            return new SecureGatewayResult(issAuthenticateResponse, "Error authenticating device with M1 Link Service");
        }

        /// <summary>
        /// Acquires an access token from M1FA during the request for a secure gateway connection, asynchronously
        /// </summary>
        /// <returns></returns>
        public void AuthorizeAsync(string oemId, string vin, Action<SecureGatewayResult> callback) {
            // Runs Authorize on the pool; an exception becomes an error result, and the callback
            // runs once on the worker thread.
            ThreadPool.QueueUserWorkItem(obj => {
                SecureGatewayResult result = null;

                try {
                    result = Authorize(oemId, vin);
                }
                catch (Exception ex) {
                    result = new SecureGatewayResult(ex, "Error starting Secure Gateway Link Session");
                }

                callback(result);
            });
        }

        /// <summary>
        /// Initiates (acquires) the ECU challenge to unlock the gateway
        /// </summary>
        /// <param name="ecuSerialNumber"></param>
        /// <param name="ecuPkiUuid"></param>
        /// <param name="vin"></param>
        /// <returns></returns>
        public M1Response<IssInitiateResponseData> Initiate(string ecuSerialNumber, string policyType, string ecuPkiUuid, string vin) {
            // get the endpoint we need
            M1LinkEndpoint issInitiate = authLinkEndpoints.Single(o => o.Name == "vendor/vnd.m1.securegateway.iss.authorization.initiate.v1");

            // base64-encode the ECU PKI UUID
            var ecuPkiUuidBytes = HexStringToHexArray(ecuPkiUuid);
            // The ECU PKI UUID arrives as hex and is sent as base64; for example "0A1B" becomes
            // bytes 0A 1B and then "Chs=".
            var ecuPkiUuidBase64 = Convert.ToBase64String(ecuPkiUuidBytes);

            // The request identifies this device and the link session created by Authorize.
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = this.SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // Link data combines the stored link session, the ECU details from IsGatewayRequired's
            // configuration, and the tool constants and serial.
            var issLink = new IssLinkData {
                EcuPkiUuid = ecuPkiUuidBase64,
                EcuSerialNumber = ecuSerialNumber,
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                PolicyType = policyType,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                ToolMfgUuid = DortatroMfgUUID,
                ToolModelUuid = DortatroModelUUID,
                ToolSerialNumber = this.SerialNumber,
                Vin = vin,
            };

            // The IdToken chain is read from the ISS authentication reply; if Authorize never
            // reached that step, this throws.
            return authLinkClient.Initiate(issInitiate.Uri, issRequest, issLink, issAuthenticateResponse.Data.LinkData.LinkResponseContent.IdToken);
        }

        /// <summary>
        /// Initiates (acquires) the ECU challenge to unlock the gateway, asynchronously
        /// </summary>
        /// <param name="ecuSerialNumber"></param>
        /// <param name="ecuPkiUuid"></param>
        /// <param name="vin"></param>
        public void InitiateAsync(string ecuSerialNumber, string policyType, string ecuPkiUuid, string vin, M1HttpClientCallback<M1Response<IssInitiateResponseData>> callback) {
            // The request is built on the calling thread, so a missing endpoint or bad hex throws
            // to the caller instead of reaching the callback.
            this.logService.WriteLine("SecureGatewayService.InitiateAsync");

            // get the endpoint we need
            M1LinkEndpoint issInitiate = authLinkEndpoints.Single(o => o.Name == "vendor/vnd.m1.securegateway.iss.authorization.initiate.v1");

            // base64-encode the ECU PKI UUID
            var ecuPkiUuidBytes = HexStringToHexArray(ecuPkiUuid);
            // Same hex-to-base64 conversion as Initiate.
            var ecuPkiUuidBase64 = Convert.ToBase64String(ecuPkiUuidBytes);

            // Logs both forms of the UUID so the conversion can be checked.
            logService.WriteLine(string.Format("SecureGatewayService: EcuPkiUuid hex string: {0}", ecuPkiUuid));
            logService.WriteLine(string.Format("SecureGatewayService: EcuPkiUuid base64 string: {0}", ecuPkiUuidBase64));

            // Same request identity as Initiate.
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = this.SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // Same link data as Initiate.
            var issLink = new IssLinkData {
                EcuPkiUuid = ecuPkiUuidBase64,
                EcuSerialNumber = ecuSerialNumber,
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                PolicyType = policyType,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                ToolMfgUuid = DortatroMfgUUID,
                ToolModelUuid = DortatroModelUUID,
                ToolSerialNumber = this.SerialNumber,
                Vin = vin,
            };

            // Only the HTTP call is asynchronous; the client delivers the response through the
            // callback.
            authLinkClient.InitiateAsync(issInitiate.Uri, issRequest, issLink, issAuthenticateResponse.Data.LinkData.LinkResponseContent.IdToken, callback);
        }

        /// <summary>
        /// Sends the ECU challenge response to the ISS to verify that we can access the secure gateway
        /// </summary>
        /// <param name="ecuChallenge"></param>
        /// <param name="sessionId"></param>
        public M1Response<IssSignResponseData> Sign(string ecuChallenge, string sessionId, string vin) {
            // get the endpoint we need
            M1LinkEndpoint issSign = authLinkEndpoints.Single(o => o.Name == "vendor/vnd.m1.securegateway.iss.authorization.sign.v1");

            // Same device and link identity as the other ISS requests.
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = this.SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // The ECU challenge is sent as given, with no conversion, together with the caller's
            // session ID and the tool constants.
            var issLink = new IssLinkData {
                EcuChallenge = ecuChallenge,
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                SessionId = sessionId,
                ToolMfgUuid = DortatroMfgUUID,
                ToolModelUuid = DortatroModelUUID,
                ToolSerialNumber = this.SerialNumber,
                Vin = vin,
            };

            // Uses the IdToken from the ISS authentication done by Authorize.
            return authLinkClient.Sign(issSign.Uri, issRequest, issLink, issAuthenticateResponse.Data.LinkData.LinkResponseContent.IdToken);
        }

        /// <summary>
        /// Sends the ECU challenge response to the ISS to verify that we can access the secure gateway, asynchronously
        /// </summary>
        /// <param name="ecuChallenge"></param>
        /// <param name="sessionId"></param>
        public void SignAsync(string ecuChallenge, string sessionId, string vin, M1HttpClientCallback<M1Response<IssSignResponseData>> callback) {
            // get the endpoint we need
            M1LinkEndpoint issSign = authLinkEndpoints.Single(o => o.Name == "vendor/vnd.m1.securegateway.iss.authorization.sign.v1");

            // As in Sign, the request is built on the calling thread, so a missing endpoint throws
            // to the caller.
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = this.SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // Same link data as Sign.
            var issLink = new IssLinkData {
                EcuChallenge = ecuChallenge,
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                SessionId = sessionId,
                ToolMfgUuid = DortatroMfgUUID,
                ToolModelUuid = DortatroModelUUID,
                ToolSerialNumber = this.SerialNumber,
                Vin = vin,
            };

            // The HTTP call runs through the client's async method, which reports through the
            // callback.
            authLinkClient.SignAsync(issSign.Uri, issRequest, issLink, issAuthenticateResponse.Data.LinkData.LinkResponseContent.IdToken, callback);
        }

        /// <summary>
        /// Registers the device with the M1 Auth Service
        /// </summary>
        /// <returns></returns>
        private SecureGatewayResult ActivateDevice() {
            // try to get the activate endpoint from the endpoint array
            M1Endpoint activateEndpoint = authEndpoints != null ? authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.account.activate.v1") : null;

            // if we can't get the activate endpoint, run discovery again
            if (activateEndpoint == null) {
                // Discovery runs again only when the endpoint list is null or lacks the activate
                // endpoint, so this method also works before Authorize has run.
                string[] discoveryEndpoints = new string[] {
                    "vendor/vnd.m1.account.activate.v1",
                    "vendor/vnd.m1.oauth2.authorize.v1",
                    "vendor/vnd.m1.device.owner.information.read.v1",
                    "vendor/vnd.m1.oauth2.token.v1",
                    "vendor/vnd.m1.device.link.authentication.v1",
                };

                // The same discovery request as Authorize; a failure returns the response with a
                // message instead of activating.
                M1Response<M1DiscoveryResponseData> discoveryResponse = authClient.DiscoverEndpoints(new Uri(settings.M1AuthServiceUrl), discoveryEndpoints);
                if (discoveryResponse.Exception != null || discoveryResponse.StatusCode != M1HttpStatusCode.OK) {
                    return new SecureGatewayResult(discoveryResponse, "Error discovering endpoints in M1 Auth Service");
                }

                // Replaces the shared list so that a later AuthorizeDevice uses the new endpoints.
                authEndpoints = discoveryResponse.Data.Endpoints;
            }

            // Looked up again because the list may have just been replaced; if it is still
            // missing, Uri throws.
            activateEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.account.activate.v1");
            // Activation sends the formatted serial number with the access ID and M1Secret.
            M1Response<M1ActivationResponseData> activateResponse = authClient.ActivateDevice(activateEndpoint.Uri, SerialNumber, M1AccessId, M1Secret);
            if (activateResponse.Exception == null && activateResponse.StatusCode == M1HttpStatusCode.OK) {
                logService.WriteLine("SecureGatewaService.ActivateDevice: Activation was successful!");

                // Loads the stored settings, overwrites only the ID and secret, then saves them,
                // so AuthorizeDevice, which reads them from m1AuthSettings, gets the new
                // credentials.
                m1AuthSettings.Load();
                m1AuthSettings.ActivationId = activateResponse.Data.Id;
                m1AuthSettings.ActivationSecret = activateResponse.Data.Secret;
                m1AuthSettings.Save();

                // The success result wraps the activation response with no error message.
                return new SecureGatewayResult(activateResponse);
            }
            else {
                // The failure result is logged with its error message before it is returned.
                var result = new SecureGatewayResult(activateResponse, "Error activating device in M1 Auth Service");
                logService.WriteLine(string.Format("SecureGatewaService.ActivateDevice: Activation failed! {0}", result.GetErrorMessage()));
                return result;
            }
        }

        /// <summary>
        /// Registers the device with the M1 Auth Service, asynchronously
        /// </summary>
        /// <returns></returns>
        public void ActivateDeviceAsync(M1HttpClientCallback<SecureGatewayResult> callback) {
            // Runs ActivateDevice on the pool; an exception becomes an error result, and the
            // callback is called on the worker thread.
            ThreadPool.QueueUserWorkItem(obj => {
                SecureGatewayResult result = null;

                try {
                    result = ActivateDevice();
                }
                catch (Exception ex) {
                    result = new SecureGatewayResult(ex, "Error activating device with M1 Auth Service");
                }

                callback(result);
            });
        }

        /// <summary>
        /// Authorizes the device in M1 Auth Service, authorize is separated from activate to prevent recursion
        /// </summary>
        /// <returns></returns>
        private M1Response<M1AuthorizationResponseData> AuthorizeDevice() {
            // Uses the shared endpoint list with no null check, so discovery must have run first.
            M1Endpoint authorizeEndpoint = authEndpoints.SingleOrDefault(o => o.Name == "vendor/vnd.m1.oauth2.authorize.v1");
            // The credentials are read from m1AuthSettings at call time, so a reactivation between
            // calls changes what is sent.
            M1Response<M1AuthorizationResponseData> authorizationResponse = authClient.AuthorizeDevice(authorizeEndpoint.Uri, M1AccessId, m1AuthSettings.ActivationId, m1AuthSettings.ActivationSecret);
            if (authorizationResponse.Exception != null || authorizationResponse.StatusCode != M1HttpStatusCode.OK) {
                // Only Unauthorized triggers one reactivation; any other failure is returned as it
                // is.
                if (authorizationResponse.StatusCode == M1HttpStatusCode.Unauthorized) {
                    // probably invalid activation ID or secret, so try reactivation and re-authorization
                    SecureGatewayResult result = ActivateDevice();
                    if (result.Success) {
                        // Retries once with the credentials ActivateDevice just saved; if
                        // activation failed, the first Unauthorized response is returned.
                        authorizationResponse = authClient.AuthorizeDevice(authorizeEndpoint.Uri, M1AccessId, m1AuthSettings.ActivationId, m1AuthSettings.ActivationSecret);
                    }
                }
            }

            // Returns the last response without judging it; Authorize checks the status.
            return authorizationResponse;
        }

        /// <summary>
        /// Ends a valid SGW communication session with M1
        /// </summary>
        /// <returns></returns>
        public M1Response<IssLogoutResponseData> AuthLinkLogout(string vin) {
            // get the endpoint we need
            M1LinkEndpoint issLogout = authLinkEndpoints.Single(o => o.Name == "vendor/vnd.m1.securegateway.iss.authentication.logout.v1");

            // Identifies the device and the link session created in Authorize.
            var issRequest = new IssRequestData {
                BundleAccessId = M1AccessId,
                CountryCode = "US",
                DeviceSerialNumber = SerialNumber,
                LinkId = authenticateLinkResponse.Data.LinkId,
            };

            // Carries the same OEM, gateway and VIN identity used when the session was
            // authenticated.
            var issLink = new IssLinkData {
                EicSessionId = EicSession,
                OemId = authenticateLinkResponse.Data.OemId,
                SecureGatewayId = authenticateLinkResponse.Data.SecureGatewayId,
                Vin = vin,
            };

            // Called from the failure paths of GetChallengeResponse and Unlock; it needs the
            // endpoint list and the responses stored by Authorize.
            return authLinkClient.Logout(issLogout.Uri, issRequest, issLink, issAuthenticateResponse.Data.LinkData.LinkResponseContent.IdToken);
        }

        /// <summary>
        /// Converts a hexidecimal string to a byte array
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private static byte[] HexStringToHexArray(string hexString) {
            // Two characters make one byte, so an odd last character is ignored; for example "ABC"
            // gives the single byte AB.
            var hexArray = new byte[hexString.Length / 2];
            for (int i = 0; i < hexArray.Length; i++) {
                // Each pair is parsed as base 16, upper or lower case; a non-hex pair throws
                // FormatException.
                hexArray[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }

            return hexArray;
        }

        /// <summary>
        /// Converts a byte array to its hexidecimal string representation
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string ConvertToHexString(byte[] bytes) {
            // Each byte is written as two upper-case hex digits; for example bytes 0A FF give
            // "0AFF".
            var hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.AppendFormat("{0:X2}", b);

            return hex.ToString();
        }

        /// <summary>
        /// Passed with M1AccessId to the activation call in ActivateDevice.
        /// </summary>
        private const string M1Secret = "YOUR_M1_SECRET";
    }
}
