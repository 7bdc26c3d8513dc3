/*
 * Signature that handlers of fault code events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void FaultCodeReceivedEventHandler(object sender, FaultCodeReceivedEventArgs e);
}
