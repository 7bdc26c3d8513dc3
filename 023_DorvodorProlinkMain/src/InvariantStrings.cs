/*
 * Returns fixed text constants: two fault-code label prefixes, one ending in a colon, and the VIN
 * lookup-type name that the lookup presenter compares against the view's selection.
 */
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Infrastructure;

namespace Dorvodor.Prolink.Main
{
    internal static class InvariantStrings
    {
        public static string RepairConnectFaultCodeDescriptor1
        {
            get { return "FAULT CODE "; }
        }

        public static string RepairConnectFaultCodeDescriptor2
        {
            get { return "FAULT CODE: "; }
        }

        public static string Vin
        {
            get { return "VIN"; }
        }
    }
}
