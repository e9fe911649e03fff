/*
 * Turns a numeric value into an element-width pattern made of two halves with a checksum pattern
 * between them. EncodeValue splits the value into a left and a right part and finds each part's
 * group from fixed ranges. It derives odd and even sub-values from the group's start and divisor,
 * and BuildElementPattern turns them into interleaved widths. ComputeChecksum weights the digits
 * of both halves and uses the sum modulo 89 to pick from SymbolPatterns. The same fixed pattern is
 * placed at both ends. All group tables are parallel arrays indexed by the value GetGroup returns.
 */
using System;
using System.Text;

internal sealed class DataBarEncoder : DataBarBase
{

    /// <summary>
    /// GroupStarts holds the same lower bounds that GetGroup tests. GroupDivisors splits a value's
    /// offset inside its group into an odd part (quotient) and an even part (remainder).
    /// </summary>
    protected int[] GroupStarts = new int[] {0, 183064, 820064, 1000776, 1491021, 1979845, 1996939 };
    protected int[] GroupDivisors = new int[] {28, 728, 6454, 203, 2408, 1, 16632 };
    /// <summary>
    /// Per-group arguments passed to EncodeWidths together with each sub-value: the counts come
    /// first, then the widths, one set for odd elements and one for even.
    /// </summary>
    protected int[] GroupOddCounts = new int[] {17, 13, 9, 15, 11, 19, 7 };
    protected int[] GroupEvenCounts = new int[] {9, 13, 17, 11, 15, 7, 19 };
    protected int[] OddWidths = new int[] {6, 5, 3, 5, 4, 8, 1 };
    protected int[] EvenWidths = new int[] {3, 4, 6, 4, 5, 1, 8 };

    /// <summary>
    /// Two rows of 14 weights, one row per half. ComputeChecksum multiplies the first 14 digits of
    /// each half by its row's weights.
    /// </summary>
    protected int[,] CheckWeights = new int[,] {
		{1, 3, 9, 27, 81, 65, 17, 51, 64, 14, 42, 37, 22, 66},
		{20, 60, 2, 6, 18, 54, 73, 41, 34, 13, 39, 28, 84, 74}
	};

    /// <summary>
    /// Exactly 89 entries, so every remainder 0 to 88 from ComputeChecksum has a pattern.
    /// </summary>
    protected string[] SymbolPatterns = new string[] {
		ResourceStrings.GetString(1721528005), ResourceStrings.GetString(1721528040),
		ResourceStrings.GetString(1721527967), ResourceStrings.GetString(1721527938),
		ResourceStrings.GetString(1721527977), ResourceStrings.GetString(1721527644),
		ResourceStrings.GetString(1721527619), ResourceStrings.GetString(1721527670),
		ResourceStrings.GetString(1721527581), ResourceStrings.GetString(1721527552),
		ResourceStrings.GetString(1721527607), ResourceStrings.GetString(1721527770),
		ResourceStrings.GetString(1721527745), ResourceStrings.GetString(1721527796),
		ResourceStrings.GetString(1721527707), ResourceStrings.GetString(1721527694),
		ResourceStrings.GetString(1721527733), ResourceStrings.GetString(1721527384),
		ResourceStrings.GetString(1721527375), ResourceStrings.GetString(1721527410),
		ResourceStrings.GetString(1721527321), ResourceStrings.GetString(1721527308),
		ResourceStrings.GetString(1721527347), ResourceStrings.GetString(1721527334),
		ResourceStrings.GetString(1721527501), ResourceStrings.GetString(1721527536),
		ResourceStrings.GetString(1721527527), ResourceStrings.GetString(1721527434),
		ResourceStrings.GetString(1721527473), ResourceStrings.GetString(1721527460),
		ResourceStrings.GetString(1721525067), ResourceStrings.GetString(1721525118),
		ResourceStrings.GetString(1721525093), ResourceStrings.GetString(1721525000),
		ResourceStrings.GetString(1721525055), ResourceStrings.GetString(1721525026),
		ResourceStrings.GetString(1721525193), ResourceStrings.GetString(1721525244),
		ResourceStrings.GetString(1721525219), ResourceStrings.GetString(1721525142),
		ResourceStrings.GetString(1721525181), ResourceStrings.GetString(1721525152),
		ResourceStrings.GetString(1721524823), ResourceStrings.GetString(1721524858),
		ResourceStrings.GetString(1721524833), ResourceStrings.GetString(1721524756),
		ResourceStrings.GetString(1721524795), ResourceStrings.GetString(1721524782),
		ResourceStrings.GetString(1721524949), ResourceStrings.GetString(1721524984),
		ResourceStrings.GetString(1721524975), ResourceStrings.GetString(1721524882),
		ResourceStrings.GetString(1721524921), ResourceStrings.GetString(1721524908),
		ResourceStrings.GetString(1721524563), ResourceStrings.GetString(1721524550),
		ResourceStrings.GetString(1721524589), ResourceStrings.GetString(1721524496),
		ResourceStrings.GetString(1721524487), ResourceStrings.GetString(1721524522),
		ResourceStrings.GetString(1721524689), ResourceStrings.GetString(1721524676),
		ResourceStrings.GetString(1721524715), ResourceStrings.GetString(1721524638),
		ResourceStrings.GetString(1721524613), ResourceStrings.GetString(1721524648),
		ResourceStrings.GetString(1721524319), ResourceStrings.GetString(1721524290),
		ResourceStrings.GetString(1721524329), ResourceStrings.GetString(1721524252),
		ResourceStrings.GetString(1721524227), ResourceStrings.GetString(1721524278),
		ResourceStrings.GetString(1721524445), ResourceStrings.GetString(1721524416),
		ResourceStrings.GetString(1721524471), ResourceStrings.GetString(1721524378),
		ResourceStrings.GetString(1721524353), ResourceStrings.GetString(1721524404),
		ResourceStrings.GetString(1721526107), ResourceStrings.GetString(1721526094),
		ResourceStrings.GetString(1721526133), ResourceStrings.GetString(1721526040),
		ResourceStrings.GetString(1721526031), ResourceStrings.GetString(1721526066),
		ResourceStrings.GetString(1721526233), ResourceStrings.GetString(1721526220),
		ResourceStrings.GetString(1721526259), ResourceStrings.GetString(1721526246),
		ResourceStrings.GetString(1721526157) };

    public DataBarEncoder()
    {
    }

    protected override short CodeVersion
    {
        get { return 3; }
    }

    protected override int CompositeOffset()
    {
        return 7;
    }

    protected override string EncodeValue(long value)
    {
        // The divisor is one more than the upper bound of group 6. Example: 4027143 = 2 × 2013571
        // + 1 gives left 2 and right 1, both in group 0.
        int divisor = 2013571;
        if (this.compositeType > 0)
        {
            // When a composite is attached, the value is rebased before the split, which changes
            // both halves.
            value = value - 10000000000000L + 2015133531096L;
        }

        long leftPart = value / divisor;
        long rightPart = value % divisor;
        int leftValue = (int)leftPart;
        int rightValue = (int)rightPart;
        int leftGroup = this.GetGroup(leftValue);
        int rightGroup = this.GetGroup(rightValue);
        // The right part is never above 2013570. So -1 can only come from a negative value or from
        // a left part above 2013570, i.e. a value of about 4.05e12 or more.
        if (leftGroup == -1 | rightGroup == -1)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        // Example: left value 183100 falls in group 1 with offset 36, giving odd 36 / 728 = 0 and
        // even 36.
        int leftOdd = (leftValue - this.GroupStarts[leftGroup]) / this.GroupDivisors[leftGroup];
        int leftEven = (leftValue - this.GroupStarts[leftGroup]) % this.GroupDivisors[leftGroup];
        int rightOdd = (rightValue - this.GroupStarts[rightGroup]) / this.GroupDivisors[rightGroup];
        int rightEven = (rightValue - this.GroupStarts[rightGroup]) % this.GroupDivisors[rightGroup];
        PartOne = this.BuildElementPattern(1, leftGroup, leftOdd, leftEven);
        PartTwo = this.BuildElementPattern(2, rightGroup, rightOdd, rightEven);
        int checksum = this.ComputeChecksum(new string[] { PartOne, PartTwo });
        PrefixCode = this.SymbolPatterns[checksum];
        // The fixed pattern brackets both ends, and the checksum pattern sits between the two
        // halves.
        var s = new StringBuilder(ResourceStrings.GetString(1721527150));
        s.Append(PartOne);
        s.Append(PrefixCode);
        s.Append(PartTwo);
        s.Append(ResourceStrings.GetString(1721527150));
        return s.ToString();
    }

    /// <summary>
    /// The ranges run without gaps from 0 to 2013570 and match GroupStarts, so every value in that
    /// span has exactly one group. Anything else returns -1.
    /// </summary>
    protected int GetGroup(int value)
    {
        if (value >= 0 & value <= 183063)
        {
            return 0;
        }
        else if (value >= 183064 & value <= 820063)
        {
            return 1;
        }
        else if (value >= 820064 & value <= 1000775)
        {
            return 2;
        }
        else if (value >= 1000776 & value <= 1491020)
        {
            return 3;
        }
        else if (value >= 1491021 & value <= 1979844)
        {
            return 4;
        }
        else if (value >= 1979845 & value <= 1996938)
        {
            return 5;
        }
        else if (value >= 1996939 & value <= 2013570)
        {
            return 6;
        }
        return -1;
    }

    protected override string BuildElementPattern(int side, int group, int oddValue, int evenValue)
    {
        // Convert.ToInt32(true) is 1 and Convert.ToInt32(false) is 0, which tells EncodeWidths
        // whether the odd or the even set is being built.
        int[] odd = this.EncodeWidths(oddValue, this.GroupOddCounts[group], this.OddWidths[group], Convert.ToInt32(true));
        int[] even = this.EncodeWidths(evenValue, this.GroupEvenCounts[group], this.EvenWidths[group], Convert.ToInt32(false));
        System.Text.StringBuilder pattern = new System.Text.StringBuilder();
        // Odd and even widths alternate, each written as its decimal text. The loop follows the
        // odd array's length, so the even array must be at least as long.
        for (int i = 0; i < odd.Length; i++)
        {
            pattern.Append(odd[i]);
            pattern.Append(even[i]);
        }
        return pattern.ToString();
    }

    /// <summary>
    /// Reads exactly the first 14 characters of each of the two strings; a shorter string throws.
    /// Each character is turned into a number by DigitValue and multiplied by its weight. The total
    /// modulo 89 becomes the SymbolPatterns index.
    /// </summary>
    protected override int ComputeChecksum(string[] widths)
    {
        int sum = 0;
        for (short i = 0; i <= 1; i++)
        {
            for (short j = 0; j <= 13; j++)
            {
                sum = sum + base.DigitValue(widths[i][j]) * this.CheckWeights[i, j];
            }
        }
        return sum % 89;
    }
}
