/*
 * Signs a user in. The credentials from the login view are sent to the account service on a thread
 * pool thread while a task dialog is shown, and the result returns to LoginComplete through
 * RootWorkItem.Invoke. On success the user details go to the caller-supplied
 * Options.OnLoginSuccess, and any other response code is shown on the view as a message. On
 * activation the view is prefilled from device status.
 */
using System;
using System.Threading;
using Dorvodor.IQ.Platform.Services;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;


namespace Dorvodor.Prolink.Main.Presenters
{
    public class LoginPresenter
    {
        /// <summary>
        /// Bundles username and password into the single state object that
        /// ThreadPool.QueueUserWorkItem accepts.
        /// </summary>
        private class Credentials
        {
            public Credentials(string username, string password)
            {
                Username = username;
                Password = password;
            }


            public string Username { get; set; }


            public string Password { get; set; }
        }


        public LoginPresenter(ILoginView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.ForgotPassword += View_ForgotPassword;
            View.Login += View_Login;
            View.NavigateBack += View_NavigateBack;
        }


        ILoginView View { get; set; }


        [ServiceDependency]
        IAccountServiceWrapper AccountServiceWrapper { get; set; }


        [ServiceDependency]
        IDeviceStatusService DeviceStatusService { get; set; }


        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Set by whoever opens the login screen. If it or its OnLoginSuccess is missing, a
        /// successful login only clears the error text.
        /// </summary>
        public LoginOptions Options { get; set; }


        void LoginComplete(UserResponseCode response, SO_UserDetails userDetails)
        {
            TaskDialogService.Hide();

            // Only UserAuthenticationSuccess counts as success; every other code is looked up and
            // shown as an error.
            switch (response)
            {
                case UserResponseCode.UserAuthenticationSuccess:
                    View.ShowErrorMessage(string.Empty);
                    if (Options != null && Options.OnLoginSuccess != null)
                    {
                        Options.OnLoginSuccess(userDetails);
                    }
                    break;
                default:
                    View.ShowErrorMessage(UserResponseCodeLookup.GetMessage(response));
                    break;
            }
        }


        void LoginThread(object state)
        {
            SO_UserDetails details;
            Credentials creds = (Credentials)state;
            // This blocking call runs off the UI thread, and details is used by LoginComplete only
            // on success.
            UserResponseCode response = AccountServiceWrapper.AuthenticateUser(
                creds.Username,
                creds.Password,
                out details);

            RootWorkItem.Invoke((Action)(() => LoginComplete(response, details)));
        }


        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {            
            // The stored owner id is used as the default username.
            View.DeviceIsRegistered = DeviceStatusService.IsRegistered;
            View.Username = DeviceStatusService.OwnerId;
        }


        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }


        void View_ForgotPassword(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ForgotPassword");
        }


        void View_Login(object sender, EventArgs e)
        {
            // Earlier error text is cleared, and the credentials are read from the view on this
            // thread before being handed to the pool thread.
            View.ShowErrorMessage(string.Empty);            
            TaskDialogService.Show(Strings.Authenticating);

            var creds = new Credentials(View.Username, View.Password);
            ThreadPool.QueueUserWorkItem(LoginThread, creds);            
        }


        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
