using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.WinRT
{
    /// <summary>
    /// Barcode common utilities.
    /// </summary>
    public class BarcodeUtils
    {
        /// <summary>
        /// Pattern used to accept a code for the modulus 10 checksum; any code it rejects throws
        /// instead of returning a digit.
        /// </summary>
        private static readonly string reComplianceChar = ResourceStrings.GetString(1721521519);

        /// <summary>
        /// Returns the Australia Post DomesticEParcel 47 checksum 
        /// based of the Australia Post checksum algorithm
        /// </summary>
        /// <param name="code">Code string</param>
        /// <returns>Returns an Integer representing the checksum value</returns>
        public static int GetAustraliaPostDomesticEParcelChecksum(string code)
        {
            // Delegates to the GS1 Code 128 check digit, so the result follows that algorithm
            // rather than a separate one.
            return Gs1Code128Barcode.ComputeCheckDigit(code);
        }

        /// <summary>
        /// Returns the modulus 10 checksum value of a given code.
        /// </summary>
        /// <param name="code">Code to calculate its checksum.</param>
        /// <returns>A checksum digit (0..9)</returns>
        public static int GetModulus10Checksum(string code)
        {
            // A code that fails the pattern never reaches the check digit routine, so non-matching
            // input always throws.
            if (Regex.IsMatch(code, reComplianceChar))
                return BarcodeBase.Gs1CheckDigit(code);
            throw new ArgumentException("The code contains non-numeric characters.");
        }

        /// <summary>
        /// Returns the Australia 4 State FCC Barcode checksum.
        /// </summary>
        /// <param name="code">Code string.</param>
        /// <returns>Returns a string representing the checksum value</returns>
        public static string GetAustraliaPost4StateBarcodeChecksum(string code)
        {
            EncodedBarcode ap4StateBarcode = new EncodedBarcode();

            ap4StateBarcode.Content(code);
            ap4StateBarcode.Build();

            // Build must run before reading check, because the check value is produced during the
            // build.
            return ap4StateBarcode.check;
        }

        /// <summary>
        /// Returns the Code39 checksum value for a given code.
        /// </summary>
        /// <param name="code">The code to be calculated for its checksum.</param>
        /// <returns>An ASCII character performing the modulus 43 checksum.</returns>
        public static string GetCode39Checksum(string code)
        {
            Code39Barcode Code39 = new Code39Barcode();
            // Full ASCII mode is switched on only when the code has a character outside the Code
            // 39 alphabet string; otherwise plain mode is used.
            Code39.ShowText(_IsCode39CheckSumSupported(code));
            Code39.Content(code);
            Code39.Build();
            return Code39.GetCheckCharacter().ToString();
        }

        /// <summary>
        /// Returns the Code93 checksum value for a given code.
        /// </summary>
        /// <param name="code">The code to be calculated for its checksum.</param>
        /// <returns>Two ASCII characters performing the modulus 47 checksums.</returns>
        public static string GetCode93Checksum(string code)
        {
            Code93Barcode Code93 = new Code93Barcode();
            // Uses the same Code 39 alphabet test to pick the mode before building.
            Code93.ShowText(_IsCode39CheckSumSupported(code));
            Code93.Content(code);
            Code93.Build();
            return Code93.ComputeCheckSymbols();
        }

        /// <summary>
        /// Returns true when at least one character is not found in the alphabet string, and false
        /// for an empty string.
        /// </summary>
        private static bool _IsCode39CheckSumSupported(string a)
        {
            string text = ResourceStrings.GetString(1721517310);
            bool compliance;
            compliance = false; string text2 = a;
            for (int i = 0; i < text2.Length; i = i + 1)
            {
                char c = text2[i];
                if (text.IndexOf(c) < 0)
                {
                    compliance = true;
                    break;
                }
            }
            return compliance;
        }
    }
}
