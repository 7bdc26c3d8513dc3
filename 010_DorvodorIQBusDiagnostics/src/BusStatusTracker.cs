using System;

namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Describes the various status for the bus.
    /// </summary>
    public enum BusStatus
    {
        /// <summary>
        /// None is never passed to the status callback in this file.
        /// </summary>
        None,
        NotStarted,
        Off = NotStarted,
        Checking,
        Idle,
        Active,
        Stopped
    }

    /// <summary>
    /// Keeps track of the current status of the bus, checking, active, idle or stopped.
    /// </summary>
    public class BusStatusTracker
    {
        #region Private fields

        /// <summary>
        /// Time interval, in milliseconds.
        /// </summary>
        private const int BusIdleTimeout = 1000;

        /// <summary>
        /// Method that is called to show the bus status.
        /// </summary>
        private readonly Action<BusStatus> showBusStatus;

        /// <summary>
        /// A tick count of when bus messages were last received.
        /// </summary>
        private volatile int activeTickCount;

        /// <summary>
        /// A tick count of when the bus checking last occurred.
        /// No messages were received when the bus checking occurred.
        /// </summary>
        private volatile int checkingTickCount;

        /// <summary>
        /// Object used to lock some other thread out.
        /// </summary>
        private object threadLock = new object();

        #endregion

        #region Public method(s)

        /// <summary>
        /// Constructs a BusStatusTracker object and shows the bus as not started.
        /// </summary>
        /// <param name="showBusStatus">Method that is called to show the bus status.</param>
        public BusStatusTracker(Action<BusStatus> showBusStatus)
        {
            // The callback is invoked right away during construction, so it must already be able
            // to run when the tracker is created.
            this.showBusStatus = showBusStatus;

            // Ensure that the status is not started
            showBusStatus(BusStatus.NotStarted);
        }

        /// <summary>
        /// Reset the tick counts and show the bus status as stopped.
        /// </summary>
        public void Reset()
        {
            // Lock out any other thread
            lock (threadLock)
            {
                // Reset the tick counts
                activeTickCount = 0;
                // A zero tick count means "not set" for both fields. A real Environment.TickCount
                // of exactly 0 would be read the same way.
                checkingTickCount = 0;
            }

            // Set the bus status to stopped.
            showBusStatus(BusStatus.Stopped);
        }

        /// <summary>
        /// Change the bus status to Checking.
        /// </summary>
        public void Start()
        {
            // The tick counts are not changed here, so the idle timing still depends on earlier
            // state until Reset is called.
            showBusStatus(BusStatus.Checking);
        }

        /// <summary>
        /// Test the rate of messages received to determine the bus status.
        /// </summary>
        /// <param name="messageCount">The number of messages received.</param>
        public void TestBusStatus(int messageCount)
        {
            // Lock out any other thread
            lock (threadLock)
            {
                // Determine if messages have been received
                if (messageCount > 0)
                {
                    // Any message seen in a test cycle marks the bus Active and restarts the idle
                    // timer.
                    ShowBusStatusActive();
                }
                else if (activeTickCount == 0)
                {
                    // A tick count of when the messages were last received has not been set.
                    TestBusStatusChecking();
                }
                else
                {
                    // A tick count of when the messages were last received has been set.
                    TestBusStatusActive();
                }
            }
        }

        /// <summary>
        /// Show the bus status as Active.
        /// </summary>
        private void ShowBusStatusActive()
        {
            // Set the tick count
            SetActiveCount();

            // Notify the Active bus status
            showBusStatus(BusStatus.Active);
        }

        /// <summary>
        /// Test the bus status. The checking timeout must be exceeded before showing the status as idle.
        /// </summary>
        private void TestBusStatusChecking()
        {
            // Determine if the checking tick count has been set
            if (checkingTickCount == 0)
            {
                // Remember when the checking started
                SetCheckingCount();

                // Show the bus status as checking
                showBusStatus(BusStatus.Checking);
            }
            else if (Environment.TickCount - checkingTickCount >= BusIdleTimeout)
            {
                // Show the bus status as idle
                showBusStatus(BusStatus.Idle);
            }
        }

        /// <summary>
        /// Test the bus status.
        /// </summary>
        private void TestBusStatusActive()
        {
            // Test the elapsed time after the tick count has been set
            if (Environment.TickCount - activeTickCount >= BusIdleTimeout)
            {
                // Show the bus status is idle
                showBusStatus(BusStatus.Idle);
            }
        }

        /// <summary>
        /// Set the active count
        /// </summary>
        private void SetActiveCount()
        {
            // Lock out any other thread
            lock (threadLock)
            {
                // Remember when messages were received
                activeTickCount = Environment.TickCount;
            }
        }

        /// <summary>
        /// Set the checking count.
        /// </summary>
        private void SetCheckingCount()
        {
            // This is called only from inside TestBusStatus's lock, so it takes no lock of its
            // own.
            checkingTickCount = Environment.TickCount;
        }
        #endregion
    }
}
