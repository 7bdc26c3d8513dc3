/*
 * Two codes at the top of the int range: int.MaxValue and the value just below it.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum XvdsTime : int
    {
        CurrentTime = 0x7FFFFFFF,
        NextTime = 0x7FFFFFFE
    }
}
