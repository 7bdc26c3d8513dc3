/*
 * Checks and repairs 17-character vehicle identification numbers using a weighted check-digit sum.
 * CheckIsValid and CalculateVinCheckDigit share one pipeline. ConvertVinCharsTo turns each
 * character into a number, AddWeightsToVinPositions multiplies each number by its position's
 * weight, and GetCheckDigitFromWeighedValues reduces the sum modulo 11, with 10 written as 'X'.
 * The tables and regexes are built once in the static constructor and are only read afterwards.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// VIN validator to validate a provided vin
    /// </summary>
    public class VinValidator
    {
        /// <summary>
        /// One weight per VIN position, indexed 0 to 16; position 8 has weight 0, so the check
        /// digit itself never affects the sum.
        /// </summary>
        private static readonly List<byte> VinWeights;
        /// <summary>
        /// Letter values for the weighted sum; I, O and Q have no entry, and lookups are
        /// case-sensitive, so callers upper-case the VIN first.
        /// </summary>
        private static readonly Dictionary<char, byte> VinNumberValues;
        private static readonly Regex VinRegex;
        private static readonly Regex CheckDigitRegex;

        /// <summary>
        /// ContainsInvalidCharacters and Invalid are aliases that share the underlying values of
        /// InvalidCharacters and InvalidCheckDigit.
        /// </summary>
        public enum VinCheckStatus
        { 
            None,
            Valid,
            Empty,
            TooShort,
            TooLong,
            InvalidCharacters,
            InvalidCheckDigit,
            ContainsInvalidCharacters = InvalidCharacters,
            Invalid = InvalidCheckDigit
        }
        static VinValidator()
        {
            VinWeights = new List<byte>
                    {
                        8,
                        7,
                        6,
                        5,
                        4,
                        3,
                        2,
                        10,
                        0,
                        9,
                        8,
                        7,
                        6,
                        5,
                        4,
                        3,
                        2
                    };

            VinNumberValues = new Dictionary<char, byte>
                            {
                                {'A', 1},
                                {'B', 2},
                                {'C', 3},
                                {'D', 4},
                                {'E', 5},
                                {'F', 6},
                                {'G', 7},
                                {'H', 8},
                                {'J', 1},
                                {'K', 2},
                                {'L', 3},
                                {'M', 4},
                                {'N', 5},
                                {'P', 7},
                                {'R', 9},
                                {'S', 2},
                                {'T', 3},
                                {'U', 4},
                                {'V', 5},
                                {'W', 6},
                                {'X', 7},
                                {'Y', 8},
                                {'Z', 9}
                            };

            // Accepts one or more characters in upper or lower case, excluding I, O and Q; length
            // is checked separately.
            VinRegex = new Regex("^[a-h,j-n,p,r-z,A-H,J-N,P,R-Z,0-9]+$");

            // Applied only to the single character at position 8, so it accepts a digit or an
            // upper-case X.
            CheckDigitRegex = new Regex("[0-9X]$");
        }

        public static string ConvertVin(string vin)
        {
            return CalculateVinCheckDigit(vin);
        }

        /// <summary>
        /// Checks run in this order and the first failure is returned, so a 10-character VIN
        /// containing 'O' reports InvalidCharacters rather than TooShort.
        /// </summary>
        public static VinCheckStatus CheckIsValid(string vin)
        {
            if (string.IsNullOrEmpty(vin) || vin.Length == 0)
            {
                return VinCheckStatus.Empty;
            }
            vin = vin.ToUpper();
            if (!VinRegex.IsMatch(vin))
            {
                return VinCheckStatus.InvalidCharacters;
            }
            if (vin.Length < 17)
            {
                return VinCheckStatus.TooShort;
            }
            if (vin.Length > 17)
            {
                return VinCheckStatus.TooLong;
            }

            // Position 8 is the ninth character; anything other than 0-9 or X fails here, before
            // any arithmetic is done.
            if (!CheckDigitRegex.IsMatch(vin[8].ToString()))
            {
                return VinCheckStatus.InvalidCheckDigit;
            }

            var vinCharArray = vin.ToCharArray();
            var convertedChars = ConvertVinCharsTo(vinCharArray);
            var weighedValues = AddWeightsToVinPositions(convertedChars);
            byte checkDigit = GetCheckDigitFromWeighedValues(weighedValues);
            // Example: a weighted sum of 351 gives 351 % 11 = 10, so the expected character is X;
            // a sum of 100 gives 1.
            var checkDigitString = checkDigit == 10 ? "X" : checkDigit.ToString();
            if (string.Compare(vinCharArray[8].ToString(), checkDigitString) != 0)
            {
                return VinCheckStatus.InvalidCheckDigit;
            }

            return VinCheckStatus.Valid;
        }

        private static string CalculateVinCheckDigit(string vin)
        {
            if (string.IsNullOrEmpty(vin) || vin.Length == 0)
            {
                return string.Empty;
            }
            var vinCharArray = vin.Trim().ToUpper().ToCharArray();

            // Leaves the VIN unchanged when it is not 17 characters long, or when position 8
            // is a digit 0-9; only an X or a non-digit at position 8 gets recalculated.
            if (vinCharArray.Length != 17 || (string.Compare(vinCharArray[8].ToString(), 'X'.ToString()) != 0 && System.Text.RegularExpressions.Regex.IsMatch(vinCharArray[8].ToString(), "^[0-9X]$")))
            {
                return vin.Trim().ToUpper();
            }
            List<byte> convertedChars = ConvertVinCharsTo(vinCharArray);
            List<byte> weighedValues = AddWeightsToVinPositions(convertedChars);
            byte checkDigit = GetCheckDigitFromWeighedValues(weighedValues);


            // Remainders 0 to 9 become their digit character and 10 becomes X, the same mapping
            // that CheckIsValid compares against.
            vinCharArray[8] = checkDigit == 10 ? 'X' : checkDigit.ToString().ToCharArray()[0];

            return new string(vinCharArray).Trim().ToUpper();
        }

        /// <summary>
        /// Sums in an int and returns the remainder modulo 11, which lies between 0 and 10 for a
        /// non-negative sum.
        /// </summary>
        private static byte GetCheckDigitFromWeighedValues(List<byte> convertedChars)
        {
            int product = 0;
            convertedChars.ForEach(weightedChar =>
            {
                product += weightedChar;
            });

            int remainder = product % 11;

            //If remainder = 10  check digit = X (0-9-X)
            return (byte) remainder;
        }

        /// <summary>
        /// Updates the passed list in place and returns that same list. Indexing VinWeights allows
        /// at most 17 entries, which both callers ensure by checking the length first.
        /// </summary>
        private static List<byte> AddWeightsToVinPositions(List<byte> convertedChars)
        {
            var weightedChars = convertedChars;
            for (int i = 0; i < convertedChars.Count; i++)
            {
                weightedChars[i] = (byte)(convertedChars[i] * VinWeights[i]);
            }
            return weightedChars;
        }

        /// <summary>
        /// Characters accepted by ParseHelper.TryParse keep their parsed value. Otherwise position
        /// 8 becomes 0, letters take their table value, and any other character also counts as 0.
        /// </summary>
        private static List<byte> ConvertVinCharsTo(char[] vinCharArray)
        {
            var convertedChars = new List<byte>(17);
            for (int i = 0; i < vinCharArray.Length; i++)
            {
                byte value = 0;
                if (ParseHelper.TryParse(vinCharArray[i].ToString(), out value))
                {
                    convertedChars.Add(value);
                    continue;
                }

                if (i == 8)
                {
                    convertedChars.Add(0);
                    continue;
                }
                if (VinNumberValues.TryGetValue(vinCharArray[i], out value))
                {
                    convertedChars.Add(value);
                    continue;
                }

                convertedChars.Add(0);
            }
            return convertedChars;
        }
    }
}
