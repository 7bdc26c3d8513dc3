using System;
using System.Diagnostics;
using System.Threading;

namespace Dorvodor.Prolink.Infrastructure.ExtensionMethods
{
    /// <summary>
    /// Watches the system clock and raises DateTimeUpdated when it is set, so that times saved
    /// before the change can be shifted by Offset. A change is a difference of more than
    /// Tolerance between the clock and the time elapsed on a monotonic timer.
    /// </summary>
    public sealed class DateTimeTracker
    {
        private static readonly TimeSpan Tolerance = TimeSpan.FromSeconds(5);
        private const int CheckInterval = 2000;

        private static readonly DateTimeTracker instance = new DateTimeTracker();

        private readonly object lockObject = new object();
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();
        private readonly Timer timer;
        private DateTime lastNow;
        private TimeSpan lastElapsed;

        private DateTimeTracker()
        {
            lastNow = DateTime.Now;
            lastElapsed = stopwatch.Elapsed;
            timer = new Timer(state => Check(), null, CheckInterval, CheckInterval);
        }

        public static DateTimeTracker Instance
        {
            get { return instance; }
        }

        public event EventHandler DateTimeUpdated;

        /// <summary>
        /// How far the clock was moved by the last change; negative when it was set back.
        /// </summary>
        public TimeSpan Offset { get; private set; }

        private void Check()
        {
            EventHandler handler = null;
            lock (lockObject)
            {
                DateTime now = DateTime.Now;
                TimeSpan elapsed = stopwatch.Elapsed;
                TimeSpan offset = (now - lastNow) - (elapsed - lastElapsed);
                lastNow = now;
                lastElapsed = elapsed;
                if (offset.Duration() > Tolerance)
                {
                    Offset = offset;
                    handler = DateTimeUpdated;
                }
            }

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
