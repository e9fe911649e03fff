/*
 * Builds a Code 93 bar sequence from the control's content. ResetShapes checks the content against
 * one of two regexes, then EncodeData adds a start pattern, one or two symbol patterns per
 * character, optional C and K check symbols and a stop pattern, and sets the label. Three
 * per-instance tables drive this: extendedTable maps a character's byte to one symbol or a
 * two-plus-one symbol string, patternTable maps each symbol to its pattern, and valueTable maps it
 * to the number used by the checksum. MatchesPattern, ComputeCheckCharacters and EncodeData all
 * read the symbol-table flag when they run, so the check symbols are computed from the same symbol
 * sequence the bars draw.
 */
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes a Code 93 barcode.
/// </summary>
internal sealed class Code93Barcode : BarcodeBase
{
	#region Fields
	/// <summary>
	/// Maps each symbol key to the pattern string passed to AddPattern; it is filled once in the
	/// constructor and only read afterwards.
	/// </summary>
	System.Collections.Hashtable patternTable;
	/// <summary>
	/// Maps each symbol key to its checksum value; it has the same keys as patternTable plus one
	/// extra key, also mapped to 0, that has no pattern.
	/// </summary>
	System.Collections.Hashtable valueTable;
	/// <summary>
	/// Indexed by GetByteFromChar of a content character; an entry is either one symbol or three
	/// characters read as a two-character symbol followed by a one-character symbol.
	/// </summary>
	string[] extendedTable;
	/// <summary>
	/// Selects both the validation regex and whether characters pass through extendedTable;
	/// changing it between validation and encoding makes the two disagree.
	/// </summary>
	bool symbolTableEnabled;
	/// <summary>
	/// Format string handed to AddPattern with every symbol pattern; the stop pattern gets one more
	/// resource string appended to it.
	/// </summary>
	static string moduleFormat = ResourceStrings.GetString(-1988564156);
	/// <summary>
	/// Used by MatchesPattern when the symbol-table flag is off; fullAsciiPattern below is used
	/// when it is on.
	/// </summary>
	static string standardPattern = ResourceStrings.GetString(-1988566598);
	static string fullAsciiPattern = ResourceStrings.GetString(-1988566700);

	#endregion

	/// <summary>
	/// Initialize a new instance of the Code 93 encoder.
	/// </summary>
	public Code93Barcode()
	{
		// The flag starts on, so a new instance validates with the full-ASCII regex and maps
		// characters through extendedTable until SetSymbolTableEnabled(false) is called.
		symbolTableEnabled = true;
		// None of the three tables reads another table or the flag, so the order in which they are
		// built does not matter.
		BuildPatternTable();
		BuildValueTable();
		BuildExtendedTable();
	}

	#region public methods

	/// <summary>
	/// Gets whether each character is mapped through the extended symbol table.
	/// </summary>
	public bool IsSymbolTableEnabled()
	{
		return symbolTableEnabled;
	}

	/// <summary>
	/// Sets whether each character is mapped through the extended symbol table.
	/// </summary>
	public void SetSymbolTableEnabled(bool value)
	{
		// Takes effect on the next ResetShapes or ComputeCheckCharacters call; content that was
		// already accepted under the other regex is not checked again here.
		symbolTableEnabled = value;
	}

	#endregion

	#region Internal methods

	/// <summary>
	/// Creates the Code 93 barcode.
	/// </summary>
	internal override void ResetShapes()
	{
		// Both checks throw before base.ResetShapes and EncodeData run, so rejected content never
		// reaches the table lookups; the null test also keeps null away from Regex.IsMatch.
		if (GetContent() == null || GetContent().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		if (!MatchesPattern(GetContent()))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		base.ResetShapes();

		EncodeData();
	}

	/// <summary>
	/// Chooses the regex from the flag at call time; this is the only guard before the table
	/// lookups, where a character without an entry would make the (int) unboxing of a missing
	/// valueTable value throw.
	/// </summary>
	public bool MatchesPattern(string text)
	{
		if (symbolTableEnabled)
			return Regex.IsMatch(text, fullAsciiPattern);
		else
			return Regex.IsMatch(text, standardPattern);
	}

	/// <summary>
	/// Computes the two check characters (C and K).
	/// </summary>
	public string ComputeCheckCharacters()
	{
		// Check characters are computed from the same symbols the bars encode, so content goes
		// through the extended table only when the symbol-table flag is set.
		if (GetContent() != null && GetContent().Length > 0)
		{
			// Values are collected from the rightmost symbol to the leftmost, so values[0] is the
			// last symbol and gets the lowest weights.
			ArrayList charValues = new ArrayList();
			string mappedChar;

			for (int i = GetContent().Length - 1; i >= 0; i--)
			{
				// Uses the same mapping as EncodeData, so each value belongs to a symbol that is
				// actually drawn.
				if (symbolTableEnabled)
					mappedChar = extendedTable[GetByteFromChar(GetContent()[i])];
				else
					mappedChar = GetContent()[i].ToString(CultureInfo.InvariantCulture);
				// For a three-character mapping the one-character symbol is added before the
				// two-character one; because the walk runs backward, this keeps right-to-left
				// order, while EncodeData draws the two-character symbol first.
				if (mappedChar.Length == 3)
				{
					charValues.Add((int)valueTable[mappedChar[2].ToString(CultureInfo.InvariantCulture)]);
					charValues.Add((int)valueTable[mappedChar.Substring(0, 2)]);
				}
				else
					charValues.Add((int)valueTable[mappedChar[0].ToString(CultureInfo.InvariantCulture)]);
			}

			int[] values = (int[])charValues.ToArray(typeof(int));

			// C weights run 1 to 20 and K weights start at 2 and run up to 15, each wrapping to 1.
			// For example, values[19] gets C weight 20 and values[20] gets 1, while values[13]
			// gets K weight 15 and values[14] gets 1.
			int weightC = 1;
			int weightK = 2;
			int sumC = 0;
			int sumK = 0;

			for (int i = 0; i < values.Length; i++)
			{
				sumC += values[i] * weightC;
				sumK += values[i] * weightK;
				weightC++;
				weightK++;
				if (weightC > 20)
					weightC = 1;
				if (weightK > 15)
					weightK = 1;
			}

			// Modulo 47, adding sumC to sumK is the same as adding checkC, so K counts the C
			// symbol with weight 1. Example: values [3,2,1] (rightmost first) give sumC = 3+4+3 =
			// 10 and sumK = 6+6+4 = 16, so checkC = 10 and checkK = 26.
			int checkC = sumC % 47;
			int checkK = (sumK + sumC) % 47;

			// Value 0 takes the first key added to valueTable without a search, because a second
			// key also maps to 0, Hashtable enumeration order is not specified, and that second
			// key has no pattern.
			bool found = true;
			string checkCharC = ResourceStrings.GetString(-1988559624);
			if (checkC != 0)
			{
				found = false;
				// Linear reverse lookup. Hashtable.Add rejects duplicate keys and BuildValueTable
				// assigns each value from 1 to 46 once, so a nonzero value matches exactly one
				// key.
				foreach (string key in valueTable.Keys)
				{
					if ((int)valueTable[key] == checkC)
					{
						checkCharC = key;
						found = true;
						break;
					}
				}
			}

			// found stays false only when no key carries checkC.
			if (!found)
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

			// The same reverse lookup is done for K; found is reset inside the branch, so a
			// successful C lookup cannot hide a failed K lookup.
			string checkCharK = ResourceStrings.GetString(-1988559624);
			if (checkK != 0)
			{
				found = false;
				foreach (string key in valueTable.Keys)
				{
					if ((int)valueTable[key] == checkK)
					{
						checkCharK = key;
						found = true;
						break;
					}
				}
			}

			if (!found)
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

			// A key may be one or two characters long, so the result is 2 to 4 characters long;
			// EncodeData splits it again by length.
			return checkCharC + checkCharK;
		}
		else
			throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
	}
	#endregion

	#region private methods

	/// <summary>
	/// Expects content that ResetShapes has already checked. It adds start, data symbols, optional
	/// check symbols and stop in drawing order, then sets the label.
	/// </summary>
	protected void EncodeData()
	{
		//start character
		AddPattern(ResourceStrings.GetString(-1988561320), moduleFormat);

		for (int i = 0; i < GetContent().Length; i++)
		{
			if (symbolTableEnabled)
			{
				// A three-character entry yields two patterns, the two-character symbol first, so
				// one content character can add two symbols.
				string mappedChar = extendedTable[GetByteFromChar(GetContent()[i])];
				string symbol;
				if (mappedChar.Length == 3)
				{
					symbol = mappedChar.Substring(0, 2);
					AddCharPattern(symbol);
					symbol = mappedChar[2].ToString(CultureInfo.InvariantCulture);
				}
				else
					symbol = mappedChar[0].ToString(CultureInfo.InvariantCulture);

				AddCharPattern(symbol);
			}
			else
				AddCharPattern(GetContent()[i].ToString(CultureInfo.InvariantCulture));
		}

		// Check symbols are added only when GetInverted() is true; ComputeCheckCharacters runs
		// after the data patterns and reads the same content and flag.
		if (GetInverted())
		{
			string checkChars = ComputeCheckCharacters();
			string checkCharC = string.Empty;
			string checkCharK = string.Empty;

			// Splits the joined check keys. Length 2 means two one-character keys and length 4
			// means two two-character keys. Length 3 is ambiguous, so a leading '_' makes C the
			// two-character key; otherwise K is the two-character key.
			switch (checkChars.Length)
			{
				case 2:
					checkCharC = checkChars[0].ToString();
					checkCharK = checkChars[1].ToString();
					break;
				case 3:
					if (checkChars[0] == '_')
					{
						checkCharC = checkChars.Substring(0, 2);
						checkCharK = checkChars.Substring(2, 1);
					}
					else
					{
						checkCharC = checkChars.Substring(0, 1);
						checkCharK = checkChars.Substring(1, 2);
					}
					break;
				case 4:
					checkCharC = checkChars.Substring(0, 2);
					checkCharK = checkChars.Substring(2, 2);
					break;
			}

			// The check keys are already symbol keys, so they go to patternTable directly without
			// passing through extendedTable.
			AddPattern((string)patternTable[checkCharC], moduleFormat);
			AddPattern((string)patternTable[checkCharK], moduleFormat);
			// The tag keeps only the first character of each check key; the label below appends it
			// when checksums are shown.
			SetTag(checkCharC.Substring(0, 1) + checkCharK.Substring(0, 1));
		}

		//stop character
		AddPattern(ResourceStrings.GetString(-1988561307), moduleFormat + ResourceStrings.GetString(-1988564120));

		// The label is set only when GetShowGuards() is true, and it is built from the raw
		// content, not from the mapped symbols.
		if (GetShowGuards())
		{
			string label = GetContent();
			if (GetInverted() && GetShowChecksum())
				label += GetTag().ToString();
			// When GetShowText() is true, the label is wrapped on both sides in the same resource
			// string that forms valueTable's extra key.
			if (GetShowText())
				label = ResourceStrings.GetString(-1988561258) + label + ResourceStrings.GetString(-1988561258);
			SetLabel(label);
		}
	}

	/// <summary>
	/// Used by the data loop for one symbol key; the check symbols call AddPattern directly.
	/// </summary>
	private void AddCharPattern(string symbol)
	{
		AddPattern((string)patternTable[symbol], moduleFormat);
	}

	/// <summary>
	/// Holds 47 entries. Keys are added in the same order and with the same resource IDs as
	/// valueTable's values 0 to 46, so the n-th entry here is the symbol whose check value is n.
	/// </summary>
	private void BuildPatternTable()
	{
		patternTable = new Hashtable();
		patternTable.Add(ResourceStrings.GetString(-1988559624), ResourceStrings.GetString(-1988561289));
		patternTable.Add(ResourceStrings.GetString(-1988564128), ResourceStrings.GetString(-1988561408));
		patternTable.Add(ResourceStrings.GetString(-1988559744), ResourceStrings.GetString(-1988561395));
		patternTable.Add(ResourceStrings.GetString(-1988563901), ResourceStrings.GetString(-1988561378));
		patternTable.Add(ResourceStrings.GetString(-1988559736), ResourceStrings.GetString(-1988561365));
		patternTable.Add(ResourceStrings.GetString(-1988559728), ResourceStrings.GetString(-1988561356));
		patternTable.Add(ResourceStrings.GetString(-1988559720), ResourceStrings.GetString(-1988561471));
		patternTable.Add(ResourceStrings.GetString(-1988559712), ResourceStrings.GetString(-1988561454));
		patternTable.Add(ResourceStrings.GetString(-1988559704), ResourceStrings.GetString(-1988561441));
		patternTable.Add(ResourceStrings.GetString(-1988559696), ResourceStrings.GetString(-1988561432));
		patternTable.Add(ResourceStrings.GetString(-1988566622), ResourceStrings.GetString(-1988561419));
		patternTable.Add(ResourceStrings.GetString(-1988559749), ResourceStrings.GetString(-1988561530));
		patternTable.Add(ResourceStrings.GetString(-1988559869), ResourceStrings.GetString(-1988561517));
		patternTable.Add(ResourceStrings.GetString(-1988559861), ResourceStrings.GetString(-1988561508));
		patternTable.Add(ResourceStrings.GetString(-1988559853), ResourceStrings.GetString(-1988561495));
		patternTable.Add(ResourceStrings.GetString(-1988559845), ResourceStrings.GetString(-1988561478));
		patternTable.Add(ResourceStrings.GetString(-1988559837), ResourceStrings.GetString(-1988561593));
		patternTable.Add(ResourceStrings.GetString(-1988559829), ResourceStrings.GetString(-1988561584));
		patternTable.Add(ResourceStrings.GetString(-1988559821), ResourceStrings.GetString(-1988561571));
		patternTable.Add(ResourceStrings.GetString(-1988559813), ResourceStrings.GetString(-1988561554));
		patternTable.Add(ResourceStrings.GetString(-1988559933), ResourceStrings.GetString(-1988561541));
		patternTable.Add(ResourceStrings.GetString(-1988559925), ResourceStrings.GetString(-1988561660));
		patternTable.Add(ResourceStrings.GetString(-1988559917), ResourceStrings.GetString(-1988561647));
		patternTable.Add(ResourceStrings.GetString(-1988559909), ResourceStrings.GetString(-1988561630));
		patternTable.Add(ResourceStrings.GetString(-1988559901), ResourceStrings.GetString(-1988561617));
		patternTable.Add(ResourceStrings.GetString(-1988559893), ResourceStrings.GetString(-1988561608));
		patternTable.Add(ResourceStrings.GetString(-1988559885), ResourceStrings.GetString(-1988561723));
		patternTable.Add(ResourceStrings.GetString(-1988559877), ResourceStrings.GetString(-1988561706));
		patternTable.Add(ResourceStrings.GetString(-1988559997), ResourceStrings.GetString(-1988561693));
		patternTable.Add(ResourceStrings.GetString(-1988559989), ResourceStrings.GetString(-1988561684));
		patternTable.Add(ResourceStrings.GetString(-1988559981), ResourceStrings.GetString(-1988561671));
		patternTable.Add(ResourceStrings.GetString(-1988559973), ResourceStrings.GetString(-1988561782));
		patternTable.Add(ResourceStrings.GetString(-1988559965), ResourceStrings.GetString(-1988561769));
		patternTable.Add(ResourceStrings.GetString(-1988559957), ResourceStrings.GetString(-1988561760));
		patternTable.Add(ResourceStrings.GetString(-1988559949), ResourceStrings.GetString(-1988561747));
		patternTable.Add(ResourceStrings.GetString(-1988559941), ResourceStrings.GetString(-1988561730));
		patternTable.Add(ResourceStrings.GetString(-1988565981), ResourceStrings.GetString(-1988561845));
		patternTable.Add(ResourceStrings.GetString(-1988559637), ResourceStrings.GetString(-1988561836));
		patternTable.Add(ResourceStrings.GetString(-1988563893), ResourceStrings.GetString(-1988561823));
		patternTable.Add(ResourceStrings.GetString(-1988560693), ResourceStrings.GetString(-1988561806));
		patternTable.Add(ResourceStrings.GetString(-1988560747), ResourceStrings.GetString(-1988561793));
		patternTable.Add(ResourceStrings.GetString(-1988560764), ResourceStrings.GetString(-1988561912));
		patternTable.Add(ResourceStrings.GetString(-1988560685), ResourceStrings.GetString(-1988561899));
		patternTable.Add(ResourceStrings.GetString(-1988561882), ResourceStrings.GetString(-1988561873));
		patternTable.Add(ResourceStrings.GetString(-1988561864), ResourceStrings.GetString(-1988561983));
		patternTable.Add(ResourceStrings.GetString(-1988561966), ResourceStrings.GetString(-1988561957));
		patternTable.Add(ResourceStrings.GetString(-1988561948), ResourceStrings.GetString(-1988561939));
	}

	/// <summary>
	/// Reverse lookups in ComputeCheckCharacters rely on each value from 1 to 46 appearing once; 0
	/// appears twice.
	/// </summary>
	private void BuildValueTable()
	{
		valueTable = new Hashtable();
		valueTable.Add(ResourceStrings.GetString(-1988559624), 0);
		valueTable.Add(ResourceStrings.GetString(-1988564128), 1);
		valueTable.Add(ResourceStrings.GetString(-1988559744), 2);
		valueTable.Add(ResourceStrings.GetString(-1988563901), 3);
		valueTable.Add(ResourceStrings.GetString(-1988559736), 4);
		valueTable.Add(ResourceStrings.GetString(-1988559728), 5);
		valueTable.Add(ResourceStrings.GetString(-1988559720), 6);
		valueTable.Add(ResourceStrings.GetString(-1988559712), 7);
		valueTable.Add(ResourceStrings.GetString(-1988559704), 8);
		valueTable.Add(ResourceStrings.GetString(-1988559696), 9);
		valueTable.Add(ResourceStrings.GetString(-1988566622), 10);
		valueTable.Add(ResourceStrings.GetString(-1988559749), 11);
		valueTable.Add(ResourceStrings.GetString(-1988559869), 12);
		valueTable.Add(ResourceStrings.GetString(-1988559861), 13);
		valueTable.Add(ResourceStrings.GetString(-1988559853), 14);
		valueTable.Add(ResourceStrings.GetString(-1988559845), 15);
		valueTable.Add(ResourceStrings.GetString(-1988559837), 16);
		valueTable.Add(ResourceStrings.GetString(-1988559829), 17);
		valueTable.Add(ResourceStrings.GetString(-1988559821), 18);
		valueTable.Add(ResourceStrings.GetString(-1988559813), 19);
		valueTable.Add(ResourceStrings.GetString(-1988559933), 20);
		valueTable.Add(ResourceStrings.GetString(-1988559925), 21);
		valueTable.Add(ResourceStrings.GetString(-1988559917), 22);
		valueTable.Add(ResourceStrings.GetString(-1988559909), 23);
		valueTable.Add(ResourceStrings.GetString(-1988559901), 24);
		valueTable.Add(ResourceStrings.GetString(-1988559893), 25);
		valueTable.Add(ResourceStrings.GetString(-1988559885), 26);
		valueTable.Add(ResourceStrings.GetString(-1988559877), 27);
		valueTable.Add(ResourceStrings.GetString(-1988559997), 28);
		valueTable.Add(ResourceStrings.GetString(-1988559989), 29);
		valueTable.Add(ResourceStrings.GetString(-1988559981), 30);
		valueTable.Add(ResourceStrings.GetString(-1988559973), 31);
		valueTable.Add(ResourceStrings.GetString(-1988559965), 32);
		valueTable.Add(ResourceStrings.GetString(-1988559957), 33);
		valueTable.Add(ResourceStrings.GetString(-1988559949), 34);
		valueTable.Add(ResourceStrings.GetString(-1988559941), 35);
		valueTable.Add(ResourceStrings.GetString(-1988565981), 36);
		valueTable.Add(ResourceStrings.GetString(-1988559637), 37);
		valueTable.Add(ResourceStrings.GetString(-1988563893), 38);
		valueTable.Add(ResourceStrings.GetString(-1988560693), 39);
		valueTable.Add(ResourceStrings.GetString(-1988560747), 40);
		valueTable.Add(ResourceStrings.GetString(-1988560764), 41);
		valueTable.Add(ResourceStrings.GetString(-1988560685), 42);
		valueTable.Add(ResourceStrings.GetString(-1988561882), 43);
		valueTable.Add(ResourceStrings.GetString(-1988561864), 44);
		valueTable.Add(ResourceStrings.GetString(-1988561966), 45);
		valueTable.Add(ResourceStrings.GetString(-1988561948), 46);
		// This second 0 entry has no pattern, which is why ComputeCheckCharacters never searches
		// for value 0.
		valueTable.Add(ResourceStrings.GetString(-1988561258), 0);
	}

	/// <summary>
	/// Holds 128 entries, indexed 0 to 127. A byte from GetByteFromChar above 127 throws
	/// IndexOutOfRangeException, so with the flag on, only characters that map below 128 can be
	/// encoded.
	/// </summary>
	private void BuildExtendedTable()
	{
		extendedTable = new string[] {
			ResourceStrings.GetString(-1988561922), ResourceStrings.GetString(-1988562044), ResourceStrings.GetString(-1988562030), ResourceStrings.GetString(-1988562024),
			ResourceStrings.GetString(-1988562010), ResourceStrings.GetString(-1988562004), ResourceStrings.GetString(-1988561990), ResourceStrings.GetString(-1988562112),
			ResourceStrings.GetString(-1988562098), ResourceStrings.GetString(-1988562092), ResourceStrings.GetString(-1988562078), ResourceStrings.GetString(-1988562072),
			ResourceStrings.GetString(-1988562058), ResourceStrings.GetString(-1988562052), ResourceStrings.GetString(-1988562166), ResourceStrings.GetString(-1988562160),
			ResourceStrings.GetString(-1988562146), ResourceStrings.GetString(-1988562140), ResourceStrings.GetString(-1988562126), ResourceStrings.GetString(-1988562120),
			ResourceStrings.GetString(-1988562234), ResourceStrings.GetString(-1988562228), ResourceStrings.GetString(-1988562214), ResourceStrings.GetString(-1988562208),
			ResourceStrings.GetString(-1988562194), ResourceStrings.GetString(-1988562188), ResourceStrings.GetString(-1988562302), ResourceStrings.GetString(-1988562296),
			ResourceStrings.GetString(-1988562282), ResourceStrings.GetString(-1988562276), ResourceStrings.GetString(-1988562262), ResourceStrings.GetString(-1988562256),
			ResourceStrings.GetString(-1988563893), ResourceStrings.GetString(-1988562242), ResourceStrings.GetString(-1988562364), ResourceStrings.GetString(-1988562350),
			ResourceStrings.GetString(-1988562344), ResourceStrings.GetString(-1988562330), ResourceStrings.GetString(-1988562324), ResourceStrings.GetString(-1988562310),
			ResourceStrings.GetString(-1988562432), ResourceStrings.GetString(-1988562418), ResourceStrings.GetString(-1988562412), ResourceStrings.GetString(-1988562398),
			ResourceStrings.GetString(-1988562392), ResourceStrings.GetString(-1988565981), ResourceStrings.GetString(-1988559637), ResourceStrings.GetString(-1988562378),
			ResourceStrings.GetString(-1988559624), ResourceStrings.GetString(-1988564128), ResourceStrings.GetString(-1988559744), ResourceStrings.GetString(-1988563901),
			ResourceStrings.GetString(-1988559736), ResourceStrings.GetString(-1988559728), ResourceStrings.GetString(-1988559720), ResourceStrings.GetString(-1988559712),
			ResourceStrings.GetString(-1988559704), ResourceStrings.GetString(-1988559696), ResourceStrings.GetString(-1988562372), ResourceStrings.GetString(-1988562486),
			ResourceStrings.GetString(-1988562480), ResourceStrings.GetString(-1988562466), ResourceStrings.GetString(-1988562460), ResourceStrings.GetString(-1988562446),
			ResourceStrings.GetString(-1988562440), ResourceStrings.GetString(-1988566622), ResourceStrings.GetString(-1988559749), ResourceStrings.GetString(-1988559869),
			ResourceStrings.GetString(-1988559861), ResourceStrings.GetString(-1988559853), ResourceStrings.GetString(-1988559845), ResourceStrings.GetString(-1988559837),
			ResourceStrings.GetString(-1988559829), ResourceStrings.GetString(-1988559821), ResourceStrings.GetString(-1988559813), ResourceStrings.GetString(-1988559933),
			ResourceStrings.GetString(-1988559925), ResourceStrings.GetString(-1988559917), ResourceStrings.GetString(-1988559909), ResourceStrings.GetString(-1988559901),
			ResourceStrings.GetString(-1988559893), ResourceStrings.GetString(-1988559885), ResourceStrings.GetString(-1988559877), ResourceStrings.GetString(-1988559997),
			ResourceStrings.GetString(-1988559989), ResourceStrings.GetString(-1988559981), ResourceStrings.GetString(-1988559973), ResourceStrings.GetString(-1988559965),
			ResourceStrings.GetString(-1988559957), ResourceStrings.GetString(-1988559949), ResourceStrings.GetString(-1988559941), ResourceStrings.GetString(-1988562554),
			ResourceStrings.GetString(-1988562548), ResourceStrings.GetString(-1988562534), ResourceStrings.GetString(-1988562528), ResourceStrings.GetString(-1988562514),
			ResourceStrings.GetString(-1988562508), ResourceStrings.GetString(-1988562622), ResourceStrings.GetString(-1988562616), ResourceStrings.GetString(-1988562602),
			ResourceStrings.GetString(-1988562596), ResourceStrings.GetString(-1988562582), ResourceStrings.GetString(-1988562576), ResourceStrings.GetString(-1988562562),
			ResourceStrings.GetString(-1988562684), ResourceStrings.GetString(-1988562670), ResourceStrings.GetString(-1988562664), ResourceStrings.GetString(-1988562650),
			ResourceStrings.GetString(-1988562644), ResourceStrings.GetString(-1988562630), ResourceStrings.GetString(-1988562752), ResourceStrings.GetString(-1988562738),
			ResourceStrings.GetString(-1988562732), ResourceStrings.GetString(-1988562718), ResourceStrings.GetString(-1988562712), ResourceStrings.GetString(-1988562698),
			ResourceStrings.GetString(-1988562692), ResourceStrings.GetString(-1988562806), ResourceStrings.GetString(-1988562800), ResourceStrings.GetString(-1988562786),
			ResourceStrings.GetString(-1988562780), ResourceStrings.GetString(-1988562766), ResourceStrings.GetString(-1988562760), ResourceStrings.GetString(-1988562874),
			ResourceStrings.GetString(-1988562868), ResourceStrings.GetString(-1988562854), ResourceStrings.GetString(-1988562848), ResourceStrings.GetString(-1988562834)};
	}
	#endregion
}
