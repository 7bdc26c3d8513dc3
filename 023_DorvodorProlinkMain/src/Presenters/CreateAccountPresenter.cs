/*
 * Runs an account-creation screen. The constructor subscribes to the view's events, and each
 * handler answers one of them: activation fetches countries, choosing a country fetches its
 * regions, and Create validates the form before submitting it. Each account-service call runs on a
 * thread-pool thread. Its response code is handed back through RootWorkItem.Invoke to a matching
 * completion method, which fills the view or shows the looked-up error. On a successful create,
 * OnSuccessAction, if set, takes the place of navigating back.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class CreateAccountPresenter
    {
        /// <summary>
        /// Passwords shorter than this many characters are refused in View_Create, after the two
        /// entries are checked for a match.
        /// </summary>
        public const int MinimumPasswordLength = 8;
        /// <summary>
        /// These are the digit counts a phone number must have, after non-digits are stripped, when
        /// the selected country code is "US" or "CA"; no other country gets a length check.
        /// </summary>
        const int PhoneNumberLengthUS = 10;
        const int PhoneNumberLengthCA = 10;

        public CreateAccountPresenter(ICreateAccountView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.CountrySelected += View_CountrySelected;
            View.Create += View_Create;
            View.Disposed += View_Disposed;
            View.Login += View_Login;
            View.NavigateBack += View_NavigateBack;
        }

        ICreateAccountView View { get; set; }

        [ServiceDependency]
        IAccountServiceWrapper AccountServiceWrapper { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Receives the new or logged-in user's details. When it is null, a successful create
        /// navigates back instead, and a successful login only navigates back.
        /// </summary>
        public Action<SO_UserDetails> OnSuccessAction { get; set; }

        /// <summary>
        /// Runs on a pool thread with the SO_AccountDetail as its state, blocking on the service
        /// call, and passes the code and details to CreateAccountComplete through
        /// RootWorkItem.Invoke.
        /// </summary>
        void CreateAccountThread(object state)
        {
            var accountDetail = (SO_AccountDetail)state;
            SO_UserDetails userDetail = null;
            var userResponseCode = AccountServiceWrapper.CreateAccount(accountDetail, out userDetail);
            RootWorkItem.Invoke(new Action(() => CreateAccountComplete(userResponseCode, userDetail)));
        }

        void CreateAccountComplete(UserResponseCode userResponseCode, SO_UserDetails userDetail)
        {
            // Hides the busy dialog shown by View_Create before either outcome is reported.
            TaskDialogService.Hide();

            if (userResponseCode == UserResponseCode.Success)
            {
                MessageDialogService.ShowDialog(String.Format(Strings.UserAccountCreatedSuccessfully, userDetail.OrgReference), MessageDialogButtons.OK);
                if (OnSuccessAction != null)
                    OnSuccessAction(userDetail);
                else
                    ApplicationController.NavigateBack();
            }
            else
                View.ShowErrorMessage(UserResponseCodeLookup.GetMessage(userResponseCode));
        }

        /// <summary>
        /// Loads the country list off the UI thread. If the handoff fails with
        /// ObjectDisposedException, the thread ends quietly and GetCountriesComplete never runs.
        /// </summary>
        void GetCountriesThread(object state)
        {
            try
            {
                List<SO_Country> countries;
                var userResponseCode = AccountServiceWrapper.GetCountries(out countries);
                RootWorkItem.Invoke(new Action(() => GetCountriesComplete(userResponseCode, countries)));
            }
            catch (ObjectDisposedException)
            {
                // the view was disposed before the thread completed
            }
        }

        void GetCountriesComplete(UserResponseCode userResponseCode, List<SO_Country> countries)
        {
            // Reset whether or not the call succeeded, pairing with the true set in
            // View_Activated.
            View.UpdatingCountries = false;
            if (userResponseCode == UserResponseCode.Success)
                View.ShowCountries(countries);
            else
                View.ShowErrorMessage(UserResponseCodeLookup.GetMessage(userResponseCode));
        }

        /// <summary>
        /// The selected country arrives as state, so the regions requested are those of the country
        /// at the time of selection.
        /// </summary>
        void GetRegionsThread(object state)
        {
            try
            {
                List<SO_Region> regions;
                var country = (SO_Country)state;
                var userResponseCode = AccountServiceWrapper.GetRegions(country.CountryCode, out regions);
                RootWorkItem.Invoke(new Action(() => GetRegionsComplete(userResponseCode, regions)));
            }
            catch (ObjectDisposedException)
            {
                // the view was disposed before the thread completed
            }
        }

        void GetRegionsComplete(UserResponseCode userResponseCode, List<SO_Region> regions)
        {
            if (userResponseCode == UserResponseCode.Success)
                View.ShowRegions(regions);
            else
                View.ShowErrorMessage(UserResponseCodeLookup.GetMessage(userResponseCode));
        }

        /// <summary>
        /// Success callback handed to the login screen through LoginOptions. It first returns to
        /// this view's workspace, then passes the user details to OnSuccessAction if one is set.
        /// </summary>
        void OnUserAuthenticated(SO_UserDetails userDetails)
        {
            ApplicationController.NavigateBack(View.Workspace);

            if (OnSuccessAction != null)
                OnSuccessAction(userDetails);
        }

        /// <summary>
        /// Strips every character outside 0-9 and compares the remaining count. For example, "(555)
        /// 123-4567" leaves "5551234567", which is ten digits, so it passes for 10. A null number
        /// fails.
        /// </summary>
        static bool ValidatePhoneNumber(string phoneNumber, int expectedNumberOfDigits)
        {
            if (phoneNumber == null)
                return false;

            // remove all non-digit characters, and ensure that we have the expected number of digits left
            var digits = Regex.Replace(phoneNumber, "[^0-9]", string.Empty);
            return digits.Length == expectedNumberOfDigits;
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            View.UpdatingCountries = true;
            ThreadPool.QueueUserWorkItem(GetCountriesThread);
        }

        void View_CountrySelected(object sender, EventArgs e)
        {
            // The old region belongs to the previous country, so it is cleared and the label is
            // taken from the new country's RegionType before regions load.
            View.Region = null;
            View.RegionDescription = View.Country.RegionType;
            ThreadPool.QueueUserWorkItem(GetRegionsThread, View.Country);
        }

        void View_Create(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure, each showing its own message. The
            // passwords must match exactly (ordinal, case-sensitive), then meet the minimum
            // length, then a phone number must be present, then its digit count must suit the
            // country.
            if (!string.Equals(View.Password1, View.Password2, StringComparison.Ordinal))
            {
                View.ShowErrorMessage(Strings.PasswordsDoNotMatch);
                return;
            }

            if (View.Password1.Length < MinimumPasswordLength)
            {
                View.ShowErrorMessage(Strings.PasswordTooShort);
                return;
            }

            //required PhoneNumber
            if (string.IsNullOrEmpty(View.PhoneNumber))
            {
                View.ShowErrorMessage(Strings.PhoneNumberMissing);
                return;
            }

            //if country is entered, validate length
            if (View.Country != null)
            {
                // Zero means no rule, so with any country other than US or CA, any non-empty phone
                // number passes.
                int requiredDigits = 0;
                if (View.Country.CountryCode == "US")
                    requiredDigits = PhoneNumberLengthUS;
                else if (View.Country.CountryCode == "CA")
                    requiredDigits = PhoneNumberLengthCA;

                if (requiredDigits > 0 && !ValidatePhoneNumber(View.PhoneNumber, requiredDigits))
                {
                    View.ShowErrorMessage(String.Format(Strings.PhoneNumberNotRequiredLength, requiredDigits));
                    return;
                }
            }

            // Clears any earlier validation message once every check has passed.
            View.ShowErrorMessage(string.Empty);

            // Country and region are optional and are sent as null codes when not chosen. Setting
            // HasOrgReferenceSpecified marks HasOrgReference as present even when it is false.
            var accountDetail = new SO_AccountDetail
            {
                Address = View.Address1,
                Address2 = View.Address2,
                City = View.City,
                CompanyName = View.CompanyName,
                CountryCode = (View.Country != null ? View.Country.CountryCode : null),
                Email = View.Email,
                FullName = View.FullName,
                HasOrgReference = View.HasOrgReference,
                HasOrgReferenceSpecified = true,
                OrgReference = View.OrgReference,
                Password = View.Password1,
                PhoneNumber = View.PhoneNumber,
                PostalCode = View.PostalCode,
                Region = (View.Region != null ? View.Region.RegionCode : null),
                Username = View.Username
            };

            TaskDialogService.Show(Strings.CreatingUserAccount);
            ThreadPool.QueueUserWorkItem(CreateAccountThread, accountDetail);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        /// <summary>
        /// Opens the login screen with OnUserAuthenticated as its success callback, so a login
        /// started from here also reaches OnSuccessAction.
        /// </summary>
        void View_Login(object sender, EventArgs e)
        {
            var loginOptions = new LoginOptions { OnLoginSuccess = OnUserAuthenticated };
            ApplicationController.NavigateTo("Login", loginOptions);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
