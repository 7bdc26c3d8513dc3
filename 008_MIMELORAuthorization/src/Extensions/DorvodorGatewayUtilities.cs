namespace MIMELOR.Authorization.Extensions
{
    /// <summary>
    /// Commands sent, as the first gateway parameter, to the vehicle interface's secure-gateway
    /// tunnel.
    /// </summary>
    public static class DorvodorGatewayUtilities
    {
        public enum IssCommand : uint
        {
            _IDENTIFY_GATEWAY = 1,
            _GENERATE_CHALLENGE_RESPONSE = 2,
            _UNLOCK_GATEWAY = 3
        }
    }
}
