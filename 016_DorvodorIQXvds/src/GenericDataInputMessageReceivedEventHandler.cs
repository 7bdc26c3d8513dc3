/*
 * Signature that handlers of generic data input message events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void GenericDataInputMessageReceivedEventHandler(object sender, GenericDataInputMessageReceivedEventArgs e);
}
