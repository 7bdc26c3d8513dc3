/*
 * Declares six event-handler delegate signatures, each pairing an object sender with one specific
 * event-args type, for field changes, file items, scrolling, list column clicks, list items and
 * list item selection changes.
 */
namespace Dorvodor.Prolink.Controls
{
    using System.Windows;
    using System.Windows.Forms;

    public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs e);
    public delegate void FileItemEventHandler(object sender, FileItemEventArgs e);
    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
    public delegate void ListColumnClickEventHandler(object sender, ListColumnClickEventArgs e);
    public delegate void ListItemEventHandler(object sender, ListItemEventArgs e);
    public delegate void ListItemSelectionChangedEventHandler(object sender, ListItemSelectionChangedEventArgs e);
}
