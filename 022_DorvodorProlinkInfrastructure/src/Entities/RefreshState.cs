namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// States of a refresh; None means no refresh has run yet.
    /// </summary>
    public enum RefreshState
    {
        None,
        Refreshing,
        Refreshed,
        Failed,
        // Previous data is still in use after a refresh that did not complete.
        Stale,

        // The callers name the same states differently.
        Idle = None,
        Undefined = None,
        Busy = Refreshing,
        Running = Refreshing,
        InProgress = Refreshing,
        Success = Refreshed,
        Succeeded = Refreshed,
        Complete = Refreshed,
        Loaded = Refreshed,
        Fresh = Refreshed,
        New = Refreshed,
        NewDeviceResponse = Refreshed,
        Fail = Failed,
        Failure = Failed,
        Error = Failed,
        Expired = Failed
    }
}
