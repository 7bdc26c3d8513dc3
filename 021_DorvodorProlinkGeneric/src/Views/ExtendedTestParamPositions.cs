namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// Positions of a view command's values in the fields that follow the command id: text and
    /// flag commands carry one value, SetProgressBar carries maximum, minimum and current value.
    /// </summary>
    public enum ExtendedTestParamPositions
    {
        SetStr = 0,
        ButtonStatus = 0,
        MaximumValue = 0,
        MinimumValue = 1,
        CurrentValue = 2,
    }
}
