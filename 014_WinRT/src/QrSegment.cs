/*
 * Models the pieces of a QR-style bit stream and measures them. Each QrSegment records a mode
 * table, a character count and a precomputed data-bit total; factory methods fill these in using
 * per-mode bit rates. CalculateBitLength asks each segment's CodeTable how wide its count field is
 * for a given version. It adds a mode header, that field and the data bits, and returns -1 when a
 * count does not fit or the total passes int.MaxValue.
 */
using System;
using System.Collections.Generic;

// QR Code segment types of QRCodeSymbol, ported from part 001 (CodeTable from
// Gs1ApplicationBarcode.cs, QrSegment from EanUpcBarcode.cs);
// CodeTable's mode tables, never filled in any part, stay empty.

internal sealed class CodeTable
{
    internal static readonly CodeTable TableA;
    internal static readonly CodeTable TableB;
    internal static readonly CodeTable TableC;
    internal static readonly CodeTable TableD;
    internal static readonly CodeTable TableE;
    internal static readonly CodeTable TableF;
    private uint variant;
    private int[] weights;
    internal bool isLeftSide;
    private static int[] widthsVariant1;
    private static int[] widthsVariant2;
    private static int[] widthsVariant3;
    private static int[] widthsVariant4;
    internal static readonly CodeTable TableG;
    internal static readonly CodeTable TableH;
    internal static readonly CodeTable TableI;
    internal static readonly CodeTable TableJ;
    internal static readonly CodeTable TableK;
    internal static readonly CodeTable TableL;
    /// <summary>
    /// isLeftSide picks which sizing rule GetSymbolWidth applies: the per-variant width arrays when
    /// true, the weights array otherwise.
    /// </summary>
    private CodeTable(bool bIsLayered, uint nType, params int[] arrLayerSize)
    {
        variant = nType;
        weights = arrLayerSize;
        isLeftSide = bIsLayered;
    }
    internal uint GetVariant()
    {
        return variant;
    }
    internal int[] GetWeights()
    {
        return weights;
    }
    /// <summary>
    /// Without isLeftSide, (nLayer + 7) / 17 groups versions into weights indexes: 1 to 9 give 0,
    /// 10 to 26 give 1, 27 to 40 give 2 (26 + 7 = 33, 33 / 17 = 1). With it, the variant chooses an
    /// array indexed by nLayer - 1, and variants other than 1 to 4 yield 0.
    /// </summary>
    internal int GetSymbolWidth(int nLayer)
    {
        if (!isLeftSide)
            return GetWeights()[(nLayer + 7) / 17];
        if (GetVariant() == 1)
            return widthsVariant1[nLayer - 1];
        if (GetVariant() == 2)
            return widthsVariant2[nLayer - 1];
        if (GetVariant() == 3)
            return widthsVariant3[nLayer - 1];
        if (GetVariant() == 4)
            return widthsVariant4[nLayer - 1];
        return 0;
    }
}

internal sealed class QrSegment
{
private int count;

private int bitCount;

private CodeTable mode = CodeTable.TableA;

/// <summary>
/// Only a negative count is rejected; bitCount is stored as given.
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

internal static QrSegment CreateByteSegment(int count, bool alternate)
{
	CodeTable table = ((!alternate) ? CodeTable.TableC : CodeTable.TableI);
	return new QrSegment(table, count, count * 8);
}

internal static QrSegment CreateKanjiSegment(int count, bool alternate)
{
	CodeTable table = ((!alternate) ? CodeTable.TableD : CodeTable.TableJ);
	return new QrSegment(table, count, count * 13);
}

/// <summary>
/// Ten bits per full group of three digits, plus 7 for two leftover digits or 4 for one: 8 digits
/// give 10 * 2 + 7 = 27 bits.
/// </summary>
internal static QrSegment CreateNumericSegment(int count, bool alternate)
{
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

/// <summary>
/// Eleven bits per pair plus 6 for an odd last character: 5 characters give 22 + 6 = 28.
/// </summary>
internal static QrSegment CreateAlphanumericSegment(int count, bool alternate)
{
	int num = 11 * (count / 2) + 6 * (count % 2);
	return new QrSegment(alternate ? CodeTable.TableH : CodeTable.TableB, count, num);
}

/// <summary>
/// The value's size picks 8, 16 or 24 bits (up to 127, up to 16383, above that); the count is 0.
/// </summary>
internal static QrSegment CreateEciSegment(int value, bool alternate)
{
	int num = 0;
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
/// A count must fit in the table's width, so with an 8-bit field a count of 256 returns -1. The
/// header is 3 bits when isLeftSide is set, else 4. Summing in a long catches a total above
/// int.MaxValue before the cast.
/// </summary>
internal static int CalculateBitLength(List<QrSegment> segments, int version)
{
	long num = 0L;
	foreach (QrSegment item in segments)
	{
		int num2 = item.GetMode().GetSymbolWidth(version);
		if (item.GetCount() >= 1 << num2)
		{
			return -1;
		}
		num += (item.GetMode().isLeftSide ? 3 : 4) + num2 + item.GetBitCount();
		if (num > int.MaxValue)
		{
			return -1;
		}
	}
	return (int)num;
}
}
