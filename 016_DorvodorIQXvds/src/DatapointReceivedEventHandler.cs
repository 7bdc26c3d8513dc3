/*
 * Signature that handlers of datapoint events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void DatapointReceivedEventHandler(object sender, DatapointReceivedEventArgs e);
}
