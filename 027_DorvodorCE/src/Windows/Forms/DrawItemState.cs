namespace Dorvodor.CE.Windows.Forms
{
    using System;

    /// <summary>
    /// Values equal those of System.Windows.Forms.DrawItemState, so casts between them keep
    /// meaning.
    /// </summary>
    [Flags]
    public enum DrawItemState
    {
        None = 0,
        Selected = 0x1,
        Disabled = 0x4,
        Checked = 0x8,
        Focus = 0x10,
    }
}
