namespace Dorvodor.Presenter.Generic.Entities
{
    public enum PasswordState
    {
        Default,
        Entered,
        Ask,
        Incorrect,
        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the member above whose meaning it shares.
        ReadyForEdit = Ask,
        Changed = Ask,
        PasswordEntered = Entered,
        PasswordIncorrect = Incorrect,
        Invalid = Incorrect,
    }

    /// <summary>
    /// None means the timer is left as it is.
    /// </summary>
    public enum TimerSetting
    {
        None,
        StartTimer,
        StopTimer
    }

    public enum TimerCounterSetting
    {
        CountUp,
        CountDown
    }
}
