/*
 * Turns a numeric code, padded to 13 digits, into a row of bar and space widths and, when a valid
 * second part follows a '|' in the code, stacks a second symbol built from that part above the
 * row. BuildBarcode splits and checks the input, settles mode, runs the base build and then
 * EncodeBars. EncodeBars parses the padded digits into a long, gets a width string from
 * EncodeValue, draws it left to right and records a per-module pattern from which the separator
 * row between the two symbols is drawn. EncodeValue splits the value into four parts, turns each
 * into widths through EncodeCharacter and EncodeWidths, and adds a checksum character pair.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

internal class PostalEncoder : BarcodeBase
{
    /// <summary>
    /// RangeStarts and RangeCounts pair with GetRangeIndex: an outer value minus its range's start,
    /// divided by the count, gives the odd value and the remainder the even value; for example 200
    /// falls in group 1, offset 39, giving odd 3 and even 9.
    /// </summary>
    protected int[] RangeStarts = new int[] { 0, 161, 961, 2015, 2715 };
    protected int[] RangeCounts = new int[] { 1, 10, 34, 70, 126 };
    /// <summary>
    /// For each outer group the odd and even module totals add to 16 (12+4, 10+6 and so on); the
    /// remainder tables give the largest width EncodeWidths may use on each side.
    /// </summary>
    protected int[] PrimaryRadices = new int[] { 12, 10, 8, 6, 4 };
    protected int[] PrimaryRadicesReversed = new int[] { 4, 6, 8, 10, 12 };
    protected int[] PrimaryRemainders = new int[] { 8, 6, 4, 3, 1 };
    protected int[] PrimaryRemaindersReversed = new int[] { 1, 3, 5, 6, 8 };
    /// <summary>
    /// These tables work the same way for the inner values from GetSecondRangeIndex, except that
    /// the quotient becomes the even value and the remainder the odd one; odd and even module
    /// totals add to 15 (5+10, 7+8, 9+6, 11+4).
    /// </summary>
    protected int[] SecondRangeStarts = new int[] { 0, 336, 1036, 1516 };
    protected int[] SecondRangeSizes = new int[] { 4, 20, 48, 81 };
    protected int[] SecondRadices = new int[] { 5, 7, 9, 11 };
    protected int[] SecondRadicesReversed = new int[] { 10, 8, 6, 4 };
    protected int[] SecondRemainders = new int[] { 2, 4, 6, 8 };
    protected int[] SecondRemaindersReversed = new int[] { 7, 5, 3, 1 };
    /// <summary>
    /// Indexed by the adjusted checksum's quotient and remainder by 9 in EncodeValue; the largest
    /// adjusted checksum, 80, maps to indexes 8 and 8, so nine entries suffice.
    /// </summary>
    protected string[] Alphabet = new string[] {
        StringTable.abv(1554877667), StringTable.abv(1554877687), StringTable.abv(1554877691), StringTable.abv(1554877455), StringTable.abv(1554877459),
        StringTable.abv(1554877479), StringTable.abv(1554877483), StringTable.abv(1554877503), StringTable.abv(1554877507)
    };
    /// <summary>
    /// One row of eight weights per part, matched digit by digit in ComputeChecksum against the
    /// eight-digit strings from EncodeCharacter.
    /// </summary>
    protected int[,] Weights = new int[,]
    {
        {1,3,9,27,2,6,18,54},
        {4,12,36,29,8,24,72,58},
        {16,48,65,37,32,17,51,74},
        {64,34,23,69,49,68,46,59},
    };
    /// <summary>
    /// Overwritten by EncodeValue on every call, so these hold the parts of the last encoded
    /// number.
    /// </summary>
    protected string PartOne = string.Empty;
    protected string PartTwo = string.Empty;
    protected string PartThree = string.Empty;
    protected string PartFour = string.Empty;

    protected string PrefixCode = string.Empty;
    protected string SuffixCode = string.Empty;
    protected string ExtraOptions = string.Empty;

    /// <summary>
    /// Handed to the stacked symbol as its security level, or as its compaction mode on the
    /// fallback path.
    /// </summary>
    protected virtual Int16 CompositeLevel
    {
        get { return 4; }
    }
        
    protected internal bool isExtendedMode;
    /// <summary>
    /// 0 means a linear row only; 1 tries the first stacked builder and becomes 2 if it throws; 2
    /// uses the fallback builder.
    /// </summary>
    protected internal short mode;

    public override bool HasSupplement()
    {
        return mode > 0;
    }

    /// <summary>
    /// Sets how many widths EncodeWidths produces and which separator rule EncodeBars applies; with
    /// 4, each EncodeCharacter result is eight digits long, which ComputeChecksum needs.
    /// </summary>
    protected virtual int SegmentCount
    {
        get { return 4; }
    }

    internal override void BuildBarcode()
    {
        if (Code() == null && Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        // Text before the first '|' is the linear data and text after it the stacked symbol's
        // data; anything after a second '|' is ignored.
        string[] mva = Code().Split('|');
        Code(mva[0]);
        ExtraOptions = mva.Length > 1 ? mva[1] : String.Empty;

        if (!IsMatch(Code(), AllowedCharacters))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }

        // mode is only lowered here, never raised, so it must already be set for a stacked symbol
        // to be built.
        if (ExtraOptions.Length > 0)
        {
            if (!GS1128Barcode.IsValid(ExtraOptions))
            {
                mode = 0;
            }
        }
        else mode = 0;

        base.BuildBarcode();

        EncodeBars();
    }

    private static string AllowedCharacters = StringTable.abv(1554877527);
    
    protected virtual void EncodeBars()
    {
        // Extended mode puts one extra leading character before the 13 padded digits. This gives a
        // 14-character value, which the DisplayCode() branch relies on.
        isExtendedMode = mode > 0;
        string cpart4;
        if (isExtendedMode)
        {
            cpart4 = StringTable.abv(1554885568) + Code().PadLeft(13, '0');
        }
        else cpart4 = Code().PadLeft(13, '0');

        // The padded value must parse as an Int64 and must split into the ranges checked in
        // EncodeValue. Otherwise an exception is thrown.
        long data = Int64.Parse(cpart4);
        string Latin;

        Latin = EncodeValue(data);

        StringBuilder i2of5Pattern = new StringBuilder();
        bool black = false;

        int length = Latin.Length;

        // Starts one module left of zero, so the first width is measured from -ModuleWidth().
        CurrentX(-ModuleWidth());

        // Each digit of the width string is an element width in modules, alternating space and bar
        // and starting with a space because black begins false.
        for (int i = 0; i < length; i++)
        {
            if (BarWidthAdjustment() == 0)
            {
                AddPattern(Latin.Substring(i, 1), black ? StringTable.abv(1554885576) : StringTable.abv(1554877536));
            }
            else
            {
                // The adjustment widens only the drawn bar; X advances by the unadjusted width, so
                // adjustments do not build up along the row.
                if (black) Layout().Bars().Add(new BoundingRect(CurrentX(), 0, ((byte)Latin[i] - 48) * ModuleWidth() + BarWidthAdjustment(), BarHeight()));
                CurrentX(CurrentX() + ((byte)Latin[i] - 48) * ModuleWidth());
            }

            // Records the same element padded to its width with '1' for a bar and '0' for a space;
            // the separator loop below reads this string by module index.
            i2of5Pattern.Append(black ? StringTable.abv(1554885568).PadRight((byte)Latin[i] - 48, '1') : StringTable.abv(1554889394).PadRight((byte)Latin[i] - 48, '0'));

            black = !black;
        }

        if (DisplayCode())
        {
            int ss1 = 0;
            // A 14-character value carries the extended leading character, which is skipped so the
            // display shows the 13 padded digits followed by their check digit from Gs1CheckDigit.
            if (cpart4.Length == 14)
            {
                ss1 = 1;
            }

            string s = cpart4.Substring(ss1, 13);

            SetDisplayText(StringTable.abv(1554877544) + s + BarcodeBase.Gs1CheckDigit(s).ToString());
        }

        if (mode > 0)
        {
            BarcodeBase el = null;
            // Any exception from the first builder sets mode to 2 for good and retries with the
            // fallback builder, which gets the same data, module width and wide ratio.
            if (mode == 1)
            {
                try
                {
                    el = new Pdf417Barcode2();
                    ((Pdf417Barcode2)el).SecurityLevel = CompositeLevel;
                    el.Code(ExtraOptions);
                    el.ModuleWidth(ModuleWidth());
                    el.WideRatio(WideRatio());
                    el.BuildBarcode();
                }
                catch
                {
                    mode = 2;
                }
            }
            
            if (mode == 2)
            {
                el = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)el).compactionMode = CompositeLevel;
                el.Code(ExtraOptions);
                el.ModuleWidth(ModuleWidth());
                el.WideRatio(WideRatio());
                el.BuildBarcode();
            }

            if (el.Layout().Bars().Count > 0)
            {
                // Linear bars move to Abar and the layout is emptied, so the stacked symbol's bars
                // go in first and the shifted linear bars after them.
                BarLayout Abar = new BarLayout();
                Abar.Bars().AddRange(Layout().Bars());
                Layout().Bars().Clear();
                SizeD compositeSize = el.Layout().ComputeBounds();
                SizeD linearSize = Abar.ComputeBounds();

                double leftOffs = 0;
                double rightOffs = 0;

                // Aligns the narrower symbol: with a 1-unit module, a 100-wide linear row and an
                // 80-wide stacked symbol give rightOffs 100-80-1 = 19 for the stacked symbol;
                // swapped widths give leftOffs 21 for the linear row; equal widths shift the
                // linear row by one module.
                if (linearSize.GetWidth() > compositeSize.GetWidth())
                {
                    rightOffs = linearSize.GetWidth() - compositeSize.GetWidth() - ModuleWidth();
                }
                else if (linearSize.GetWidth() < compositeSize.GetWidth())
                {
                    leftOffs = compositeSize.GetWidth() - linearSize.GetWidth() + ModuleWidth();
                }
                else
                {
                    leftOffs = ModuleWidth();
                }
                double height = compositeSize.GetHeight();

                if (rightOffs != 0)
                {
                    for (int i = 0; i < el.Layout().Bars().Count; i++)
                    {
                        BoundingRect loc = el.Layout().Bars()[i];
                        loc.SetLeft(loc.GetLeft() + rightOffs);
                        el.Layout().Bars()[i] = loc;
                    }
                }

                Layout().Bars().AddRange(el.Layout().Bars());
                
                for (int i = 0; i < Abar.Bars().Count; i++)
                {
                    BoundingRect loc = Abar.Bars()[i];
                    loc.SetLeft(loc.GetLeft() + leftOffs);
                    // Moving the linear row down by the stacked height plus one module leaves a
                    // one-module-tall gap at y = height, where the separator squares are drawn.
                    loc.SetTop(loc.GetTop() + (height + ModuleWidth()));
                    Abar.Bars()[i] = loc;
                }
                
                Layout().Bars().AddRange(Abar.Bars());
                
                // The separator starts at the linear row's offset plus three modules, keeping it
                // aligned with pattern index 4 after the start of -ModuleWidth().
                double verticalAlign = leftOffs + 3 * ModuleWidth();

                // Walks the pattern one module at a time, skipping four at each end, and places a
                // one-module square above chosen spaces; verticalAlign advances one module per
                // index whether or not a square is drawn.
                for (int i = 4; i < i2of5Pattern.Length-4; i++)
                {
                    if (SegmentCount == 3)
                    {
                        if (i2of5Pattern[i] == '0')
                        {
                            Layout().Bars().Add(new BoundingRect(verticalAlign, height, ModuleWidth(), ModuleWidth(), true));
                        }
                    }
                    else if(SegmentCount == 4)
                    {
                        // With four segments, every space gets a square in modules 4-17, 33-64 and
                        // from 78 on.
                        if ((i <= 17 && i2of5Pattern[i] == '0') || (i > 32 && i <= 64 && i2of5Pattern[i] == '0') || (i > 77 && i2of5Pattern[i] == '0'))
                        {
                            Layout().Bars().Add(new BoundingRect(verticalAlign, height, ModuleWidth(), ModuleWidth(), true));
                        }
                        else
                        {
                            // In modules 18-32 and 65-77 a space right after a bar resets black to
                            // true and each space toggles it, so a run of spaces gets a square on
                            // every other module, starting with the first; black keeps whatever
                            // value the drawing loop left.
                            if (i > 17 && i <= 32)
                            {
                                if (i2of5Pattern[i] == '0' && i2of5Pattern[i - 1] == '1')
                                    black = true;

                                if (i2of5Pattern[i] == '0')
                                {
                                    if (black)
                                        Layout().Bars().Add(new BoundingRect(verticalAlign, height, ModuleWidth(), ModuleWidth(), true));
                                }
                                if (i2of5Pattern[i] == '0')
                                    black = !black;
                            }
                            else if (i > 64 && i <= 77)
                            {
                                if (i2of5Pattern[i] == '0' && i2of5Pattern[i - 1] == '1')
                                    black = true;

                                if (i2of5Pattern[i] == '0')
                                {
                                    if (black)
                                        Layout().Bars().Add(new BoundingRect(verticalAlign, height, ModuleWidth(), ModuleWidth(), true));
                                }
                                if (i2of5Pattern[i] == '0')
                                    black = !black;
                            }
                        }
                    }
                    verticalAlign += ModuleWidth();
                }
                
            }

        }
    }

    virtual protected string EncodeValue(long N)
    {
        // Splits the value into two halves, then each half into an outer value (quotient by 1597)
        // and an inner value (remainder); for example 9075754 gives halves 2 and 1600, so
        // leftOuter 0, leftInner 2, rightOuter 1, rightInner 3.
        long leftHalf = N / 4537077L;
        long rightHalf = N % 4537077L;

        int leftOuter = (int)(leftHalf / 1597L);
        int leftInner = (int)(leftHalf % 1597L);
        int rightOuter = (int)(rightHalf / 1597L);
        int rightInner = (int)(rightHalf % 1597L);

        int leftOuterGroup = GetRangeIndex(leftOuter);
        int leftInnerGroup = GetSecondRangeIndex(leftInner);
        int rightOuterGroup = GetRangeIndex(rightOuter);
        int rightInnerGroup = GetSecondRangeIndex(rightInner);

        // Values outside the ranges are rejected before any table lookup, such as a left outer
        // value above 2840 coming from a too-large input.
        if (leftOuterGroup == -1 || leftInnerGroup == -1 || rightOuterGroup == -1 || rightInnerGroup == -1)
        {
            throw new ArgumentOutOfRangeException();
        }

        int leftOuterOdd = (leftOuter - RangeStarts[leftOuterGroup]) / RangeCounts[leftOuterGroup];
        int leftOuterEven = (leftOuter - RangeStarts[leftOuterGroup]) % RangeCounts[leftOuterGroup];
        int rightOuterOdd = (rightOuter - RangeStarts[rightOuterGroup]) / RangeCounts[rightOuterGroup];
        int rightOuterEven = (rightOuter - RangeStarts[rightOuterGroup]) % RangeCounts[rightOuterGroup];
        int leftInnerEven = (leftInner - SecondRangeStarts[leftInnerGroup]) / SecondRangeSizes[leftInnerGroup];
        int leftInnerOdd = (leftInner - SecondRangeStarts[leftInnerGroup]) % SecondRangeSizes[leftInnerGroup];
        int rightInnerEven = (rightInner - SecondRangeStarts[rightInnerGroup]) / SecondRangeSizes[rightInnerGroup];
        int rightInnerOdd = (rightInner - SecondRangeStarts[rightInnerGroup]) % SecondRangeSizes[rightInnerGroup];

        PartOne = EncodeCharacter(1, leftOuterGroup, leftOuterOdd, leftOuterEven);
        PartTwo = EncodeCharacter(2, leftInnerGroup, leftInnerOdd, leftInnerEven);
        PartThree = EncodeCharacter(3, rightOuterGroup, rightOuterOdd, rightOuterEven);
        PartFour = EncodeCharacter(4, rightInnerGroup, rightInnerOdd, rightInnerEven);

        int checksum = ComputeChecksum(new string[] { PartOne, PartTwo, PartThree, PartFour });
        // The adjustment skips 8 and 72: 0-7 stay, 8-70 become 9-71 and 71-78 become 73-80, so a
        // raw 10 becomes 11, giving prefix index 1 and suffix index 2.
        if (checksum >= 8)
        {
            checksum++;
        }
        if (checksum >= 72)
        {
            checksum++;
        }

        PrefixCode = Alphabet[checksum / 9];
        SuffixCode = Alphabet[checksum % 9];

        // Order is guard, PartOne, prefix, reversed PartTwo, PartFour, reversed suffix, reversed
        // PartThree, closing guard, so the right half's parts appear opposite to their computed
        // order.
        StringBuilder sb = new StringBuilder(StringTable.abv(1554878109));
        sb.Append(PartOne);
        sb.Append(PrefixCode);
        sb.Append(Utilities.Reverse(PartTwo));
        sb.Append(PartFour);
        sb.Append(Utilities.Reverse(SuffixCode));
        sb.Append(Utilities.Reverse(PartThree));
        sb.Append(StringTable.abv(1554878109));
        return sb.ToString();
    }

    protected int GetRangeIndex(int n)
    {
        if (n > -1 && n <= 160)
            return 0;
        if (n >= 161 && n <= 960)
            return 1;
        if (n >= 961 && n <= 2014)
            return 2;
        if (n >= 2015 && n <= 2714)
            return 3;
        if (n >= 2715 && n <= 2840)
            return 4;
        return -1;
    }

    protected int GetSecondRangeIndex(int n)
    {
        if (n > -1 && n <= 335)
            return 0;
        if (n >= 336 && n <= 1035)
            return 1;
        if (n >= 1036 && n <= 1515)
            return 2;
        if (n >= 1516 && n <= 1596)
            return 3;
        return -1;
    }

    /// <summary>
    /// Computes n choose k by multiplying n down to the larger of k and n-k while dividing by 1, 2,
    /// ... up to the smaller one, which keeps the product small; each division is exact. For n=5,
    /// k=2: 5/1 = 5, then 5*4/2 = 10.
    /// </summary>
    protected int Binomial(int n, int k)
    {
        int i;
        int bi, la, si, of;
        if (n - k > k)
        {
            la = k;
            si = n - k;
        }
        else
        {
            la = n - k;
            si = k;
        }
        bi = 1;
        of = 1;
        for (i = n; i > si; i--)
        {
            bi *= i;
            if (of <= la)
            {
                bi /= of;
                of++;
            }
        }

        for (; of <= la; of++)
        {
            bi /= of;
        }

        return bi;
    }

    /// <summary>
    /// Splits 'modules' into SegmentCount widths whose sum is always 'modules'. No width exceeds
    /// maxWidth. When noNarrow is 0, at least one width is greater than one. The last width takes
    /// the remainder.
    /// </summary>
    protected int[] EncodeWidths(int value, int modules, int maxWidth, int noNarrow)
    {
        int j;
        int elements = SegmentCount;
        int subValue;
        int[] widths = new int[elements];
        int narrowMask = 0;

        // Turns value into widths: for each element but the last, it tries widths from 1 upward,
        // subtracting the number of arrangements that start with that width, and stops at the
        // width where value would go negative.
        for (j = 0; j < elements - 1; j++)
        {
            int width = 1;
            // Bit j is cleared once element j grows past width 1, and bits of earlier elements
            // that ended at 1 stay set, so narrowMask is 0 only when no element so far has width
            // 1; only then, with noNarrow 0, is the extra count subtracted.
            narrowMask |= (1 << j);
            while (true)
            {
                subValue = Binomial(modules - width - 1, elements - j - 2);
                if (noNarrow == 0 && narrowMask == 0 && modules - width - (elements - j - 1) >= elements - j - 1)
                {
                    subValue -= Binomial(modules - width - (elements - j), elements - j - 2);
                }
                // Arrangements where a remaining element would exceed maxWidth are removed; with
                // one element left it takes the remainder, so one arrangement is removed if that
                // remainder is too wide.
                if (elements - j - 1 > 1)
                {
                    int lessValue = 0;
                    for (int maxElement = modules - width - (elements - j - 2); maxElement > maxWidth; maxElement--)
                    {
                        lessValue += Binomial(modules - width - maxElement - 1, elements - j - 3);
                    }
                    subValue -= lessValue * (elements - 1 - j);
                }
                else if (modules - width > maxWidth)
                {
                    subValue--;
                }

                value -= subValue;
                if (value < 0)
                {
                    break;
                }
                width++;
                narrowMask &= ~(1 << j);
            }
            // Adds back the subtraction that went negative, leaving value as the rank within the
            // chosen width; for value 0, 4 modules and maxWidth 1, every step stops at width 1,
            // giving {1,1,1,1}.
            value += subValue;
            modules -= width;
            widths[j] = width;
        }
        widths[j] = modules;
        return widths;
    }

    /// <summary>
    /// Interleaves the odd-position and even-position widths into one digit string. With four
    /// elements per side it yields 8 digits, which ComputeChecksum reads.
    /// </summary>
    protected virtual string EncodeCharacter(int type, int width, int C, int def)
    {
        int[] symChars, symCharsL;
        // Outer parts (1 and 3) and inner parts (2 and 4) use separate tables, indexed by the
        // group passed as width; odd widths come from C and even widths from def.
        if (type == 1 || type == 3)
        {
            symChars = EncodeWidths(C, PrimaryRadices[width], PrimaryRemainders[width], 1);
            symCharsL = EncodeWidths(def, PrimaryRadicesReversed[width], PrimaryRemaindersReversed[width], 0);
        }
        else
        {
            symChars = EncodeWidths(C, SecondRadices[width], SecondRemainders[width], 0);
            symCharsL = EncodeWidths(def, SecondRadicesReversed[width], SecondRemaindersReversed[width], 1);
        }
        StringBuilder builder = new StringBuilder();
        // Writes odd and even widths alternately as decimal text, odd first.
        for (int i = 0; i < symChars.Length; i++)
        {
            builder.Append(symChars[i].ToString());
            builder.Append(symCharsL[i].ToString());
        }
        return builder.ToString();

    }

    protected virtual int ComputeChecksum(String[] sumElements)
    {
        int sum = 0;
        for (int c = 0; c < 4; c++)
        {
            for (int z = 0; z < 8; z++)
            {
                sum += DigitValue(sumElements[c][z]) * Weights[c, z];
            }
        }
        // The 32 weighted digits are summed and reduced modulo 79, giving 0-78 before
        // EncodeValue's adjustment.
        return sum % 79;
    }

    /// <summary>
    /// Maps '0'-'9' to 0-9; other characters give values outside that range.
    /// </summary>
    protected int DigitValue(Char c)
    {
        return (c - '0');
    }

    /// <summary>
    /// Builds the same padded '1'/'0' pattern that EncodeBars builds, for any width string,
    /// alternating from the given starting colour.
    /// </summary>
    protected string ToBars(string str, bool black)
    {
        StringBuilder i2of5Pattern = new StringBuilder();
        int length = str.Length;
        bool black2 = black;

        for (int i = 0; i < length; i++)
        {
            if (black2)
            {
                i2of5Pattern.Append((StringTable.abv(1554885568).PadRight(DigitValue(str[i]), '1')));
            }
            else
            {
                i2of5Pattern.Append((StringTable.abv(1554889394).PadRight(DigitValue(str[i]), '0')));
            }

            black2 = !black2;
        }
        return i2of5Pattern.ToString();
    }
}
