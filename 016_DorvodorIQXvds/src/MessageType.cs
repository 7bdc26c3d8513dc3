/*
 * Marks a message as carrying a datapoint, a fault code, or nothing.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum MessageType : int
    {
        None = 0,
        Datapoint = 1,
        FaultCode = 2,
    }
}
