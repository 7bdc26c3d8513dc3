/*
 * Two delegate signatures for tab control events, one plain and one cancelable.
 */
namespace Dorvodor.Prolink.Controls
{
    public delegate void ProlinkTabControlEventHandler(object sender, ProlinkTabControlEventArgs e);
    public delegate void ProlinkTabControlCancelEventHandler(object sender, ProlinkTabControlCancelEventArgs e);
}
