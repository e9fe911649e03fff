/*
 * Replaces the base encoding with two halves instead of four sub-values. Each half (0..2013570) is
 * placed in one of seven groups and turned into seven odd and seven even widths, giving 14 digits.
 * A mod-89 checksum then picks one of 89 check patterns, placed between the halves. The base
 * BuildBars still handles padding, layout and stacking; variant 3 selects separator rule 3 and
 * sets the 2D level or mode.
 */
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class GS1DataBarLimitedBarcode : FourStateBarcodeBase
{
	/// <summary>
	/// Start of each group, matching FindGroup's lower bounds.
	/// </summary>
	private int[] groupStartValues = new int[]
	{
		0,
		183064,
		820064,
		1000776,
		1491021,
		1979845,
		1996939
	};

	/// <summary>
	/// Divisor per group for splitting the offset into odd and even indices; group 5's 1 always
	/// yields even index 0.
	/// </summary>
	private int[] groupRangeSizes = new int[]
	{
		28,
		728,
		6454,
		203,
		2408,
		1,
		16632
	};

	/// <summary>
	/// Odd module totals per group; with evenWidthCounts every group totals 26 (17+9, 13+13, ...
	/// 7+19).
	/// </summary>
	private int[] oddWidthCounts = new int[]
	{
		17,
		13,
		9,
		15,
		11,
		19,
		7
	};

	private int[] evenWidthCounts = new int[]
	{
		9,
		13,
		17,
		11,
		15,
		7,
		19
	};

	/// <summary>
	/// Per-group width limits passed to GetWidths for the odd and even halves.
	/// </summary>
	private int[] oddWidthSums = new int[]
	{
		6,
		5,
		3,
		5,
		4,
		8,
		1
	};

	private int[] evenWidthSums = new int[]
	{
		3,
		4,
		6,
		4,
		5,
		1,
		8
	};

	/// <summary>
	/// 14 weights for each of the two segments; all are below the modulus of 89.
	/// </summary>
	private int[,] checksumWeightTable = new int[,]
	{
		{
			1,
			3,
			9,
			27,
			81,
			65,
			17,
			51,
			64,
			14,
			42,
			37,
			22,
			66
		},
		{
			20,
			60,
			2,
			6,
			18,
			54,
			73,
			41,
			34,
			13,
			39,
			28,
			84,
			74
		}
	};

	/// <summary>
	/// 89 check patterns, one for each checksum value 0..88.
	/// </summary>
	private string[] combinedPatterns = new string[]
	{
		ResourceStrings2.GetString(1460776342),
		ResourceStrings2.GetString(1460776291),
		ResourceStrings2.GetString(1460776316),
		ResourceStrings2.GetString(1460776265),
		ResourceStrings2.GetString(1460776226),
		ResourceStrings2.GetString(1460776255),
		ResourceStrings2.GetString(1460776200),
		ResourceStrings2.GetString(1460776165),
		ResourceStrings2.GetString(1460776190),
		ResourceStrings2.GetString(1460776139),
		ResourceStrings2.GetString(1460776100),
		ResourceStrings2.GetString(1460776113),
		ResourceStrings2.GetString(1460776074),
		ResourceStrings2.GetString(1460776039),
		ResourceStrings2.GetString(1460776048),
		ResourceStrings2.GetString(1460776013),
		ResourceStrings2.GetString(1460775974),
		ResourceStrings2.GetString(1460775987),
		ResourceStrings2.GetString(1460775948),
		ResourceStrings2.GetString(1460775961),
		ResourceStrings2.GetString(1460775922),
		ResourceStrings2.GetString(1460775887),
		ResourceStrings2.GetString(1460775896),
		ResourceStrings2.GetString(1460775861),
		ResourceStrings2.GetString(1460775822),
		ResourceStrings2.GetString(1460775835),
		ResourceStrings2.GetString(1460775796),
		ResourceStrings2.GetString(1460775745),
		ResourceStrings2.GetString(1460775770),
		ResourceStrings2.GetString(1460775735),
		ResourceStrings2.GetString(1460775680),
		ResourceStrings2.GetString(1460775709),
		ResourceStrings2.GetString(1460775670),
		ResourceStrings2.GetString(1460775619),
		ResourceStrings2.GetString(1460775644),
		ResourceStrings2.GetString(1460775593),
		ResourceStrings2.GetString(1460775554),
		ResourceStrings2.GetString(1460775583),
		ResourceStrings2.GetString(1460775528),
		ResourceStrings2.GetString(1460775493),
		ResourceStrings2.GetString(1460775518),
		ResourceStrings2.GetString(1460775467),
		ResourceStrings2.GetString(1460775428),
		ResourceStrings2.GetString(1460775441),
		ResourceStrings2.GetString(1460775402),
		ResourceStrings2.GetString(1460775367),
		ResourceStrings2.GetString(1460775376),
		ResourceStrings2.GetString(1460775341),
		ResourceStrings2.GetString(1460775302),
		ResourceStrings2.GetString(1460775315),
		ResourceStrings2.GetString(1460775276),
		ResourceStrings2.GetString(1460775289),
		ResourceStrings2.GetString(1460775250),
		ResourceStrings2.GetString(1460775215),
		ResourceStrings2.GetString(1460775224),
		ResourceStrings2.GetString(1460775189),
		ResourceStrings2.GetString(1460775150),
		ResourceStrings2.GetString(1460775163),
		ResourceStrings2.GetString(1460775124),
		ResourceStrings2.GetString(1460775073),
		ResourceStrings2.GetString(1460775098),
		ResourceStrings2.GetString(1460775063),
		ResourceStrings2.GetString(1460775008),
		ResourceStrings2.GetString(1460775037),
		ResourceStrings2.GetString(1460774998),
		ResourceStrings2.GetString(1460774947),
		ResourceStrings2.GetString(1460774972),
		ResourceStrings2.GetString(1460774921),
		ResourceStrings2.GetString(1460787170),
		ResourceStrings2.GetString(1460787199),
		ResourceStrings2.GetString(1460787144),
		ResourceStrings2.GetString(1460787109),
		ResourceStrings2.GetString(1460787134),
		ResourceStrings2.GetString(1460787083),
		ResourceStrings2.GetString(1460787044),
		ResourceStrings2.GetString(1460787057),
		ResourceStrings2.GetString(1460787018),
		ResourceStrings2.GetString(1460786983),
		ResourceStrings2.GetString(1460786992),
		ResourceStrings2.GetString(1460786957),
		ResourceStrings2.GetString(1460786918),
		ResourceStrings2.GetString(1460786931),
		ResourceStrings2.GetString(1460786892),
		ResourceStrings2.GetString(1460786905),
		ResourceStrings2.GetString(1460786866),
		ResourceStrings2.GetString(1460786831),
		ResourceStrings2.GetString(1460786840),
		ResourceStrings2.GetString(1460786805),
		ResourceStrings2.GetString(1460786766)
	};

	public GS1DataBarLimitedBarcode()
	{
	}

	protected override short GetEncodingVariant()
	{
		return 3;
	}

	protected override int GetGroupCount()
	{
		// Seven elements per half give 14-digit segments, the length ComputeChecksum reads.
		return 7;
	}

	protected override string EncodeValue(long value)
	{
		int divisor = 2013571;
		// In composite mode the value is shifted; an input of exactly 10^13 becomes 2015133531096
		// = 1000776 × 2013571, so left is 1000776 (the start of group 3) and right is 0.
		if (this.compositeMode > 0)
		{
			value -= 10000000000000L;
			value += 2015133531096L;
		}
		// Values of 2013571² = 4054468172041 or more give a left half above 2013570, which
		// FindGroup rejects, causing exception 11000.
		long leftValue = value / divisor;
		long rightValue = value % divisor;
		int left = (int)leftValue;
		int right = (int)rightValue;
		int leftGroup = this.FindGroup(left);
		int rightGroup = this.FindGroup(right);
		if (leftGroup == -1 || rightGroup == -1)
		{
			throw new BarcodeException(11000);
		}
		// Example: a left half of 183070 is in group 1 with offset 6, giving odd index 0 and even
		// index 6.
		int leftOdd = (left - this.groupStartValues[leftGroup]) / this.groupRangeSizes[leftGroup];
		int leftEven = (left - this.groupStartValues[leftGroup]) % this.groupRangeSizes[leftGroup];
		int rightOdd = (right - this.groupStartValues[rightGroup]) / this.groupRangeSizes[rightGroup];
		int rightEven = (right - this.groupStartValues[rightGroup]) % this.groupRangeSizes[rightGroup];
		this.segment1Pattern = this.BuildSegmentPattern(1, leftGroup, leftOdd, leftEven);
		this.segment2Pattern = this.BuildSegmentPattern(2, rightGroup, rightOdd, rightEven);
		int checksum = this.ComputeChecksum(new string[]
		{
			this.segment1Pattern,
			this.segment2Pattern
		});
		// Only one check pattern is used here, and no segment is reversed in the final string.
		this.checkLeft = this.combinedPatterns[checksum];
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings2.GetString(1460774686));
		stringBuilder.Append(this.segment1Pattern);
		stringBuilder.Append(this.checkLeft);
		stringBuilder.Append(this.segment2Pattern);
		stringBuilder.Append(ResourceStrings2.GetString(1460774686));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns -1 outside 0..2013570.
	/// </summary>
	private int FindGroup(int a)
	{
		if (a >= 0 && a <= 183063)
		{
			return 0;
		}
		if (a >= 183064 && a <= 820063)
		{
			return 1;
		}
		if (a >= 820064 && a <= 1000775)
		{
			return 2;
		}
		if (a >= 1000776 && a <= 1491020)
		{
			return 3;
		}
		if (a >= 1491021 && a <= 1979844)
		{
			return 4;
		}
		if (a >= 1979845 && a <= 1996938)
		{
			return 5;
		}
		if (a >= 1996939 && a <= 2013570)
		{
			return 6;
		}
		return -1;
	}

	/// <summary>
	/// The segment number i is ignored; both halves use the same tables selected by pref.
	/// </summary>
	protected override string BuildSegmentPattern(int i, int pref, int tmp, int tmp2)
	{
		int[] precount = this.GetWidths(tmp, this.oddWidthCounts[pref], this.oddWidthSums[pref], 1);
		int[] precount2 = this.GetWidths(tmp2, this.evenWidthCounts[pref], this.evenWidthSums[pref], 0);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i2 = 0; i2 < precount.Length; i2++)
		{
			stringBuilder.Append(precount[i2].ToString());
			stringBuilder.Append(precount2[i2].ToString());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Reads 14 characters from each of two patterns and reduces modulo 89, giving an index of
	/// 0..88 into combinedPatterns.
	/// </summary>
	protected override int ComputeChecksum(string[] whole)
	{
		int num = 0;
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 14; j++)
			{
				num += this.DigitValue(whole[i][j]) * this.checksumWeightTable[i, j];
			}
		}
		return num % 89;
	}
}
