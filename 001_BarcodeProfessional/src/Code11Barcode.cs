using Neodynamic.WinControls.BarcodeProfessional;
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Code 11: digits and dashes with one check digit (two for values over 10 characters, or with
/// UseSecondCheckDigit). Created by BarcodeSettings and
/// BarcodeUtils.GetCode11Checksum; ported from the report item's twin.
/// </summary>
internal sealed class Code11Barcode : BarcodeBase
{
	private Hashtable patterns;
	private static string colorPattern;
	private static string validPattern;
	public bool UseSecondCheckDigit;
	/// <summary>
	/// Accepts digits and dashes only. The empty string is rejected separately in Initialize.
	/// </summary>
	static Code11Barcode()
	{
		string colors;
		colors = "bwbwbw";
		colorPattern = colors;
		string valid;
		valid = "^[0-9\\-]*$";
		validPattern = valid;
	}
	public Code11Barcode()
	{
		InitPatterns();
	}
	internal override void ResetShapes()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeBase.IsMatchPattern(GetContent(), validPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		OnEncode();
	}
	/// <summary>
	/// Weights run from 1 to 10 from the right, and a dash counts as 10. A remainder of 10 is
	/// written as "-". Texts longer than 10 characters get a second digit, which is seeded with the
	/// first remainder and uses weights starting at 2 that wrap after 9; UseSecondCheckDigit
	/// forces the second digit for shorter texts too. Example: "12" gives 2*1 + 1*2 = 4.
	/// </summary>
	public string ComputeCheckDigits()
	{
		if (GetContent() == null || GetContent().Length <= 0)
		{
			throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
		}
		int sum = 0;
		int weight = 1;
		for (int i = GetContent().Length - 1; i >= 0; i--)
		{
			int value = GetContent()[i] != '-' ? int.Parse(GetContent()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : 10;
			sum += value * weight;
			if (++weight == 11)
			{
				weight = 1;
			}
		}
		int firstCheck = sum % 11;
		string firstDigit = firstCheck == 10 ? "-" : firstCheck.ToString(CultureInfo.InvariantCulture);
		if (GetContent().Length <= 10 && !UseSecondCheckDigit)
		{
			return firstDigit;
		}
		sum = firstCheck;
		weight = 2;
		for (int i = GetContent().Length - 1; i >= 0; i--)
		{
			int value = GetContent()[i] == '-' ? 10 : int.Parse(GetContent()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			sum += value * weight;
			if (++weight == 10)
			{
				weight = 1;
			}
		}
		int secondCheck = sum % 11;
		string secondDigit = secondCheck == 10 ? "-" : secondCheck.ToString(CultureInfo.InvariantCulture);
		return firstDigit + secondDigit;
	}
	protected void OnEncode()
	{
		AddPattern("nnwwnn", colorPattern);
		string text;
		text = GetContent();
		// Check digits are appended to the encoded text only when inverted (add checksum) is on.
		if (GetInverted())
		{
			try
			{
				SetTag(ComputeCheckDigits());
				text+=GetTag().ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		for (int i = 0; i<text.Length; i++)
		{
			string widths;
			// Each character pattern is followed by a narrow space. A character with no pattern
			// would cause a null lookup here.
			widths = (string)patterns[text[i]]+'n';
			AddPattern(widths, colorPattern);
		}
		AddPattern("nnwwn", "bwbwb");
		if (GetShowGuards())
		{
			if (GetInverted()&&GetShowChecksum())
			{
				SetLabel(GetContent()+GetTag().ToString());
			}
			else
			{
				SetLabel(GetContent());
			}
		}
	}
	private void InitPatterns()
	{
		patterns = new Hashtable();
		patterns.Add('0', "nnnnw");
		patterns.Add('1', "wnnnw");
		patterns.Add('2', "nwnnw");
		patterns.Add('3', "wwnnn");
		patterns.Add('4', "nnwnw");
		patterns.Add('5', "wnwnn");
		patterns.Add('6', "nwwnn");
		patterns.Add('7', "nnnww");
		patterns.Add('8', "wnnwn");
		patterns.Add('9', "wnnnn");
		patterns.Add('-', "nnwnn");
	}
}
