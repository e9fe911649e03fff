/*
 * Three encoders plug into a barcode library by overriding its hooks. PatternValidator accepts
 * input that matches a stored regular expression and takes its check character from a mod-7
 * checksum. TableBarcodeEncoder splits a numeric value into two parts and places each part in one
 * of seven ranges. It turns each part into an interleaved width pattern through per-range tables,
 * then joins the two patterns around a check character chosen by a weighted mod-89 sum.
 * CharsetEncoder validates its text before the base class resets and the bars are rebuilt.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

#region PatternValidator
internal sealed class PatternValidator : Code39Encoder
{
	public override bool IsValidInput(string data)
	{
		return (Regex.IsMatch(data, StringTable.GetCachedString(-809529777)));
	}

	protected internal override char ComputeChecksum()
	{
		// Only the first character of the checksum's decimal text is kept, so a checksum of 5
		// gives '5' and a two-digit value keeps its leading digit.
		return BarcodeSymbology.ComputeMod7Checksum(GetText()).ToString()[0];
	}

}
#endregion

#region TableBarcodeEncoder
internal sealed class TableBarcodeEncoder : Rss14Barcode
{
	/// <summary>
	/// These tables are indexed by the range number 0 to 6 from GetGroupIndex, so each needs at
	/// least seven entries; they are not filled in this class.
	/// </summary>
	protected int[] RangeStarts;
	protected int[] RangeSizes;
	protected int[] OddCombinationsN;
	protected int[] EvenCombinationsN;
	protected int[] OddCombinationsR;
	protected int[] EvenCombinationsR;
	protected int[,] WeightTable;
	protected string[] CheckCharacters2;

	//override hook
	protected override short EncodingVariant()
	{
		return 3;
	}

	//override hook
	protected override int ElementCount()
	{
		return 7;
	}

	override protected string EncodeDataCharacters(long data)
	{

		int dataA;
		int dataB;		
		
		// Dividing by this value gives a quotient and a remainder below 2013571, which always
		// falls in a range; for example, 4027143 gives dataA 2 and dataB 1.
		int l = 2013571;
		if (CompositeType > 0)
		{
			data -= 10000000000000;
			data += 2015133531096L;
		}
		long _dataA = data / l;
		long _dataB = data % l;
		dataA = (int)_dataA;
		dataB = (int)_dataB;

		int codeA = GetGroupIndex(dataA);
		int codeB = GetGroupIndex(dataB);
		// A part is rejected when it is negative or above 2013570, the top of the last range.
		if (codeA == -1 || codeB == -1)
			throw new BarcodeException(11000);

		// The offset inside the range splits into quotient and remainder by the range size; offset
		// 25 with size 10 gives z 2 and w 5.
		int zA = (dataA - RangeStarts[codeA]) / RangeSizes[codeA];
		int wA = (dataA - RangeStarts[codeA]) % RangeSizes[codeA];
		int zB = (dataB - RangeStarts[codeB]) / RangeSizes[codeB];
		int wB = (dataB - RangeStarts[codeB]) % RangeSizes[codeB];

		Group1Code = BuildGroupPattern(1, codeA, zA, wA);
		Group2Code = BuildGroupPattern(2, codeB, zB, wB);

		int checkDigit = ComputeChecksum(new string[] { Group1Code, Group2Code });
		LeftCheckChar = CheckCharacters2[checkDigit];

		System.Text.StringBuilder data2d = new System.Text.StringBuilder(StringTable.GetCachedString(-809533308));
		data2d.Append(Group1Code);
		data2d.Append(LeftCheckChar);
		data2d.Append(Group2Code);			
		data2d.Append(StringTable.GetCachedString(-809533308));

		return data2d.ToString();
	}

	protected int GetGroupIndex(int data)
	{
		// The seven ranges are contiguous and cover 0 through 2013570 with no gaps.
		if (data < 0)
			return -1;
		else if (data >= 0 && data <= 183063)
			return 0;
		else if (data >= 183064 && data <= 820063)
			return 1;
		else if (data >= 820064 && data <= 1000775)
			return 2;
		else if (data >= 1000776 && data <= 1491020)
			return 3;
		else if (data >= 1491021 && data <= 1979844)
			return 4;
		else if (data >= 1979845 && data <= 1996938)
			return 5;
		else if (data >= 1996939 && data <= 2013570)
			return 6;
		return -1;
	}

	override protected string BuildGroupPattern(int charPosition, int code, int z, int w)
	{				
		// The odd widths come from z and the even widths from w, and they alternate in the output;
		// chB is read at chA's indexes, so it must be at least as long as chA.
		int[] chA = ComputeWidths(z, OddCombinationsN[code], OddCombinationsR[code], 1);
		int[] chB = ComputeWidths(w, EvenCombinationsN[code], EvenCombinationsR[code], 0);
		
		System.Text.StringBuilder res = new System.Text.StringBuilder();
		for(int i = 0; i < chA.Length; i++)
		{
			res.Append(chA[i].ToString());
			res.Append(chB[i].ToString());
		}

		return res.ToString();
	}

	override protected int ComputeChecksum(string[] _char2)
	{
		int ret = 0;			
		for(int j = 0; j < 2; j++)
		{
			for(int i = 0; i < 14; i++)
			{
				// Each pattern must have at least 14 digits, which are weighted by the 2-by-14
				// WeightTable. The result of 0 to 88 indexes CheckCharacters2.
				ret += CharToDigit(_char2[j][i]) * WeightTable[j, i];
			}
		}
			
		return ret % 89;
	}

}
#endregion TableBarcodeEncoder



#region CharsetEncoder
internal sealed partial class CharsetEncoder : BarcodeSymbology
{
	private string[] _patterns = new string[] {
		StringTable.GetCachedString(-809504409),
		StringTable.GetCachedString(-809504400),
		StringTable.GetCachedString(-809504447),
		StringTable.GetCachedString(-809504430),
		StringTable.GetCachedString(-809504477),
		StringTable.GetCachedString(-809504468),
		StringTable.GetCachedString(-809504451),
		StringTable.GetCachedString(-809504498),
		StringTable.GetCachedString(-809504481),
		StringTable.GetCachedString(-809504280),
		StringTable.GetCachedString(-809504263),
		StringTable.GetCachedString(-809504310),
		StringTable.GetCachedString(-809504293),
		StringTable.GetCachedString(-809504348),
		StringTable.GetCachedString(-809504331),
		StringTable.GetCachedString(-809504378)};

	//Constructor
	public CharsetEncoder()
	{
		SetInverted(true);
	}

	private static string _startStop = StringTable.GetCachedString(-809524688);
	private static string _Pattern = StringTable.GetCachedString(-809504361);

	internal override void ResetElements()
	{
		// The checks run in this order: missing or empty text, then a pattern mismatch, then more
		// than 65 characters. The bars are built only after the base reset.
		if (GetText() == null || GetText().Length == 0)
			throw new BarcodeException(10000);

		if (!BarcodeSymbology.MatchesPattern(GetText(), _Pattern))
			throw new BarcodeException(11000);

		if (GetText().Length > 65)
			throw new BarcodeException(10000);
		base.ResetElements();
		BuildBars();
	}


}


#endregion CharsetEncoder
