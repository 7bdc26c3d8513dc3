using System;
using System.Collections.Generic;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Interface describing calls that can be made to Account Service. These calls are synchronous.
    /// </summary>
    public interface IAccountServiceWrapper : IDisposable
    {
        #region Generic web service properties

        /// <summary>
        /// Timeout before the Account Service will pull the plug. In seconds.
        /// </summary>
        int Timeout { set; get; }

        /// <summary>
        /// Base of the URL for locating the Account Service. This usually starts with HTTP.
        /// </summary>
        string Url { set; get; }
        #endregion

        #region Generic web service methods

        /// <summary>
        /// Cancels a call that is still pending on this wrapper.
        /// </summary>
        void Abort();
        #endregion

        #region Specific web service methods

        /// <summary>
        /// Performs an authentication against the Account Service.
        /// </summary>
        /// <param name="username">Username used while logging in.</param>
        /// <param name="password">Password used while logging in.</param>
        /// <param name="userDetails">Descriptive details about the account as known by Account Service.</param>
        UserResponseCode AuthenticateUser(string username, string password, out SO_UserDetails userDetails);

        /// <summary>
        /// Tries to create a new user account.
        /// 
        /// If the required response code is Success, then the userDetails
        /// argument will be populated with non-null values. This same
        /// information will be known by Account Service.
        /// </summary>
        /// <param name="accountDetail">
        /// - Description of the account to be created.
        /// </param>
        /// <returns>
        /// - Success - all is well; account has been created.
        /// </returns>
        UserResponseCode CreateAccount(SO_AccountDetail accountDetail, out SO_UserDetails userDetails);

        /// <summary>
        /// Returns the list of countries that are valid as CountryCode when creating an account.
        /// </summary>
        UserResponseCode GetCountries(out List<SO_Country> countries);

        /// <summary>
        /// Looks up franchise data for the given request; the response is meant to be used only
        /// when the result is Success.
        /// </summary>
        UserResponseCode GetFranchises(SO_FranchiseReq request, out SO_FranchiseResp response);

        /// <summary>
        /// Tries to get details about an Org associated with a reference.
        /// 
        /// If the required response code is Success, then the orgDetails
        /// argument will be populated with non-null values. This same
        /// information will be known by Account Service.
        /// </summary>
        /// <param name="orgReference">
        /// - Non-null string with the reference of the Org to retrieve.
        /// 
        /// - This should be short and simple so that it is easy to use when
        ///   executing SQL ad hoc.
        /// 
        /// - Maximum Length - 8.
        /// </param>
        /// <returns>
        /// - Success - all is well; request details are returned.
        /// 
        /// - DatabaseIssue - something went wrong with Account Service.
        /// 
        /// - CodeIssue - something is not right in the software; a bug.
        /// </returns>
        UserResponseCode GetOrg(string orgReference, out SO_OrgDetails orgDetails);

        /// <summary>
        /// Returns the regions for a country code. Account creation can fail with
        /// ParamRegionInvalidForCountry if the region does not belong to that country.
        /// </summary>
        UserResponseCode GetRegions(string countryCode, out List<SO_Region> regions);

        /// <summary>
        /// Looks up the account for the device, org and user described in the request; userDetails
        /// is meant to be used only on Success.
        /// </summary>
        UserResponseCode GetUser(SO_DeviceOrgUser user, out SO_UserDetails userDetails);

        /// <summary>
        /// Starts a password reset for the given username; the result code reports whether it
        /// succeeded.
        /// </summary>
        UserResponseCode ResetPassword(string username);
        #endregion
    }
}
