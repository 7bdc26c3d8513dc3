namespace Dorvodor.Presenter.Generic.Entities
{
    public enum PasswordState
    {
        Default,
        Entered,
        Ask,
        Incorrect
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
