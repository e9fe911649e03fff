/*
 * Turns a number of up to 13 digits into a row of bar and space widths. EncodeDigits splits the
 * number into two halves and each half into an outer and an inner part. Each part is mapped to a
 * width group through the range finders, ComputeWidths and EncodeGroup, and ComputeChecksum
 * supplies two check characters. Initialize separates the linear text from an optional part after
 * '|'. BuildSymbol then draws the widths and sets the caption; when CompositeMode is above 0 it
 * also merges another encoder's elements and draws a separator row between them.
 */
using System.Text;
using Neodynamic.ReportingServices;

/// <summary>
/// GS1 DataBar (omnidirectional) and the base of its variants: a 13-digit value split into four
/// width groups with two finder patterns, and an optional 2D composite stacked above it.
/// Ported from part 007's FourStateBarcodeBase; the finder patterns are the nine of the
/// symbology's specification.
/// </summary>
internal class Rss14Barcode : BarcodeEncoder
{
	/// <summary>
	/// Set by BuildSymbol from CompositeMode; when true, the linear value starts with an extra 1.
	/// </summary>
	protected internal bool HasComposite;

	/// <summary>
	/// 1 tries Pdf417Encoder and drops to 2 on failure; 2 uses BinaryMicroPdf417Encoder.
	/// </summary>
	protected internal short CompositeMode;

	/// <summary>
	/// When set, the second part is passed to ParseAiData instead of being checked with
	/// IsValidGs1Data.
	/// </summary>
	private bool linkEnabled;

	/// <summary>
	/// Start of each outer value range, matching the lower bounds in FindGroupOdd; e.g. an outer
	/// value of 1000 falls in group 2 at offset 39.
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
	/// Divisor that splits an outer offset into odd and even indices; e.g. offset 39 in group 2
	/// gives 39 / 34 = 1 and 39 % 34 = 5.
	/// </summary>
	protected int[] groupCombinations = new int[]
	{
		1,
		10,
		34,
		70,
		126
	};

	/// <summary>
	/// Module totals of the odd elements per outer group. Together with evenElementWidths each pair
	/// adds to 16, so every outer group spans 16 modules.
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
	/// Widest element allowed for the odd elements of each outer group (evenElementSums gives the
	/// even ones), passed to ComputeWidths.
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
	/// Start of each inner value range, matching FindGroupEven.
	/// </summary>
	protected int[] evenGroupBaseValues = new int[]
	{
		0,
		336,
		1036,
		1516
	};

	/// <summary>
	/// Divisor for inner offsets. EncodeDigits uses the remainder for the odd widths and the
	/// quotient for the even ones; e.g. inner value 123 in group 0 gives remainder 3 and quotient
	/// 30.
	/// </summary>
	protected int[] evenGroupCombinations = new int[]
	{
		4,
		20,
		48,
		81
	};

	/// <summary>
	/// Module totals of the odd elements per inner group; with evenWidthLimits each pair adds to
	/// 15.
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
	/// Widest odd element per inner group; evenWidthSteps holds the even ones.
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
	/// Widths of the nine check characters, each adding to 15 modules; the right one is drawn
	/// reversed.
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
	/// Weight of each of the 32 width digits, group by group, used by ComputeChecksum.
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
	/// Eight width digits per group, set by EncodeDigits.
	/// </summary>
	protected string Group1Pattern = string.Empty;

	protected string Group2Pattern = string.Empty;

	protected string Group3Pattern = string.Empty;

	protected string Group4Pattern = string.Empty;

	protected string LeftCheckChar = string.Empty;

	protected string RightCheckChar = string.Empty;

	protected string CompositeData = string.Empty;

	/// <summary>
	/// One to 13 digits only; BuildSymbol pads shorter values with leading zeros.
	/// </summary>
	private static string dataPattern = "^\\d{1,13}$";

	public Rss14Barcode()
	{
	}

	/// <summary>
	/// Passed to the stacked encoder as its level or mode, and selects the separator rule for 3 or
	/// 4.
	/// </summary>
	protected virtual short GetSymbolRows()
	{
		return 4;
	}

	/// <summary>
	/// Reports whether a composite is requested, not whether the text is valid.
	/// </summary>
	public override bool HasValidInput()
	{
		return this.CompositeMode > 0;
	}

	public bool GetLinkEnabled()
	{
		return this.linkEnabled;
	}

	public void SetLinkEnabled(bool value)
	{
		this.linkEnabled = value;
	}

	/// <summary>
	/// Number of elements per width set in ComputeWidths. EncodeGroup interleaves two sets, so the
	/// default of 4 gives 8 digits per group.
	/// </summary>
	protected virtual int GetColumnCount()
	{
		return 4;
	}

	/// <summary>
	/// The input has the form "linear|secondary". Only the part before the first '|' is kept as
	/// barcode data, so this rewrites the stored data. Without a secondary part, CompositeMode is
	/// forced to 0 and nothing is stacked.
	/// </summary>
	internal override void Initialize()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		// Parts after the second are dropped; e.g. "123|(10)AB|x" keeps "123" and "(10)AB".
		string[] array = this.GetText().Split(new char[]
		{
			'|'
		});
		// Calls the base directly, so an overriding SetText in a subclass does not run on this
		// rewrite.
		base.SetText(array[0]);
		this.CompositeData = ((array.Length > 1) ? array[1] : string.Empty);
		if (!BarcodeEncoder.IsMatchPattern(this.GetText(), Rss14Barcode.dataPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		if (this.CompositeData.Length > 0)
		{
			if (this.GetLinkEnabled())
			{
				Gs1BarcodeEncoder.ParseAiData(this.CompositeData);
			}
			else if (!Gs1BarcodeEncoder.IsValidGs1Data(this.CompositeData))
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
			}
		}
		else
		{
			this.CompositeMode = 0;
		}
		base.Initialize();
		this.BuildSymbol();
	}

	/// <summary>
	/// Builds the linear bars from the width string, records the 13-digit value and caption, and
	/// when CompositeMode &gt; 0 stacks the other symbol above the bars with a one-module separator
	/// row in between.
	/// </summary>
	protected virtual void BuildSymbol()
	{
		this.HasComposite = (this.CompositeMode > 0);
		string data;
		if (this.HasComposite)
		{
			// The composite shows up as a leading 1; e.g. "123" becomes "10000000000123" instead
			// of "0000000000123".
			data = "1" + this.GetText().PadLeft(13, '0');
		}
		else
		{
			data = this.GetText().PadLeft(13, '0');
		}

		long num = long.Parse(data);

		string text = this.EncodeDigits(num);
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		int length = text.Length;
		// In the trailing-gap branch the first element, a space, starts at -1 module. So module l
		// starts at (l - 1) module widths, which matches the separator loop starting at 3 modules
		// for l = 4.
		this.SetCursorX(-this.GetModuleWidth());

		for (int i = 0; i < length; i++)
		{
			// With no trailing gap, AddPattern draws each element. Otherwise bars are added here,
			// widened by the gap, while the cursor advances by the plain width, and spaces only
			// move the cursor.
			if (this.GetTrailingGap() == 0d)
			{
				this.AddPattern(text.Substring(i, 1), flag ? "b" : "w");
			}
			else
			{
				if (flag)
				{
					this.GetOrCreateBars().GetElements().Add(new BoundingBox(this.GetCursorX(), 0d, ((byte)text[i] - 48) * this.GetModuleWidth() + this.GetTrailingGap(), this.GetBarWidth()));
				}

				this.SetCursorX(this.GetCursorX() + ((byte)text[i] - 48) * this.GetModuleWidth());
			}

			// Records the row module by module, '1' for a bar and '0' for a space; e.g. a bar of
			// width 3 adds "111". The separator row reads this record.
			stringBuilder.Append(flag ? "1".PadRight((byte)text[i] - 48, '1') : "0".PadRight((byte)text[i] - 48, '0'));
			flag = !flag;
		}
		if (this.GetShowCheck())
		{
			int startIndex = 0;
			// A 14-digit value carries the composite 1, which the caption skips.
			if (data.Length == 14)
			{
				startIndex = 1;
			}
			string gtin = data.Substring(startIndex, 13);
			// The caption is "(01)" followed by the 13 digits and the check digit from
			// CalcGs1Checksum.
			this.SetResult("(01)" + gtin + BarcodeEncoder.CalcGs1Checksum(gtin).ToString());
		}
		if (this.CompositeMode > 0)
		{
			BarcodeEncoder encoder = null;
			if (this.CompositeMode == 1)
			{
				try
				{
					encoder = new Pdf417Encoder();
					((Pdf417Encoder)encoder).SecurityLevel = this.GetSymbolRows();
					encoder.SetText(this.CompositeData);
					encoder.SetModuleWidth(this.GetModuleWidth());
					encoder.SetWideRatio(this.GetWideRatio());
					encoder.Initialize();
					// Each key of the stacked encoder's cache is added to this encoder's cache.
					if (encoder.GetCache().Count > 0)
					{
						foreach (object current in encoder.GetCache().Keys)
						{
							this.GetCache().Add(current, encoder.GetCache()[current]);
						}
					}
				}
				catch
				{
					// If the first stacked encoder fails for any reason, it falls back to
					// CompositeMode 2 and the fallback encoder.
					this.CompositeMode = 2;
				}
			}
			// Runs both when mode 2 was chosen and after a mode 1 failure.
			if (this.CompositeMode == 2)
			{
				encoder = new BinaryMicroPdf417Encoder();
				((BinaryMicroPdf417Encoder)encoder).encodingMode = this.GetSymbolRows();
				encoder.SetText(this.CompositeData);
				encoder.SetModuleWidth(this.GetModuleWidth());
				encoder.SetWideRatio(this.GetWideRatio());
				encoder.Initialize();
				if (encoder.GetCache().Count > 0)
				{
					foreach (object current2 in encoder.GetCache().Keys)
					{
						this.GetCache().Add(current2, encoder.GetCache()[current2]);
					}
				}
			}

			// With no stacked elements, the linear row stays as drawn. Otherwise the linear bars
			// are set aside and both sets are measured, and the set with the smaller X bound is
			// shifted right.
			if (encoder.GetOrCreateBars().GetElements().Count > 0)
			{
				ElementLayout linearLayout = new ElementLayout();
				linearLayout.GetElements().AddRange(this.GetOrCreateBars().GetElements());
				this.GetOrCreateBars().GetElements().Clear();
				Point2D encoderBounds = encoder.GetOrCreateBars().ComputeBounds();
				Point2D linearBounds = linearLayout.ComputeBounds();
				double linearOffset = 0d;
				double encoderOffset = 0d;
				// e.g. linear X 10 and stacked X 4 with a module of 1 shift the stacked elements
				// by 5; equal X values shift the linear row by one module.
				if (linearBounds.GetX() > encoderBounds.GetX())
				{
					encoderOffset = linearBounds.GetX() - encoderBounds.GetX() - this.GetModuleWidth();
				}
				else if (linearBounds.GetX() < encoderBounds.GetX())
				{
					linearOffset = encoderBounds.GetX() - linearBounds.GetX() + this.GetModuleWidth();
				}
				else
				{
					linearOffset = this.GetModuleWidth();
				}
				// The stacked symbol's Y bound becomes the top of the separator row, and the
				// linear row is moved one module below it.
				double separatorTop = encoderBounds.GetY();

				if (encoderOffset != 0d)
				{
					for (int j = 0; j < encoder.GetOrCreateBars().GetElements().Count; j++)
					{
						BoundingBox item = encoder.GetOrCreateBars().GetElements()[j];
						item.X = item.X + encoderOffset;
						encoder.GetOrCreateBars().GetElements()[j] = item;
					}
				}

				// Stacked elements go in before the linear row.
				this.GetOrCreateBars().GetElements().AddRange(encoder.GetOrCreateBars().GetElements());
				for (int k = 0; k < linearLayout.GetElements().Count; k++)
				{
					BoundingBox item2 = linearLayout.GetElements()[k];
					item2.X = item2.X + linearOffset;
					item2.Y = item2.Y + (separatorTop + this.GetModuleWidth());
					linearLayout.GetElements()[k] = item2;
				}
				this.GetOrCreateBars().GetElements().AddRange(linearLayout.GetElements());

				double xPos = linearOffset + 3d * this.GetModuleWidth();

				// Skips the first and last four modules; with the default layout of 96 modules, l
				// runs from 4 to 91.
				for (int l = 4; l < stringBuilder.Length - 4; l++)
				{
					// With 3 rows, every space module of the linear row gets a dark separator
					// module.
					if (this.GetSymbolRows() == 3)
					{
						if (stringBuilder[l] == '0')
						{
							this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
						}
					}
					else if (this.GetSymbolRows() == 4)
					{
						// With 4 rows the same rule holds outside modules 18 to 32 and 65 to 77.
						// Inside those ranges, a space that follows a bar gets a square, and the
						// spaces after it alternate, because flag flips on each space.
						if (l <= 17 && stringBuilder[l] == '0')
						{
							this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
						}
						else if (l > 17 && l <= 32)
						{
							if (stringBuilder[l] == '0' && stringBuilder[l - 1] == '1')
							{
								flag = true;
							}
							if (stringBuilder[l] == '0' && flag)
							{
								this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
							}
							if (stringBuilder[l] == '0')
							{
								flag = !flag;
							}
						}
						else if (l > 32 && l <= 64 && stringBuilder[l] == '0')
						{
							this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
						}
						else if (l > 64 && l <= 77)
						{
							if (stringBuilder[l] == '0' && stringBuilder[l - 1] == '1')
							{
								flag = true;
							}
							if (stringBuilder[l] == '0' && flag)
							{
								this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
							}
							if (stringBuilder[l] == '0')
							{
								flag = !flag;
							}
						}
						else if (l > 77 && stringBuilder[l] == '0')
						{
							this.GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, separatorTop, this.GetModuleWidth(), this.GetModuleWidth(), true));
						}
					}
					xPos += this.GetModuleWidth();
				}
			}
		}
	}

	protected virtual string EncodeDigits(long value)
	{
		// Splits the value into left and right halves, then each half into an outer part (quotient
		// by 1597) and an inner part (remainder). E.g. 123 gives left 0, right 123, rightOuter 0
		// and rightInner 123.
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
		// Any part outside its ranges throws CODE_NOT_VALID.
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
		this.Group1Pattern = this.EncodeGroup(1, group1, segment1Odd, segment1Even);
		// Inner groups pass the remainder first and the quotient second, the reverse of the outer
		// groups' order.
		this.Group2Pattern = this.EncodeGroup(2, group2, segment2Remainder, segment2Quotient);
		this.Group3Pattern = this.EncodeGroup(3, group3, segment3Odd, segment3Even);
		this.Group4Pattern = this.EncodeGroup(4, group4, segment4Remainder, segment4Quotient);
		int checksum = this.ComputeChecksum(new string[]
		{
			this.Group1Pattern,
			this.Group2Pattern,
			this.Group3Pattern,
			this.Group4Pattern
		});
		// Skips 8 and 72; e.g. 10 becomes 11 (left 1, right 2), and 71 becomes 73 (left 8, right
		// 1).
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
		this.LeftCheckChar = this.checkCharacterTable[leftCheck];
		this.RightCheckChar = this.checkCharacterTable[rightCheck];
		// The row is 2 + group 1 (16) + left check (15) + reversed group 2 (15) + group 4 (15) +
		// reversed right check (15) + reversed group 3 (16) + 2 = 96 modules in 46 elements.
		StringBuilder stringBuilder = new StringBuilder("11");
		stringBuilder.Append(this.Group1Pattern);
		stringBuilder.Append(this.LeftCheckChar);
		stringBuilder.Append(UnitConversion.Reverse(this.Group2Pattern));
		stringBuilder.Append(this.Group4Pattern);
		stringBuilder.Append(UnitConversion.Reverse(this.RightCheckChar));
		stringBuilder.Append(UnitConversion.Reverse(this.Group3Pattern));
		stringBuilder.Append("11");
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Outer value ranges; negative values and values above 2840 return -1.
	/// </summary>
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

	/// <summary>
	/// Inner value ranges cover 0 to 1596; any other value returns -1.
	/// </summary>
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
	/// Computes n choose k, dividing as it multiplies to keep the intermediates small; e.g. (5, 2)
	/// goes 5 / 1 = 5, then 5·4 / 2 = 10.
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
	/// Turns an index into GetColumnCount() element widths that add up to prefWLength, with no
	/// element wider than weightInc. When minusOne is 0, width sets that have no single-module
	/// element are excluded. The final element takes whatever width remains.
	/// </summary>
	protected int[] ComputeWidths(int inData, int prefWLength, int weightInc, int minusOne)
	{
		int count = this.GetColumnCount();
		int[] array = new int[count];
		int narrowMask = 0;
		int element;
		for (element = 0; element < count - 1; element++)
		{
			int width = 1;
			int subValue;
			// narrowMask holds a bit for each element that stayed at width 1; it is 0 only when
			// none so far did.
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
				// Each larger width skips over the subValue sets that begin with the smaller
				// width, until the index falls inside the current width's share.
				inData -= subValue;
				if (inData < 0)
				{
					break;
				}
				width++;
				narrowMask &= ~(1 << element);
			}
			// Undoes the final subtraction so that the index is relative to the chosen width.
			inData += subValue;
			prefWLength -= width;
			array[element] = width;
		}
		array[element] = prefWLength;
		return array;
	}

	protected virtual string EncodeGroup(int i, int pref, int tmp, int tmp2)
	{
		int[] array;
		int[] array2;
		// Outer groups (1 and 3) and inner groups (2 and 4) use different tables and swap which
		// side gets minusOne 0.
		if (i == 1 || i == 3)
		{
			array = this.ComputeWidths(tmp, this.oddElementWidths[pref], this.oddElementSums[pref], 1);
			array2 = this.ComputeWidths(tmp2, this.evenElementWidths[pref], this.evenElementSums[pref], 0);
		}
		else
		{
			array = this.ComputeWidths(tmp, this.oddWidthLimits[pref], this.oddWidthSteps[pref], 0);
			array2 = this.ComputeWidths(tmp2, this.evenWidthLimits[pref], this.evenWidthSteps[pref], 1);
		}
		StringBuilder stringBuilder = new StringBuilder();
		// Interleaves odd and even widths, odd first; e.g. [a1..a4] and [b1..b4] give
		// a1b1a2b2a3b3a4b4.
		for (int j = 0; j < array.Length; j++)
		{
			stringBuilder.Append(array[j].ToString());
			stringBuilder.Append(array2[j].ToString());
		}
		return stringBuilder.ToString();
	}

	protected virtual int ComputeChecksum(string[] whole)
	{
		int num = 0;
		// Reads exactly 4 patterns of at least 8 digits each; the result is 0 to 78.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				num += this.ToDigit(whole[i][j]) * this.checksumWeights[i, j];
			}
		}
		return num % 79;
	}

	protected int ToDigit(char c)
	{
		// Converts a width digit to its number; expects '0' to '9'.
		return c - 48;
	}

	/// <summary>
	/// Expands widths into modules the same way as BuildSymbol, starting with a bar when ret is
	/// true; e.g. "213" with true gives "110111".
	/// </summary>
	protected string ExpandPattern(string name, bool ret)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int length = name.Length;
		bool flag = ret;
		for (int i = 0; i < length; i++)
		{
			if (flag)
			{
				stringBuilder.Append("1".PadRight(this.ToDigit(name[i]), '1'));
			}
			else
			{
				stringBuilder.Append("0".PadRight(this.ToDigit(name[i]), '0'));
			}
			flag = !flag;
		}
		return stringBuilder.ToString();
	}
}

