/*
 * Fault notification support levels (full, DTC trigger only, none), numbered from 100.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum FaultNotifySupport
    {
        FullSupport         = 100,
        DtcTriggerSupport   = 101,
        NoSupport           = 102,
    }
}
