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
        Failed
    }
}
