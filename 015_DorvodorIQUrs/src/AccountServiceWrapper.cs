namespace Dorvodor.IQ.Urs
{
    using System;
    using System.Collections.Generic;

    using Dorvodor.IQ.Urs.AccountService;

    /// <summary>
    /// Wrapper around auto-generated proxy for the AccountService web service.
    /// </summary>
    public class AccountServiceWrapper : IAccountServiceWrapper, IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// The account service.
        /// </summary>
        private Account accountService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountServiceWrapper"/> class.
        /// </summary>
        public AccountServiceWrapper()
        {
            // The wrapper owns this proxy. After Dispose it is null: Timeout, Url and Abort then
            // throw, while the service calls catch the null dereference and return ConnectFailure.
            this.accountService = new Account();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Timeout.
        /// </summary>
        public int Timeout
        {
            get
            {
                return this.accountService.Timeout;
            }

            set
            {
                this.accountService.Timeout = value;
            }
        }

        /// <summary>
        ///   Gets or sets the base URL.
        /// </summary>
        public string Url
        {
            get
            {
                return this.accountService.Url;
            }

            set
            {
                this.accountService.Url = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Aborts this instance.
        /// </summary>
        public void Abort()
        {
            this.accountService.Abort();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        ///   unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Every exception, including timeouts and server faults, becomes ConnectFailure with a
        /// null out value. The server's code is cast without checking that it is a defined
        /// UserResponseCode member.
        /// </summary>
        public UserResponseCode AuthenticateUser(string username, string password, out SO_UserDetails userDetails)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.AuthenticateUser(username, password, out retCode, out retCodeSpecified, out userDetails);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                userDetails = null;
                return UserResponseCode.ConnectFailure;
            }
        }

        public UserResponseCode CreateAccount(SO_AccountDetail accountDetail, out SO_UserDetails userDetails)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.CreateAccount(accountDetail, out retCode, out retCodeSpecified, out userDetails);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                userDetails = null;
                return UserResponseCode.ConnectFailure;
            }
        }

        /// <summary>
        /// Only the call sits inside the try. On success the list is never null, because a null
        /// array becomes an empty list. On failure the list is null.
        /// </summary>
        public UserResponseCode GetCountries(out List<SO_Country> countries)
        {
            int retCode;
            bool retCodeSpecified;
            SO_Country[] countryArray;
            try
            {
                this.accountService.GetCountries(out retCode, out retCodeSpecified, out countryArray);
            }
            catch (Exception)
            {
                countries = null;
                return UserResponseCode.ConnectFailure;
            }

            countries = new List<SO_Country>(countryArray ?? new SO_Country[0]);
            return (UserResponseCode)retCode;
        }

        public UserResponseCode GetFranchises(SO_FranchiseReq request, out SO_FranchiseResp response)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.GetFranchises(request, out retCode, out retCodeSpecified, out response);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                response = null;
                return UserResponseCode.ConnectFailure;
            }
        }

        public UserResponseCode GetOrg(string orgReference, out SO_OrgDetails orgDetails)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.GetOrg(orgReference, out retCode, out retCodeSpecified, out orgDetails);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                orgDetails = null;
                return UserResponseCode.ConnectFailure;
            }
        }

        /// <summary>
        /// Same pattern as GetCountries: an empty list on success with no regions, and null only on
        /// ConnectFailure.
        /// </summary>
        public UserResponseCode GetRegions(string countryCode, out List<SO_Region> regions)
        {
            int retCode;
            bool retCodeSpecified;
            SO_Region[] regionArray;
            try
            {
                this.accountService.GetRegions(countryCode, out retCode, out retCodeSpecified, out regionArray);
            }
            catch (Exception)
            {
                regions = null;
                return UserResponseCode.ConnectFailure;
            }

            regions = new List<SO_Region>(regionArray ?? new SO_Region[0]);
            return (UserResponseCode)retCode;
        }

        public UserResponseCode GetUser(SO_DeviceOrgUser user, out SO_UserDetails userDetails)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.GetUser(user, out retCode, out retCodeSpecified, out userDetails);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                userDetails = null;
                return UserResponseCode.ConnectFailure;
            }
        }

        /// <summary>
        /// There is no out value, so ConnectFailure is the only sign that the request did not reach
        /// the service.
        /// </summary>
        public UserResponseCode ResetPassword(string username)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.accountService.ResetPassword(username, out retCode, out retCodeSpecified);
                return (UserResponseCode)retCode;
            }
            catch (Exception)
            {
                return UserResponseCode.ConnectFailure;
            }
        }

        #endregion

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="isDisposing">
        /// The is disposing.
        /// </param>
        private void Dispose(bool isDisposing)
        {
            // Only Dispose() calls this, always with true. The null check makes a second Dispose
            // do nothing.
            if (isDisposing)
            {
                if (this.accountService != null)
                {
                    this.accountService.Dispose();
                    this.accountService = null;
                }
            }
        }
    }
}
