/*
 * Polls the signal quality of one wireless LAN interface on a background thread every 5000 ms and
 * maps the 0 to 100 value to a SignalQuality rating. It raises SignalStrengthChanged whenever that
 * rating differs from the one stored last. The WLAN client's notifications pick up or drop the
 * interface as adapters arrive or are removed. One lock guards the interface and the stored rating
 * across the polling thread, the notification handler and Start. Start launches the loop, and Stop
 * wakes and joins it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Infrastructure.Entities;
using NativeWifi;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    public class SignalStrengthService : ISignalStrengthService
    {
        #region "Constants and Data"

        private const int MonitorSignalStrengthInterval = 5000;
        private WlanClient wlanClient;
        private WlanClient.WlanInterface wlanInterface;
        private SignalQuality signalQuality;
        private Thread thread;
        private object networkLock;
        private volatile bool running;
        private ManualResetEvent exitThreadEvent;


        #endregion

        #region "Constructor"

        public SignalStrengthService()
        {
            this.exitThreadEvent = new ManualResetEvent(false);
            this.networkLock = new object();

            // Non-NT platforms count as major version 7 and pass this check; on NT only a major
            // version above 6 creates the client. With major version 6 the client and interface
            // stay null and polling only ever produces the default rating.
            if ((System.Environment.OSVersion.Platform != System.PlatformID.Win32NT ? 7 : System.Environment.OSVersion.Version.Major) > 6)
            {
                // Either exception from creating the client or listing interfaces is swallowed,
                // leaving the interface null; the client may already be assigned and subscribed by
                // then.
                try
                {
                    this.wlanClient = new WlanClient();
                    this.wlanClient.WlanNotification += this.wlanClient_WlanNotification;

                    CreateWlanInterface();
                }
                catch (MissingMethodException)
                {
                }
                catch (Win32Exception)
                {
                }
            }
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// A zero timeout makes this a nonblocking test: it is true after Stop sets the event and
        /// false again once Start resets it.
        /// </summary>
        private bool ServiceIsExiting
        {
            get
            {
                return this.exitThreadEvent.WaitOne(0);
            }
        }
        #endregion

        #region "Operations"

        /// <summary>
        /// An interface already held is kept; otherwise the first listed adapter is taken, or null
        /// when the client lists none.
        /// </summary>
        private void CreateWlanInterface()
        {
            lock (this.networkLock)
            {
                if (this.wlanInterface != null)
                {
                    return;
                }
                this.wlanInterface = this.wlanClient.Interfaces.FirstOrDefault();
            }
        }

        private void DestroyWlanInterface()
        {
            lock (this.networkLock)
            {
                this.wlanInterface = null;
            }
        }

        private void MonitorSignalStrengthThread()
        {
            while (running)
            {
                // Each pass starts from the default rating, so a missing or disconnected
                // interface, or any exception while reading it, counts as a fall back to that
                // default.
                var newSignalQuality = new SignalQuality();

                lock (this.networkLock)
                {
                    try
                    {
                        if (this.wlanInterface != null
                            && this.wlanInterface.NetworkInterface != null
                            && this.wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                        {
                            newSignalQuality = GetSignalQuality(
                                this.wlanInterface.CurrentConnection.wlanAssociationAttributes.wlanSignalQuality);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Only a changed rating is stored and reported, and the event is raised while
                    // networkLock is still held.
                    if (this.signalQuality != newSignalQuality)
                    {
                        this.signalQuality = newSignalQuality;

                        if (!ServiceIsExiting)
                        {
                            // The arguments carry the interface as it stands, which is null after
                            // a removal.
                            OnSignalStrengthChanged(new GenericEventArgs<WlanClient.WlanInterface>(this.wlanInterface));
                        }
                    }
                }

                // Returns at once when Stop sets the event, so the loop rechecks running without
                // waiting out the full interval.
                exitThreadEvent.WaitOne(MonitorSignalStrengthInterval);
            }
        }

        protected virtual void OnSignalStrengthChanged(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            if (SignalStrengthChanged != null)
            {
                SignalStrengthChanged(this, e);
            }
        }

        /// <summary>
        /// Only ACM notifications are acted on. Arrival takes an interface only when none is held,
        /// and removal clears the held one whichever adapter left.
        /// </summary>
        private void wlanClient_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            var wlanNotificationSource = (Wlan.WlanNotificationSource)notifyData.notificationSource;
            if (wlanNotificationSource != Wlan.WlanNotificationSource.ACM)
            {
                return;
            }

            var notificationCodeAcm = (Wlan.WlanNotificationCodeAcm)notifyData.notificationCode;
            switch (notificationCodeAcm)
            {
                case Wlan.WlanNotificationCodeAcm.InterfaceArrival:
                    {
                        CreateWlanInterface();
                        break;
                    }
                case Wlan.WlanNotificationCodeAcm.InterfaceRemoval:
                    {
                        DestroyWlanInterface();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        #endregion

        #region "Events"

        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> SignalStrengthChanged;

        #endregion

        public bool Running
        {
            get
            {
                return this.running;
            }
        }

        public SignalQuality SignalQuality
        {
            get
            {
                return signalQuality;
            }
        }

        /// <summary>
        /// The ratings are strict thresholds on the 0 to 100 quality. For example, 87 gives
        /// Excellent, 86 gives VeryGood, 55 gives Fair, 39 gives Poor, and 38 or less gives NoSignal.
        /// </summary>
        public SignalQuality GetSignalQuality(UInt32 quality)
        {
            if (quality > 86)
            {
                return SignalQuality.Excellent;
            }

            if (quality > 70)
            {
                return SignalQuality.VeryGood;
            }

            if (quality > 54)
            {
                return SignalQuality.Fair;
            }

            if (quality > 38)
            {
                return SignalQuality.Poor;
            }

            return SignalQuality.NoSignal;
        }

        public void Start()
        {
            // A second Start while running does nothing.
            if (!this.running)
            {
                lock (this.networkLock)
                {
                    // Reads the rating synchronously so subscribers get an initial value before
                    // the thread's first pass; without it the first report could lag by up to one
                    // interval.
                    if (this.wlanInterface != null
                        && this.wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                    {
                        this.signalQuality = GetSignalQuality(
                            this.wlanInterface.CurrentConnection.wlanAssociationAttributes.wlanSignalQuality);

                        OnSignalStrengthChanged(new GenericEventArgs<WlanClient.WlanInterface>(this.wlanInterface));
                    }
                }

                // running must be true before the thread starts, or its loop would exit on the
                // first check; Reset clears the signal left by an earlier Stop.
                this.running = true;
                this.exitThreadEvent.Reset();

                this.thread = new Thread(MonitorSignalStrengthThread);
                // A background thread does not keep the process alive if Stop is never called.
                this.thread.IsBackground = true;
                this.thread.Name = "Monitor Wireless Signal Strength Thread";
                this.thread.Start();
            }
        }

        public void Stop()
        {
            if (this.running)
            {
                // Clearing running and then setting the event wakes the sleeping thread, which
                // then sees running false and leaves the loop. Join blocks until the current pass
                // finishes, including any handlers it is running.
                this.running = false;
                this.exitThreadEvent.Set();

                this.thread.Join();
                this.thread = null;
            }
        }
    }
}
