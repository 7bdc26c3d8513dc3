/*
 * Builds a six-digit numeric string from a cryptographic random source, drawing one unbiased digit
 * per accepted byte.
 */
using System.Security.Cryptography;

namespace MIMELOR.Activation
{
    public class M1CodeGenerator
    {
        private const int PinLength = 6;

        public static string GeneratePin()
        {
            using (var random = new RNGCryptoServiceProvider())
            {
                int i = 0;
                var sb = new System.Text.StringBuilder(PinLength);
                do
                {
                    sb.Append(NextDigit(random));
                    i++;
                } while (i < PinLength);
                // Returned as text, so leading zeros are kept.
                return sb.ToString();
            }
        }

        private static int NextDigit(RandomNumberGenerator random)
        {
            var buffer = new byte[1];
            do
            {
                random.GetBytes(buffer);
            } while (buffer[0] >= 250);
            // Rejecting bytes 250 to 255 leaves 0 to 249, exactly 25 runs of ten, so each digit is
            // equally likely; 247 gives 7.
            return buffer[0] % 10;
        }
    }
}
