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
        ,
        // Names the callers use. Evalualtion is the spelling 026 uses for Evaluation; the code gives
        // no values for the others.
        Evalualtion = Evaluation,
        NotRegistered = 3,
        Unregistered = NotRegistered,
        SingleBuyUse = 4,
        Unknown = 5,
    }
}
