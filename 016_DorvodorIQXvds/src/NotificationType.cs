/*
 * NewValue is 0, so HasFlag(NewValue) is always true.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    [Flags]
    public enum NotificationType : int
    {
        NewValue = 0,
        ChangedValue = 1,
        ErrorValue = 2,
        ForceNotify = 4
    }
}
