/*
 * Signature that handlers of generic message events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void GenericMessageReceivedEventHandler(object sender, GenericMessageReceivedEventArgs e);
}
