namespace Dorvodor.Prolink.Common
{
    using System;

    /// <summary>
    /// Stored loaner record. LastRefresh is the start of the current loan period; MinValue means it
    /// was never started.
    /// </summary>
    public class Loaner
    {
        public Loaner()
        {
            LastRefresh = DateTime.MinValue;
        }

        public DateTime LastRefresh { get; set; }
    }
}
