/*
 * Checks that the data is non-empty and matches an allowed character set, then turns it into a run
 * of guard-bar symbols. Each digit or uppercase letter is looked up in a pattern table built by
 * the constructor, and every character of its pattern goes to AddGuardBar. The run can start with
 * 'A' and end with 'F' when start/stop is on. When the checksum is on, a check character is worked
 * out from each character's row and column in a six-wide lookup string and encoded after the data.
 * BuildGeometry runs the base geometry first, so BuildPattern always draws onto that base state.
 */
using System;
using System.Collections;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class AlphanumericBarcode : BarcodeBase
{
	/// <summary>
	/// Maps each of '0'-'9' and 'A'-'Z' to a pattern string; BuildPattern sends each character of
	/// that string to AddGuardBar.
	/// </summary>
	private Hashtable patterns;
	private bool includeStartStop = true;
	public AlphanumericBarcode() : base()
	{
		this.InitializePatterns();
	}
	private static string ValidCharacters = EmbeddedResourceStrings.GetString(821052303);
	public bool GetIncludeStartStop()
	{
		return includeStartStop;
	}
	public void SetIncludeStartStop(bool value)
	{
		includeStartStop = value;
	}
	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeBase.MatchesPattern(GetData(), ValidCharacters))
		{
			throw new BarcodeException(11000);
		}
		// The base geometry has to be built before BuildPattern starts adding bars to it.
		base.BuildGeometry();
		BuildPattern();
	}
	/// <summary>
	/// Splits each character's index in the lookup string into row = index / 6 and column = index -
	/// row * 6. A row or column of 5 or more scores 0, and any other scores its value plus 1. Each
	/// sum is then taken mod 6, with 0 turned into 6, so both land in 1..6 and the result index
	/// lies in 0..35. Empty or null data throws 10000.
	/// </summary>
	public char ComputeCheckCharacter()
	{
		if (GetData() != null && GetData().Length > 0)
		{
			int position = 0;
			int value = 0;
			int rowSum = 0;
			int columnSum = 0;
			char checkChar;
			for (int i = 0; i < GetData().Length; i ++)
			{
				// Characters that are not digits or uppercase letters add nothing to either sum,
				// and BuildPattern skips them too.
				if (UnitHelpers.IsDigitChar(GetData()[i]) || UnitHelpers.IsUpperLetterChar(GetData()[i]))
				{
					position = EmbeddedResourceStrings.GetString(821048752).IndexOf(GetData()[i]) / 6;
					if (position >= 5)
					{
						value = 0;
					}
					else {
						value = position + 1;
					}
					rowSum += value;
					position = EmbeddedResourceStrings.GetString(821048752).IndexOf(GetData()[i]) - position * 6;
					if (position >= 5)
					{
						value = 0;
					}
					else {
						value = position + 1;
					}
					columnSum += value;
				}
			}
			rowSum %= 6;
			if (rowSum == 0)
			{
				rowSum = 6;
			}
			columnSum %= 6;
			if (columnSum == 0)
			{
				columnSum = 6;
			}
			// Example: a row sum of 8 becomes 2, and a column sum of 12 becomes 0 and then 6,
			// giving (2-1)*6 + 6 - 1 = 11.
			value = (rowSum - 1) * 6 + columnSum - 1;
			if (value < 10)
			{
				// Indexes 0-9 become '0'-'9'. Adding 55 maps 10-35 onto 'A'-'Z', so 11 gives 'B'.
				checkChar = (char) (value + 48);
			}
			else {
				checkChar = (char) (value + 55);
			}
			return checkChar;
		}
		throw new BarcodeException(10000);
	}
	protected void BuildPattern()
	{
		if (GetIncludeStartStop())
		{
			AddGuardBar('A');
		}
		int i;
		string pattern = string.Empty;
		for (i = 0; i < GetData().Length; i ++)
		{
			if (UnitHelpers.IsDigitChar(GetData()[i]) || UnitHelpers.IsUpperLetterChar(GetData()[i]))
			{
				// After this loop, pattern still holds the pattern of the last encoded data
				// character, and the checksum loop below runs up to that length.
				pattern = (string) patterns[GetData()[i]];
				for (int j = 0; j < pattern.Length; j ++)
				{
					AddGuardBar(pattern[j]);
				}
			}
		}
		if (GetIncludeChecksum())
		{
			// Any exception from computing or looking up the check character is rethrown as
			// BarcodeException 13000.
			try
			{
				int k;
				char checkChar = ComputeCheckCharacter();
				string checkPattern = (string) patterns[checkChar];
				for (k = 0; k < pattern.Length; k ++)
				{
					AddGuardBar(checkPattern[k]);
				}
				// The check character is stored as the tag value, which the encoded text uses
				// further down.
				SetTagValue(checkChar);
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}
		if (GetIncludeStartStop())
		{
			AddGuardBar('F');
		}
		// The check character goes into the encoded text only when the checksum is both included
		// and required.
		if (GetIsValidated())
		{
			if (GetIncludeChecksum() && GetIsChecksumRequired())
			{
				SetEncodedText(GetData() + GetTagValue().ToString());
				return;
			}
			SetEncodedText(GetData());
		}
	}
	private void InitializePatterns()
	{
		patterns = new Hashtable();
		patterns.Add('0', EmbeddedResourceStrings.GetString(821067336));
		patterns.Add('1', EmbeddedResourceStrings.GetString(821067359));
		patterns.Add('2', EmbeddedResourceStrings.GetString(821067362));
		patterns.Add('3', EmbeddedResourceStrings.GetString(821067369));
		patterns.Add('4', EmbeddedResourceStrings.GetString(821067388));
		patterns.Add('5', EmbeddedResourceStrings.GetString(821066115));
		patterns.Add('6', EmbeddedResourceStrings.GetString(821066134));
		patterns.Add('7', EmbeddedResourceStrings.GetString(821066141));
		patterns.Add('8', EmbeddedResourceStrings.GetString(821066144));
		patterns.Add('9', EmbeddedResourceStrings.GetString(821066167));
		patterns.Add('A', EmbeddedResourceStrings.GetString(821066170));
		patterns.Add('B', EmbeddedResourceStrings.GetString(821066177));
		patterns.Add('C', EmbeddedResourceStrings.GetString(821066196));
		patterns.Add('D', EmbeddedResourceStrings.GetString(821066203));
		patterns.Add('E', EmbeddedResourceStrings.GetString(821066222));
		patterns.Add('F', EmbeddedResourceStrings.GetString(821066229));
		patterns.Add('G', EmbeddedResourceStrings.GetString(821066232));
		patterns.Add('H', EmbeddedResourceStrings.GetString(821065999));
		patterns.Add('I', EmbeddedResourceStrings.GetString(821066002));
		patterns.Add('J', EmbeddedResourceStrings.GetString(821066009));
		patterns.Add('K', EmbeddedResourceStrings.GetString(821066028));
		patterns.Add('L', EmbeddedResourceStrings.GetString(821066035));
		patterns.Add('M', EmbeddedResourceStrings.GetString(821066054));
		patterns.Add('N', EmbeddedResourceStrings.GetString(821066061));
		patterns.Add('O', EmbeddedResourceStrings.GetString(821066064));
		patterns.Add('P', EmbeddedResourceStrings.GetString(821066087));
		patterns.Add('Q', EmbeddedResourceStrings.GetString(821066090));
		patterns.Add('R', EmbeddedResourceStrings.GetString(821066097));
		patterns.Add('S', EmbeddedResourceStrings.GetString(821065860));
		patterns.Add('T', EmbeddedResourceStrings.GetString(821065867));
		patterns.Add('U', EmbeddedResourceStrings.GetString(821065886));
		patterns.Add('V', EmbeddedResourceStrings.GetString(821065893));
		patterns.Add('W', EmbeddedResourceStrings.GetString(821065896));
		patterns.Add('X', EmbeddedResourceStrings.GetString(821065919));
		patterns.Add('Y', EmbeddedResourceStrings.GetString(821065922));
		patterns.Add('Z', EmbeddedResourceStrings.GetString(821065929));
	}
}
