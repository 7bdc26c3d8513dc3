namespace Dorvodor.CE.Windows.Forms
{
    using System;

    /// <summary>
    /// Inactive and Pushed equal the System.Windows.Forms.ButtonState values, so casts keep
    /// meaning.
    /// </summary>
    [Flags]
    public enum ButtonState
    {
        Normal = 0,
        Inactive = 0x100,
        Pushed = 0x200,
    }
}
