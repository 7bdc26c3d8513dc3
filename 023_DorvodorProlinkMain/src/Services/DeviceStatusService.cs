using System;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Asks the device service who this device is registered to, whether it is locked and what it
    /// is called, and the account service for the owner's name and organisation. It polls once an
    /// hour, or at once on Refresh.
    /// </summary>
    public class DeviceStatusService : MainThreadEventsService, IDeviceStatusService
    {
        /// <summary>
        /// 60 × 60 × 1000 = 3,600,000 ms.
        /// </summary>
        private const int PollInterval = 3600000; // 1 hour

        private readonly IAccountServiceWrapper accountServiceWrapper;
        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly IDeviceServiceWrapper deviceServiceWrapper;
        /// <summary>
        /// Auto-reset, so one Set wakes the poll thread for one early pass and then clears.
        /// </summary>
        private readonly AutoResetEvent refreshEvent;
        private Thread thread;

        public event EventHandler DeviceStatusRefreshed;

        [InjectionConstructor]
        public DeviceStatusService([ServiceDependency] IAccountServiceWrapper accountServiceWrapper,
                                   [ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
                                   [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper)
        {
            this.accountServiceWrapper = accountServiceWrapper;
            this.activationCodeManagerService = activationCodeManagerService;
            this.deviceServiceWrapper = deviceServiceWrapper;
            refreshEvent = new AutoResetEvent(false);
            // Stays Undefined until the first Start, so readers can tell that no status has been
            // asked for.
            RefreshState = RefreshState.Undefined;
        }

        public string DeviceNickname { get; private set; }

        public string OrgName { get; private set; }

        public string OrgReference { get; private set; }

        public string OwnerId { get; private set; }

        public Owner Owner { get; private set; }

        public RefreshState RefreshState { get; private set; }

        public bool IsLocked { get; private set; }

        public bool IsRegistered { get; private set; }

        public bool Running { get; private set; }

        public void Start()
        {
            if (!Running)
            {
                Running = true;
                // Set before the thread exists, so a Refresh in the meantime does not signal for a
                // second pass.
                RefreshState = RefreshState.Refreshing;
                // Clears a leftover signal, so the first pass is not followed at once by another.
                refreshEvent.Reset();
                thread = new Thread(DeviceStatusThread);
                // A background thread does not keep the process alive on exit.
                thread.IsBackground = true;
                thread.Name = string.Format("{0} Thread", GetType().Name);
                thread.Start();
                ServiceStarted();
            }
        }

        public void Stop()
        {
            if (Running)
            {
                Running = false;
                // Running is cleared before the thread is woken, so the loop ends after its wait
                // instead of polling again.
                IssueStopServiceEvent(refreshEvent);
                thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// Starts the service if needed. A request made while a pass runs is dropped, and the
        /// running pass answers it.
        /// </summary>
        public void Refresh()
        {
            if (!Running)
            {
                Start();
            }
            else if (RefreshState != RefreshState.Refreshing)
            {
                refreshEvent.Set();
            }
        }

        /// <summary>
        /// Binds this device to the user's account; on success the status is read again.
        /// </summary>
        public RegistrationResponseCode RegisterDevice(string orgReference, string username, string franchiseId, string deviceNickname)
        {
            SO_DeviceRegister deviceRegister = new SO_DeviceRegister
            {
                DeviceNickname = deviceNickname,
                FranchiseId = franchiseId,
                OrgReference = orgReference,
                ProductId = (int)activationCodeManagerService.ProductId,
                ProductIdSpecified = true,
                ProductKey = activationCodeManagerService.DeviceProductKey,
                SerialNumber = activationCodeManagerService.SerialNumber,
                SerialNumberSpecified = true,
                Username = username
            };
            SO_DeviceDetails deviceDetails;
            RegistrationResponseCode code = deviceServiceWrapper.RegisterDevice(deviceRegister, out deviceDetails);
            if (code == RegistrationResponseCode.Success)
            {
                Refresh();
            }
            return code;
        }

        private void DeviceStatusThread()
        {
            while (Running)
            {
                // While this state holds, Refresh drops requests, because this pass will answer
                // them.
                RefreshState = RefreshState.Refreshing;
                RefreshState = GetDeviceStatus() ? RefreshState.Loaded : RefreshState.Error;

                // The handler is copied so an unsubscribe between the check and the call cannot
                // null it. It is raised on this thread after both success and failure.
                EventHandler handler = DeviceStatusRefreshed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }

                // Returns after an hour, or earlier on Refresh or Stop.
                refreshEvent.WaitOne(PollInterval, false);
            }
        }

        private bool GetDeviceStatus()
        {
            SO_DeviceAuth deviceAuthorization = new SO_DeviceAuth
            {
                ProductId = (int)activationCodeManagerService.ProductId,
                ProductIdSpecified = true,
                ProductKey = activationCodeManagerService.DeviceProductKey,
                SerialNumber = activationCodeManagerService.SerialNumber,
                SerialNumberSpecified = true
            };
            SO_DeviceStatus deviceStatus;
            // On failure the last known status is kept.
            if (deviceServiceWrapper.GetDeviceStatus(deviceAuthorization, out deviceStatus) != DeviceResponseCode.Success || deviceStatus == null)
            {
                return false;
            }

            SO_UserDetails userDetails = null;
            // The account lookup runs only for a registered device that has a username. If it
            // fails, the whole pass fails.
            if (deviceStatus.IsRegistered && !string.IsNullOrEmpty(deviceStatus.Username)
                && accountServiceWrapper.GetUser(new SO_DeviceOrgUser { Username = deviceStatus.Username }, out userDetails) != UserResponseCode.Success)
            {
                return false;
            }

            // These are assigned only after both calls have succeeded, so a failed pass changes
            // none of them.
            IsRegistered = deviceStatus.IsRegistered;
            IsLocked = deviceStatus.IsLocked;
            DeviceNickname = deviceStatus.DeviceNickname;
            // An unregistered device has no owner, even if the status carries a username.
            OwnerId = deviceStatus.IsRegistered ? deviceStatus.Username : null;
            OrgReference = userDetails == null ? null : userDetails.OrgReference;
            OrgName = userDetails == null ? null : userDetails.CompanyName;
            Owner = userDetails == null ? null : new Owner { FullName = userDetails.FullName };
            return true;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
            // Closed only after Stop has joined the thread, so nothing is still waiting on the
            // event.
            refreshEvent.Close();
        }
    }
}
