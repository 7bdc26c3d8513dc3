/*
 * Signature that handlers of power notification events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void PowerNotificationReceivedEventHandler(object sender, PowerNotificationReceivedEventArgs e);
}
