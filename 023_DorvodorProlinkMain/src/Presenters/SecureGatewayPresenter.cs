/*
 * Drives a secure gateway unlock for the FCA OEM as a chain of asynchronous service calls:
 * authorize, initiate to obtain a certificate, get a challenge from the module, sign it, then
 * unlock. Each step's callback is marshalled onto the RootWorkItem thread and checks the shared
 * cancel flag. It then either starts the next call with data taken from the previous response, or
 * hands the failed result to ShowResult. The view reports progress through Status and offers
 * Cancel, Okay or Retry through Choices. Options must be set before activation, and its Callback
 * is how control leaves the screen.
 */
using System;
using System.Threading;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

using MIMELOR.Authorization;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class SecureGatewayPresenter
    {
        #region Constructors (1)

        /// <summary>
        /// These subscriptions last for the presenter's life. Activation, not construction, starts
        /// the unlock, so Options can still be assigned after the presenter is built.
        /// </summary>
        public SecureGatewayPresenter(ISecureGatewayView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ChoiceSelected += View_ChoiceSelected;
            View.Deactivated += View_Deactivated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        #endregion Constructors

        #region Properties (4)

        ISecureGatewayView View { get; set; }
        /// <summary>
        /// Supplies the module, the configuration (OEM ID, VIN, ECU data, policy type) and the
        /// callback used to leave. It is read on every step, and activation throws while it is
        /// still null.
        /// </summary>
        public SecureGatewayOptions Options { get; set; }

        [ServiceDependency]
        ILogService LogService { get; set; }

        [ServiceDependency]
        ISecureGatewayService SecureGatewayService { get; set; }

        #endregion Properties

        #region Methods (12)

        /// <summary>
        /// First callback of the chain. A successful authorization leads to InitiateAsync with the
        /// ECU serial number, policy type, PKI UUID and VIN. A synchronous throw from that call is
        /// shown as an exception result instead of escaping the Invoke.
        /// </summary>
        void OnLinkAuthorization(SecureGatewayResult result)
        {
            LogService.WriteLine("SecureGatewayPresenter.OnLinkAuthorization");
            
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        // A Cancel pressed while the previous call was in flight takes effect
                        // here: the chain stops and Options.Callback runs instead of the next
                        // step. The same check opens every later callback.
                        if (cancel)
                        {
                            if (Options.Callback != null)
                                Options.Callback();
                        }
                        else if (result.Success)
                        {
                            var configuration = Options.Configuration;
                            
                            View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayRequestingCertificate,
                                                                                       configuration.EcuSerialNumber,
                                                                                       configuration.EcuPkiUuid,
                                                                                       configuration.Vin));
                            
                            try
                            {
                                SecureGatewayService.InitiateAsync(configuration.EcuSerialNumber,
                                                                   configuration.PolicyType,
                                                                   configuration.EcuPkiUuid,
                                                                   configuration.Vin,
                                                                   OnLinkInitiation);
                            }
                            catch (Exception ex)
                            {
                                ShowResult(new SecureGatewayResult(ex));
                            }
                        }
                        else
                        {
                            ShowResult(result);
                        }
                    }
                )
            );
        }

        /// <summary>
        /// Second step. The response is kept in issInitiateResponse because its session ID is
        /// needed two steps later, in OnChallengeResponseReceived.
        /// </summary>
        void OnLinkInitiation(M1Response<IssInitiateResponseData> response)
        {
            LogService.WriteLine("SecureGatewayPresenter.OnLinkInitiation");
            
            issInitiateResponse = response;
            
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        if (cancel)
                        {
                            if (Options.Callback != null)
                                Options.Callback();
                        }
                        else
                        {
                            // When Data is present, the link status code and the error fields of
                            // the link content are copied into the result for ShowResult. When
                            // Data is null, only the response and the fallback message are used.
                            var authenticateResult =
                                response.Data != null
                                    ? new SecureGatewayResult(response,
                                                              Strings.FcaGatewayErrorObtainingCertificate,
                                                              response.Data.LinkData.LinkResponseStatusCode,
                                                              response.Data.LinkData.LinkResponseContent.ErrorCode,
                                                              response.Data.LinkData.LinkResponseContent.ErrorDescription,
                                                              response.Data.LinkData.LinkResponseContent.Message)
                                    : new SecureGatewayResult(response, Strings.FcaGatewayErrorObtainingCertificate);
                            
                            if (authenticateResult.Success)
                            {
                                View.Status = new SecureGatewayStatusMessage(Strings.FcaGatewayInitiating);
                                
                                try
                                {
                                    // The OEM buffer from the initiate response is passed to the
                                    // module to obtain a challenge.
                                    SecureGatewayService.GetChallengeResponseAsync(Options.Module,
                                                                                   Options.Configuration.OemId,
                                                                                   Options.Configuration.Vin,
                                                                                   response.Data.LinkData.LinkResponseContent.OemBuffer,
                                                                                   OnChallengeResponseReceived);
                                }
                                catch (Exception ex)
                                {
                                    ShowResult(new SecureGatewayResult(ex));
                                }
                            }
                            else
                            {
                                ShowResult(authenticateResult);
                            }
                        }
                    }
                )
            );
        }

        /// <summary>
        /// Third step. The challenge text in result.Data is sent for signing together with the
        /// session ID saved from the initiate response.
        /// </summary>
        void OnChallengeResponseReceived(SecureGatewayResult<string> result)
        {
            LogService.WriteLine("SecureGatewayPresenter.OnChallengeResponseReceived");
            
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        if (cancel)
                        {
                            if (Options.Callback != null)
                                Options.Callback();
                        }
                        else if (result.Success)
                        {
                            View.Status = new SecureGatewayStatusMessage(Strings.FcaGatewaySigningChallenge);

                            try
                            {
                                SecureGatewayService.SignAsync(result.Data,
                                                               issInitiateResponse.Data.LinkData.LinkResponseContent.SessionId,
                                                               Options.Configuration.Vin,
                                                               OnChallengeResponseSigned);
                            }
                            catch (Exception ex)
                            {
                                ShowResult(new SecureGatewayResult(ex));
                            }
                        }
                        else
                        {
                            ShowResult(result);
                        }
                    }
                )
            );
        }

        /// <summary>
        /// Fourth step, built the same way as OnLinkInitiation. The signed challenge from the link
        /// content goes to UnlockAsync for the module.
        /// </summary>
        void OnChallengeResponseSigned(M1Response<IssSignResponseData> response)
        {
            LogService.WriteLine("SecureGatewayPresenter.OnChallengeResponseSigned");
            
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        if (cancel)
                        {
                            if (Options.Callback != null)
                                Options.Callback();
                        }
                        else
                        {
                            var signResult =
                                response.Data != null
                                    ? new SecureGatewayResult(response,
                                                              Strings.FcaGatewayErrorObtainingSignedChallenge,
                                                              response.Data.LinkData.LinkResponseStatusCode,
                                                              response.Data.LinkData.LinkResponseContent.ErrorCode,
                                                              response.Data.LinkData.LinkResponseContent.ErrorDescription,
                                                              response.Data.LinkData.LinkResponseContent.Message)
                                    : new SecureGatewayResult(response, Strings.FcaGatewayErrorObtainingSignedChallenge);

                            if (signResult.Success)
                            {
                                View.Status = new SecureGatewayStatusMessage(Strings.FcaGatewayUnlocking);
                                
                                try
                                {
                                    SecureGatewayService.UnlockAsync(Options.Module,
                                                                     Options.Configuration.OemId,
                                                                     Options.Configuration.Vin,
                                                                     response.Data.LinkData.LinkResponseContent.ChallengeResponse,
                                                                     OnGatewayUnlocked);
                                }
                                catch (Exception ex)
                                {
                                    ShowResult(new SecureGatewayResult(ex));
                                }
                            }
                            else
                            {
                                ShowResult(signResult);
                            }
                        }
                    }
                )
            );
        }

        /// <summary>
        /// Last step. On success the only choice left is Okay, and the callback fires either when
        /// the user presses it or when the delay ends, whichever comes first.
        /// </summary>
        void OnGatewayUnlocked(SecureGatewayResult<string> result)
        {
            LogService.WriteLine("SecureGatewayPresenter.OnGatewayUnlocked");
            
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        if (cancel)
                        {
                            if (Options.Callback != null)
                                Options.Callback();
                        }
                        else if (result.Success)
                        {
                            View.Choices = SecureGatewayChoices.Okay;
                            View.Status = new SecureGatewayStatusMessage(Strings.FcaGatewayUnlocked);

                            // Delay so the user can see the results.
                            ThreadPool.QueueUserWorkItem
                            (
                                (state) =>
                                {
                                    // The sleep runs on a thread-pool thread, so the RootWorkItem
                                    // thread stays free to show the unlocked status and to handle
                                    // an Okay press during the 2000 ms.
                                    Thread.Sleep(DelayAfterSuccessfulUnlock);

                                    RootWorkItem.Invoke
                                    (
                                        new Action
                                        (
                                            () =>
                                            {
                                                // callbackInvoked is checked and set both here and
                                                // in the Okay handler. Whichever path comes first
                                                // runs Options.Callback, and the other then does
                                                // nothing.
                                                if (!callbackInvoked && Options.Callback != null)
                                                {
                                                    callbackInvoked = true;
                                                    Options.Callback();
                                                }
                                            }
                                        )
                                    );
                                }
                            );
                        }
                        else
                        {
                            ShowResult(result);
                        }
                    }
                )
            );
        }

        /// <summary>
        /// Turns a failed result into a message and offers Okay plus Retry by default. The branches
        /// are tried in order and the first match wins: an exception, then HTTP 401 on an
        /// authenticate response, 404 or 400 on an owner-info read, and finally link status 450 or
        /// 401 inside an initiate response. Each known case fills the
        /// FcaGatewayMissingRequiredInformation template with its own explanation.
        /// </summary>
        void ShowResult(SecureGatewayResult result)
        {
            View.Choices = SecureGatewayChoices.Okay | SecureGatewayChoices.Retry;
            
            if (result.Exception != null)
                View.Status = new SecureGatewayStatusMessage(string.Format("{0}{1}{1}{2}", result.Description, Environment.NewLine, result.GetErrorMessage()));
            else if (result.Response is M1Response<IssAuthenticateResponseData> && (int)result.Response.StatusCode == 401)
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation,
                                                                           Strings.FcaGatewayAutoAuthCredentialsNotAddedToProfileManager));
            else if (result.Response is M1Response<M1ReadOwnerInfoResponseData> && (int)result.Response.StatusCode == 404)
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation,
                                                                           Strings.FcaGatewayDeviceNotAddedToProfileManager));
            else if (result.Response is M1Response<M1ReadOwnerInfoResponseData> && (int)result.Response.StatusCode == 400)
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation,
                                                                           Strings.FcaGatewayDeviceNotActivatedInM1Auth));
            else if (result.Response is M1Response<IssInitiateResponseData> && ((M1Response<IssInitiateResponseData>)result.Response).Data != null &&
                     (int)((M1Response<IssInitiateResponseData>)result.Response).Data.LinkData.LinkResponseStatusCode == 450)
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation,
                                                                           Strings.FcaGatewayInfoNotInAutoAuthShop));
            else if (result.Response is M1Response<IssInitiateResponseData> && ((M1Response<IssInitiateResponseData>)result.Response).Data != null &&
                     (int)((M1Response<IssInitiateResponseData>)result.Response).Data.LinkData.LinkResponseStatusCode == 401)
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation,
                                                                           Strings.FcaGatewayIssAuthenticationFailed));
            else
            {
                // Any other failure drops Retry and leaves only Okay, showing the result's own
                // error message inside the template.
                View.Choices = SecureGatewayChoices.Okay;
                View.Status = new SecureGatewayStatusMessage(string.Format(Strings.FcaGatewayMissingRequiredInformation, result.GetErrorMessage()));
            }
        }

        /// <summary>
        /// Starts or restarts the chain. callbackInvoked is cleared so a retried unlock can run the
        /// callback again, and only Cancel is offered while the calls are in flight.
        /// </summary>
        void StartSecureGatewayUnlockProcedure()
        {
            var configuration = Options.Configuration;
            
            // Only the OEM ID FCA, compared ignoring case, is handled. Any other ID throws out of
            // View_Activated or the Retry handler.
            if (string.Equals("FCA", configuration.OemId, StringComparison.OrdinalIgnoreCase))
            {
                callbackInvoked = false;
                View.Choices = SecureGatewayChoices.Cancel;
                View.Status = new SecureGatewayStatusMessage(Strings.FcaGatewayStartingSession);

                try
                {
                    SecureGatewayService.AuthorizeAsync(configuration.OemId, configuration.Vin, OnLinkAuthorization);
                }
                catch (Exception ex)
                {
                    ShowResult(new SecureGatewayResult(ex));
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("Secure gateway for OEM ID '{0}' is not a supported", configuration.OemId));
            }
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Options is required before anything runs, and each activation starts a new unlock
            // attempt.
            if (Options == null)
                throw new InvalidOperationException("The Options property is null");
            
            StartSecureGatewayUnlockProcedure();
        }
        
        /// <summary>
        /// Cancel only sets a flag and does not stop the running call. The next callback to arrive
        /// sees the flag and runs Options.Callback instead of continuing.
        /// </summary>
        void View_ChoiceSelected(object sender, GenericEventArgs<SecureGatewayChoices> e)
        {
            switch (e.Value)
            {
                case SecureGatewayChoices.Cancel:
                    cancel = true;
                    break;

                case SecureGatewayChoices.Okay:
                    if (!callbackInvoked && Options.Callback != null)
                    {
                        callbackInvoked = true;
                        Options.Callback();
                    }
                    break;

                case SecureGatewayChoices.Retry:
                    // Retry restarts from authorization, so every step is repeated even when the
                    // failure came late in the chain.
                    StartSecureGatewayUnlockProcedure();
                    break;
            }
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
        }

        void View_Disposed(object sender, EventArgs e)
        {
            // Drops this presenter from RootWorkItem.Items once its view has been disposed.
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, System.EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        #endregion Methods

        #region Fields (3)

        /// <summary>
        /// Milliseconds the unlocked status stays on screen before the callback runs on its own.
        /// </summary>
        const int DelayAfterSuccessfulUnlock = 2000;
        
        /// <summary>
        /// Set by the Cancel choice and read at the start of every asynchronous callback.
        /// </summary>
        bool cancel;
        bool callbackInvoked;
        /// <summary>
        /// Kept from the initiate step so that the signing step can read its session ID.
        /// </summary>
        M1Response<IssInitiateResponseData> issInitiateResponse;

        #endregion Fields
    }
}
