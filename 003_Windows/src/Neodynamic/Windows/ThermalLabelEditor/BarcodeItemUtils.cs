/*
 * Groups static helpers that turn barcode data into sample values or check characters, each
 * handing the work to a symbology-specific calculator from the printing SDK.
 */
using System;
using Neodynamic.SDK.Printing;
using System.Text.RegularExpressions;
namespace Neodynamic.Windows.ThermalLabelEditor {
	public class BarcodeItemUtils {
		private static readonly string _hasNonDigitCharsPattern = "[^0-9]";

		public static string GenerateSampleCode(BarcodeSymbology symbology)
		{
			return BarcodeSymbologyInfo.ToSampleCodeString(symbology);
		}
		/// <summary>
		/// Returns the Australia Post DomesticEParcel Checksum of the item provided in code
		/// parameter
		/// </summary>
		public static int GetAustraliaPostDomesticEParcelChecksum(string code)
		{
			return U_AustraliaPostChecksum.GetDomesticEParcelChecksum(code);
		}

		public static int GetModulus10Checksum(string code)
		{
			// The pattern matches any character outside 0-9, so only all-digit input reaches the
			// calculator; an empty string has no match and is passed through as well.
			if (!Regex.IsMatch(code, _hasNonDigitCharsPattern)) {
				return Modulus10Checksum.Calculate(code);
			} else {
				throw new ArgumentException(
				    "The entered value may contain numbers only.");
			}
		}

		public static string GetAustraliaPost4StateBarcodeChecksum(string code)
		{
			AusPost4StateCC checksumProvider = new AusPost4StateCC();
			// The sequence must be added and the weight calculated before CC is read.
			checksumProvider.AddSequence(code);
			checksumProvider.CalcWeight();
			return checksumProvider.CC;
		}

		public static string GetCode39Checksum(string code)
		{
			Code39Weight code39 = new Code39Weight();
			code39.ValidData(BarcodeItemUtils.GetValidSymbols(code));
			code39.AddSequence(code);
			code39.CalcWeight();
			// CC() is converted here with ToString, whereas Code93Weight.CC() is returned
			// directly.
			return code39.CC().ToString();
		}

		public static string GetCode93Checksum(string code)
		{
			Code93Weight code93 = new Code93Weight();
			code93.ValidData(BarcodeItemUtils.GetValidSymbols(code));
			code93.AddSequence(code);
			code93.CalcWeight();
			return code93.CC();
		}

		/// <summary>
		/// Returns true when any character lies outside the Code 39 symbol set, so "AB-1" gives
		/// false and "ab" gives true; empty input gives false.
		/// </summary>
		private static bool GetValidSymbols(string e)
		{
			string symbols = @"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
			bool res = false;
			foreach (char c in e) {
				if (symbols.IndexOf(c) < 0) {
					res = true;
					break;
				}
			}

			return res;
		}
	}
}
