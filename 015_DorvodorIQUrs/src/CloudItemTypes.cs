namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// String constants that are passed as the itemType argument of GetCloudItems; the value must
    /// match what the service expects exactly.
    /// </summary>
    public static class CloudItemTypes
    {
        /// <summary>
        /// Items of Edge Help Videos. ProductId is a X-Y-Z version number in ProductKeyInt.
        /// </summary>
        public const string EdgeHelpVideo = "EdgeHelpVideo";

        /// <summary>
        /// Items of Ultra Help Videos. ProductId is a X-Y-Z version number in ProductKeyInt.
        /// </summary>
        public const string UltraHelpVideo = "UltraHelpVideo";
    }
}
