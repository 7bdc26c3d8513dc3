/*
 * Filter for faults: all of them, only cleared ones, or only uncleared ones.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum FaultType
    {
        All         = 0,
        Cleared     = 1,
        NotCleared  = 2,
    };
}
