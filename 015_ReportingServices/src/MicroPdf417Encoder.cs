/*
 * Turns input text into MicroPDF417 codewords and draws their rows, and checks and formats input
 * for several other symbologies; it also carries a small request holder and a base-32 decoder. The
 * MicroPdf417Encoder base builds codewords in one pass. It picks a compaction mode, checks the
 * 126-codeword limit, picks or checks a version from versionTable, pads, adds any macro block and
 * appends error correction. DrawRows calls BuildCodewords and then lays the codewords out row by
 * row. The DataMatrix subclasses check the input in SetText, then rebuild the text to encode and
 * the human-readable text in RenderModules.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Neodynamic.ReportingServices;

/// <summary>
/// Builds MicroPDF417 codewords from the bit string that Code128Encoder.EncodeData returns for the
/// normalized AI text. It starts with codeword 920 and then byte-compacts the packed bytes. The
/// version is the first versionTable row whose first entry (the column count) equals encodingMode
/// and whose capacity holds the data.
/// </summary>
internal sealed class BinaryMicroPdf417Encoder : MicroPdf417Encoder
{
	internal short encodingMode = 2;
	protected override bool BuildCodewords()
	{
		if (GetText() == null || GetText().Length <= 0)
		{
			return false;
		}
		Codewords = new ArrayList();
		Codewords.Add(920);
		// Bits is read as a string of '0'/'1' characters in groups of 8. Integer division drops a
		// tail shorter than a byte: 20 bits give 2 bytes and the last 4 bits are lost.
		string bits = Code128Encoder.EncodeData(Gs1BarcodeEncoder.NormalizeAiData(GetText()), 2, encodingMode).Bits;
		int byteCount = bits.Length / 8;
		byte[] data = new byte[byteCount];
		int byteIndex = default(int);
		for (byteIndex = 0; byteIndex < byteCount; byteIndex++)
		{
			data[byteIndex] = (byte)Convert.ToInt32(bits.Substring(byteIndex * 8, 8), 2);
		}
		Codewords.AddRange(EncodeBinary(data));
		// count includes the leading 920, so capacity checks and padding cover it too.
		int count = Codewords.Count;
		int versionIndex = -1;
		int i = default(int);
		for (i = 0; i < 34; i++)
		{
			if (MicroPdf417Encoder.versionTable[i][0] == encodingMode && MicroPdf417Encoder.versionTable[i][4] >= count)
			{
				versionIndex = i;
				break;
			}
		}
		if (versionIndex == -1)
		{
			// Thrown when no two-column row among the 34 has room for the codewords.
			throw new Exception();
		}
		ColumnCount = MicroPdf417Encoder.versionTable[versionIndex][0];
		RowCount = MicroPdf417Encoder.versionTable[versionIndex][1];
		GetCache().Add("Pdf417Columns", ColumnCount);
		GetCache().Add("Pdf417Rows", RowCount);
		// Pads with codeword 900 until the data region equals versionTable[versionIndex][4]. Error
		// correction is then computed over data plus padding, so the padding must come first.
		int padCount = MicroPdf417Encoder.versionTable[versionIndex][4] - count;
		if (padCount > 0)
		{
			for (int j = 0; j < padCount; j++)
			{
				Codewords.Add(900);
			}
		}
		int errorCodewordCount = MicroPdf417Encoder.versionTable[versionIndex][3];
		int[] coefficeints = (int[])Codewords.ToArray(typeof(int));
		Codewords.AddRange(ComputeErrorCorrection(coefficeints, MicroPdf417Encoder.clusterPatterns, errorCodewordCount, MicroPdf417Encoder.versionTable[versionIndex][5]));
		// Table rows are zero-based, while the version enum counts from 1 and keeps 0 for Auto.
		SetVersion((MicroPdf417Version)(versionIndex + 1));
		return true;
	}
}
/// <summary>
/// Code39 variant whose start and stop characters are both '$'. Initialize turns on extended mode
/// and hides the human-readable digits before the base setup runs.
/// </summary>
internal sealed class DollarPaddedBarcode : Code39Barcode
{
	protected sealed override char StartChar()
	{
		return '$';
	}

	protected sealed override char StopChar()
	{
		return '$';
	}

	internal sealed override void Initialize()
	{
		SetIsReversed(false);
		SetShowDigits(false);
		SetExtendedMode(true);
		base.Initialize();
	}
}
/// <summary>
/// Checks that the text is 20, 25, 29 or 31 digits with a second digit from 0 to 4. It then hands
/// the first 20 digits and the rest to AustraliaPostEncoder.EncodeCustomer and adds each returned
/// character as a code character.
/// </summary>
internal sealed class SpacedNumericBarcode : BarcodeEncoder
{
	private static string validPattern;

	static SpacedNumericBarcode()
	{
		// Each alternative is one digit, one digit 0–4, then 18, 23, 27 or 29 digits, for total
		// lengths of 20, 25, 29 and 31.
		validPattern = "(^\\d{1}[0-4]\\d{18}$)|(^\\d{1}[0-4]\\d{23}$)|(^\\d{1}[0-4]\\d{27}$)|(^\\d{1}[0-4]\\d{29}$)";
	}

	internal sealed override void Initialize()
	{
		if (GetText() == null || GetText().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeEncoder.IsMatchPattern(GetText(), validPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		// The base setup runs before the grouped digits are formatted, and both paths reach it
		// only after the pattern check.
		base.Initialize();
		FormatGroupedDigits();
	}

	protected void FormatGroupedDigits()
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < GetText().Length; i++)
		{
			if (UnitConversion.IsDigit(GetText()[i]))
			{
				stringBuilder.Append(GetText()[i]);
			}
		}
		string digits = stringBuilder.ToString();
		// The pattern guarantees at least 20 digits, so both Substring calls are in range. For a
		// 20-digit text the key is the empty string.
		string barCodeData = digits.Substring(0, 20);
		string key = digits.Substring(20);
		string encoded = AustraliaPostEncoder.EncodeCustomer(barCodeData, key);
		if (encoded != null)
		{
			for (int j = 0; j < encoded.Length; j++)
			{
				AddCodeChar(encoded[j]);
			}
		}
		if (GetShowCheck())
		{
			// The human text groups the first 20 characters as 2-3-6-9, and longer texts add
			// groups of 5, 4 and 2. Example for 25 characters: "12 345 678901 234567890 12345".
			digits = GetText().Substring(0, 2) + " " + GetText().Substring(2, 3) + " " + GetText().Substring(5, 6) + " " + GetText().Substring(11, 9);
			if (GetText().Length == 25)
			{
				digits = digits + " " + GetText().Substring(20, 5);
			}
			else if (GetText().Length == 29)
			{
				digits = digits + " " + GetText().Substring(20, 5) + " " + GetText().Substring(25, 4);
			}
			else if (GetText().Length == 31)
			{
				digits = digits + " " + GetText().Substring(20, 5) + " " + GetText().Substring(25, 4) + " " + GetText().Substring(29, 2);
			}
			SetResult(digits);
		}
	}
}
/// <summary>
/// DataMatrix symbol for ISBT 128 data structures. SetText strips the structure's prefix and checks
/// the rest against that structure's pattern. RenderModules puts the prefix back, adds a check
/// character where one is needed and formats the human text. Structure index 22 holds several items
/// and is checked item by item.
/// </summary>
internal sealed class Isbt128DataMatrixBarcode : DataMatrixBarcode
{
	private Isbt128DataStructure dataStructure;

	private string checkCharacter = string.Empty;

	private string barcodeValue = string.Empty;

	#region Properties
	public Isbt128DataStructure GetDataStructure()
	{
		return dataStructure;
	}

	public void SetDataStructure(Isbt128DataStructure value)
	{
		dataStructure = value;
	}
	#endregion

	#region Methods

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string barCodeData)
	{
		int structureIndex = (int)dataStructure;
		string prefix = Isbt128Barcode.Prefixes[structureIndex];
		string value = null;
		// A caller may pass the data with or without the structure prefix, and both forms are
		// reduced to the bare value.
		if (barCodeData.StartsWith(prefix))
		{
			value = barCodeData.Substring(prefix.Length);
		}
		else
		{
			value = barCodeData;
		}
		if (structureIndex == 22)
		{
			int itemCount = 0;
			try
			{
				// The first two characters give the number of items. A parse failure leaves 0,
				// which the check below rejects.
				itemCount = int.Parse(value.Substring(0, 2));
			}
			catch
			{
			}
			if (itemCount <= 0)
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
			ArrayList items = new ArrayList();
			// The items start at offset 5 of the value, and the first character there must be '='
			// or '&'. Items are then split on '=' and then on '&'.
			string content = value.Substring(5);
			if (content[0] != '=' && content[0] != '&')
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
			string[] parts = content.Substring(1).Split('=');
			for (int i = 0; i < parts.Length; i++)
			{
				items.AddRange(parts[i].Split('&'));
			}
			if (items.Count != itemCount)
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
			int index = -1;
			string itemData = null;
			foreach (object item in items)
			{
				// Each item is found by its first occurrence in content. Index 0 is rejected
				// because a separator must come before it.
				index = content.IndexOf(item.ToString());
				if (index < 1)
				{
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
				}
				// If the item's first character is in this set, the whole item is checked against
				// pattern 0. Otherwise the separator before it plus its first character form a
				// two-character prefix. That prefix is looked up in Prefixes, and the item minus
				// its first character is checked against that prefix's pattern.
				if ("ABCDEFGHIJKLMNPQRSTUVWXYZ123456789".IndexOf(content[index]) >= 0)
				{
					itemData = item.ToString();
					index = 0;
				}
				else
				{
					index = BarcodeEncoder.IndexOf3(Isbt128Barcode.Prefixes, content.Substring(index - 1, 2));
					if (index < 1)
					{
						throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
					}
					itemData = item.ToString().Substring(1);
				}
				if (!BarcodeEncoder.IsMatchPattern(itemData, Isbt128Barcode.ValidationPatterns[index]))
				{
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
				}
			}
			// Structure 22 keeps the full input, prefix included, while the other structures keep
			// only the bare value.
			barcodeValue = barCodeData;
			base.SetText(barCodeData);
			return;
		}
		if (BarcodeEncoder.IsMatchPattern(value, Isbt128Barcode.ValidationPatterns[structureIndex]))
		{
			barcodeValue = value;
			base.SetText(value);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void RenderModules()
	{
		int structureIndex = (int)dataStructure;
		if (Isbt128Barcode.RequiresCheckDigit[structureIndex])
		{
			string text = barcodeValue;
			if (structureIndex == 0)
			{
				// For structure 0 the check character is computed without the last two characters
				// of the value.
				text = barcodeValue.Substring(0, barcodeValue.Length - 2);
			}
			checkCharacter = Isbt128Barcode.ComputeCheckCharacter(text);
		}
		if (structureIndex == 22)
		{
			base.SetText(barcodeValue);
		}
		else
		{
			// Every structure except 22 gets its prefix put back, because SetText stored only the
			// bare value.
			base.SetText(Isbt128Barcode.Prefixes[structureIndex] + barcodeValue);
		}
		base.RenderModules();
		if (GetShowCheck())
		{
			string format = "{0}";
			if (structureIndex == 0)
			{
				// Groups the value plus check character as 5-2-6-2-1 with two spaces before the
				// last group. The combined text must therefore be at least 16 characters.
				format = "{0} {1} {2} {3}  {4}";
				string fullText = barcodeValue + checkCharacter;
				object[] args = new object[5]
				{
					fullText.Substring(0, 5),
					fullText.Substring(5, 2),
					fullText.Substring(7, 6),
					fullText.Substring(13, 2),
					fullText.Substring(15, 1)
				};
				SetResult(string.Format(format, args));
				return;
			}
			if (Isbt128Barcode.RequiresCheckDigit[structureIndex])
			{
				format = "{0}  {1}";
				SetResult(string.Format(format, barcodeValue, checkCharacter));
				return;
			}
			SetResult(string.Format(format, barcodeValue + checkCharacter));
		}
	}
	#endregion
}
/// <summary>
/// Pairs a barcode kind with an untyped argument array. The enum starts at 2, so the default value
/// 0 matches no named kind.
/// </summary>
internal sealed class EncodingRequest
{
	internal enum BarcodeKind
	{
		Linear = 2,
		Postal,
		Stacked,
		Matrix,
		Composite,
		DataBar,
		Arc,
		Line
	}

	private EncodingRequest.BarcodeKind kind;

	private object[] arguments;

	#region Methods
	public EncodingRequest(EncodingRequest.BarcodeKind kindArgument, object[] data)
	{
		kind = kindArgument;
		arguments = data;
	}

	internal EncodingRequest.BarcodeKind GetKind()
	{
		return kind;
	}

	internal void SetKind(EncodingRequest.BarcodeKind value)
	{
		kind = value;
	}

	internal object[] GetArguments()
	{
		return arguments;
	}

	internal void SetArguments(object[] value)
	{
		arguments = value;
	}
	#endregion
}
/// <summary>
/// MicroPDF417 base encoder. The static tables are read by index only: versionTable rows give
/// columns [0], rows [1], error codeword count [3], data capacity [4] and an error correction
/// argument [5]. rowAddressTable gives the starting left, center and right row-address indexes for
/// each version.
/// </summary>
internal class MicroPdf417Encoder : Pdf417Barcode
{
	protected static int[][] clusterPatterns;

	protected static int[][] versionTable;

	protected static int[] clusterStartCodes;

	protected static int[] clusterStopCodes;

	private static int[][] rowAddressTable;

	protected MicroPdf417Version version;

	#region Properties
	public MicroPdf417Version GetVersion()
	{
		return version;
	}

	public void SetVersion(MicroPdf417Version value)
	{
		version = value;
	}
	#endregion


	#region Methods

	/// <summary>
	/// Returns the first of the 34 versions, in table order, whose capacity is at least dataCount.
	/// If none fits it returns Auto, which the caller treats as overflow.
	/// </summary>
	protected MicroPdf417Version SelectVersion(int dataCount)
	{
		for (int i = 0; i < 34; i++)
		{
			if (versionTable[i][4] >= dataCount)
			{
				return (MicroPdf417Version)(i + 1);
			}
		}
		return MicroPdf417Version.Auto;
	}

	protected override bool BuildCodewords()
	{
		if (GetText() != null && GetText().Length > 0)
		{
			Codewords = new ArrayList();
			switch (CompactionMode)
			{
			// For Auto or any other mode value, the automatic encoding is the first candidate.
			// Text, Numeric and Binary are tried only where their patterns allow it. A mode
			// replaces the best result only if it is strictly shorter, so on a tie the earlier
			// result stays. CompactionMode is overwritten with the winning mode.
			default:
			{
				Codewords.AddRange(EncodeAuto(GetText(), 2));
				ArrayList bestCodewords = new ArrayList();
				Pdf417CompactionType bestMode = Pdf417CompactionType.Auto;
				bestCodewords.AddRange(Codewords);
				foreach (Pdf417CompactionType compactionType in Enum.GetValues(typeof(Pdf417CompactionType)))
				{
					Codewords.Clear();
					switch (compactionType)
					{
					case Pdf417CompactionType.Auto:
						continue;
					case Pdf417CompactionType.Text:
						if (!Regex.IsMatch(GetText(), Pdf417Barcode.TextPattern))
						{
							continue;
						}
						Codewords.Add(900);
						Codewords.AddRange(EncodeText(GetText(), 1));
						break;
					case Pdf417CompactionType.Numeric:
						if (!Regex.IsMatch(GetText(), Pdf417Barcode.NumericPattern))
						{
							continue;
						}
						Codewords.Add(902);
						Codewords.AddRange(EncodeNumeric(GetText(), false));
						break;
					case Pdf417CompactionType.Binary:
						Codewords.AddRange(EncodeBinary(GetText()));
						break;
					}
					if (Codewords.Count < bestCodewords.Count)
					{
						bestCodewords.Clear();
						bestCodewords.AddRange(Codewords);
						bestMode = compactionType;
					}
				}
				Codewords.Clear();
				Codewords.AddRange(bestCodewords);
				CompactionMode = bestMode;
				break;
			}
			case Pdf417CompactionType.Text:
				Codewords.Add(900);
				Codewords.AddRange(EncodeText(GetText(), 1));
				break;
			case Pdf417CompactionType.Numeric:
				Codewords.Add(902);
				Codewords.AddRange(EncodeNumeric(GetText(), false));
				break;
			case Pdf417CompactionType.Binary:
				Codewords.AddRange(EncodeBinary(GetText()));
				break;
			}
			// The 126 limit applies to data codewords before the macro block and padding are
			// added.
			if (Codewords.Count > 126)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}
			int count = Codewords.Count;
			if (TotalSegments > 0)
			{
				int macroCount = 0;
				// Estimated macro block length is 3 + FileIdText.Length / 3, plus one on the last
				// segment. Example: a 6-character file id on the last segment adds 6.
				macroCount = 3 + FileIdText.Length / 3;
				if (TotalSegments == CurrentSegmentIndex + 1)
				{
					macroCount++;
				}
				count += macroCount;
			}
			MicroPdf417Version microPdf417Version = SelectVersion(count);
			if (microPdf417Version == MicroPdf417Version.Auto)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}
			// An explicit version is kept if it is at least as large as the one needed, and the
			// extra room is filled with padding. A smaller explicit version is rejected.
			if (version == MicroPdf417Version.Auto)
			{
				version = microPdf417Version;
			}
			else if (version < microPdf417Version)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}
			GetCache().Add("MicroPdf417Version", version);
			int versionIndex = (int)version - 1;
			ColumnCount = MicroPdf417Encoder.versionTable[versionIndex][0];
			RowCount = MicroPdf417Encoder.versionTable[versionIndex][1];
			GetCache().Add("Pdf417Columns", ColumnCount);
			GetCache().Add("Pdf417Rows", RowCount);
			// count already includes the macro estimate. The 900 padding therefore stops short of
			// capacity and leaves room for the macro codewords appended after it.
			int padCount = MicroPdf417Encoder.versionTable[versionIndex][4] - count;
			if (padCount > 0)
			{
				for (int i = 0; i < padCount; i++)
				{
					Codewords.Add(900);
				}
			}
			if (TotalSegments > 0)
			{
				Codewords.Add(928);
				Codewords.AddRange(GetSegmentIndexCodewords());
				Codewords.AddRange(GetFileIdCodewords());
				if (TotalSegments == CurrentSegmentIndex + 1)
				{
					Codewords.Add(922);
				}
			}
			int errorCodewordCount = MicroPdf417Encoder.versionTable[versionIndex][3];
			int[] coefficeints = (int[])Codewords.ToArray(typeof(int));
			Codewords.AddRange(ComputeErrorCorrection(coefficeints, MicroPdf417Encoder.clusterPatterns, errorCodewordCount, MicroPdf417Encoder.versionTable[versionIndex][5]));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the codewords on every call and then draws RowCount rows. Each row has a left row
	/// address, ColumnCount codewords taken in order from Codewords, a center address after column
	/// 1 (3 columns) or column 2 (4 columns), a right address and a final single bar.
	/// </summary>
	protected override void DrawRows()
	{
		CurrentY = 0.0;
		// Each row's height equals the bar width, since CurrentY advances by GetBarWidth() per
		// row.
		SetBarWidth(GetModuleWidth() * GetWideRatio());
		if (!BuildCodewords())
		{
			throw new BarcodeException(BarcodeException.CODE_GEN_FAILED);
		}
		int versionIndex = (int)version - 1;
		int leftIndex = rowAddressTable[0][versionIndex];
		int centerIndex = rowAddressTable[1][versionIndex];
		int rightIndex = rowAddressTable[2][versionIndex];
		// The codeword cluster follows the left address index. Example: index 1 or 4 gives cluster
		// 0, index 8 gives cluster 1.
		int clusterIndex = GetClusterIndex(leftIndex);
		int codewordIndex = 0;
		int row = default(int);
		for (row = 1; row <= RowCount; row++)
		{
			SetCursorX(0.0);
			int rowAddress = MicroPdf417Encoder.clusterStartCodes[leftIndex];
			AddPatternStyled(rowAddress.ToString(), "bwbwbw", GetBarWidth(), CurrentY);
			for (int i = 0; i < ColumnCount; i++)
			{
				AddPatternStyled(Pdf417Barcode.CodewordClusters[clusterIndex][(int)Codewords[codewordIndex]].ToString(), "bwbwbwbw", GetBarWidth(), CurrentY);
				codewordIndex++;
				if ((ColumnCount == 3 && i == 0) || (ColumnCount == 4 && i == 1))
				{
					AddPatternStyled(MicroPdf417Encoder.clusterStopCodes[centerIndex].ToString(), "bwbwbw", GetBarWidth(), CurrentY);
				}
			}
			rowAddress = MicroPdf417Encoder.clusterStartCodes[rightIndex];
			AddPatternStyled(rowAddress.ToString(), "bwbwbw", GetBarWidth(), CurrentY);
			AddPatternStyled("1", "b", GetBarWidth(), CurrentY);
			CurrentY += GetBarWidth();
			leftIndex++;
			centerIndex++;
			rightIndex++;
			clusterIndex++;
			// Address indexes run from 1 to 52 and wrap back to 1. The cluster cycles 0, 1, 2.
			if (leftIndex == 53)
			{
				leftIndex = 1;
			}
			if (centerIndex == 53)
			{
				centerIndex = 1;
			}
			if (rightIndex == 53)
			{
				rightIndex = 1;
			}
			if (clusterIndex == 3)
			{
				clusterIndex = 0;
			}
		}
	}
	#endregion

	private int GetClusterIndex(int xSymbole)
	{
		return (xSymbole - 1) % 3;
	}
}
/// <summary>
/// DataMatrix symbol for two input forms. In extended mode the text is "(id)data" pairs. Otherwise
/// it is plain text or '#'-separated fields, stored with a check character added by
/// Code39Checksum.AppendCheckChar. RenderModules rewrites the stored text into the string that is
/// actually encoded.
/// </summary>
internal sealed class ExtendedAlphanumericBarcode : DataMatrixBarcode
{
	private bool extendedMode;

	private bool useHumanText = true;

	private string encodedData = string.Empty;

	#region Properties
	public bool GetUseHumanText()
	{
		return useHumanText;
	}

	public void SetUseHumanText(bool value)
	{
		useHumanText = value;
	}

	public bool IsExtendedMode()
	{
		return extendedMode;
	}

	public void SetExtendedMode(bool value)
	{
		extendedMode = value;
	}
	#endregion


	#region Methods

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string barCodeData)
	{
		if (IsExtendedMode())
		{
			// Extended mode accepts only upper-case letters and digits, in repeated
			// parenthesized-identifier-plus-data pairs.
			if (BarcodeEncoder.IsMatchPattern(barCodeData, "^(\\([0-9A-Z]+\\)[0-9A-Z]+)+$"))
			{
				encodedData = barCodeData;
				base.SetText(barCodeData);
				return;
			}
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		encodedData = Code39Checksum.AppendCheckChar(barCodeData, "+");
		// encodedData is assigned before validation, so it keeps the rejected text when the
		// exception is thrown.
		if (BarcodeEncoder.IsMatchPattern(encodedData, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$") || BarcodeEncoder.IsMatchPattern(encodedData, "^(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#((\\-|\\-[A-Z0-9\\-\\.\\s\\$/\\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\\-\\.\\s\\$/\\+%]))$") || BarcodeEncoder.IsMatchPattern(encodedData, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#(\\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\\d{8})?(/14D\\d{8})?(/Q\\d{1,5})?)?$"))
		{
			base.SetText(encodedData);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void RenderModules()
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (IsExtendedMode())
		{
			// The ~dNNN escapes give the decimal ASCII codes 30, 29 and 4. Tilde processing is
			// switched on so these sequences stand in for the raw control characters.
			string recordSeparator = "~d030";
			string groupSeparator = "~d029";
			string endOfTransmission = "~d004";
			SetProcessTilde(true);
			stringBuilder.Append("[)>" + recordSeparator + "06" + groupSeparator);
			// Splitting "(A)1(B)2" on '(' gives "", "A)1" and "B)2". The empty leading element is
			// skipped, and a group separator goes between the remaining pairs.
			string[] elements = encodedData.Split('(');
			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i].Length > 0)
				{
					stringBuilder.Append(elements[i].Replace(")", ""));
					if (i < elements.Length - 1)
					{
						stringBuilder.Append(groupSeparator);
					}
				}
			}
			stringBuilder.Append(recordSeparator + endOfTransmission);
		}
		else
		{
			stringBuilder.Append('+');
			if (encodedData.Contains("#"))
			{
				int slashIndex = encodedData.IndexOf("/");
				string dataPart;
				// A '/' that is not the last character splits the text. Everything up to and
				// including it is copied unchanged, and only the rest is parsed as fields.
				if (slashIndex != -1 && slashIndex != encodedData.Length - 1)
				{
					dataPart = encodedData.Substring(slashIndex + 1);
					stringBuilder.Append(encodedData, 0, slashIndex + 1);
				}
				else
				{
					dataPart = encodedData;
				}
				string[] fields = dataPart.Split('#');
				string firstField = fields[0];
				if (firstField != "0")
				{
					stringBuilder.Append("$$");
					// Worked example for encodedData "12345#7#ABC". The first field is not "0", so
					// "$$9" and "12345" are appended (8 instead of 9 for a 2-digit field). "7"
					// follows, and then "ABC", giving "+$$9123457ABC" before the check character.
					stringBuilder.Append((firstField.Length == 2) ? 8 : 9);
					stringBuilder.Append(firstField);
				}
				string secondField = fields[1];
				if (secondField != "0")
				{
					if (firstField == "0" && !fields[2].StartsWith("-"))
					{
						stringBuilder.Append("$$");
					}
					stringBuilder.Append(secondField);
				}
				string thirdField = fields[2];
				string suffix = "";
				if (thirdField.IndexOf('/') > 0)
				{
					suffix = thirdField.Substring(thirdField.IndexOf('/'));
					thirdField = thirdField.Substring(0, thirdField.IndexOf('/'));
				}
				if (thirdField.StartsWith("-"))
				{
					// A third field of "-X" adds only X, and a lone "-" adds nothing.
					if (thirdField.Length == 2)
					{
						stringBuilder.Append(thirdField[1]);
					}
				}
				else
				{
					if (firstField == "0" && secondField == "0")
					{
						stringBuilder.Append('$');
						if (thirdField.StartsWith("SN"))
						{
							stringBuilder.Append('+');
						}
					}
					else if (thirdField.StartsWith("SN"))
					{
						// When one of the first fields is present, the '+' is inserted right after
						// the last '$' already written rather than appended.
						stringBuilder.Insert(stringBuilder.ToString().LastIndexOf("$") + 1, "+");
					}
					if (thirdField.StartsWith("SN"))
					{
						BuilderHelper.AppendFrom(stringBuilder, thirdField, 2);
					}
					else
					{
						stringBuilder.Append(thirdField);
					}
				}
				stringBuilder.Append(suffix);
			}
			else
			{
				stringBuilder.Append(encodedData);
			}
			// The check character is computed over the whole built string, including the leading
			// '+'.
			stringBuilder.Append(Code39Checksum.ComputeCheckChar(stringBuilder.ToString()));
		}
		base.SetText(stringBuilder.ToString());
		base.RenderModules();
		if (GetShowCheck())
		{
			if (!IsExtendedMode())
			{
				// The shown text is wrapped in '*' after RenderModules, so the asterisks are never
				// encoded.
				base.SetText("*" + base.GetText() + "*");
			}
			else
			{
				base.SetText(encodedData);
			}
			if (useHumanText)
			{
				SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
			}
			else
			{
				SetResult(base.GetText());
			}
		}
	}
	#endregion
}
/// <summary>
/// Decodes text using a custom 32-character alphabet, where each character's position in the string
/// is its 5-bit value. Bits are packed least-significant first, so the first character fills the
/// low 5 bits of the first byte.
/// </summary>
internal sealed class Base32Decoder
{
	private static string alphabet;

	static Base32Decoder()
	{
		alphabet = "QAZ2WSX3EDC4RFV5TGB6YHN7UJM8K9LP";
	}

	#region Methods
	public static byte[] Decode(string pnrData)
	{
		int bitCount = 0;
		// The output holds only whole bytes: 4 characters (20 bits) give 2 bytes and the last 4
		// bits are dropped.
		int byteCount = pnrData.Length * 5 / 8;
		byte[] bytes = new byte[byteCount];
		pnrData = pnrData.ToUpper();
		int byteIndex = default(int);
		// With two characters, the single byte holds the first value in bits 0–4 and the second
		// above them. Bits that do not fit in the byte are lost.
		if (pnrData.Length < 3)
		{
			bytes[0] = (byte)(Base32Decoder.alphabet.IndexOf(pnrData[0]) | (Base32Decoder.alphabet.IndexOf(pnrData[1]) << 5));
			return bytes;
		}
		int buffer = Base32Decoder.alphabet.IndexOf(pnrData[0]) | (Base32Decoder.alphabet.IndexOf(pnrData[1]) << 5);
		bitCount = 10;
		int charIndex = 2;
		for (byteIndex = 0; byteIndex < bytes.Length; byteIndex++)
		{
			bytes[byteIndex] = (byte)buffer;
			buffer >>= 8;
			// After each byte is taken, the buffer is refilled 5 bits at a time above the
			// remaining bits until at least 8 are held or the input ends. Example with 4
			// characters: 10 bits leave 2 after byte 0. The third character goes in at bit 2 and
			// the fourth at bit 7, giving 12 bits for byte 1.
			for (bitCount -= 8; bitCount < 8 && charIndex < pnrData.Length; bitCount += 5)
			{
				buffer |= Base32Decoder.alphabet.IndexOf(pnrData[charIndex++]) << bitCount;
			}
		}
		return bytes;
	}
	#endregion
}
