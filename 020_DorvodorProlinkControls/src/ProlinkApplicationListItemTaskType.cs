namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    public enum ProlinkApplicationListItemTaskType
    {
        None, Indeterminate, Determinate, Success, Failure,
        // Shows the task text alone, no indicator.
        Text,
        // A queued task: no indicator either.
        Cancel,
        // Names the callers also use for the indicators above.
        Busy = Indeterminate,
        PinWheel = Indeterminate,
        ProgressBar = Determinate,
        Pause = Determinate,
        Error = Failure,
        Retry = Failure
    }
}
