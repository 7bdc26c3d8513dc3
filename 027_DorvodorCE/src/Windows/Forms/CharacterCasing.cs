namespace Dorvodor.CE.Windows.Forms
{
    /// <summary>
    /// Same order as System.Windows.Forms.CharacterCasing; TextBoxEx casts between the two.
    /// </summary>
    public enum CharacterCasing
    {
        Normal,
        Upper,
        Lower,
    }
}
