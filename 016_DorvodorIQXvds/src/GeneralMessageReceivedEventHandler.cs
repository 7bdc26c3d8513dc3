/*
 * Signature that handlers of general message events must match.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void GeneralMessageReceivedEventHandler(object sender, GeneralMessageReceivedEventArgs e);
}
