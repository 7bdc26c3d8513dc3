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
        // Names the callers use. Evalualtion, NotRegistered and Unregistered all name Evaluation, the
        // state of a module that is not registered and runs for its trial uses; the code gives no
        // values for the others.
        Evalualtion = Evaluation,
        NotRegistered = Evaluation,
        Unregistered = Evaluation,
        SingleBuyUse = 4,
        Unknown = 5,
    }
}
