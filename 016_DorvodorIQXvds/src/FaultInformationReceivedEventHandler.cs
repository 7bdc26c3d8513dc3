/*
 * Signature that handlers of fault information events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void FaultInformationReceivedEventHandler(object sender, FaultInformationReceivedEventArgs e);
}
