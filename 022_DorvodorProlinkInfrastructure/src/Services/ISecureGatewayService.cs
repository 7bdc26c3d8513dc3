using MIMELOR.Authorization;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure.Entities;
using System;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    /// <summary>
    /// Contract for unlocking a secured vehicle gateway through the authorization service. Most
    /// calls come in pairs: a blocking form that returns the result, and an async form that passes
    /// the same result type to a callback instead.
    /// </summary>
    public interface ISecureGatewayService
    {
        /// <summary>
        /// Serial number of secure gateway
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Get config for whether a module requires secure gateway
        /// </summary>
        SecureGatewayConfiguration IsGatewayRequired(Module module);

        /// <summary>
        /// Request challenge response from vehicle
        /// </summary>
        SecureGatewayResult<string> GetChallengeResponse(Module module, string oemId, string vin, string challenge);
        /// <summary>
        /// Request challenge response from vehicle async
        /// </summary>
        void GetChallengeResponseAsync(Module module, string oemId, string vin, string challenge, Action<SecureGatewayResult<string>> callback);

        /// <summary>
        /// Unlike the other async members, this one takes no input and reports through an
        /// M1HttpClientCallback rather than an Action. It has no blocking counterpart in this
        /// contract.
        /// </summary>
        void ActivateDeviceAsync(M1HttpClientCallback<SecureGatewayResult> callback);

        /// <summary>
        /// Authorize PS3 with the authorization service
        /// </summary>
        SecureGatewayResult Authorize(string oemId, string vin);
        /// <summary>
        /// Authorize PS3 with the authorization service async
        /// </summary>
        void AuthorizeAsync(string oemId, string vin, Action<SecureGatewayResult> callback);

        /// <summary>
        /// Get PS3 Initiate response
        /// </summary>
        M1Response<IssInitiateResponseData> Initiate(string ecuSerialNumber, string policyType, string ecuPkiUuid, string vin);
        /// <summary>
        /// Get PS3 Initiate response async
        /// </summary>
        void InitiateAsync(string ecuSerialNumber, string policyType, string ecuPkiUuid, string vin, M1HttpClientCallback<M1Response<IssInitiateResponseData>> callback);

        /// <summary>
        /// Get PS3 Sign response
        /// </summary>
        M1Response<IssSignResponseData> Sign(string ecuChallenge, string sessionId, string vin);
        /// <summary>
        /// Get PS3 Sign response async
        /// </summary>
        void SignAsync(string ecuChallenge, string sessionId, string vin, M1HttpClientCallback<M1Response<IssSignResponseData>> callback);

        /// <summary>
        /// Send unlock to PS3
        /// </summary>
        SecureGatewayResult<string> Unlock(Module module, string oemId, string vin, string signedChallengeResponse);
        /// <summary>
        /// Send unlock to PS3 async
        /// </summary>
        void UnlockAsync(Module module, string oemId, string vin, string signedChallengeResponse, Action<SecureGatewayResult<string>> callback);
    }
}
