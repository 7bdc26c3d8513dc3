/*
 * Signature that handlers of data input message events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void DataInputMessageReceivedEventHandler(object sender, DataInputMessageReceivedEventArgs e);
}
