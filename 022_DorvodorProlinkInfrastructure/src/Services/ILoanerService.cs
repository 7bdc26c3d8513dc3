/*
 * Contract for loaner devices: expiration date, days remaining, an expired flag, a change event
 * and timeout renewal.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ILoanerService
    {
        event EventHandler Changed;

        DateTime ExpirationDate { get; }
        Boolean IsExpired { get; }
        Boolean IsLoaner { get; }

        Int32 DaysRemaining { get; }

        void RenewTimeoutPeriod();
        void Start();
        void Stop();
    }
}
