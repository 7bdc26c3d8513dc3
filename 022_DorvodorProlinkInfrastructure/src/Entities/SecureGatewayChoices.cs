/*
 * Flags for gateway prompt choices; Okay and Retry alias Continue and TryAgain, so Cancel | Retry
 * is 5.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    [Flags]
    public enum SecureGatewayChoices
    {
        None = 0,
        Cancel = 1,
        Continue = 2,
        TryAgain = 4,
        Okay = Continue,
        Retry = TryAgain
    }
}
