/*
 * Two delegate signatures for side-tab control events, one plain and one cancelable.
 */
namespace Dorvodor.Prolink.Controls
{
    public delegate void SideTabControlEventHandler(object sender, SideTabControlEventArgs e);
    public delegate void SideTabControlCancelEventHandler(object sender, SideTabControlCancelEventArgs e);
}
