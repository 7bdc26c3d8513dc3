namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// States of the vehicle connection.
    /// </summary>
    public enum ConnectionType
    {
        Connected,
        Connecting,
        Disconnected,
        Disconnecting
    }
}
