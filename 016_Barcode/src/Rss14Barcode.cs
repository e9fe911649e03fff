// GS1 DataBar Omnidirectional and Truncated, and the four-segment symbols built on it (Stacked,
// Stacked Omnidirectional, Limited): part 001's FourStateBarcodeBase, PostalTwoPartBarcode,
// Ean13CompositeEncoder and DataBarEncoder (the classes its engine builds for these symbologies),
// ported onto this part's BarcodeBase under the names RenderOptions.Build calls them by.
using System.Text;
using System;
using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Base for the four-segment linear symbol (GS1 DataBar Omnidirectional and Truncated, created by
/// BarcodeSettings): splits a product number of up to 13 digits into four value segments, turns
/// each into bar and space widths, adds a mod 79 check pair, and stacks a 2D composite above the
/// bars when LinkageType is above zero. Ported from the printing library's twin; the stacked and
/// limited subclasses override the variant, the value split and the bar drawing.
/// </summary>
internal class Rss14Barcode : BarcodeBase
{
	/// <summary>
	/// Set by each EncodeBars from LinkageType &gt; 0. When true, a resource-string prefix goes
	/// before the 13 padded digits, and the caption skips that leading character.
	/// </summary>
	protected internal bool isExtended;

	/// <summary>
	/// 0 means no composite. 1 tries CompositeEncoderA and switches to 2 (MicroPdf417Barcode) on
	/// any exception, and that change stays on the instance. Validate forces 0 when the input has
	/// no '|' part.
	/// </summary>
	protected internal short LinkageType;

	/// <summary>
	/// Read only by Validate, to choose between the AI-sequence check and the plain character-set
	/// check.
	/// </summary>
	private bool linkageFlag;


	/// <summary>
	/// Start value of each of the five groups for outer segments 1 and 3; FindGroupOdd's ranges
	/// begin at these numbers. groupCombinations below splits the offset from the start into odd
	/// and even indexes.
	/// </summary>
	protected int[] groupBaseValues = new int[]
	{
		0,
		161,
		961,
		2015,
		2715
	};

	protected int[] groupCombinations = new int[]
	{
		1,
		10,
		34,
		70,
		126
	};

	/// <summary>
	/// Per outer group, the total modules of the four odd elements (this array) and the four even
	/// elements (next). Each pair adds up to 16, so every outer segment is 16 modules wide.
	/// </summary>
	protected int[] oddElementWidths = new int[]
	{
		12,
		10,
		8,
		6,
		4
	};

	protected int[] evenElementWidths = new int[]
	{
		4,
		6,
		8,
		10,
		12
	};

	/// <summary>
	/// Per outer group, the widest an odd element (this array) or even element (next) may be;
	/// passed to ComputeCharacterWidths as weightInc.
	/// </summary>
	protected int[] oddElementSums = new int[]
	{
		8,
		6,
		4,
		3,
		1
	};

	protected int[] evenElementSums = new int[]
	{
		1,
		3,
		5,
		6,
		8
	};

	/// <summary>
	/// Start value of each of the four groups for inner segments 2 and 4, matching FindGroupEven.
	/// evenGroupCombinations below is the divisor for the offset from that start.
	/// </summary>
	protected int[] evenGroupBaseValues = new int[]
	{
		0,
		336,
		1036,
		1516
	};

	protected int[] evenGroupCombinations = new int[]
	{
		4,
		20,
		48,
		81
	};

	/// <summary>
	/// Module totals for the inner segments' odd elements (this array) and even elements (next);
	/// each pair adds up to 15.
	/// </summary>
	protected int[] oddWidthLimits = new int[]
	{
		5,
		7,
		9,
		11
	};

	protected int[] evenWidthLimits = new int[]
	{
		10,
		8,
		6,
		4
	};

	/// <summary>
	/// Largest allowed odd element width (this array) and even element width (next) for each inner
	/// group.
	/// </summary>
	protected int[] oddWidthSteps = new int[]
	{
		2,
		4,
		6,
		8
	};

	protected int[] evenWidthSteps = new int[]
	{
		7,
		5,
		3,
		1
	};


	/// <summary>
	/// Weight for each of the 8 width digits of each of the 4 segments. The weighted sum is taken
	/// mod 79 in ComputeCheckValue.
	/// </summary>
	protected int[,] checksumWeights = new int[,]
	{
		{
			1,
			3,
			9,
			27,
			2,
			6,
			18,
			54
		},
		{
			4,
			12,
			36,
			29,
			8,
			24,
			72,
			58
		},
		{
			16,
			48,
			65,
			37,
			32,
			17,
			51,
			74
		},
		{
			64,
			34,
			23,
			69,
			49,
			68,
			46,
			59
		}
	};
	/// <summary>
	/// The nine check character patterns (finder widths) of the symbol, indexed by check value / 9
	/// and check value % 9.
	/// </summary>
	protected string[] checkCharacterTable = new string[]
	{
		"38211",
		"35511",
		"33711",
		"31911",
		"27411",
		"25611",
		"23811",
		"15711",
		"13911"
	};

	/// <summary>
	/// Width strings of the four data segments, eight digits each with odd and even widths
	/// interleaved. BuildFourStateString fills them and feeds them to ComputeCheckValue.
	/// </summary>
	protected string bitsA = string.Empty;

	protected string bitsB = string.Empty;

	protected string bitsC = string.Empty;

	protected string bitsD = string.Empty;

	/// <summary>
	/// Left and right check patterns, picked from checkCharacterTable.
	/// </summary>
	protected string bitsE = string.Empty;

	protected string bitsF = string.Empty;

	/// <summary>
	/// Text after the first '|' in the input, handed to the composite encoder; it is empty when
	/// there is none.
	/// </summary>
	protected string supplementData = string.Empty;

	/// <summary>
	/// 4 selects the full symbol's separator rules and the error level of the composite part. The
	/// limited subclass returns 3, the stacked ones 2.
	/// </summary>
	protected virtual short GetFormatVariant()
	{
		return 4;
	}

	/// <summary>
	/// With the flag on, the composite data must be a valid AI sequence; otherwise only its
	/// character set is checked.
	/// </summary>
	public void SetLinkEnabled(bool value)
	{
		this.linkageFlag = value;
	}

	/// <summary>
	/// Number of elements in each odd or even width set. ComputeCharacterWidths returns this many
	/// widths, and EncodeGroup emits twice as many digits.
	/// </summary>
	protected virtual int GetCodeLength()
	{
		return 4;
	}

	/// <summary>
	/// The input has the form "linear|composite". Only the part before the first '|' is kept as
	/// content. Without a composite part, LinkageType is forced to 0 and nothing is stacked.
	/// </summary>
	internal override void Validate()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
			throw new BarcodeException(10000);
		// Only parts[0] and parts[1] are used, so anything after a second '|' is dropped. An input
		// such as "|x" leaves empty linear text, which then fails the digit check below.
		string[] parts = this.GetText().Split('|');
		this.SetText(parts[0]);
		this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
		long number;
		// NumberStyles.None accepts digits only, with no sign, spaces or separators. The 13-digit
		// cap keeps the longer extended form built later within a long.
		if (this.GetText().Length > 13 || !long.TryParse(this.GetText(), System.Globalization.NumberStyles.None, null, out number))
			throw new BarcodeException(11000);
		if (this.supplementData.Length > 0)
		{
			if (this.linkageFlag)
				AddOnValidator.ValidateAiSequence(this.supplementData);
			else if (!AddOnValidator.IsValidCharset(this.supplementData))
				throw new BarcodeException(11001);
		}
		else
			this.LinkageType = 0;
		// EncodeBars is virtual, so the stacked and limited subclasses reuse this validation and
		// draw their own layouts. Bars are built only after every check has passed.
		base.Validate();
		this.EncodeBars();
	}

	/// <summary>
	/// Draws the linear bars from the width string, sets the caption and, when LinkageType &gt; 0,
	/// stacks the composite above the bars with a one-module separator row in between.
	/// </summary>
	protected virtual void EncodeBars()
	{
		this.isExtended = this.LinkageType > 0;
		string data;
		// The extended form adds a linkage digit in front of the 13 padded digits.
		if (this.isExtended)
			data = ResourceStrings.GetString(-1988564128) + this.GetText().PadLeft(13, '0');
		else
			data = this.GetText().PadLeft(13, '0');

		long value = long.Parse(data);
		// Gives one digit per element; in the loop below they alternate between space and bar,
		// starting with a space.
		string widths = this.BuildFourStateString(value);
		StringBuilder modules = new StringBuilder();
		bool isBar = false;
		// The row starts one module left of zero, which places module i at linearOffset + (i - 1)
		// modules in the separator loop below.
		this.SetCursorX(-this.GetBarWidth());
		for (int i = 0; i < widths.Length; i++)
		{
			// Widths alternate between space and bar, starting with a space. With a quiet zone set,
			// bars are widened by that amount.
			if (this.GetExtraSpacing() == 0d)
			{
				this.AddBar(isBar, this.GetBarWidth() * (widths[i] - '0'));
			}
			else
			{
				// Only bars are recorded here, widened by the extra spacing. The cursor still
				// advances by the plain width, so later elements keep their positions.
				if (isBar)
					GetRenderState().GetBars().Add(new BarRect(this.GetCursorX(), 0d, (widths[i] - '0') * this.GetBarWidth() + this.GetExtraSpacing(), this.GetBarHeight()));
				this.SetCursorX(this.GetCursorX() + (widths[i] - '0') * this.GetBarWidth());
			}
			// Records each element as its width in module characters, '1' for bars and '0' for
			// spaces. The separator row reads this string one module at a time.
			modules.Append(isBar ? ResourceStrings.GetString(-1988564128).PadRight(widths[i] - '0', '1') : ResourceStrings.GetString(-1988559624).PadRight(widths[i] - '0', '0'));
			isBar = !isBar;
		}

		if (this.GetDisplayCode())
		{
			// A 14-character data string is the extended form. Skipping its first character leaves
			// the 13 digits, and the mod 10 check digit is appended to them for the caption.
			int start = data.Length == 14 ? 1 : 0;
			string gtin = data.Substring(start, 13);
			this.SetResult(ResourceStrings.GetString(-1988574807) + gtin + BarcodeBase.CalculateModulus10Checksum(gtin).ToString());
		}

		if (this.LinkageType > 0)
		{
			BarcodeBase composite = null;
			// Tries the larger 2D form first and falls back to the smaller one if it fails.
			if (this.LinkageType == 1)
			{
				try
				{
					CompositeEncoderA pdf417 = new CompositeEncoderA();
					pdf417.Mode = this.GetFormatVariant();
					composite = pdf417;
					this.BuildComposite(composite);
				}
				catch
				{
					// Any exception from CompositeEncoderA, including one from its Validate, leads
					// to the MicroPdf417Barcode branch below. LinkageType stays 2 for this
					// instance afterwards.
					this.LinkageType = 2;
				}
			}
			if (this.LinkageType == 2)
			{
				MicroPdf417Barcode microPdf417 = new MicroPdf417Barcode();
				microPdf417.Columns = this.GetFormatVariant();
				composite = microPdf417;
				// Exceptions from MicroPdf417Barcode are not caught and propagate out of Validate.
				this.BuildComposite(composite);
			}

			if (composite.GetRenderState().GetBars().Count > 0)
			{
				// The linear bars are set aside and the list cleared, so the composite bars come
				// first, then the shifted linear bars, then the separator modules.
				BarCollection linearBars = new BarCollection();
				linearBars.GetBars().AddRange(GetRenderState().GetBars());
				GetRenderState().GetBars().Clear();
				double compositeWidth = composite.GetRenderState().GetSize().GetX();
				double linearWidth = linearBars.GetSize().GetX();
				// Example with a one-unit module: a linear part 100 wide and a composite 80 wide
				// give compositeOffset 19, while linear 80 and composite 100 give linearOffset 21.
				double linearOffset = 0d;
				double compositeOffset = 0d;
				// The narrower part is shifted so that the right edges line up, offset by one
				// module; with equal widths the linear bars move one module right.
				if (linearWidth > compositeWidth)
					compositeOffset = linearWidth - compositeWidth - this.GetBarWidth();
				else if (linearWidth < compositeWidth)
					linearOffset = compositeWidth - linearWidth + this.GetBarWidth();
				else
					linearOffset = this.GetBarWidth();
				// The linear bars move down by the composite height plus one module, which leaves
				// a one-module row at separatorTop for the separator.
				double separatorTop = composite.GetRenderState().GetSize().GetY();

				for (int i = 0; i < composite.GetRenderState().GetBars().Count; i++)
				{
					BarRect bar = composite.GetRenderState().GetBars()[i];
					bar.SetX(bar.GetX() + compositeOffset);
					// The moved rectangle is stored back into the composite's list before that
					// list is appended.
					composite.GetRenderState().GetBars()[i] = bar;
				}
				GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());
				for (int i = 0; i < linearBars.GetBars().Count; i++)
				{
					BarRect bar = linearBars.GetBars()[i];
					bar.SetX(bar.GetX() + linearOffset);
					bar.SetY(bar.GetY() + separatorTop + this.GetBarWidth());
					linearBars.GetBars()[i] = bar;
				}
				GetRenderState().GetBars().AddRange(linearBars.GetBars());

				// The separator row skips four modules at each end. In the full variant the
				// modules under the two check characters (18-32 and 65-77) alternate.
				double x = linearOffset + 3d * this.GetBarWidth();
				// Because the row started at minus one module, starting at i = 4 matches x =
				// linearOffset + 3 modules. Outside the alternating ranges, a separator module is
				// drawn wherever the linear module below is a space.
				for (int i = 4; i < modules.Length - 4; i++)
				{
					bool alternating = this.GetFormatVariant() == 4 && ((i > 17 && i <= 32) || (i > 64 && i <= 77));
					if (!alternating)
					{
						if (modules[i] == '0')
							GetRenderState().GetBars().Add(new BarRect(x, separatorTop, this.GetBarWidth(), this.GetBarWidth(), true));
					}
					else
					{
						// In the alternating ranges, a space right after a bar restarts the run,
						// so the first space gets a separator module and then every second space
						// does. isBar enters the loop with whatever value the width loop left.
						if (modules[i] == '0' && modules[i - 1] == '1')
							isBar = true;
						if (modules[i] == '0' && isBar)
							GetRenderState().GetBars().Add(new BarRect(x, separatorTop, this.GetBarWidth(), this.GetBarWidth(), true));
						if (modules[i] == '0')
							isBar = !isBar;
					}
					x += this.GetBarWidth();
				}
			}
		}
	}

	/// <summary>
	/// Copies the composite text and module size, runs the composite's Validate, and merges its
	/// render info into this symbol's. Exceptions propagate, which is how the LinkageType 1 branch
	/// detects a failure.
	/// </summary>
	private void BuildComposite(BarcodeBase composite)
	{
		composite.SetText(this.supplementData);
		composite.SetBarWidth(this.GetBarWidth());
		composite.SetBarRatio(this.GetBarRatio());
		composite.Validate();
		foreach (object key in composite.GetRenderInfo().Keys)
			this.GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
	}

	protected virtual string BuildFourStateString(long value)
	{
		// 4537077 = 2841 × 1597, so the value becomes outer parts 0..2840 and inner parts 0..1596
		// for each half. For example, 10000000 gives leftValue 2 and rightValue 925846, hence
		// leftOuter 0, leftInner 2, rightOuter 579 and rightInner 1183.
		long leftValue = value / 4537077L;
		long rightValue = value % 4537077L;
		int leftOuter = (int)(leftValue / 1597L);
		int leftInner = (int)(leftValue % 1597L);
		int rightOuter = (int)(rightValue / 1597L);
		int rightInner = (int)(rightValue % 1597L);
		int group1 = this.FindGroupOdd(leftOuter);
		int group2 = this.FindGroupEven(leftInner);
		int group3 = this.FindGroupOdd(rightOuter);
		int group4 = this.FindGroupEven(rightInner);
		// A value of 4537077 squared (about 2.06 × 10^13) or more puts leftOuter above 2840. The
		// group is then -1 and the input is rejected.
		if (group1 == -1 || group2 == -1 || group3 == -1 || group4 == -1)
		{
			throw new BarcodeException(11000);
		}
		// Outer segments give the quotient by groupCombinations to the odd widths and the
		// remainder to the even widths. For example, rightOuter 579 in group 1 has offset 418, so
		// the odd index is 41 and the even index 8.
		int segment1Odd = (leftOuter - this.groupBaseValues[group1]) / this.groupCombinations[group1];
		int segment1Even = (leftOuter - this.groupBaseValues[group1]) % this.groupCombinations[group1];
		int segment3Odd = (rightOuter - this.groupBaseValues[group3]) / this.groupCombinations[group3];
		int segment3Even = (rightOuter - this.groupBaseValues[group3]) % this.groupCombinations[group3];
		// Inner segments split the other way: the remainder feeds the odd widths, as the swapped
		// arguments below show. For example, rightInner 1183 in group 2 has offset 147, so the
		// quotient is 3 and the remainder 3.
		int segment2Quotient = (leftInner - this.evenGroupBaseValues[group2]) / this.evenGroupCombinations[group2];
		int segment2Remainder = (leftInner - this.evenGroupBaseValues[group2]) % this.evenGroupCombinations[group2];
		int segment4Quotient = (rightInner - this.evenGroupBaseValues[group4]) / this.evenGroupCombinations[group4];
		int segment4Remainder = (rightInner - this.evenGroupBaseValues[group4]) % this.evenGroupCombinations[group4];
		this.bitsA = this.EncodeGroup(1, group1, segment1Odd, segment1Even);
		this.bitsB = this.EncodeGroup(2, group2, segment2Remainder, segment2Quotient);
		this.bitsC = this.EncodeGroup(3, group3, segment3Odd, segment3Even);
		this.bitsD = this.EncodeGroup(4, group4, segment4Remainder, segment4Quotient);
		int checksum = this.ComputeCheckValue(new string[]
		{
			this.bitsA,
			this.bitsB,
			this.bitsC,
			this.bitsD
		});
		// Check values 8 and 72 are skipped, so the pairs (0,8) and (8,0) never occur. Values 0..7
		// stay, 8..70 become 9..71 and 71..78 become 73..80, so both /9 and %9 stay within 0..8.
		if (checksum >= 8)
		{
			checksum++;
		}
		if (checksum >= 72)
		{
			checksum++;
		}
		int leftCheck = checksum / 9;
		int rightCheck = checksum % 9;
		this.bitsE = this.checkCharacterTable[leftCheck];
		this.bitsF = this.checkCharacterTable[rightCheck];
		// Layout: guard, segment 1, left check, segment 2 reversed, segment 4, right check
		// reversed, segment 3 reversed, guard.
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(-1988573241));
		stringBuilder.Append(this.bitsA);
		stringBuilder.Append(this.bitsE);
		stringBuilder.Append(Reverse(this.bitsB));
		stringBuilder.Append(this.bitsD);
		stringBuilder.Append(Reverse(this.bitsF));
		stringBuilder.Append(Reverse(this.bitsC));
		stringBuilder.Append(ResourceStrings.GetString(-1988573241));
		return stringBuilder.ToString();
	}

	protected int FindGroupOdd(int value)
	{
		// The ranges start at groupBaseValues, and anything outside 0..2840 returns -1.
		if (value >= 0 && value <= 160)
		{
			return 0;
		}
		if (value >= 161 && value <= 960)
		{
			return 1;
		}
		if (value >= 961 && value <= 2014)
		{
			return 2;
		}
		if (value >= 2015 && value <= 2714)
		{
			return 3;
		}
		if (value >= 2715 && value <= 2840)
		{
			return 4;
		}
		return -1;
	}

	protected int FindGroupEven(int value)
	{
		// The ranges start at evenGroupBaseValues, and anything outside 0..1596 returns -1.
		if (value >= 0 && value <= 335)
		{
			return 0;
		}
		if (value >= 336 && value <= 1035)
		{
			return 1;
		}
		if (value >= 1036 && value <= 1515)
		{
			return 2;
		}
		if (value >= 1516 && value <= 1596)
		{
			return 3;
		}
		return -1;
	}

	/// <summary>
	/// Computes C(n, k) by multiplying n down to the larger of k and n - k, plus one. It divides by
	/// 1, 2, ... up to the smaller of the two as soon as it can, which keeps intermediates small
	/// and each division exact. For example, C(5, 2) runs 5 / 1 = 5, then 20 / 2 = 10.
	/// </summary>
	protected int Combinations(int n, int k)
	{
		int maxDenominator;
		int minDenominator;
		if (n - k > k)
		{
			minDenominator = k;
			maxDenominator = n - k;
		}
		else
		{
			minDenominator = n - k;
			maxDenominator = k;
		}
		int result = 1;
		int divisor = 1;
		for (int i = n; i > maxDenominator; i--)
		{
			result *= i;
			if (divisor <= minDenominator)
			{
				result /= divisor;
				divisor++;
			}
		}
		for (; divisor <= minDenominator; divisor++)
		{
			result /= divisor;
		}
		return result;
	}

	/// <summary>
	/// Turns an index into GetCodeLength() element widths that add up to prefWLength, with no
	/// element wider than weightInc. When minusOne is 0, width sets that have no single-module
	/// element are excluded. The final element takes whatever width remains.
	/// </summary>
	protected int[] ComputeCharacterWidths(int inData, int prefWLength, int weightInc, int minusOne)
	{
		// Each element except the last tries widths from 1 upward. subValue counts the width sets
		// left if this element takes the current width, and inData is reduced by it until it turns
		// negative. That width is then kept and the last subtraction undone.
		int count = this.GetCodeLength();
		int[] array = new int[count];
		int narrowMask = 0;
		int element;
		for (element = 0; element < count - 1; element++)
		{
			int width = 1;
			int subValue;
			// This element's bit in narrowMask is set while its width is 1 and cleared once it
			// grows. The minusOne == 0 correction applies only while the mask is zero.
			narrowMask |= 1 << element;
			while (true)
			{
				subValue = this.Combinations(prefWLength - width - 1, count - element - 2);
				if (minusOne == 0 && narrowMask == 0 && prefWLength - width - (count - element - 1) >= count - element - 1)
				{
					subValue -= this.Combinations(prefWLength - width - (count - element), count - element - 2);
				}
				// With more than one element still to place, sets in which a remaining element
				// would exceed weightInc are removed from the count. With exactly one left, its
				// single set is removed if that element would be too wide.
				if (count - element - 1 > 1)
				{
					int lessValue = 0;
					for (int i = prefWLength - width - (count - element - 2); i > weightInc; i--)
					{
						lessValue += this.Combinations(prefWLength - width - i - 1, count - element - 3);
					}
					subValue -= lessValue * (count - 1 - element);
				}
				else if (prefWLength - width > weightInc)
				{
					subValue--;
				}
				inData -= subValue;
				if (inData < 0)
				{
					break;
				}
				width++;
				narrowMask &= ~(1 << element);
			}
			inData += subValue;
			prefWLength -= width;
			array[element] = width;
		}
		// The last element takes whatever width remains, so the widths always add up to the
		// original prefWLength.
		array[element] = prefWLength;
		return array;
	}

	protected virtual string EncodeGroup(int i, int pref, int tmp, int tmp2)
	{
		int[] array;
		int[] array2;
		// Positions 1 and 3 use the outer-group tables, 2 and 4 the inner ones. The minusOne flag
		// is 1 for outer odd and inner even widths and 0 for the other two.
		if (i == 1 || i == 3)
		{
			array = this.ComputeCharacterWidths(tmp, this.oddElementWidths[pref], this.oddElementSums[pref], 1);
			array2 = this.ComputeCharacterWidths(tmp2, this.evenElementWidths[pref], this.evenElementSums[pref], 0);
		}
		else
		{
			array = this.ComputeCharacterWidths(tmp, this.oddWidthLimits[pref], this.oddWidthSteps[pref], 0);
			array2 = this.ComputeCharacterWidths(tmp2, this.evenWidthLimits[pref], this.evenWidthSteps[pref], 1);
		}
		StringBuilder stringBuilder = new StringBuilder();
		// Odd and even widths are interleaved, odd first, giving 2 × GetCodeLength() digits, which
		// is 8 here.
		for (int j = 0; j < array.Length; j++)
		{
			stringBuilder.Append(array[j].ToString());
			stringBuilder.Append(array2[j].ToString());
		}
		return stringBuilder.ToString();
	}

	protected virtual int ComputeCheckValue(string[] whole)
	{
		int num = 0;
		// Weighted sum over the 4 × 8 width digits, reduced mod 79 to 0..78; BuildFourStateString
		// maps the result to a pair of check patterns.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				num += this.CharToDigit(whole[i][j]) * this.checksumWeights[i, j];
			}
		}
		return num % 79;
	}

	protected int CharToDigit(char c)
	{
		// Subtracts 48, the code of '0', so '7' gives 7.
		return (int)c - 48;
	}

	/// <summary>
	/// Expands a width string into module characters, alternating '1' runs and '0' runs, starting
	/// with '1' when ret is true. The stacked classes use it to compare their rows module by
	/// module.
	/// </summary>
	protected string EncodeDigits(string name, bool ret)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int length = name.Length;
		bool flag = ret;
		for (int i = 0; i < length; i++)
		{
			if (flag)
			{
				stringBuilder.Append(ResourceStrings.GetString(-1988564128).PadRight(this.CharToDigit(name[i]), '1'));
			}
			else
			{
				stringBuilder.Append(ResourceStrings.GetString(-1988559624).PadRight(this.CharToDigit(name[i]), '0'));
			}
			flag = !flag;
		}
		return stringBuilder.ToString();
	}

	internal static string Reverse(string value)
	{
		// Used by BuildFourStateString to reverse segment width strings.
		char[] chars = value.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}
}

/// <summary>
/// Encodes a two-part postal barcode with an optional stacked composite part.
/// </summary>
internal sealed class Rss14StackedBarcode : Rss14Barcode
{
	protected override short GetFormatVariant()
	{
		// Passed to the composite encoder as its Mode or Columns.
		return 2;
	}

	protected override void EncodeBars()
	{
		isExtended = LinkageType > 0;

		string digits;
		if (isExtended)
			digits = string.Concat(ResourceStrings.GetString(-1988564128), GetText().PadLeft(13, '0'));
		else
			digits = GetText().PadLeft(13, '0');

		long number = long.Parse(digits);
		string fourState = BuildFourStateString(number);

		// The width string is cut in half. The upper row gets the first half plus a trailing
		// guard, and the lower row gets a leading guard plus the second half.
		int length = fourState.Length / 2;
		string upperPart = string.Concat(fourState.Substring(0, length), ResourceStrings.GetString(-1988573241));
		string lowerPart = string.Concat(ResourceStrings.GetString(-1988573241), fourState.Substring(length));

		// The upper row's modules start with a space run and the lower row's with a bar run, so
		// the middle row can compare them position by position.
		string upperBits = EncodeDigits(upperPart, false);
		string lowerBits = EncodeDigits(lowerPart, true);

		// Middle-row module 0 is '0'. Where the two rows agree, the middle module takes the
		// opposite value, so two bars give '0'; where they differ, it alternates from the previous
		// middle module.
		StringBuilder middle = new StringBuilder();
		length = upperBits.Length;
		middle.Append('0');
		for (int i = 1; i < length; i++)
		{
			if (upperBits[i] == lowerBits[i])
				middle.Append(upperBits[i] == '1' ? '0' : '1');
			else
				middle.Append(middle[i - 1] == '1' ? '0' : '1');
		}

		// The four outermost modules at each end of the middle row are always spaces.
		for (int i = 0; i < 4; i++)
		{
			middle[i] = '0';
			middle[length - (i + 1)] = '0';
		}

		string middleBits = middle.ToString();

		// Row heights are 5 modules for the upper row, 1 for the middle and 7 for the lower. The
		// middle row sits at y = upperHeight, and the lower row at upperHeight + middleHeight.
		double upperHeight = 5d * GetBarWidth();
		double lowerHeight = 7d * GetBarWidth();
		double middleHeight = GetBarWidth();

		//upper row
		StringBuilder upperModules = new StringBuilder();
		bool bar = true;
		// The upper row skips its first width and starts drawing one module in, beginning with a
		// bar. upperModules records the drawn elements for the composite separator.
		SetCursorX(GetBarWidth());
		for (int i = 1; i < upperPart.Length; i++)
		{
			AddBar(bar, GetBarWidth() * ((byte)upperPart[i] - 48), upperHeight, 0d);
			upperModules.Append(bar ? ResourceStrings.GetString(-1988564128).PadRight((byte)upperPart[i] - 48, '1') : ResourceStrings.GetString(-1988559624).PadRight((byte)upperPart[i] - 48, '0'));
			bar = !bar;
		}

		//middle row
		SetCursorX(0d);
		for (int i = 0; i < length; i++)
		{
			if (GetExtraSpacing() == 0d)
				AddBar(middleBits[i] == '1', GetBarWidth(), middleHeight, upperHeight);
			else
			{
				// With extra spacing, a middle bar is raised by the spacing and made that much
				// taller. It is also widened unless the next middle module is a bar.
				if (middleBits[i] == '1')
				{
					if (i < length - 1 && middleBits[i + 1] == '1')
						GetRenderState().GetBars().Add(new BarRect(GetCursorX(), upperHeight - GetExtraSpacing(), GetBarWidth(), GetBarWidth() + GetExtraSpacing()));
					else
						GetRenderState().GetBars().Add(new BarRect(GetCursorX(), upperHeight - GetExtraSpacing(), GetBarWidth() + GetExtraSpacing(), GetBarWidth() + GetExtraSpacing()));
				}
				SetCursorX(GetCursorX() + GetBarWidth());
			}
		}

		//lower row
		SetCursorX(0d);
		// The lower row starts at x = 0 with a bar and draws every width.
		bar = true;
		for (int i = 0; i < lowerPart.Length; i++)
		{
			AddBar(bar, GetBarWidth() * ((byte)lowerPart[i] - 48), lowerHeight, middleHeight + upperHeight);
			bar = !bar;
		}

		// The caption is built as in the base class: the 13 digits plus the mod 10 check digit.
		if (GetDisplayCode())
		{
			int start = 0;
			if (digits.Length == 14)
				start = 1;

			string labelDigits = digits.Substring(start, 13);
			SetResult(string.Concat(ResourceStrings.GetString(-1988574807), labelDigits, BarcodeBase.CalculateModulus10Checksum(labelDigits).ToString()));
		}

		if (LinkageType > 0)
		{
			BarcodeBase composite = null;

			if (LinkageType == 1)
			{
				try
				{
					composite = new CompositeEncoderA();
					((CompositeEncoderA)composite).Mode = GetFormatVariant();
					composite.SetText(supplementData);
					composite.SetBarWidth(GetBarWidth());
					composite.SetBarRatio(GetBarRatio());
					composite.Validate();

					if (composite.GetRenderInfo().Count > 0)
					{
						foreach (object key in composite.GetRenderInfo().Keys)
							GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
					}
				}
				catch
				{
					// A failing CompositeEncoderA switches LinkageType to 2 for this instance,
					// while errors from MicroPdf417Barcode propagate.
					LinkageType = 2;
				}
			}

			if (LinkageType == 2)
			{
				composite = new MicroPdf417Barcode();
				((MicroPdf417Barcode)composite).Columns = GetFormatVariant();
				composite.SetText(supplementData);
				composite.SetBarWidth(GetBarWidth());
				composite.SetBarRatio(GetBarRatio());
				composite.Validate();

				if (composite.GetRenderInfo().Count > 0)
				{
					foreach (object key in composite.GetRenderInfo().Keys)
						GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
				}
			}

			if (composite.GetRenderState().GetBars().Count > 0)
			{
				BarCollection linearBars = new BarCollection();
				linearBars.GetBars().AddRange(GetRenderState().GetBars());
				GetRenderState().GetBars().Clear();

				SymbolSize compositeBounds = composite.GetRenderState().GetSize();
				linearBars.GetSize();

				// Unlike the base class, nothing is aligned by width. The composite always moves
				// one module right, and the linear rows move down by its height plus one module,
				// leaving the separator row at offsetY.
				double offsetX = GetBarWidth();
				double offsetY = compositeBounds.GetY();

				BarRect rect;
				for (int i = 0; i < composite.GetRenderState().GetBars().Count; i++)
				{
					rect = composite.GetRenderState().GetBars()[i];
					rect.SetX(rect.GetX() + offsetX);
					composite.GetRenderState().GetBars()[i] = rect;
				}

				GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());

				for (int i = 0; i < linearBars.GetBars().Count; i++)
				{
					rect = linearBars.GetBars()[i];
					rect.SetY(rect.GetY() + (offsetY + GetBarWidth()));
					linearBars.GetBars()[i] = rect;
				}

				GetRenderState().GetBars().AddRange(linearBars.GetBars());

				//separator pattern between the composite and the linear part
				double x = 5d * GetBarWidth();
				// upperModules index 0 was drawn at one module, so index i sits at i + 1 modules
				// and i = 4 matches x = 5 modules. Up to index 17 and from 33 on, every space gets
				// a separator module. In 18..32, spaces alternate, restarting after each bar.
				for (int i = 4; i < upperModules.Length - 4; i++)
				{
					if (i <= 17 && upperModules[i] == '0')
						GetRenderState().GetBars().Add(new BarRect(x, offsetY, GetBarWidth(), GetBarWidth(), true));
					else if (i > 17 && i <= 32)
					{
						if (upperModules[i] == '0' && upperModules[i - 1] == '1')
							bar = true;

						if (upperModules[i] == '0' & bar)
							GetRenderState().GetBars().Add(new BarRect(x, offsetY, GetBarWidth(), GetBarWidth(), true));

						if (upperModules[i] == '0')
							bar = !bar;
					}
					else if (i > 32 && upperModules[i] == '0')
						GetRenderState().GetBars().Add(new BarRect(x, offsetY, GetBarWidth(), GetBarWidth(), true));

					x += GetBarWidth();
				}
			}
		}
	}
}

/// <summary>
/// Draws a two-row stacked symbol with three separator rows between them and, when LinkageType is
/// above zero, a 2D composite placed above it.
/// </summary>
internal sealed class Rss14StackedOmniBarcode : Rss14Barcode {

    protected override short GetFormatVariant() {
        return 2;
    }

    /// <summary>
    /// Builds the bars of the stacked symbol and of its optional composite part
    /// </summary>
    protected override void EncodeBars() {
        isExtended = LinkageType > 0;

        string data;
        if(isExtended) {
            data = ResourceStrings.GetString(-1988564128) + GetText().PadLeft(13, '0');
        } else {
            data = GetText().PadLeft(13, '0');
        }

        long value = long.Parse(data);
        string widths = BuildFourStateString(value);
        // The width string is cut in half: the top row gets the first half plus a trailing guard,
        // and the bottom row a leading guard plus the second half.
        int half = widths.Length / 2;
        string leftWidths = widths.Substring(0, half) + ResourceStrings.GetString(-1988573241);
        string rightWidths = ResourceStrings.GetString(-1988573241) + widths.Substring(half);
        string topRow = EncodeDigits(leftWidths, false);
        string bottomRow = EncodeDigits(rightWidths, true);
        // count is the top row's module count and bounds all three separator rows.
        int count = topRow.Length;

        // Each data row is GetBarHeight() tall and each of the three separator rows one module, so
        // the bottom row starts at GetBarHeight() + 3 modules.
        double separatorHeight = GetBarWidth();
        StringBuilder topPattern = new StringBuilder();
        bool isBar = true;

        // TOP ROW
        SetCursorX(GetBarWidth());
        // The top row skips its first width and starts one module in, with a bar; topPattern keeps
        // module runs for the composite separator.
        for(int i = 1; i < leftWidths.Length; i++) {
            AddBar(isBar, GetBarWidth() * (leftWidths[i] - '0'), GetBarHeight(), 0d);
            topPattern.Append(isBar
                ? ResourceStrings.GetString(-1988564128).PadRight(widths[i] - '0', '1')
                : ResourceStrings.GetString(-1988559624).PadRight(widths[i] - '0', '0'));
            isBar = !isBar;
        }

        // UPPER SEPARATOR
        string topSeparator = BuildSeparator(true, topRow);
        SetCursorX(0d);
        for(int i = 0; i < count; i++) {
            if(GetExtraSpacing() == 0d) {
                AddBar(topSeparator[i] == '1', GetBarWidth(), separatorHeight, GetBarHeight());
            } else {
                // With extra spacing, a separator bar is raised by the spacing and made taller. It
                // is widened unless the next module is also a bar.
                if(topSeparator[i] == '1') {
                    if(i < count - 1 && topSeparator[i + 1] == '1') {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() - GetExtraSpacing(), GetBarWidth(), GetBarWidth() + GetExtraSpacing()));
                    } else {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() - GetExtraSpacing(), GetBarWidth() + GetExtraSpacing(), GetBarWidth() + GetExtraSpacing()));
                    }
                }
                SetCursorX(GetCursorX() + GetBarWidth());
            }
        }

        // MIDDLE SEPARATOR
        SetCursorX(GetBarWidth() * 4d);
        isBar = false;
        StringBuilder middlePattern = new StringBuilder(ResourceStrings.GetString(-1988564092));
        for(int i = 4; i < count - 4; i++) {
            if(GetExtraSpacing() == 0d) {
                AddBar(isBar, GetBarWidth(), separatorHeight, GetBarHeight() + separatorHeight);
            } else {
                // Under an upper-separator bar, the middle bar is only widened. Elsewhere it is
                // also raised and made taller by the spacing.
                if(isBar) {
                    if(topSeparator[i] == '1') {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight, GetBarWidth() + GetExtraSpacing(), GetBarWidth()));
                    } else {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight - GetExtraSpacing(), GetBarWidth() + GetExtraSpacing(), GetBarWidth() + GetExtraSpacing()));
                    }
                }
                SetCursorX(GetCursorX() + GetBarWidth());
            }
            isBar = !isBar;
            middlePattern.Append(isBar ? ResourceStrings.GetString(-1988564128) : ResourceStrings.GetString(-1988559624));
        }
        middlePattern.Append(ResourceStrings.GetString(-1988573271));

        // LOWER SEPARATOR
        string bottomSeparator = BuildSeparator(false, bottomRow);
        SetCursorX(0d);
        for(int i = 0; i < count; i++) {
            if(GetExtraSpacing() == 0d) {
                AddBar(bottomSeparator[i] == '1', GetBarWidth(), separatorHeight, GetBarHeight() + separatorHeight * 2d);
            } else {
                // With extra spacing, a lower separator bar under a middle-separator bar stays in
                // its row and is at most widened. Otherwise it is raised by the spacing and made
                // taller, and widened unless the next module is also a bar.
                if(bottomSeparator[i] == '1') {
                    if(middlePattern[i] == '1') {
                        if(i < count - 1 && bottomSeparator[i + 1] == '1') {
                            if(middlePattern[i + 1] == '1') {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetBarWidth(), GetBarWidth()));
                            } else {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetBarWidth() + GetExtraSpacing(), GetBarWidth()));
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX() + GetBarWidth() + GetExtraSpacing(), GetBarHeight() + separatorHeight * 2d - GetExtraSpacing(), Math.Abs(GetExtraSpacing()), GetBarWidth() + GetExtraSpacing()));
                            }
                        } else {
                            GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetBarWidth() + GetExtraSpacing(), GetBarWidth()));
                        }
                    } else if(i < count - 1 && bottomSeparator[i + 1] == '1') {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight * 2d - GetExtraSpacing(), GetBarWidth(), GetBarWidth() + GetExtraSpacing()));
                    } else {
                        GetRenderState().GetBars().Add(new BarRect(GetCursorX(), GetBarHeight() + separatorHeight * 2d - GetExtraSpacing(), GetBarWidth() + GetExtraSpacing(), GetBarWidth() + GetExtraSpacing()));
                    }
                }
                SetCursorX(GetCursorX() + GetBarWidth());
            }
        }

        // BOTTOM ROW
        SetCursorX(0d);
        // The bottom row starts at x = 0 with a bar and draws every width, below the three
        // separators.
        isBar = true;
        for(int i = 0; i < rightWidths.Length; i++) {
            AddBar(isBar, GetBarWidth() * (rightWidths[i] - '0'), GetBarHeight(), separatorHeight * 3d + GetBarHeight());
            isBar = !isBar;
        }

        if(GetDisplayCode()) {
            int start = 0;
            if(data.Length == 14) {
                start = 1;
            }
            string gtin = data.Substring(start, 13);
            SetResult(ResourceStrings.GetString(-1988574807) + gtin + BarcodeBase.CalculateModulus10Checksum(gtin).ToString());
        }

        // COMPOSITE PART
        if(LinkageType > 0) {
            BarcodeBase composite = null;

            // Same fallback as the other classes: a failing CompositeEncoderA switches LinkageType
            // to 2, and MicroPdf417Barcode errors propagate.
            if(LinkageType == 1) {
                try {
                    CompositeEncoderA pdf417 = new CompositeEncoderA();
                    pdf417.Mode = GetFormatVariant();
                    composite = pdf417;
                    composite.SetText(supplementData);
                    composite.SetBarWidth(GetBarWidth());
                    composite.SetBarRatio(GetBarRatio());
                    composite.Validate();
                    if(composite.GetRenderInfo().Count > 0) {
                        foreach(object key in composite.GetRenderInfo().Keys) {
                            GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                        }
                    }
                } catch {
                    LinkageType = 2;
                }
            }

            if(LinkageType == 2) {
                MicroPdf417Barcode microPdf417 = new MicroPdf417Barcode();
                microPdf417.Columns = GetFormatVariant();
                composite = microPdf417;
                composite.SetText(supplementData);
                composite.SetBarWidth(GetBarWidth());
                composite.SetBarRatio(GetBarRatio());
                composite.Validate();
                if(composite.GetRenderInfo().Count > 0) {
                    foreach(object key in composite.GetRenderInfo().Keys) {
                        GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                    }
                }
            }

            if(composite.GetRenderState().GetBars().Count > 0) {
                BarCollection linearBars = new BarCollection();
                linearBars.GetBars().AddRange(GetRenderState().GetBars());
                GetRenderState().GetBars().Clear();

                SymbolSize compositeSize = composite.GetRenderState().GetSize();
                // As in Rss14StackedBarcode, the composite moves one module right and the symbol
                // moves down by its height plus one module.
                double offsetX = GetBarWidth();
                double compositeHeight = compositeSize.GetY();

                for(int i = 0; i < composite.GetRenderState().GetBars().Count; i++) {
                    BarRect bar = composite.GetRenderState().GetBars()[i];
                    bar.SetX(bar.GetX() + offsetX);
                    composite.GetRenderState().GetBars()[i] = bar;
                }
                GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());

                for(int i = 0; i < linearBars.GetBars().Count; i++) {
                    BarRect bar = linearBars.GetBars()[i];
                    bar.SetY(bar.GetY() + (compositeHeight + GetBarWidth()));
                    linearBars.GetBars()[i] = bar;
                }
                GetRenderState().GetBars().AddRange(linearBars.GetBars());

                // SEPARATOR BETWEEN COMPOSITE AND LINEAR PART
                double x = 5d * GetBarWidth();
                // topPattern index i sits at i + 1 modules, so i = 4 starts at 5 modules. The
                // rules for 0..17, 18..32 and 33 on match Rss14StackedBarcode.
                for(int i = 4; i < topPattern.Length - 4; i++) {
                    if(i <= 17 && topPattern[i] == '0') {
                        GetRenderState().GetBars().Add(new BarRect(x, compositeHeight, GetBarWidth(), GetBarWidth(), true));
                    } else if(i > 17 && i <= 32) {
                        if(topPattern[i] == '0' && topPattern[i - 1] == '1') {
                            isBar = true;
                        }
                        if(topPattern[i] == '0' & isBar) {
                            GetRenderState().GetBars().Add(new BarRect(x, compositeHeight, GetBarWidth(), GetBarWidth(), true));
                        }
                        if(topPattern[i] == '0') {
                            isBar = !isBar;
                        }
                    } else if(i > 32 && topPattern[i] == '0') {
                        GetRenderState().GetBars().Add(new BarRect(x, compositeHeight, GetBarWidth(), GetBarWidth(), true));
                    }
                    x += GetBarWidth();
                }
            }
        }
    }

    /// <summary>
    /// Builds the separator pattern that lies next to a row
    /// </summary>
    private string BuildSeparator(bool isTop, string row) {
        // Outside first..last, each module is inverted. Inside, a bar gives '0' and restarts the
        // run, and the spaces after it alternate '1', '0' and so on. For example, "0100" inside
        // the range becomes "1010". The four modules at each end are then forced to '0'.
        StringBuilder result = new StringBuilder();
        int length = row.Length;
        int first = isTop ? 18 : 19;
        int last = isTop ? 30 : 31;
        bool fill = true;

        for(int i = 0; i < length; i++) {
            if(i < first || i > last) {
                result.Append(row[i] == '1' ? '0' : '1');
            } else if(row[i] == '1') {
                result.Append('0');
                fill = true;
            } else {
                result.Append(fill ? '1' : '0');
                fill = !fill;
            }
        }

        for(int i = 0; i < 4; i++) {
            result[i] = '0';
            result[length - (i + 1)] = '0';
        }

        return result.ToString();
    }
}

internal sealed class RssLimitedBarcode : Rss14Barcode
{
    /// <summary>
    /// Start value of each of the seven groups, matching FindGroup, and the divisor that splits the
    /// offset into odd and even indexes; both are read in BuildFourStateString.
    /// </summary>
    protected int[] GroupStarts;

    protected int[] GroupDivisors;

    /// <summary>
    /// Per group, the module totals for the odd and even width sets and their largest element
    /// widths; EncodeGroup reads them.
    /// </summary>
    protected int[] OddModules;

    protected int[] EvenModules;

    protected int[] OddWidths;

    protected int[] EvenWidths;

    /// <summary>
    /// A 2 × 14 weight table read by ComputeCheckValue.
    /// </summary>
    protected int[,] WeightTable;

    /// <summary>
    /// Check patterns indexed directly by the check value 0..88.
    /// </summary>
    protected string[] CheckCharacters;

    protected override short GetFormatVariant()
    {
        return 3;
    }

    protected override int GetCodeLength()
    {
        // Seven elements per width set, so each EncodeGroup result has 14 digits, the count
        // ComputeCheckValue reads.
        return 7;
    }

    protected override string BuildFourStateString(long value)
    {
        // For a nonzero LinkageType the value is shifted down by 10000000000000 and up by
        // 2015133531096 before splitting.
        if (this.LinkageType > 0)
        {
            // 2015133531096 is exactly 1000776 × 2013571, so a shifted value starts its left half
            // at 1000776, the first value of group 3. For example, 10000000000123 becomes
            // 2015133531219, which splits into left 1000776 and right 123.
            value -= 10000000000000L;
            value += 2015133531096L;
        }
        // The remainder is 0..2013570, FindGroup's full range. The left half is rejected above
        // 2013570, that is, for values of about 4.05 × 10^12 or more.
        int divisor = 2013571;
        long leftPart = value / divisor;
        long rightPart = value % divisor;
        int leftValue = (int)leftPart;
        int rightValue = (int)rightPart;
        int leftGroup = this.FindGroup(leftValue);
        int rightGroup = this.FindGroup(rightValue);
        if (leftGroup == -1 || rightGroup == -1)
        {
            throw new BarcodeException(11000);
        }
        // Both halves give the quotient to the odd widths and the remainder to the even widths,
        // unlike the base class's inner segments.
        int leftOdd = (leftValue - this.GroupStarts[leftGroup]) / this.GroupDivisors[leftGroup];
        int leftEven = (leftValue - this.GroupStarts[leftGroup]) % this.GroupDivisors[leftGroup];
        int rightOdd = (rightValue - this.GroupStarts[rightGroup]) / this.GroupDivisors[rightGroup];
        int rightEven = (rightValue - this.GroupStarts[rightGroup]) % this.GroupDivisors[rightGroup];
        this.bitsA = this.EncodeGroup(1, leftGroup, leftOdd, leftEven);
        this.bitsB = this.EncodeGroup(2, rightGroup, rightOdd, rightEven);
        // Only segments 1 and 2 are weighted. The single check pattern sits between them with no
        // reversal: guard, segment 1, check, segment 2, guard.
        int checkValue = this.ComputeCheckValue(new string[2]
        {
            this.bitsA,
            this.bitsB
        });
        this.bitsE = this.CheckCharacters[checkValue];
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(ResourceStrings.GetString(-1988573241));
        stringBuilder.Append(this.bitsA);
        stringBuilder.Append(this.bitsE);
        stringBuilder.Append(this.bitsB);
        stringBuilder.Append(ResourceStrings.GetString(-1988573241));
        return stringBuilder.ToString();
    }

    protected int FindGroup(int value)
    {
        // Seven ranges cover 0..2013570, and any other value returns -1.
        if (value >= 0 && value <= 183063)
        {
            return 0;
        }
        if (value >= 183064 && value <= 820063)
        {
            return 1;
        }
        if (value >= 820064 && value <= 1000775)
        {
            return 2;
        }
        if (value >= 1000776 && value <= 1491020)
        {
            return 3;
        }
        if (value >= 1491021 && value <= 1979844)
        {
            return 4;
        }
        if (value >= 1979845 && value <= 1996938)
        {
            return 5;
        }
        if (value >= 1996939 && value <= 2013570)
        {
            return 6;
        }
        return -1;
    }

    protected override string EncodeGroup(int position, int group, int oddValue, int evenValue)
    {
        // position is not read here, so both halves use the same tables, indexed by group.
        int[] oddWidths = this.ComputeCharacterWidths(oddValue, this.OddModules[group], this.OddWidths[group], 1);
        int[] evenWidths = this.ComputeCharacterWidths(evenValue, this.EvenModules[group], this.EvenWidths[group], 0);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < oddWidths.Length; i++)
        {
            stringBuilder.Append(oddWidths[i].ToString());
            stringBuilder.Append(evenWidths[i].ToString());
        }
        return stringBuilder.ToString();
    }

    protected override int ComputeCheckValue(string[] parts)
    {
        int sum = 0;
        // Weighted sum over the 2 × 14 width digits, reduced mod 89, so every one of the 89 check
        // patterns can be chosen without skipping values.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 14; j++)
            {
                sum += this.CharToDigit(parts[i][j]) * this.WeightTable[i, j];
            }
        }
        return sum % 89;
    }
}
