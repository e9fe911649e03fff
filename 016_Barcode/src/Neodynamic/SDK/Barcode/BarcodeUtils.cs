using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Neodynamic.SDK.Barcode;

#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning restore 219

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// This class provides methods for helping to calculate checksums and do extended data validations.
    /// </summary>
    public class BarcodeUtils
    {
        /// <summary>
        /// Read once when the class is first used; GetModulus10Checksum rejects any code that does
        /// not match it.
        /// </summary>
        private static readonly string modulus10Pattern = LocalizedText.bqj(-1709367399);

        /// <summary>
        /// Returns the checksum for Australia Post Customer Parcel Domestic E-Parcel barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <exception cref="BarcodeException">
        ///     Thrown when cannot calculate the cheksum. For example, if the passed code does not have expected length.
        /// </exception>
        /// <returns>4-digit checksum number</returns>
        public static int GetAustraliaPostDomesticEParcelChecksum(string code)
        {
            // No local check here, so length or format problems come from ParseNumericId.
            return Code128Barcode.ParseNumericId(code);
        }


        /// <summary>
        /// Returns the checksum for Modulus 10 barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <exception cref="BarcodeException">
        ///     Thrown when cannot calculate the cheksum. For example, if the passed code does not have expected length.
        /// </exception>
        /// <returns>1-digit checksum number</returns>
        public static int GetModulus10Checksum(string code)
        {
            // A null code throws ArgumentNullException from Regex.IsMatch before the pattern is
            // tried.
            if (Regex.IsMatch(code, modulus10Pattern))
            {
                return BarcodeBase.CalculateModulus10Checksum(code);
            }
            else
            {
                throw new ArgumentException(LocalizedText.bqj(-1709338560));
            }
        }


        /// <summary>
        /// Returns the 4-state checksum for Australia Post 4 State barcode symbology
        /// </summary>
        public static string GetAustraliaPost4StateBarcodeChecksum(string code)
        {
            CheckedIdBarcode a4s = new CheckedIdBarcode();
            a4s.SetText(code);
            a4s.Validate();
            return a4s.CheckDigit;
        }

        /// <summary>
        /// Returns the checksum for Code 39 barcode symbology
        /// </summary>
        public static string GetCode39Checksum(string code)
        {
            Code39Barcode c39 = new Code39Barcode();
            // Full ASCII mode is switched on only when the code holds a character outside the
            // standard set. It is set before the data is passed in.
            c39.SetFullAsciiMode(RequiresExtendedCharset(code));
            c39.SetText(code);
            c39.Validate();
            return c39.ComputeCheckChar().ToString();
        }

        /// <summary>
        /// Returns the checksum for Code 93 barcode symbology
        /// </summary>
        public static string GetCode93Checksum(string code)
        {
            Code93Barcode c93 = new Code93Barcode();
            c93.SetFullAsciiMode(RequiresExtendedCharset(code));
            c93.SetText(code);
            c93.Encode();
            string val = c93.GetCheckCharacters();
            // Only the first matching two-character marker is rewritten; for example "!B7" becomes
            // " (b)7". Values with no marker come back unchanged.
            if (val.StartsWith("!A"))
                return " (a)" + val.Substring(2);
            if (val.StartsWith("!B"))
                return " (b)" + val.Substring(2);
            if (val.StartsWith("!C"))
                return " (c)" + val.Substring(2);
            if (val.StartsWith("!D"))
                return " (d)" + val.Substring(2);
            return val;
        }

        /// <summary>
        /// Returns the PPN5 and PPN8 checksums for Deutsche Post barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <returns>2-digit checksum number</returns>
        public static string GetPpnChecksum(string code)
        {
            // Accepts 8 or 9 digits only. An 8-digit code gets a leading zero, so "12345678" is
            // checked as "012345678". The result is padded to two characters, so 7 comes back as
            // "07".
            if (Regex.IsMatch(code, @"^\d{8,9}$"))
            {
                return BarcodeBase.CalculateMod97Checksum((code.Length == 8) ? ("0" + code) : code).ToString().PadLeft(2, '0');
            }            
            else
            {
                throw new ArgumentException(LocalizedText.bqj(-1709338376));
            }
        }

        /// <summary>
        /// Returns the check digit for Dhl Awb barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <returns>1-digit checksum number</returns>
        public static int GetDhlAwbChecksum(string code)
        {
            // Exactly ten digits; anything else throws ArgumentException.
            if (Regex.IsMatch(code, @"^\d{10}$"))
            {
                return BarcodeBase.CalculateMod7Checksum(code);
            }
            else
            {
                throw new ArgumentException(LocalizedText.bqj(-1709338376));
            }
        }


        /// <summary>
        /// Returns the checksum for Deutsche Post Modulus 11 barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <returns>1-digit checksum number</returns>
        public static int GetDeutschePostModulus11Checksum(string code)
        {
            return BarcodeBase.CalculateMod11Checksum(code);
        }

        /// <summary>
        /// Returns true as soon as one character is missing from the standard set. An empty string
        /// gives false, and a null string throws NullReferenceException.
        /// </summary>
        private static bool RequiresExtendedCharset(string @as)
        {
            string standardChars = LocalizedText.bqj(-1709361189);
            bool flag1 = false;
            string str = @as;
            for (int index = 0; index < str.Length; ++index)
            {
                char ch = str[index];
                if (standardChars.IndexOf(ch) < 0)
                {
                    flag1 = true;
                    break;
                }
            }
            return flag1;
        }


        ///<inheritdoc cref="BarcodeProfessional.GS1DataStrictValidation"/>
        public static void GS1DataStrictValidation(string gs1Data)
        {
            AddOnValidator.ValidateAiSequence(gs1Data);
        }

        /// <summary>
        /// Checks a Vehicle Identification Number: 17 characters from 0-9 and A-Z without I, O and
        /// Q, whose ninth character is the check digit (ISO 3779 / 49 CFR 565: each character's
        /// value times its position weight, summed modulo 11, 10 written as X). Throws
        /// BarcodeException 11000 when the number does not pass.
        /// </summary>
        internal static void VinChecksumValidation(string vin)
        {
            const string letters = "ABCDEFGHJKLMNPRSTUVWXYZ";
            int[] letterValues = { 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 7, 9, 2, 3, 4, 5, 6, 7, 8, 9 };
            int[] weights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };
            if (vin == null || vin.Length != 17)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                char c = vin[i];
                int value;
                if (c >= '0' && c <= '9')
                    value = c - '0';
                else if (letters.IndexOf(c) >= 0)
                    value = letterValues[letters.IndexOf(c)];
                else
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                sum += value * weights[i];
            }
            int check = sum % 11;
            char expected = check == 10 ? 'X' : (char)('0' + check);
            if (vin[8] != expected)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        /// <summary>
        /// Returns the checksum for Code 11 barcode symbology
        /// </summary>
        /// <param name="code">Data to encode</param>
        /// <param name="twoDigitsChecksum">true if two digits checksums should be calculated; Otherwise, false to calculate one digit checksum. Default is false.</param>
        public static string GetCode11Checksum(string code, bool twoDigitsChecksum)
        {
            Code11Symbol c11 = new Code11Symbol();
            // Set before SetText and Encode run, so the number of check digits is fixed when the data is
            // processed.
            c11.UseTwoCheckDigits = twoDigitsChecksum;
            c11.SetText(code);
            c11.Encode();
            return c11.GetCheckDigits().ToString();
        }
    }
}
