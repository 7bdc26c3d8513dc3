/*
 * Declares four event-handler delegate signatures, each taking an object sender and its own
 * drawing event-args type, for list column headers, keys, list items and list sub-items.
 */
namespace Dorvodor.Prolink.Controls
{
    using System.Windows;
    using System.Windows.Forms;

    // delegates
    public delegate void DrawListColumnHeaderEventHandler(object sender, DrawListColumnHeaderEventArgs e);
    public delegate void DrawKeyEventHandler(object sender, DrawKeyEventArgs e);
    public delegate void DrawListItemEventHandler(object sender, DrawListItemEventArgs e);
    public delegate void DrawListSubItemEventHandler(object sender, DrawListSubItemEventArgs e);
}
