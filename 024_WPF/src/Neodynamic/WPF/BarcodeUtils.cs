/*
 * Static helpers that compute check digits for several symbologies, either by calling a checksum
 * routine directly or by building an encoder object. With an encoder, each method hands it the
 * text, calls ResetElements and then reads the result. Some methods first require the input to be
 * all digits and throw ArgumentException otherwise. VinChecksumValidation and
 * GS1DataStrictValidation return nothing and report a bad value by throwing. No state is shared
 * between calls, since each call creates its own encoder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Neodynamic.WPF
{
    public class BarcodeUtils
    {

		/// <summary>
		/// Matches one or more ASCII digits, so an empty string fails. In .NET, $ also matches
		/// before a final newline, so "123\n" passes.
		/// </summary>
		const string _validBarcodeCharacters = @"^[0-9]+$";

		/// <summary>
		/// Passes the code straight to Code128Numeric.ComputeCheckDigit, so the -1 start value is
		/// always overwritten.
		/// </summary>
		public static int GetAustraliaPostDomesticEParcelChecksum(string code)
		{
			int checksum = -1;

			//determine checksum
			checksum = Code128Numeric.ComputeCheckDigit(code);

			return checksum;
		}


		/// <summary>
		/// Computes the EAN-style check digit for an all-digit code. Any other input, including an
		/// empty string, throws ArgumentException with a cached message, and a null code makes
		/// Regex.IsMatch throw.
		/// </summary>
		public static int GetModulus10Checksum(string code)
		{
			int checksum = -1;

			// The flag is true only when the code matches the digit pattern, and that is the
			// branch that computes the checksum.
			bool containsInvalidChars = System.Text.RegularExpressions.Regex.IsMatch(code, _validBarcodeCharacters);
			if (containsInvalidChars)
			{
				checksum = BarcodeSymbology.ComputeEanChecksum(code);
			}
			else
			{
				throw new ArgumentException(StringTable.GetCachedString(-809562155));
			}
	
			return checksum;

		}


		/// <summary>
		/// Uses the same order as the other encoder-based helpers: SetText, then ResetElements,
		/// then the result is read.
		/// </summary>
		public static string GetAustraliaPost4StateBarcodeChecksum(string code)
		{
			var ChecksumObj = new CheckDigitBarcode();
			ChecksumObj.SetText(code);
			ChecksumObj.ResetElements();
			return ChecksumObj.CheckDigits;
		}


        /// <summary>
        /// Extended mode is switched on when any character lies outside the 43-character Code 39
        /// set, so a lower-case letter, for example, turns it on. The single check character is
        /// returned as a one-character string.
        /// </summary>
        public static string GetCode39Checksum(string code)
        {
            Code39Encoder checksumObj = new Code39Encoder();

            checksumObj.SetExtendedMode(ContainsInvalidCode39Chars(code));

            checksumObj.SetText(code);
            checksumObj.ResetElements();
            char checksumChar = checksumObj.ComputeChecksum();

            return checksumChar.ToString();
        }

        public static string GetCode93Checksum(string code)
        {
            Code93Barcode checksumObj = new Code93Barcode();

            // Full ASCII mode follows the same Code 39 character test used by GetCode39Checksum.
            checksumObj.SetFullAsciiMode(ContainsInvalidCode39Chars(code));
            
            checksumObj.SetText(code);
            checksumObj.ResetElements();
            string cs = checksumObj.ComputeCheckDigits();

            // If the check digits start with one of four cached prefixes, the first two characters
            // are dropped and the matching cached replacement is put in front. Otherwise the value
            // is returned unchanged.
            if (cs.StartsWith(StringTable.GetCachedString(-809530848)))
                return StringTable.GetCachedString(-809519349) + cs.Substring(2);
            if (cs.StartsWith(StringTable.GetCachedString(-809530822)))
                return StringTable.GetCachedString(-809519341) + cs.Substring(2);
            if (cs.StartsWith(StringTable.GetCachedString(-809530868)))
                return StringTable.GetCachedString(-809519147) + cs.Substring(2);
            if (cs.StartsWith(StringTable.GetCachedString(-809530650)))
                return StringTable.GetCachedString(-809519162) + cs.Substring(2);

            return cs;
        }

		/// <summary>
		/// The code must be all digits. An eight-digit code gets a leading zero before the mod-97
		/// step, and the result is padded to two digits, so a result of 7 becomes "07".
		/// </summary>
		public static string GetPpnChecksum(string code)
		{
			string checksum;

			bool containsInvalidChars = System.Text.RegularExpressions.Regex.IsMatch(code, _validBarcodeCharacters);
			if (containsInvalidChars)
			{
                checksum = BarcodeSymbology.ComputeMod97Checksum(code.Length == 8 ? "0" + code : code).ToString().PadLeft(2, '0');
			}
			else
			{
				throw new ArgumentException(StringTable.GetCachedString(-809562515));
			}

			return checksum;
		}

		/// <summary>
		/// Computes a mod-7 check for an all-digit code. It uses the same digit pattern, written
		/// inline, and the same cached error message as GetPpnChecksum.
		/// </summary>
		public static int GetDhlAwbChecksum(string code)
		{
			int checksum = -1;

			bool containsInvalidChars = System.Text.RegularExpressions.Regex.IsMatch(code, @"^[0-9]+$");
			if (containsInvalidChars)
			{
				checksum = BarcodeSymbology.ComputeMod7Checksum(code);

			}
			else
			{
				throw new ArgumentException(StringTable.GetCachedString(-809562515));
			}

			return checksum;

		}


		/// <summary>
		/// No input check happens here, so the outcome for empty or non-digit input depends on
		/// ComputeMod11Checksum.
		/// </summary>
		public static int GetDeutschePostModulus11Checksum(string code)
		{
			int checksum = -1;
			checksum = BarcodeSymbology.ComputeMod11Checksum(code);
			return checksum;
		}

		/// <summary>
		/// Returns true at the first character missing from the Code 39 set, and an empty string
		/// returns false. The test is case-sensitive, so 'a' counts as outside the set.
		/// </summary>
		private static bool ContainsInvalidCode39Chars(string code)
		{
			const string validCode39Chars = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 -.$/+%";
			bool invalidChars = false;

			foreach (var c in code)
			{
				if (validCode39Chars.IndexOf(c) < 0)
				{
					invalidChars = true;
					break;
				}
			}

			return invalidChars;
		}



		/// <summary>
		/// Checks a 17-character VIN: its ninth character must be the check character of ISO 3779
		/// (transliterated values times the position weights, modulo 11, 10 written as X).
		/// </summary>
		internal static void VinChecksumValidation(string vin)
		{
			// I, O and Q are absent from this list, so they fail the lookup and throw, as do
			// lower-case letters. letterValues lines up by index: for example, 'J' is at index 8
			// and has value 1, and 'P' is at index 13 and has value 7.
			const string letters = "ABCDEFGHJKLMNPRSTUVWXYZ";
			int[] letterValues = { 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 7, 9, 2, 3, 4, 5, 6, 7, 8, 9 };
			// The weight at index 8 is 0, so the check character itself never affects the sum.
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
			// For example, a sum of 351 gives 351 % 11 = 10, so the ninth character must be 'X'. A
			// sum of 350 gives 9, so it must be '9'.
			int check = sum % 11;
			if (vin[8] != (check == 10 ? 'X' : (char)('0' + check)))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}

		/// <summary>
		/// All checking is done by Gs1Barcode128.ValidateApplicationIdentifiers. This method has no
		/// return value, so it signals nothing unless that call throws.
		/// </summary>
		public static void GS1DataStrictValidation(string gs1Data)
		{
			Gs1Barcode128.ValidateApplicationIdentifiers(gs1Data);
		}


        /// <summary>
        /// twoDigitsChecksum is copied into ShowCheckDigit before the text is set. The result is
        /// whatever GetCheckedText returns, converted with ToString.
        /// </summary>
        public static string GetCode11Checksum(string code, bool twoDigitsChecksum)
        {
 
            Code11Barcode checksumObj = new Code11Barcode();
            checksumObj.ShowCheckDigit = twoDigitsChecksum;
            checksumObj.SetText(code);
            checksumObj.ResetElements();
            var checksum = checksumObj.GetCheckedText();

            return checksum.ToString();

        }

    }

}
