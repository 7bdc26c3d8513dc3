/*
 * Holds fixed, culture-independent display names for an ECU and two Pro-Link products.
 */
namespace Dorvodor.Prolink.Shell
{
    static class InvariantStrings
    {
        public static string Ecu { get { return "ECU"; } }
        public static string ProLinkIq2 { get { return "Pro-Link iQ 2"; } }
        public static string ProLinkUltra { get { return "PRO-LINK® Ultra"; } }
    }
}
