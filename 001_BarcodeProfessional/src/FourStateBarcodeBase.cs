using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Base for the four-segment linear symbol (GS1 DataBar Omnidirectional and Truncated, created by
/// BarcodeSettings): splits a product number of up to 13 digits into four value segments, turns
/// each into bar and space widths, adds a mod 79 check pair, and stacks a 2D composite above the
/// bars when encoderKind is above zero. Ported from the printing library's twin; the stacked and
/// limited subclasses override the variant, the value split and the bar drawing.
/// </summary>
internal class FourStateBarcodeBase : BarcodeBase
{
	protected internal bool isExtended;

	protected internal short encoderKind;

	private bool linkageFlag;


	/// <summary>
	/// Start value of each odd-side group. Group g covers values from groupBaseValues[g] to one
	/// below the next entry, matching the bounds in FindGroupOdd.
	/// </summary>
	protected int[] groupBaseValues = new int[]
	{
		0,
		161,
		961,
		2015,
		2715
	};

	/// <summary>
	/// Number of even-side width sets in each odd-side group. The offset inside a group is split
	/// into an odd index (offset / this) and an even index (offset % this).
	/// </summary>
	protected int[] groupCombinations = new int[]
	{
		1,
		10,
		34,
		70,
		126
	};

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
	/// Start values for the inner segment groups, matching the bounds in FindGroupEven.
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

	protected string bitsA = string.Empty;

	protected string bitsB = string.Empty;

	protected string bitsC = string.Empty;

	protected string bitsD = string.Empty;

	protected string bitsE = string.Empty;

	protected string bitsF = string.Empty;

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
	public void SetFlag(bool value)
	{
		this.linkageFlag = value;
	}

	protected virtual int GetCodeLength()
	{
		return 4;
	}

	/// <summary>
	/// The input has the form "linear|composite". Only the part before the first '|' is kept as
	/// content. Without a composite part, encoderKind is forced to 0 and nothing is stacked.
	/// </summary>
	internal override void ResetShapes()
	{
		if (this.GetContent() == null || this.GetContent().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		string[] parts = this.GetContent().Split('|');
		this.SetContent(parts[0]);
		this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
		long number;
		if (this.GetContent().Length > 13 || !long.TryParse(this.GetContent(), System.Globalization.NumberStyles.None, null, out number))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		if (this.supplementData.Length > 0)
		{
			if (this.linkageFlag)
				Gs1128Barcode.ValidateAiSequence(this.supplementData);
			else if (!Gs1128Barcode.IsValidCharset(this.supplementData))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
		}
		else
			this.encoderKind = 0;
		base.ResetShapes();
		this.EncodeBars();
	}

	/// <summary>
	/// Draws the linear bars from the width string, sets the caption and, when encoderKind &gt; 0,
	/// stacks the composite above the bars with a one-module separator row in between.
	/// </summary>
	protected virtual void EncodeBars()
	{
		this.isExtended = this.encoderKind > 0;
		string data;
		// The extended form adds a linkage digit in front of the 13 padded digits.
		if (this.isExtended)
			data = ResourceStrings.GetString(-1988564128) + this.GetContent().PadLeft(13, '0');
		else
			data = this.GetContent().PadLeft(13, '0');

		long value = long.Parse(data);
		string widths = this.BuildFourStateString(value);
		StringBuilder modules = new StringBuilder();
		bool isBar = false;
		// Starts one module to the left, so the first width step lines up with the origin.
		this.SetCursorX(-this.GetModuleWidth());
		for (int i = 0; i < widths.Length; i++)
		{
			// Widths alternate between space and bar, starting with a space. With a quiet zone set,
			// bars are widened by that amount.
			if (this.GetQuietZone() == 0d)
			{
				this.AddBar(isBar, this.GetModuleWidth() * (widths[i] - '0'));
			}
			else
			{
				if (isBar)
					this.Shapes.GetBars().Add(new BarRectangle2(this.GetCursorX(), 0d, (widths[i] - '0') * this.GetModuleWidth() + this.GetQuietZone(), this.GetBarHeight()));
				this.SetCursorX(this.GetCursorX() + (widths[i] - '0') * this.GetModuleWidth());
			}
			modules.Append(isBar ? ResourceStrings.GetString(-1988564128).PadRight(widths[i] - '0', '1') : ResourceStrings.GetString(-1988559624).PadRight(widths[i] - '0', '0'));
			isBar = !isBar;
		}

		if (this.GetShowGuards())
		{
			int start = data.Length == 14 ? 1 : 0;
			string gtin = data.Substring(start, 13);
			this.SetLabel(ResourceStrings.GetString(-1988574807) + gtin + BarcodeBase.CalculateGs1Checksum(gtin).ToString());
		}

		if (this.encoderKind > 0)
		{
			BarcodeBase composite = null;
			// Tries the larger 2D form first and falls back to the smaller one if it fails.
			if (this.encoderKind == 1)
			{
				try
				{
					Pdf417Encoder pdf417 = new Pdf417Encoder();
					pdf417.ErrorLevel = this.GetFormatVariant();
					composite = pdf417;
					this.BuildComposite(composite);
				}
				catch
				{
					this.encoderKind = 2;
				}
			}
			if (this.encoderKind == 2)
			{
				MicroPdf417Encoder microPdf417 = new MicroPdf417Encoder();
				microPdf417.version = this.GetFormatVariant();
				composite = microPdf417;
				this.BuildComposite(composite);
			}

			if (composite.GetShapes().GetBars().Count > 0)
			{
				BarLayer linearBars = new BarLayer();
				linearBars.GetBars().AddRange(this.GetShapes().GetBars());
				this.GetShapes().GetBars().Clear();
				double compositeWidth = composite.GetShapes().GetBounds().GetX();
				double linearWidth = linearBars.GetBounds().GetX();
				double linearOffset = 0d;
				double compositeOffset = 0d;
				// The narrower part is shifted so that the right edges line up, offset by one
				// module; with equal widths the linear bars move one module right.
				if (linearWidth > compositeWidth)
					compositeOffset = linearWidth - compositeWidth - this.GetModuleWidth();
				else if (linearWidth < compositeWidth)
					linearOffset = compositeWidth - linearWidth + this.GetModuleWidth();
				else
					linearOffset = this.GetModuleWidth();
				double separatorTop = composite.GetShapes().GetBounds().GetY();

				for (int i = 0; i < composite.GetShapes().GetBars().Count; i++)
				{
					BarRectangle2 bar = composite.GetShapes().GetBars()[i];
					bar.SetLeft(bar.GetLeft() + compositeOffset);
					composite.GetShapes().GetBars()[i] = bar;
				}
				this.GetShapes().GetBars().AddRange(composite.GetShapes().GetBars());
				for (int i = 0; i < linearBars.GetBars().Count; i++)
				{
					BarRectangle2 bar = linearBars.GetBars()[i];
					bar.SetLeft(bar.GetLeft() + linearOffset);
					bar.SetTop(bar.GetTop() + separatorTop + this.GetModuleWidth());
					linearBars.GetBars()[i] = bar;
				}
				this.GetShapes().GetBars().AddRange(linearBars.GetBars());

				// The separator row skips four modules at each end. In the full variant the
				// modules under the two check characters (18-32 and 65-77) alternate.
				double x = linearOffset + 3d * this.GetModuleWidth();
				for (int i = 4; i < modules.Length - 4; i++)
				{
					bool alternating = this.GetFormatVariant() == 4 && ((i > 17 && i <= 32) || (i > 64 && i <= 77));
					if (!alternating)
					{
						if (modules[i] == '0')
							this.GetShapes().GetBars().Add(new BarRectangle2(x, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
					}
					else
					{
						if (modules[i] == '0' && modules[i - 1] == '1')
							isBar = true;
						if (modules[i] == '0' && isBar)
							this.GetShapes().GetBars().Add(new BarRectangle2(x, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
						if (modules[i] == '0')
							isBar = !isBar;
					}
					x += this.GetModuleWidth();
				}
			}
		}
	}

	private void BuildComposite(BarcodeBase composite)
	{
		composite.SetContent(this.supplementData);
		composite.SetModuleWidth(this.GetModuleWidth());
		composite.SetWideRatio(this.GetWideRatio());
		composite.ResetShapes();
		foreach (object key in composite.GetProperties().Keys)
			this.GetProperties().Add(key, composite.GetProperties()[key]);
	}

	/// <summary>
	/// Splits the value into four segment values. Example: value = 4537077 * a + b, then a = 1597 *
	/// leftOuter + leftInner. Each segment yields 8 width digits, and the check value 0..78 is
	/// stretched past 8 and 72 to skip those codes before being split into two base-9 indexes.
	/// </summary>
	protected virtual string BuildFourStateString(long value)
	{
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
		if (group1 == -1 || group2 == -1 || group3 == -1 || group4 == -1)
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		int segment1Odd = (leftOuter - this.groupBaseValues[group1]) / this.groupCombinations[group1];
		int segment1Even = (leftOuter - this.groupBaseValues[group1]) % this.groupCombinations[group1];
		int segment3Odd = (rightOuter - this.groupBaseValues[group3]) / this.groupCombinations[group3];
		int segment3Even = (rightOuter - this.groupBaseValues[group3]) % this.groupCombinations[group3];
		int segment2Quotient = (leftInner - this.evenGroupBaseValues[group2]) / this.evenGroupCombinations[group2];
		int segment2Remainder = (leftInner - this.evenGroupBaseValues[group2]) % this.evenGroupCombinations[group2];
		int segment4Quotient = (rightInner - this.evenGroupBaseValues[group4]) / this.evenGroupCombinations[group4];
		int segment4Remainder = (rightInner - this.evenGroupBaseValues[group4]) % this.evenGroupCombinations[group4];
		this.bitsA = this.EncodeGroup(1, group1, segment1Odd, segment1Even);
		// The inner segments pass remainder and quotient in the opposite order to the outer ones,
		// so the even index comes first here.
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
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(-1988573241));
		stringBuilder.Append(this.bitsA);
		stringBuilder.Append(this.bitsE);
		// Segments 2 and 3 and the right check character are written reversed, because they are
		// read from the other end of the symbol.
		stringBuilder.Append(Reverse(this.bitsB));
		stringBuilder.Append(this.bitsD);
		stringBuilder.Append(Reverse(this.bitsF));
		stringBuilder.Append(Reverse(this.bitsC));
		stringBuilder.Append(ResourceStrings.GetString(-1988573241));
		return stringBuilder.ToString();
	}

	protected int FindGroupOdd(int value)
	{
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
	/// Computes C(n, k) and divides as it goes to keep the intermediate values small. Example: C(5,
	/// 2) multiplies 5 and 4 and divides by 1 and 2, giving 10. It relies on every partial result
	/// dividing exactly.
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
		int count = this.GetCodeLength();
		int[] array = new int[count];
		int narrowMask = 0;
		int element;
		for (element = 0; element < count - 1; element++)
		{
			int width = 1;
			int subValue;
			// narrowMask remembers whether every element so far has width 1. That is needed for
			// the exclusion rule applied when minusOne is 0.
			narrowMask |= 1 << element;
			while (true)
			{
				subValue = this.Combinations(prefWLength - width - 1, count - element - 2);
				if (minusOne == 0 && narrowMask == 0 && prefWLength - width - (count - element - 1) >= count - element - 1)
				{
					subValue -= this.Combinations(prefWLength - width - (count - element), count - element - 2);
				}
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
		array[element] = prefWLength;
		return array;
	}

	/// <summary>
	/// Interleaves the odd and even widths into one digit string (odd, even, odd, even …). Each
	/// width must be a single digit.
	/// </summary>
	protected virtual string EncodeGroup(int i, int pref, int tmp, int tmp2)
	{
		int[] array;
		int[] array2;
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
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// Each character is turned back into its width digit. This assumes whole has 4
				// strings of at least 8 digits.
				num += this.CharToDigit(whole[i][j]) * this.checksumWeights[i, j];
			}
		}
		return num % 79;
	}

	protected int CharToDigit(char c)
	{
		return c - 48;
	}

	/// <summary>
	/// Expands the width digits into a module string. ret chooses whether the first element is a
	/// bar ('1') or a space ('0').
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
		char[] chars = value.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}
}
