/*
 * Signature that handlers of gauge message events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void GaugeMessageReceivedEventHandler(object sender, GaugeMessageReceivedEventArgs e);
}
