/*
 * Encodes a string of digits and hyphens as narrow/wide bar patterns, with up to two modulo-11
 * check characters. Initialize validates the text, runs the base initialization, then calls
 * OnEncode. OnEncode emits a start pattern, one pattern per character (optionally followed by
 * computed check characters) and a stop pattern. GetEncodedData and ComputeCheckDigits both read
 * the current text, and GetEncodedData temporarily extends that text to compute a second set of
 * check characters.
 */
using Neodynamic.ReportingServices;
using System;
using System.Collections;
using System.Globalization;

internal sealed class CheckedDigitBarcode:BarcodeEncoder
{
	/// <summary>
	/// Maps each allowed character to its five n/w widths; the constructor fills it, so each
	/// instance has its own table.
	/// </summary>
	private Hashtable patterns;
	private static string colorPattern;
	private static string validPattern;
	public bool IncludeCheckDigit;
	static CheckedDigitBarcode()
	{
		string colors;
		// Six alternating colors match the six elements emitted per character: five widths from
		// the table plus a trailing narrow gap.
		colors = "bwbwbw";
		colorPattern = colors;
		string valid;
		valid = "^[0-9\\-]*$";
		validPattern = valid;
	}
	public CheckedDigitBarcode()
	{
		InitPatterns();
	}
	internal override void Initialize()
	{
		// These checks run before base.Initialize and OnEncode, so invalid text never reaches the
		// pattern lookup; the regex admits only 0-9 and '-', which are exactly the table's keys.
		if (GetText() == null || GetText().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeEncoder.IsMatchPattern(GetText(), validPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.Initialize();
		OnEncode();
	}
	public string GetEncodedData()
	{
		string original;
		original = GetText();
		SetTag("");
		// With IncludeCheckDigit, the first check characters are appended to the text, so the
		// following computation covers the text plus those characters; the original text is
		// restored before returning.
		if (IncludeCheckDigit)
		{
			SetTag(ComputeCheckDigits());
			base.SetText(base.GetText()+ComputeCheckDigits());
		}
		SetTag(GetTag()+ComputeCheckDigits());
		base.SetText(original);
		return GetTag().ToString();
	}
	public string ComputeCheckDigits()
	{
		if (GetText() == null || GetText().Length <= 0)
		{
			throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
		}
		// Weights run 1 to 10 from the rightmost character and then wrap to 1, with '-' counted as
		// 10. For "123" the sum is 3*1 + 2*2 + 1*3 = 10, and 10 mod 11 = 10, which is written as
		// '-'.
		int sum = 0;
		int weight = 1;
		for (int i = GetText().Length - 1; i >= 0; i--)
		{
			int value = GetText()[i] != '-' ? int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : 10;
			sum += value * weight;
			if (++weight == 11)
			{
				weight = 1;
			}
		}
		int firstCheck = sum % 11;
		string firstDigit = firstCheck == 10 ? "-" : firstCheck.ToString(CultureInfo.InvariantCulture);
		// Texts of up to 10 characters get one check character; longer texts get two.
		if (GetText().Length <= 10)
		{
			return firstDigit;
		}
		// The second sum starts from the first check value, which counts with weight 1. It then
		// weights the characters from the right 2 through 9, wrapping back to 1.
		sum = firstCheck;
		weight = 2;
		for (int i = GetText().Length - 1; i >= 0; i--)
		{
			int value = GetText()[i] == '-' ? 10 : int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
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
		text = GetText();
		// When the reversed flag is set, the check characters from GetEncodedData are stored in
		// the tag and encoded after the data characters.
		if (GetIsReversed())
		{
			try
			{
				SetTag(GetEncodedData());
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
			// Five widths plus a narrow separator give six elements per character, one for each
			// color in colorPattern.
			widths = (string)patterns[text[i]]+'n';
			AddPattern(widths, colorPattern);
		}
		// The stop pattern has five elements with five colors and no trailing gap.
		AddPattern("nnwwn", "bwbwb");
		if (GetShowCheck())
		{
			// Check characters appear in the human-readable text only when both the reversed and
			// show-full flags are set.
			if (GetIsReversed()&&GetShowFull())
			{
				SetResult(GetText()+GetTag().ToString());
			}
			else
			{
				SetResult(GetText());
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
