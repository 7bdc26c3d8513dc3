namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Short-backed licence state.
    /// </summary>
    public enum RegistrationStatus : short
    {
        Evaluation = 0,
        Registered = 1,
        Dormant = 2
    }
}
