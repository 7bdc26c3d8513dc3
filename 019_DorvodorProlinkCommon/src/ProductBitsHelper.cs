using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Reads the product bits of the device's activation code.
    /// </summary>
    public static class ProductBitsHelper
    {
        public static bool IsLoaner
        {
            get { return IsSet(ProductBits.IsLoaner); }
        }

        public static bool IsMilitaryKit
        {
            get { return IsSet(ProductBits.IsMilitaryKit); }
        }

        private static bool IsSet(ProductBits bit)
        {
            // Each ProductBits value is a bit position, not a mask: position 3 tests mask 8 (1 <<
            // 3).
            return (ActivationCodeManager.ProductBits & (1 << (int)bit)) != 0;
        }
    }
}
