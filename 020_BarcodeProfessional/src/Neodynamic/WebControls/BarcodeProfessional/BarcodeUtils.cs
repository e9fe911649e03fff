namespace Neodynamic.WebControls.BarcodeProfessional
{

    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.UI.WebControls;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Provides static functions to calculate specific checksum algorithms.
    /// </summary>
    public class BarcodeUtils
    {
        /// <summary>
        /// An optional leading + or - followed by one or more digits, with no length check. "+123"
        /// and "-45" pass, while "1.5" and "12a" fail. In .NET, \d also matches non-ASCII Unicode
        /// decimal digits. A null code makes Regex.IsMatch throw ArgumentNullException before the
        /// ArgumentException branch is reached.
        /// </summary>
        private static readonly string numericRegExp = @"^(\+|-)?\d+$";

        /// <summary>
        /// Calculates checksum for barcode symbologies using the Australia Post Domestic eParcel - 47 algorithm.
        /// </summary>
        /// <param name="code">Code to calculate checksum for.</param>
        /// <returns>An integer with the checksum value.</returns>
        public static int GetAustraliaPostDomesticEParcelChecksum(string code)
        {
            return Gs1Code128Barcode.DecodeAlphaNumeric(code);
        }

        /// <summary>
        /// Calculates checksum for barcode symbologies using Modulus 10.
        /// </summary>
        /// <param name="code">Code to calculate checksum for. It must be a numeric string of any length.</param>
        /// <returns>An integer with the checksum value.</returns>
        public static int GetModulus10Checksum(string code)
        {
            if (Regex.IsMatch(code, numericRegExp))
            {
                return BarcodeSymbology.ComputeEanCheckDigit(code);
            }
            else
            {
                throw new System.ArgumentException("Invalid Code format: Code must be a numeric string");
            }
        }

        /// <summary>
        /// Calculates checksum for the Australia Post 4-State barcode symbology.
        /// </summary>
        /// <param name="code">String to calculate checksum for. It must be in base32 format or any other string that triggers automatic base32 conversion.</param>
        /// <returns>A string with the checksum character.</returns>
        public static string GetAustraliaPost4StateBarcodeChecksum(string code)
        {
            ValidatedNumericBarcode usps4State = new ValidatedNumericBarcode();
            usps4State.SetValueText(code);
            usps4State.ResetBarCollection();

            return usps4State.humanText;
        }

        /// <summary>
        /// Calculates checksum for barcode symbologies using Code 39.
        /// </summary>
        /// <param name="code">Code to calculate checksum for. It can be a string composed by any combination of numeric, uppercase alphabetic and other special chars (- .  $ / + %).</param>
        /// <returns>A string with the checksum character.</returns>
        public static string GetCode39Checksum(string code)
        {
            DelimitedBarcodeBase code39 = new DelimitedBarcodeBase();
            code39.SetExtendedMode(IsExtended(code));

            code39.SetValueText(code);
            code39.ResetBarCollection();
            return code39.CheckCharacter().ToString();

        }

        /// <summary>
        /// Calculates checksum for barcode symbologies using Code 93.
        /// </summary>
        /// <param name="code">Code to calculate checksum for.</param>
        /// <returns>A string with the checksum characters.</returns>
        public static string GetCode93Checksum(string code)
        {
            Code93Barcode code93 = new Code93Barcode();
            code93.SetExtendedMode(IsExtended(code));

            code93.SetValueText(code);
            code93.ResetBarCollection();
            string chks = code93.GetChecksumText();

            // When chks starts with one of these four characters, its first two characters are
            // replaced by a single ' ', '$', '%' or '/'. The result is then one character shorter.
            // Substring(2) needs chks to be at least two characters long. Any other text is
            // returned unchanged.
            if (chks.StartsWith(Convert.ToChar('\u00E0').ToString()))
                return " " + chks.Substring(2);
            if (chks.StartsWith(Convert.ToChar('\u00E2').ToString()))
                return "$" + chks.Substring(2);
            if (chks.StartsWith(Convert.ToChar('\u00E8').ToString()))
                return "%" + chks.Substring(2);
            if (chks.StartsWith(Convert.ToChar('\u00EA').ToString()))
                return "/" + chks.Substring(2);

            return chks;
        }

        /// <summary>
        /// Calculates checksum for barcode symbologies using PPN checksum algorithm.
        /// </summary>
        /// <param name="code">Code to calculate checksum for. It must be a numeric string with 8 or 9 digits.</param>
        /// <returns>A string with the checksum value.</returns>
        public static string GetPpnChecksum(string code)
        {
            if (Regex.IsMatch(code, numericRegExp))
            {
                // An 8-digit code gets a leading zero so the check always sees 9 digits. Any other
                // length is passed on unchanged. The result is padded to two characters, so
                // "12345678" becomes "012345678" and a check value of 7 is returned as "07".
                int value = BarcodeSymbology.ComputeMod97Check((code.Length == 8 ? "0" + code : code));
                return value.ToString().PadLeft(2, '0');
            }
            else
            {
                throw new System.ArgumentException("Invalid Code format: Code must be a numeric string with 8 or 9 digits");
            }
        }

        /// <summary>
        /// Calculates the DHL AWB checksum for the RM10 symbology
        /// </summary>
        /// <param name="code">Code to calculate checksum for. It must be a numeric string with 10 digits.</param>
        /// <returns>An integer with the checksum value.</returns>
        public static int GetDhlAwbChecksum(string code)
        {
            if (Regex.IsMatch(code, numericRegExp))
            {
                return BarcodeSymbology.ComputeMod7Check(code);
            }
            else
            {
                throw new System.ArgumentException("Invalid Code format: Code must be a numeric string with 10 digits");
            }
        }

        /// <summary>
        /// Calculates the Deutsche Post check digit used in GS1 DataMatrix
        /// </summary>
        /// <param name="code">The data used to calculate the check digit</param>
        /// <returns>An integer with the check digit value</returns>
        public static int GetDeutschePostModulus11Checksum(string code)
        {
            return BarcodeSymbology.ComputeModulo11Check(code);
        }

        /// <summary>
        /// Returns true at the first character not found in validChars. It returns false for an
        /// empty code or one made only of those characters.
        /// </summary>
        private static bool IsExtended(string code)
        {
            string validChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 -.$/+%";
            bool res = false;

            foreach (var ch in code)
                if (validChars.IndexOf(ch) < 0)
                {
                    res = true;
                    break;
                }
            return res;
        }

        /// <summary>
        /// GS1 Data Strict Validation util function.
        /// </summary>
        /// <param name="gs1Data">The GS1 data to check if it meets GS1 standards.</param>
        public static void GS1DataStrictValidation(string gs1Data)
        {
            Code128Barcode2.ValidateEncodedData(gs1Data);
        }

        /// <summary>
        /// Computes checksum for the Code 11 symbology.
        /// </summary>
        /// <param name="code">A string with the input data to compute its checksum</param>
        /// <param name="twoDigitsChecksum">Whether to compute a singe or a two digits checksum</param>
        public static string GetCode11Checksum(string code, bool twoDigitsChecksum)
        {
            Code11Barcode code11 = new Code11Barcode();
            code11.AddCheckDigits = twoDigitsChecksum;
            code11.SetValueText(code);
            code11.ResetBarCollection();

            // With AddCheckDigits false, the value is built from the same data as when it is true,
            // but with a single check digit.
            return code11.BuildWithCheckDigits().ToString();
        }

        /// <summary>
        /// Checks a Vehicle Identification Number (ISO 3779, North American check digit): 17
        /// characters without I, O and Q, whose ninth character is the check digit (0-9 or X) of
        /// the weighted sum of the transliterated characters modulo 11. Throws error 11000 when
        /// the number does not meet these rules.
        /// </summary>
        internal static void VinChecksumValidation(string vin)
        {
            const string values = "0123456789.ABCDEFGH..JKLMN.P.R..STUVWXYZ";
            const string transliteration = "0123456789.12345678..12345.7.9..23456789";
            int[] weights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };
            if (vin == null || vin.Length != 17)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                int index = values.IndexOf(vin[i]);
                if (index < 0 || vin[i] == '.')
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                sum += (transliteration[index] - '0') * weights[i];
            }
            int check = sum % 11;
            if (vin[8] != (check == 10 ? 'X' : (char)('0' + check)))
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

    }
}
