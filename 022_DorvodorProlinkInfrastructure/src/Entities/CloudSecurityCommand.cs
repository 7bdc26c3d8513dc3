/*
 * Enumerates four cloud security commands, numbered 0 to 3 in declaration order.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public enum CloudSecurityCommand
    {
        IsRequired,
        TunnelStatus,
        UnlockKey,
        Abort
    }
}
