/*
 * Offers static helpers that compute or check the check characters of several symbologies. Most
 * either test the input against a pattern from the string table and hand it to a BarcodeBase
 * checksum routine, or build the matching barcode object, give it the code with SetContent, call
 * ResetShapes and read back the computed check value. No state is kept between calls; each call
 * builds its own barcode object or works on the string alone.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using System.Text.RegularExpressions;

	public class BarcodeUtils
	{
		// Read where it is used, so that the helpers which need no hidden string still run while the
		// string table is missing.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static string modulus10Pattern => ResourceStrings.GetString(-1988572902);

		public static int GetAustraliaPostDomesticEParcelChecksum(string code)
		{
			string text = code;
			return ShippingCodeBarcode.DecodeToInt(text);
		}

		public static int GetModulus10Checksum(string code)
		{
			string text = code;
			if (!Regex.IsMatch(text, BarcodeUtils.modulus10Pattern))
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988606332));
			}
			return BarcodeBase.CalculateGs1Checksum(code);
		}

		public static string GetAustraliaPost4StateBarcodeChecksum(string code)
		{
			AustraliaPostBarcode barcode = new AustraliaPostBarcode();
			string text = code;
			// The result is read from the barcode's readableText after ResetShapes, not from a
			// checksum call.
			barcode.SetContent(text);
			barcode.ResetShapes();
			return barcode.readableText;
		}

		public static string GetCode39Checksum(string code)
		{
			Code39Barcode barcode = new Code39Barcode();
			// Extended mode is switched on whenever the code has a character outside the basic set
			// RequiresExtendedMode checks, and it is set before the content is given.
			barcode.SetUseTable(BarcodeUtils.RequiresExtendedMode(code));
			barcode.SetContent(code);
			barcode.ResetShapes();
			return barcode.ComputeCheckCharacter().ToString();
		}

		public static string GetCode93Checksum(string code)
		{
			Code93Barcode barcode = new Code93Barcode();
			barcode.SetSymbolTableEnabled(BarcodeUtils.RequiresExtendedMode(code));
			barcode.SetContent(code);
			barcode.ResetShapes();
			string text = barcode.ComputeCheckCharacters();
			// Each test replaces the first two characters of a matching check pair with a
			// substitute from the string table; a pair matching none comes back unchanged.
			// Substring(2) drops two characters whatever the prefix length.
			if (text.StartsWith(ResourceStrings.GetString(-1988561882)))
			{
				return ResourceStrings.GetString(-1988560693) + text.Substring(2);
			}
			if (text.StartsWith(ResourceStrings.GetString(-1988561864)))
			{
				return ResourceStrings.GetString(-1988560685) + text.Substring(2);
			}
			if (text.StartsWith(ResourceStrings.GetString(-1988561966)))
			{
				return ResourceStrings.GetString(-1988560747) + text.Substring(2);
			}
			if (text.StartsWith(ResourceStrings.GetString(-1988561948)))
			{
				return ResourceStrings.GetString(-1988560764) + text.Substring(2);
			}
			return text;
		}

		public static string GetPpnChecksum(string code)
		{
			if (Regex.IsMatch(code, ResourceStrings.GetString(-1988606400)))
			{
				// An eight-character code gets a fixed prefix from the string table before the mod
				// 97 routine; other lengths that pass the pattern go in as they are. PadLeft keeps
				// two digits, so a checksum of 7 comes back as "07".
				int checksum = BarcodeBase.CalculateMod97Checksum((code.Length == 8) ? (ResourceStrings.GetString(-1988573241) + code) : code);
				return checksum.ToString().PadLeft(2, '0');
			}
			throw new ArgumentException(ResourceStrings.GetString(-1988606372));
		}

		public static int GetDhlAwbChecksum(string code)
		{
			string text = code;
			if (!Regex.IsMatch(text, ResourceStrings.GetString(-1988562929)))
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988606372));
			}
			return BarcodeBase.CalculateMod7Checksum(code);
		}

		/// <summary>
		/// Has no pattern check of its own, unlike the DHL and PPN helpers.
		/// </summary>
		public static int GetDeutschePostModulus11Checksum(string code)
		{
			return BarcodeBase.CalculateMod11Checksum(code);
		}

		/// <summary>
		/// Returns true at the first character not found in the basic list and false for an empty
		/// string; a null value throws NullReferenceException on Length.
		/// </summary>
		private static bool RequiresExtendedMode(string value)
		{
			string text = ResourceStrings.GetString(-1988566679);
			bool result = false;
			string text2 = value;
			for (int i = 0; i < text2.Length; i++)
			{
				char c = text2[i];
				if (text.IndexOf(c) < 0)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public static void GS1DataStrictValidation(string gs1Data)
		{
			Gs1128Barcode.ValidateAiSequence(gs1Data);
		}

		/// <summary>
		/// Checks the check character (position 9) of a 17-character vehicle identification number:
		/// letters are transliterated to digits, weighted 8, 7, 6, 5, 4, 3, 2, 10, 0, 9 ... 2 and
		/// summed mod 11, where 10 is written 'X'. I, O and Q are not allowed. Throws 11000 if the
		/// number or its check character is not valid.
		/// </summary>
		public static void VinChecksumValidation(string vin)
		{
			const string values = "0123456789.ABCDEFGH.JKLMN.P.R.STUVWXYZ";
			int[] weights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };
			if (vin == null || vin.Length != 17)
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
			int sum = 0;
			for (int i = 0; i < 17; i++)
			{
				int index = values.IndexOf(char.ToUpperInvariant(vin[i]));
				// A '.' in the VIN itself finds slot 10 and is refused like I, O and Q; lowercase
				// letters are accepted through ToUpperInvariant.
				if (index < 0 || values[index] == '.')
				{
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
				}
				// Digits count as themselves; A-H, J-R and S-Z run from 1 to 9 each.
				int value = index < 10 ? index : (index - 11) % 9 + 1;
				// S at index 30 gives (30 - 11) % 9 + 1 = 2 and Z at 37 gives 9. weights[8] is 0,
				// so the check character adds nothing to the sum it is checked against.
				sum += value * weights[i];
			}
			// A sum of 351 gives 10, so position 9 must be 'X'; a sum of 353 gives 1 and needs
			// '1'.
			int check = sum % 11;
			if (char.ToUpperInvariant(vin[8]) != (check == 10 ? 'X' : (char)('0' + check)))
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}

		public static string GetCode11Checksum(string code, bool twoDigitsChecksum)
		{
			Code11Barcode barcode = new Code11Barcode();
			barcode.UseSecondCheckDigit = twoDigitsChecksum;
			barcode.SetContent(code);
			barcode.ResetShapes();
			return barcode.ComputeCheckDigits().ToString();
		}
	}
}
