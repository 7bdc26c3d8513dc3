namespace Dorvodor.CE.Windows.Forms.VisualStyles
{
    /// <summary>
    /// The look of a check box; the values are those of the desktop CheckBoxState.
    /// </summary>
    public enum CheckBoxState
    {
        UncheckedNormal = 1,
        UncheckedDisabled = 4,
        CheckedNormal = 5,
        CheckedDisabled = 8,
    }
}
