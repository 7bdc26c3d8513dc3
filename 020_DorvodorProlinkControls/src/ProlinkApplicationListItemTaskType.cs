namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    public enum ProlinkApplicationListItemTaskType
    {
        None, Indeterminate, Determinate, Success, Failure
    }
}
