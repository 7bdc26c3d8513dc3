/*
 * Signs a user in to the RepairConnect service. BeginLogin clears the error, shows a busy dialog
 * and queues LoginThread with the credentials. LoginThread opens a session and then runs a years
 * request to check whether the module has expired. It hands the response, the expired flag and any
 * exception back through RootWorkItem.Invoke to LoginComplete. LoginComplete turns the session
 * status into a message on the view, or on success saves the credentials to the settings and runs
 * OnSuccessAction.
 */
using System;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference;
using System.Net;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class RepairConnectLoginPresenter
    {
        public RepairConnectLoginPresenter(IRepairConnectLoginView view)
        {
            IRepairConnectLoginView = view;
            IRepairConnectLoginView.Disposed += ILoginView_Disposed;
            IRepairConnectLoginView.Login += ILoginView_Login;
            IRepairConnectLoginView.NavigateBack += ILoginView_NavigateBack;
        }

        public IRepairConnectLoginView IRepairConnectLoginView { get; private set; }

        [ServiceDependency]
        IRepairConnectService RepairConnectService { get; set; }

        [ServiceDependency]
        IRepairConnectSettings RepairConnectSettings { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        public Action OnSuccessAction { get; set; }

        /// <summary>
        /// Used by the view's Login event and by OnUsernamePasswordUpdated. The pair is wrapped in
        /// a new Credentials object that travels to the pool thread as its state.
        /// </summary>
        public void BeginLogin(string username, string password)
        {
            IRepairConnectLoginView.ShowErrorMessage(String.Empty);

            TaskDialogService.Show(Strings.Authenticating);

            var credentials = new Credentials(username, password);
            System.Threading.ThreadPool.QueueUserWorkItem(LoginThread, credentials);
        }

        void LoginComplete(CreateSessionResponse response, bool expired, Exception ex, Credentials credentials)
        {
            // The username goes back into the view first, so it stays shown whatever the outcome.
            IRepairConnectLoginView.Username = credentials.Username;
            IRepairConnectLoginView.ShowErrorMessage(String.Empty);

            // Only a response that arrived with no exception is handled by status; anything else
            // goes to the connection-error branch below.
            if (response != null && ex == null)
            {
                switch (response.ResponseStatus)
                {
                    case CreateSessionResponseStatus.UnableToCreateSession:
                        TaskDialogService.Hide();
                        // The service's Message text, compared case-insensitively, picks the
                        // error. "MachineLimitExceeded" and "UnMatchedDivision" map to localized
                        // strings, and any other text is shown raw after a "LoginException:"
                        // prefix.
                        if (String.Compare(response.Message, "MachineLimitExceeded", StringComparison.OrdinalIgnoreCase) == 0)
                            IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectMaximumSessions);
                        else if (String.Compare(response.Message, "UnMatchedDivision", StringComparison.OrdinalIgnoreCase) == 0)
                            IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectCredentialsNotValid);
                        else
                            IRepairConnectLoginView.ShowErrorMessage(String.Format("LoginException: {0}", response.Message));
                        break;

                    case CreateSessionResponseStatus.UpdatePrompt:
                        IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectUpdateCredentialsViaWeb);
                        TaskDialogService.Hide();
                        break;

                    case CreateSessionResponseStatus.InvalidUsernamePassword:
                        IRepairConnectLoginView.ShowErrorMessage(Strings.InvalidUsernameOrPassword);
                        TaskDialogService.Hide();
                        break;

                    case CreateSessionResponseStatus.Success:
                        // A session can succeed while the module is expired. That case is reported
                        // as an expired account, and nothing is saved.
                        if (expired)
                        {
                            IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectAccountExpired);
                            TaskDialogService.Hide();
                            break;
                        }

                        RepairConnectSettings.Username = credentials.Username;
                        RepairConnectSettings.Password = credentials.Password;
                        RepairConnectSettings.Save();

                        IRepairConnectLoginView.Username = null;
                        IRepairConnectLoginView.Password = null;

                        // When a success action is set, the busy dialog is not hidden here and
                        // stays up while the action runs.
                        if (OnSuccessAction != null)
                            OnSuccessAction();
                        else
                        {
                            TaskDialogService.Hide();
                        }
                        break;
                }
            }
            else
            {
                TaskDialogService.Hide();
                // A WebException gets the generic could-not-connect text, and other exceptions
                // show their own message. A null response with no exception also counts as could
                // not connect.
                if (ex != null)
                {
                    WebException webEx = ex as WebException;
                    if (webEx != null)
                        IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectCouldNotConnect);
                    else
                        IRepairConnectLoginView.ShowErrorMessage(ex.Message);
                }
                else
                    IRepairConnectLoginView.ShowErrorMessage(Strings.RepairConnectCouldNotConnect);
            }
        }

        /// <summary>
        /// Exceptions from CreateSession are caught and passed on to LoginComplete rather than
        /// leaving the pool thread. When CreateSession throws, the expiry check is skipped and
        /// expired stays false.
        /// </summary>
        void LoginThread(object state)
        {
            var credentials = (Credentials)state;
            CreateSessionResponse response = null;
            Exception exception = null;
            bool expired = false;

            try
            {
                response = RepairConnectService.CreateSession(credentials.Username, credentials.Password);

                //** check account/module expired
                expired = IsExpiredModule();

            }
            catch (Exception ex)
            {
                exception = ex;
            }

            RootWorkItem.Invoke(new Action(() => LoginComplete(response, expired, exception, credentials)));
        }

        /// <summary>
        /// Sends a years request using the session ticket just obtained; a StatusMessage of
        /// "ExpiredModule", in any case, means expired. Any failure aborts the client and returns
        /// false, so a failed check never blocks the login.
        /// </summary>
        bool IsExpiredModule()
        {
            bool result = false;
            using (MtcService svc = new MtcService())
            {
                svc.Timeout = 30000;
                try
                {
                    // request years
                    var request = new GetYearsRequest { SessionTicket = RepairConnectService.SessionTicket };
                    var response = svc.GetYears(request);

                    if (response != null)
                    {
                        if (String.Compare(response.StatusMessage, "ExpiredModule", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            result = true;
                        }
                    }
                }
                catch (Exception)
                {
                    svc.Abort();
                }
            }

            return result;
        }

        void OnUsernamePasswordUpdated()
        {
            BeginLogin(RepairConnectSettings.Username, RepairConnectSettings.Password);
        }

        void ILoginView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void ILoginView_Login(object sender, EventArgs e)
        {
            BeginLogin(IRepairConnectLoginView.Username, IRepairConnectLoginView.Password);
        }

        void ILoginView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Carries the username and password from BeginLogin to the pool thread and on to
        /// LoginComplete as one state object.
        /// </summary>
        class Credentials
        {
            public Credentials(string username, string password)
            {
                Username = username;
                Password = password;
            }

            public string Username { get; set; }
            public string Password { get; set; }
        }
    }
}
