/*
 * Encodes digit-only data as bar patterns looked up in digitTable, framed by the same resource
 * pattern at the start and end. InitializeLayout rejects empty or non-matching data and then calls
 * Encode. Encode adds each digit's bars, adds a check digit when GetShowLabel is true, and sets
 * the caption. digitTable is filled only by InitializeDigitTable, so that call must come before
 * Encode.
 */
using System;
using System.Collections;
using System.Globalization;

using Neodynamic.SDK.Printing;

internal class NumericBarcode : BarcodeSymbology2
{
	internal Hashtable digitTable;
	private static string allowedChars = ResourceStrings2.GetString(1460779053);

	public override string GetBarcodeData()
	{
		// Removes every occurrence of a resource string from the stored data, so validation, the
		// check digit and encoding all see the data without it.
		return base.GetBarcodeData().Replace(ResourceStrings2.GetString(1460769947), string.Empty);
	}

	public override void SetBarcodeData(string value)
	{
		base.SetBarcodeData(value);
	}

	/// <summary>
	/// Check if data to encode is well-formed
	/// </summary>
	internal override void InitializeLayout()
	{
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
			throw new BarcodeException(10000);
		else if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), allowedChars))
			throw new BarcodeException(11000);

		base.InitializeLayout();

		Encode();
	}

	/// <summary>
	/// Sum of digits, completed to the next multiple of ten
	/// </summary>
	public int CalculateCheckDigit()
	{
		if (GetBarcodeData() != null && GetBarcodeData().Length > 0)
		{
			int sum = 0;
			for (int c = 0; c < GetBarcodeData().Length; c++)
			{
				char digit = GetBarcodeData()[c];
				sum += int.Parse(digit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			}

			// Example: digits 1234 sum to 10, giving 0; digits 1235 sum to 11, giving 10 - 1 = 9.
			// A non-digit makes int.Parse throw.
			int checkDigit = sum % 10;
			if (checkDigit != 0)
				checkDigit = 10 - checkDigit;
			return checkDigit;
		}

		throw new BarcodeException(10000);
	}

	protected virtual void Encode()
	{
		AddDigitBars(ResourceStrings2.GetString(1460770816));
		for (int c = 0; c < GetBarcodeData().Length; c++)
		{
			string bitsChar = (string)digitTable[GetBarcodeData()[c]];
			AddDigitBars(bitsChar);
		}

		//handle with embedded check digit
		if (GetShowLabel())
		{
			try
			{
				// The check digit goes through SetTag so the caption can append it; any failure
				// here becomes BarcodeException 13000.
				char checkDigit = char.Parse(CalculateCheckDigit().ToString(CultureInfo.InvariantCulture));
				string bitsChar = (string)digitTable[checkDigit];
				AddDigitBars(bitsChar);
				SetTag(checkDigit);
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}

		AddDigitBars(ResourceStrings2.GetString(1460770816));

		if (GetUseChecksum())
		{
			if (GetShowLabel() && GetEnabled())
				SetCaption(GetBarcodeData() + GetTag().ToString());
			else
				SetCaption(GetBarcodeData());
		}
	}

	internal virtual void InitializeDigitTable()
	{
		digitTable = new Hashtable();

		digitTable.Add('0', ResourceStrings2.GetString(1460792201));
		digitTable.Add('1', ResourceStrings2.GetString(1460792221));
		digitTable.Add('2', ResourceStrings2.GetString(1460792161));
		digitTable.Add('3', ResourceStrings2.GetString(1460792181));
		digitTable.Add('4', ResourceStrings2.GetString(1460792185));
		digitTable.Add('5', ResourceStrings2.GetString(1460792141));
		digitTable.Add('6', ResourceStrings2.GetString(1460772935));
		digitTable.Add('7', ResourceStrings2.GetString(1460792145));
		digitTable.Add('8', ResourceStrings2.GetString(1460792101));
		digitTable.Add('9', ResourceStrings2.GetString(1460792105));
	}
}
