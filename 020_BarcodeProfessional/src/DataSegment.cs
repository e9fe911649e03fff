/*
 * Describes one run of message data for symbol sizing. The factory methods turn a character count
 * into the data bits each mode needs, and GetTotalBits adds per-segment header bits for a given
 * version. The alternate flag on each factory picks the second set of mode tables for the same
 * kind of data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One run of a QR or rectangular Micro QR message in a single mode (ErrorCorrectionLevel holds
/// the mode tables): its character count and the bits its data takes.
/// </summary>
internal sealed class DataSegment
{
	private int count;

	private int bitCount;

	private ErrorCorrectionLevel mode = ErrorCorrectionLevel.Level0;

	/// <summary>
	/// Only count is checked here; bitCount is stored as given. ECI and FNC1 segments pass a count
	/// of 0.
	/// </summary>
	internal DataSegment(ErrorCorrectionLevel mode, int count, int bitCount)
	{
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988607665), ResourceStrings.GetString(-1988607654));
		}
		this.mode = mode;
		this.count = count;
		this.bitCount = bitCount;
	}

	internal static DataSegment CreateByteSegment(int count, bool alternate)
	{
		ErrorCorrectionLevel table = ((!alternate) ? ErrorCorrectionLevel.Level2 : ErrorCorrectionLevel.Level8);
		return new DataSegment(table, count, count * 8);
	}

	internal static DataSegment CreateKanjiSegment(int count, bool alternate)
	{
		ErrorCorrectionLevel table = ((!alternate) ? ErrorCorrectionLevel.Level3 : ErrorCorrectionLevel.Level9);
		return new DataSegment(table, count, count * 13);
	}

	internal static DataSegment CreateNumericSegment(int count, bool alternate)
	{
		// Each three digits take 10 bits, a trailing pair takes 7 and a single trailing digit
		// takes 4: a count of 8 gives 10*2 + 7 = 27.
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
		return new DataSegment(alternate ? ErrorCorrectionLevel.Level6 : ErrorCorrectionLevel.Level0, count, num);
	}

	internal static DataSegment CreateAlphanumericSegment(int count, bool alternate)
	{
		// Each pair takes 11 bits and an odd last character takes 6: a count of 5 gives 22 + 6 =
		// 28.
		int num = 11 * (count / 2) + 6 * (count % 2);
		return new DataSegment(alternate ? ErrorCorrectionLevel.Level7 : ErrorCorrectionLevel.Level1, count, num);
	}

	internal static DataSegment CreateEciSegment(int value, bool alternate)
	{
		int num = 0;
		// Values up to 127 take 8 bits, 128 to 16383 take 16, and larger values take 24.
		if (value > 127)
		{
			num = ((value <= 16383) ? (num + 16) : (num + 24));
		}
		else
		{
			num += 8;
		}
		return new DataSegment(alternate ? ErrorCorrectionLevel.Level10 : ErrorCorrectionLevel.Level4, 0, num);
	}

	internal static DataSegment CreateFnc1Segment(bool alternate)
	{
		return new DataSegment(alternate ? ErrorCorrectionLevel.Level11 : ErrorCorrectionLevel.Level5, 0, 0);
	}

	internal ErrorCorrectionLevel GetMode()
	{
		return mode;
	}

	internal int GetLength()
	{
		return count;
	}

	internal int GetBitCount()
	{
		return bitCount;
	}

	internal static int GetTotalBits(List<DataSegment> segments, int version)
	{
		// The sum is kept in a long so that the int.MaxValue check can fire; an empty list gives
		// 0.
		long num = 0L;
		foreach (DataSegment item in segments)
		{
			// GetCodewordCount gives the width of the count field, and a count must stay below
			// 2^width: a 9-bit field holds at most 511, otherwise the method returns -1.
			int num2 = item.GetMode().GetCodewordCount(version);
			if (item.GetLength() >= 1 << num2)
			{
				return -1;
			}
			// Example: a non-standard mode with a 10-bit field and 27 data bits adds 4 + 10 + 27 =
			// 41.
			num += (item.GetMode().isStandard ? 3 : 4) + num2 + item.GetBitCount();
			if (num > int.MaxValue)
			{
				return -1;
			}
		}
		return (int)num;
	}
}
