/*
 * Signature that handlers of connection status events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void ConnectionStatusReceivedEventHandler(object sender, ConnectionStatusReceivedEventArgs e);
}
