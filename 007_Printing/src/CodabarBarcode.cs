/*
 * Builds the bar patterns of a Codabar symbol from a per-character table that the constructor
 * fills once. InitializeLayout checks that data exists and that the start character, the data and
 * the stop character together match the allowed pattern. It then adds the start pattern, each data
 * character's pattern, a check character when GetShowLabel is true, and finally the stop pattern
 * with its own width string. CalculateCheckChar sums the positions of the start, stop and data
 * characters in one resource string and completes the sum to a multiple of 16. The caption is
 * built last from the data, the stored tag and the start and stop names.
 */
using System;
using System.Collections;
using System.Globalization;

using Neodynamic.SDK.Printing;

/// <summary>
/// Class used to process Codabar barcode
/// </summary>
internal sealed class CodabarBarcode : BarcodeSymbology2
{
	/// <summary>
	/// Keyed by char: ten digits, six symbols and A to D; a character missing from the table yields
	/// null from the indexer.
	/// </summary>
	private Hashtable symbolTable;
	private CodabarStartStopChar startChar;
	private CodabarStartStopChar stopChar;

	/// <summary>
	/// Width string shared by every AddPattern call except the one for the stop character.
	/// </summary>
	private static string barWidths = ResourceStrings2.GetString(1460770865);
	private static string allowedChars = ResourceStrings2.GetString(1460770832);

	public CodabarBarcode()
	{
		InitSymbols();
		// Defaults are start A and stop B until the setters change them.
		startChar = CodabarStartStopChar.A;
		stopChar = CodabarStartStopChar.B;
	}

	public CodabarStartStopChar GetStartChar()
	{
		return startChar;
	}

	public void SetStartChar(CodabarStartStopChar value)
	{
		startChar = value;
	}

	public CodabarStartStopChar GetStopChar()
	{
		return stopChar;
	}

	public void SetStopChar(CodabarStartStopChar value)
	{
		stopChar = value;
	}

	internal override void InitializeLayout()
	{
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
			throw new BarcodeException(10000);
		// The enum names are joined to the data, so the pattern sees the whole symbol text; for
		// example start A, data 123 and stop B is checked as A123B.
		if (!BarcodeSymbology2.IsMatchPattern(startChar.ToString(CultureInfo.InvariantCulture) + GetBarcodeData() + stopChar.ToString(CultureInfo.InvariantCulture), allowedChars))
			throw new BarcodeException(11000);

		base.InitializeLayout();

		// Each enum value is mapped to its letter to key into symbolTable, with 'A' kept if no
		// case matches.
		char symbol = 'A';
		switch (startChar)
		{
			case CodabarStartStopChar.A:
				symbol = 'A';
				break;
			case CodabarStartStopChar.B:
				symbol = 'B';
				break;
			case CodabarStartStopChar.C:
				symbol = 'C';
				break;
			case CodabarStartStopChar.D:
				symbol = 'D';
				break;
		}

		// Every pattern except the stop pattern gets the same resource suffix appended before it
		// is added.
		string pattern = (string)symbolTable[symbol] + ResourceStrings2.GetString(1460766705);
		AddPattern(pattern, barWidths);

		for (int i = 0; i < GetBarcodeData().Length; i++)
		{
			pattern = (string)symbolTable[GetBarcodeData()[i]] + ResourceStrings2.GetString(1460766705);
			AddPattern(pattern, barWidths);
		}

		// The check character is added only when a label is shown, and SetTag keeps it for the
		// caption. Any failure is rethrown as BarcodeException 13000 carrying the inner message.
		if (GetShowLabel())
		{
			try
			{
				char checkChar = CalculateCheckChar();
				pattern = (string)symbolTable[checkChar] + ResourceStrings2.GetString(1460766705);
				AddPattern(pattern, barWidths);
				SetTag(checkChar);
			}
			catch (Exception ex)
			{
				throw new BarcodeException(13000, BarcodeException.Errors[13000] + ResourceStrings2.GetString(1460771115) + ex.Message);
			}
		}

		switch (stopChar)
		{
			case CodabarStartStopChar.A:
				symbol = 'A';
				break;
			case CodabarStartStopChar.B:
				symbol = 'B';
				break;
			case CodabarStartStopChar.C:
				symbol = 'C';
				break;
			case CodabarStartStopChar.D:
				symbol = 'D';
				break;
		}

		// The stop pattern gets no suffix and uses a different width string from the other
		// characters.
		AddPattern((string)symbolTable[symbol], ResourceStrings2.GetString(1460766713));

		if (GetUseChecksum())
		{
			string caption = GetBarcodeData();
			// Example with data 123, tag 5, label shown, enabled and visible: the caption becomes
			// A1235B.
			if (GetShowLabel() && GetEnabled())
				caption += GetTag().ToString();
			if (GetVisible())
				caption = GetStartChar().ToString() + caption + GetStopChar().ToString();
			SetCaption(caption);
		}
	}

	/// <summary>
	/// Check character of the data, start and stop characters, modulo 16
	/// </summary>
	public char CalculateCheckChar()
	{
		char checkChar;
		// Null or empty data throws BarcodeException 13000 instead of returning a character.
		if (GetBarcodeData() != null && GetBarcodeData().Length > 0)
		{
			int sum = 0;
			char symbol = 'A';
			switch (startChar)
			{
				case CodabarStartStopChar.A:
					symbol = 'A';
					break;
				case CodabarStartStopChar.B:
					symbol = 'B';
					break;
				case CodabarStartStopChar.C:
					symbol = 'C';
					break;
				case CodabarStartStopChar.D:
					symbol = 'D';
					break;
			}
			// IndexOf returns -1 for a character absent from the resource string, and that -1 is
			// added to the sum as well.
			sum += ResourceStrings2.GetString(1460766667).IndexOf(symbol);

			switch (stopChar)
			{
				case CodabarStartStopChar.A:
					symbol = 'A';
					break;
				case CodabarStartStopChar.B:
					symbol = 'B';
					break;
				case CodabarStartStopChar.C:
					symbol = 'C';
					break;
				case CodabarStartStopChar.D:
					symbol = 'D';
					break;
			}
			sum += ResourceStrings2.GetString(1460766667).IndexOf(symbol);

			for (int i = 0; i < GetBarcodeData().Length; i++)
			{
				sum += ResourceStrings2.GetString(1460766667).IndexOf(GetBarcodeData()[i]);
			}

			// Example: a sum of 37 gives 37 % 16 = 5, so the index is 16 - 5 = 11; a sum of 32
			// gives index 0. The index selects from the same resource string, and a failed lookup
			// becomes BarcodeException 13000.
			int remainder = sum % 16;
			if (remainder != 0)
				remainder = 16 - remainder;

			try
			{
				checkChar = ResourceStrings2.GetString(1460766667)[remainder];
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}
		else
		{
			throw new BarcodeException(13000);
		}
		return checkChar;
	}

	private void InitSymbols()
	{
		// Twenty characters are registered here; Hashtable.Add rejects duplicate keys, so each
		// character may appear only once.
		symbolTable = new Hashtable();

		symbolTable.Add('0', ResourceStrings2.GetString(1460766638));
		symbolTable.Add('1', ResourceStrings2.GetString(1460766640));
		symbolTable.Add('2', ResourceStrings2.GetString(1460766594));
		symbolTable.Add('3', ResourceStrings2.GetString(1460766612));
		symbolTable.Add('4', ResourceStrings2.GetString(1460766566));
		symbolTable.Add('5', ResourceStrings2.GetString(1460766568));
		symbolTable.Add('6', ResourceStrings2.GetString(1460766586));
		symbolTable.Add('7', ResourceStrings2.GetString(1460766540));
		symbolTable.Add('8', ResourceStrings2.GetString(1460766558));
		symbolTable.Add('9', ResourceStrings2.GetString(1460766496));
		symbolTable.Add('-', ResourceStrings2.GetString(1460766514));
		symbolTable.Add('$', ResourceStrings2.GetString(1460766468));
		symbolTable.Add(':', ResourceStrings2.GetString(1460766486));
		symbolTable.Add('/', ResourceStrings2.GetString(1460766488));
		symbolTable.Add('.', ResourceStrings2.GetString(1460766442));
		symbolTable.Add('+', ResourceStrings2.GetString(1460766460));
		symbolTable.Add('A', ResourceStrings2.GetString(1460766414));
		symbolTable.Add('B', ResourceStrings2.GetString(1460766416));
		symbolTable.Add('C', ResourceStrings2.GetString(1460766370));
		symbolTable.Add('D', ResourceStrings2.GetString(1460766388));
	}
}
