/*
 * Validates barcode content, builds bar rectangles from it, and computes QR segment bit lengths,
 * with every drawn shape stored as a BarRectangle2. The Code128, Code39 and QR subclasses each
 * take over one render step. They adjust the content or the bar list around the base class call.
 * EanUpcBarcode works in order: ResetShapes splits and checks the content, DrawBars lays the
 * linear symbol out left to right, then an optional PDF417 or MicroPDF417 symbol is placed above
 * it. The stored content is rewritten along the way, first trimmed at '|' and then completed to 12
 * digits. QrSegment only counts bits and draws nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Neodynamic.WinControls.BarcodeProfessional;

internal partial struct BarRectangle2
{
	/// <summary>
	/// The rectangle's position and size are kept as doubles, and two optional tags ride along with
	/// it: a bool flag and an int value. hasIntValue is the only way to tell a stored int of 0 from
	/// no int at all.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double left;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool boolValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool hasIntValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int intValue;

	/// <summary>
	/// Neither tag is set: the bool is false and hasIntValue is false. The other two constructors
	/// differ only in which single tag they set.
	/// </summary>
	public BarRectangle2(double left, double top, double width, double height)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		boolValue = false;
		hasIntValue = false;
		intValue = 0;
	}

	public BarRectangle2(double left, double top, double width, double height, bool boolValue)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		this.boolValue = boolValue;
		hasIntValue = false;
		intValue = 0;
	}

	/// <summary>
	/// Only this constructor sets hasIntValue to true.
	/// </summary>
	public BarRectangle2(double left, double top, double width, double height, int intValue)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		boolValue = false;
		hasIntValue = true;
		this.intValue = intValue;
	}

	public double GetLeft()
	{
		return left;
	}

	public void SetLeft(double value)
	{
		left = value;
	}

	public double GetTop()
	{
		return top;
	}

	public void SetTop(double value)
	{
		top = value;
	}

	public double GetWidth()
	{
		return width;
	}

	public void SetWidth(double value)
	{
		width = value;
	}

	public double GetHeight()
	{
		return height;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	public bool GetBoolValue()
	{
		return boolValue;
	}

	public void SetBoolValue(bool value)
	{
		boolValue = value;
	}

	public bool GetHasIntValue()
	{
		return hasIntValue;
	}

	public void SetHasIntValue(bool value)
	{
		hasIntValue = value;
	}

	public int GetIntValue()
	{
		return intValue;
	}

	public void SetIntValue(int value)
	{
		intValue = value;
	}

	/// <summary>
	/// Builds the smallest box holding both rectangles. The right and bottom edges are compared as
	/// floats, so they lose double precision, while left and top stay double. For example,
	/// (0,0,2,3) and (1,1,4,1) give left 0, right max(2,5)=5, top 0 and bottom max(3,2)=3, so the
	/// result is (0,0,5,3). The 4-argument constructor is used, so neither tag of the inputs is
	/// carried over.
	/// </summary>
	public static BarRectangle2 Union(BarRectangle2 first, BarRectangle2 second)
	{
		double num = Math.Min(first.GetLeft(), second.GetLeft());
		double num2 = Math.Max((float)(first.GetLeft() + first.GetWidth()), (float)(second.GetLeft() + second.GetWidth()));
		double num3 = Math.Min(first.GetTop(), second.GetTop());
		double num4 = Math.Max((float)(first.GetTop() + first.GetHeight()), (float)(second.GetTop() + second.GetHeight()));
		return new BarRectangle2(num, num3, num2 - num, num4 - num3);
	}
}
/// <summary>
/// Encodes a 12- or 13-character value through the Code128 automatic subset, starting inverted.
/// Before the bars are drawn, the value is wrapped in resource text segments, and it can be
/// labelled in five groups.
/// </summary>
internal sealed class DeutschePostBzlBarcode : Code128Encoder
{
	/// <summary>
	/// Holds the last value accepted by SetContent. RenderBars may lengthen it by one check digit.
	/// </summary>
	private string data = string.Empty;

	public DeutschePostBzlBarcode()
	{
		SetInverted(true);
		Subset(Code128.Auto);
	}

	[SpecialName]
	public override string GetContent()
	{
		return base.GetContent();
	}

	[SpecialName]
	public override void SetContent(string value)
	{
		// A value that fails the pattern throws, and both data and the base content stay
		// unchanged.
		if (BarcodeBase.IsMatchPattern(value, ResourceStrings.GetString(-1988562919)))
		{
			data = value;
			base.SetContent(value);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void RenderBars()
	{
		// With 12 characters, a mod-11 checksum over characters 2 to 9 is inserted at index 10,
		// giving 13 characters. Because data keeps the longer value, a later render sees 13
		// characters and skips this step.
		if (data.Length == 12)
		{
			int num = BarcodeBase.CalculateMod11Checksum(data.Substring(2, 8));
			data = data.Substring(0, 10) + num.ToString() + data.Substring(10, 2);
		}
		// The base content is replaced by resource separators around slices 0–2, 2–10 and 10–13.
		// This needs data to be at least 13 characters long.
		base.SetContent(ResourceStrings.GetString(-1988571187) + data.Substring(0, 2) + ResourceStrings.GetString(-1988571179) + data.Substring(2, 8) + ResourceStrings.GetString(-1988571187) + data.Substring(10, 3));
		base.RenderBars();
		if (GetShowGuards())
		{
			// The label groups the 13 characters as 2, 2, 3, 3 and 3, joined by the same resource
			// separator.
			SetLabel(data.Substring(0, 2) + ResourceStrings.GetString(-1988563893) + data.Substring(2, 2) + ResourceStrings.GetString(-1988563893) + data.Substring(4, 3) + ResourceStrings.GetString(-1988563893) + data.Substring(7, 3) + ResourceStrings.GetString(-1988563893) + data.Substring(10, 3));
		}
	}
}
/// <summary>
/// After the base QR layout, shifts every bar 5 modules right and down, then puts four frame bars
/// at the front of the list.
/// </summary>
internal sealed class BarShiftLayout : QRCodeSymbol
{
	internal override void ResetShapes()
	{
		base.ResetShapes();
		// The bounds are read before the shift, so the frame is sized from the unshifted symbol.
		PointD bounds = GetShapes().GetBounds();
		double num = GetModuleSize() * 5.0;
		int count = GetShapes().GetBars().Count;
		for (int num2 = 0; num2 < count; num2++)
		{
			BarRectangle2 value = GetShapes().GetBars()[num2];
			// Each shifted bar keeps its bool tag, but its int tag is dropped by the 5-argument
			// constructor.
			GetShapes().GetBars()[num2] = new BarRectangle2(value.GetLeft() + num, value.GetTop() + num, value.GetWidth(), value.GetHeight(), value.GetBoolValue());
		}
		// The inserts run in reverse, so the list ends up ordered top, left, right, bottom. With a
		// module of 1 and bounds (21,21), the bars are top (0,0,31,1), left (0,1,1,29), right
		// (30,1,1,29) and bottom (0,30,31,1). That leaves 4 empty modules between the frame and
		// the symbol, which starts at 5.
		GetShapes().GetBars().Insert(0, new BarRectangle2(0.0, bounds.GetY() + GetModuleSize() * 9.0, bounds.GetX() + GetModuleSize() * 10.0, GetModuleSize()));
		GetShapes().GetBars().Insert(0, new BarRectangle2(bounds.GetX() + GetModuleSize() * 9.0, GetModuleSize(), GetModuleSize(), bounds.GetY() + GetModuleSize() * 8.0));
		GetShapes().GetBars().Insert(0, new BarRectangle2(0.0, GetModuleSize(), GetModuleSize(), bounds.GetY() + GetModuleSize() * 8.0));
		GetShapes().GetBars().Insert(0, new BarRectangle2(0.0, 0.0, bounds.GetX() + GetModuleSize() * 10.0, GetModuleSize()));
	}
}
/// <summary>
/// Describes one QR data segment by its mode table, its character count and its payload bit count.
/// CalculateBitLength uses these to size a whole segment list for a given version.
/// </summary>
internal sealed class QrSegment
{
	private int count;

	private int bitCount;

	private CodeTable mode = CodeTable.TableA;

	/// <summary>
	/// Only a negative count is rejected. bitCount is not checked.
	/// </summary>
	internal QrSegment(CodeTable mode, int count, int bitCount)
	{
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988607665), ResourceStrings.GetString(-1988607654));
		}
		this.mode = mode;
		this.count = count;
		this.bitCount = bitCount;
	}

	/// <summary>
	/// The alternate flag picks a second table for the same kind of segment, and this holds in
	/// every factory below. Each byte costs 8 bits.
	/// </summary>
	internal static QrSegment CreateByteSegment(int count, bool alternate)
	{
		CodeTable table = ((!alternate) ? CodeTable.TableC : CodeTable.TableI);
		return new QrSegment(table, count, count * 8);
	}

	/// <summary>
	/// Each character costs 13 bits.
	/// </summary>
	internal static QrSegment CreateKanjiSegment(int count, bool alternate)
	{
		CodeTable table = ((!alternate) ? CodeTable.TableD : CodeTable.TableJ);
		return new QrSegment(table, count, count * 13);
	}

	internal static QrSegment CreateNumericSegment(int count, bool alternate)
	{
		// Each group of 3 digits costs 10 bits, a leftover pair 7 bits, and a single leftover
		// digit 4 bits. For example, 8 digits give 10*2 + 7 = 27.
		int num = 10 * (count / 3);
		switch (count % 3)
		{
		case 2:
			num += 7;
			break;
		case 1:
			num += 4;
			break;
		}
		return new QrSegment(alternate ? CodeTable.TableG : CodeTable.TableA, count, num);
	}

	internal static QrSegment CreateAlphanumericSegment(int count, bool alternate)
	{
		// Each pair costs 11 bits and an odd last character 6 bits, so 5 characters give 11*2 + 6
		// = 28.
		int num = 11 * (count / 2) + 6 * (count % 2);
		return new QrSegment(alternate ? CodeTable.TableH : CodeTable.TableB, count, num);
	}

	internal static QrSegment CreateEciSegment(int value, bool alternate)
	{
		int num = 0;
		// The assignment value sets the size: up to 127 takes 8 bits, up to 16383 takes 16 bits,
		// and anything larger takes 24 bits. Its count is 0, so it adds no count-field overflow.
		if (value > 127)
		{
			num = ((value <= 16383) ? (num + 16) : (num + 24));
		}
		else
		{
			num += 8;
		}
		return new QrSegment(alternate ? CodeTable.TableK : CodeTable.TableE, 0, num);
	}

	/// <summary>
	/// Both the count and the payload are 0, so only the header and the count field add to the
	/// total.
	/// </summary>
	internal static QrSegment CreateStartSegment(bool alternate)
	{
		return new QrSegment(alternate ? CodeTable.TableL : CodeTable.TableF, 0, 0);
	}

	internal CodeTable GetMode()
	{
		return mode;
	}

	internal int GetCount()
	{
		return count;
	}

	internal int GetBitCount()
	{
		return bitCount;
	}

	/// <summary>
	/// Sums header, count-field and payload bits for every segment. It returns -1 when a count does
	/// not fit its field or the total passes int.MaxValue, so callers must test for -1 before using
	/// the result. For example, a numeric segment of 8 digits with a 10-bit count field and a 4-bit
	/// header adds 4+10+27 = 41.
	/// </summary>
	internal static int CalculateBitLength(List<QrSegment> segments, int version)
	{
		long num = 0L;
		foreach (QrSegment item in segments)
		{
			int num2 = item.GetMode().GetSymbolWidth(version);
			// A count must be below 2^width. With a 10-bit field, 1023 characters fit and 1024
			// returns -1.
			if (item.GetCount() >= 1 << num2)
			{
				return -1;
			}
			// The header is 3 bits for modes flagged isLeftSide and 4 bits otherwise. The sum is
			// kept in a long so the overflow test below can see totals past int range.
			num += (item.GetMode().isLeftSide ? 3 : 4) + num2 + item.GetBitCount();
			if (num > int.MaxValue)
			{
				return -1;
			}
		}
		return (int)num;
	}
}
/// <summary>
/// A Code39 symbol that appends a computed check character and a resource suffix only while its
/// bars are being built.
/// </summary>
internal sealed class DanishPostal39Barcode : Code39Barcode
{
	private string pattern = ResourceStrings.GetString(-1988571229);

	public DanishPostal39Barcode()
	{
		SetInverted(false);
	}

	internal override void ResetShapes()
	{
		// Content is checked before the base reset, so empty or non-matching content throws before
		// any shapes change.
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeBase.IsMatchPattern(GetContent(), pattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		string text = base.GetContent();
		char checkCharacter = ComputeCheckCharacter();
		string value = text + checkCharacter.ToString() + ResourceStrings.GetString(-1988571317);
		// The check character and the suffix are appended to the stored content while the bars
		// are built, and the original content is put back afterwards.
		base.SetContent(value);
		BuildBars();
		base.SetContent(text);
	}
}
/// <summary>
/// Draws 12-digit UPC-style symbols from content given as 6, 11 or 12 digits. After '|' an optional
/// second part may follow, which is drawn as a stacked PDF417 or MicroPDF417 symbol above the bars.
/// </summary>
internal sealed class EanUpcBarcode : EanBarcodeBase
{
	/// <summary>
	/// Both tables map a digit character to its resource pattern. Any character outside '0'–'9'
	/// would get a null pattern from the lookups in DrawBars.
	/// </summary>
	private Hashtable leftPatterns;

	private Hashtable rightPatterns;

	/// <summary>
	/// 0 draws no stacked symbol, 1 tries PDF417 first, and 2 uses MicroPDF417. DrawBars sets it to
	/// 2 when PDF417 throws, and that value persists for later renders.
	/// </summary>
	internal short SupplementMode;

	private static string validPattern = ResourceStrings.GetString(-1988572902);

	/// <summary>
	/// Holds the text after the first '|' of the content, or empty when there is none.
	/// </summary>
	private string supplementData = string.Empty;

	public EanUpcBarcode()
	{
		InitializePatterns();
	}

	internal override void ResetShapes()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		// The stored content is replaced by the part before '|'. A second call without setting the
		// content again therefore finds no supplement and sets SupplementMode to 0.
		string[] array = GetContent().Split(new char[1] { '|' });
		base.SetContent(array[0]);
		supplementData = ((array.Length > 1) ? array[1] : string.Empty);
		if (BarcodeBase.IsMatchPattern(GetContent(), validPattern))
		{
			// Only lengths 6, 11 and 12 pass. A 6-digit value skips the check digit, an 11-digit
			// value turns inversion on and gets its digit added in DrawBars, and a 12-digit value
			// must already end in the right digit.
			if (GetContent().Length != 6)
			{
				if (GetContent().Length < 11 || GetContent().Length > 12)
				{
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
				}
			}
			if (GetContent().Length == 11)
			{
				SetInverted(true);
			}
			else if (GetContent().Length != 6 && !IsValidCheckDigit(GetContent()))
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}
		else
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		if (supplementData.Length > 0)
		{
			// Add-on-only content must be a valid AI sequence, while other content only needs
			// allowed characters. When a supplement is present, SupplementMode is left at whatever
			// value it already had.
			if (GetIsAddOnOnly())
			{
				Gs1128Barcode.ValidateAiSequence(supplementData);
			}
			else if (!Gs1128Barcode.IsValidCharset(supplementData))
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
			}
		}
		else
		{
			SupplementMode = 0;
		}
		base.ResetShapes();
		DrawBars();
	}

	/// <summary>
	/// Any length other than 12 throws rather than returning false.
	/// </summary>
	public bool IsValidCheckDigit(string value)
	{
		if (value.Length == 12)
		{
			return char.Parse(CalculateCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == value[11];
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected void DrawBars()
	{
		// num is one thirteenth of a module. While inversion is on, each digit's quiet zone is
		// nudged by it and then restored from num2 at the end of each pass. For example, a module
		// of 13 and a quiet zone of 10 give 9 or 11.
		double num = GetModuleWidth() / 13.0;
		double num2 = GetQuietZone();
		// After this step, the content is always 12 digits. The loop below indexes positions 0–11
		// and depends on that.
		if (GetContent().Length == 11)
		{
			string text = GetContent();
			int num5 = CalculateCheckDigit(GetContent());
			SetContent(text + num5.ToString(CultureInfo.InvariantCulture));
		}
		else if (GetContent().Length == 6)
		{
			SetContent(UpcEBarcode.ExpandToTwelve(GetContent()));
		}
		if (GetShowValue())
		{
			SetAltHeight(true);
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		else
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		string value = string.Empty;
		for (int i = 0; i < 12; i++)
		{
			if (i <= 5)
			{
				// Left-half digits shift by minus one thirteenth for odd parity and plus one
				// thirteenth for even parity. The right half uses the opposite signs.
				if (IsOddParityDigit(GetContent()[i]) && GetIsInverted())
				{
					SetQuietZone(num2 - num);
				}
				else if (IsEvenParityDigit(GetContent()[i]) && GetIsInverted())
				{
					SetQuietZone(num2 + num);
				}
				value = (string)leftPatterns[GetContent()[i]];
				AddPattern(value, ResourceStrings.GetString(-1988566340));
				if (i == 0 && GetShowValue())
				{
					SetAltHeight(false);
					// With the value shown, the cursor x after the first digit is saved in the
					// shapes' QuietZone field. Further cursor positions are saved the same way
					// after the middle guard (RowSpacing, FontSize), before the last digit
					// (Magnification) and after the end guard (RowHeight).
					GetShapes().SetQuietZone(GetCursorX());
				}
			}
			else
			{
				if (IsOddParityDigit(GetContent()[i]) && GetIsInverted())
				{
					SetQuietZone(num2 + num);
				}
				else if (IsEvenParityDigit(GetContent()[i]) && GetIsInverted())
				{
					SetQuietZone(num2 - num);
				}
				value = (string)rightPatterns[GetContent()[i]];
				if (i == 11 && GetShowValue())
				{
					GetShapes().SetMagnification(GetCursorX());
					SetAltHeight(true);
				}
				AddPattern(value, ResourceStrings.GetString(-1988571297));
			}
			SetQuietZone(num2);
			// The middle guard is drawn once, after the sixth digit, between the two halves.
			if (i == 5)
			{
				if (GetShowValue())
				{
					GetShapes().SetRowSpacing(GetCursorX());
					SetAltHeight(true);
					AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
					SetAltHeight(false);
					GetShapes().SetFontSize(GetCursorX());
				}
				else
				{
					AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
				}
			}
		}
		if (GetShowValue())
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
			SetAltHeight(false);
		}
		else
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		GetShapes().SetRowHeight(GetCursorX());
		if (GetSupplementType() != 0)
		{
			EncodeSupplement(GetSupplementValue());
		}
		if (GetShowGuards())
		{
			// When inversion is on and the checksum is shown, a non-null tag is appended to the
			// 12-digit label.
			if (GetInverted() && GetShowChecksum())
			{
				SetLabel((GetTag() != null) ? (GetContent() + GetTag()) : GetContent());
			}
			else
			{
				SetLabel(GetContent());
			}
		}
		if (SupplementMode <= 0)
		{
			return;
		}
		BarcodeBase symbol = null;
		if (SupplementMode == 1)
		{
			try
			{
				// PDF417 is tried at error level 4. Any exception during setup or layout switches
				// to MicroPDF417, version 4.
				symbol = new Pdf417Encoder();
				((Pdf417Encoder)symbol).ErrorLevel = 4;
				symbol.SetContent(supplementData);
				symbol.SetModuleWidth(GetModuleWidth());
				symbol.SetWideRatio(GetWideRatio());
				symbol.ResetShapes();
				// The stacked symbol's properties are copied into this barcode's own property
				// collection.
				if (symbol.GetProperties().Count > 0)
				{
					IDictionaryEnumerator enumerator = symbol.GetProperties().GetEnumerator();
					while (enumerator.MoveNext())
					{
						object key = enumerator.Key;
						GetProperties().Add(key, symbol.GetProperties()[key]);
					}
				}
			}
			catch
			{
				SupplementMode = 2;
			}
		}
		if (SupplementMode == 2)
		{
			symbol = new MicroPdf417Encoder();
			((MicroPdf417Encoder)symbol).version = 4;
			symbol.SetContent(supplementData);
			symbol.SetModuleWidth(GetModuleWidth());
			symbol.SetWideRatio(GetWideRatio());
			symbol.ResetShapes();
			if (symbol.GetProperties().Count > 0)
			{
				IDictionaryEnumerator enumerator2 = symbol.GetProperties().GetEnumerator();
				while (enumerator2.MoveNext())
				{
					object key2 = enumerator2.Key;
					GetProperties().Add(key2, symbol.GetProperties()[key2]);
				}
			}
		}
		// If the stacked symbol produced no bars, only the linear bars remain and no offsets are
		// applied.
		if (symbol.GetShapes().GetBars().Count <= 0)
		{
			return;
		}
		BarLayer previousBars = new BarLayer();
		previousBars.GetBars().AddRange(GetShapes().GetBars());
		GetShapes().GetBars().Clear();
		PointD bounds = symbol.GetShapes().GetBounds();
		// num3 is the x offset that lines the linear bars up under the stacked symbol. For
		// example, bounds x 100, a saved end-guard x of 95 and a module of 1 give 100 - 95 - 1 =
		// 4.
		double num3 = bounds.GetX() - GetShapes().GetRowHeight() - GetModuleWidth();
		double num4 = bounds.GetY();
		GetShapes().GetBars().AddRange(symbol.GetShapes().GetBars());
		// Six separator bars form three rows, each 2 modules tall, with both tags set to true. The
		// middle row sits one module further left than the outer rows.
		GetShapes().GetBars().Add(new BarRectangle2(num3, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth() * 2.0, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		GetShapes().GetBars().Add(new BarRectangle2(num3 - GetModuleWidth(), num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth(), num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		GetShapes().GetBars().Add(new BarRectangle2(num3, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth() * 2.0, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		// The linear bars move below the separators, at the stacked symbol's bounds y plus 6
		// modules, and num3 to the right.
		for (int j = 0; j < previousBars.GetBars().Count; j++)
		{
			BarRectangle2 value2 = previousBars.GetBars()[j];
			value2.SetLeft(value2.GetLeft() + num3);
			value2.SetTop(value2.GetTop() + num4);
			previousBars.GetBars()[j] = value2;
		}
		GetShapes().GetBars().AddRange(previousBars.GetBars());
		// The seven saved shape values are all offset by num3, so they keep pointing at the moved
		// linear bars.
		GetShapes().SetFontSize(GetShapes().GetFontSize() + num3);
		GetShapes().SetRowSpacing(GetShapes().GetRowSpacing() + num3);
		GetShapes().SetQuietZone(GetShapes().GetQuietZone() + num3);
		GetShapes().SetRowHeight(GetShapes().GetRowHeight() + num3);
		GetShapes().SetMagnification(GetShapes().GetMagnification() + num3);
		GetShapes().SetBarHeight(GetShapes().GetBarHeight() + num3);
		GetShapes().SetModuleWidth(GetShapes().GetModuleWidth() + num3);
	}

	private void InitializePatterns()
	{
		// Both tables are filled from the same resource keys, so left and right patterns are
		// identical for every digit.
		leftPatterns = new Hashtable();
		leftPatterns.Add('0', ResourceStrings.GetString(-1988566582));
		leftPatterns.Add('1', ResourceStrings.GetString(-1988566575));
		leftPatterns.Add('2', ResourceStrings.GetString(-1988566564));
		leftPatterns.Add('3', ResourceStrings.GetString(-1988566549));
		leftPatterns.Add('4', ResourceStrings.GetString(-1988566538));
		leftPatterns.Add('5', ResourceStrings.GetString(-1988566531));
		leftPatterns.Add('6', ResourceStrings.GetString(-1988566648));
		leftPatterns.Add('7', ResourceStrings.GetString(-1988573117));
		leftPatterns.Add('8', ResourceStrings.GetString(-1988573106));
		leftPatterns.Add('9', ResourceStrings.GetString(-1988566633));
		rightPatterns = new Hashtable();
		rightPatterns.Add('0', ResourceStrings.GetString(-1988566582));
		rightPatterns.Add('1', ResourceStrings.GetString(-1988566575));
		rightPatterns.Add('2', ResourceStrings.GetString(-1988566564));
		rightPatterns.Add('3', ResourceStrings.GetString(-1988566549));
		rightPatterns.Add('4', ResourceStrings.GetString(-1988566538));
		rightPatterns.Add('5', ResourceStrings.GetString(-1988566531));
		rightPatterns.Add('6', ResourceStrings.GetString(-1988566648));
		rightPatterns.Add('7', ResourceStrings.GetString(-1988573117));
		rightPatterns.Add('8', ResourceStrings.GetString(-1988573106));
		rightPatterns.Add('9', ResourceStrings.GetString(-1988566633));
	}

	[SpecialName]
	public override bool IsDataValid()
	{
		// Reports true only while a stacked symbol mode (1 or 2) is selected.
		return SupplementMode > 0;
	}
}
