/*
 * Bit flags for a list item's state, combined with bitwise OR; Disabled shares Grayed's bit.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;

    [Flags]
    public enum ListItemStates
    {
        // Fields
        Checked = 8,
        Default = 0x20,
        Focused = 0x10,
        Grayed = 2,
        Disabled = Grayed,
        Selected = 1
    }
}
