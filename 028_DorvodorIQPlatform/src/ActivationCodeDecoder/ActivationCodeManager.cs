using System;
using System.Text;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// Device identity and activation data. This machine holds no activation data: the device
    /// answers with no serial number, no product and no product key, and no code can be made.
    /// </summary>
    public static class ActivationCodeManager
    {
        public static int SerialNumber
        {
            get { return 0; }
        }

        public static int ProductId
        {
            get { return 0; }
        }

        public static string DeviceProductKey
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Encodes text (e.g. a password) for transport; null stays null.
        /// </summary>
        public static string EncodeData(string data)
        {
            return data == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }
    }
}
