/*
 * Encodes a numeric value as a three-row, seven-column RSS-14 style symbol. EncodeDigits splits
 * the value by 2013571 into two halves. For each half it finds a table index by range and splits
 * the half into odd and even parts. EncodeGroup turns each part into interleaved width digits. A
 * mod-89 checksum over both groups picks a tracker symbol that goes between the groups, and "11"
 * guards wrap the whole. The lookup arrays must hold entries for table indexes 0 to 6, and
 * trackerSymbols needs 89 entries, before EncodeDigits is called.
 */
using Neodynamic.ReportingServices;
using System.Text;

internal sealed class IntelligentMail : Rss14Barcode
{
    protected int[] offsets;
    protected int[] divisors;
    protected int[] firstTableBases;
    protected int[] secondTableBases;
    protected int[] firstTableDivisors;
    protected int[] secondTableDivisors;
    protected int[,] checkWeights;
    protected string[] trackerSymbols;

    protected override short GetSymbolRows()
    {
        return 3;
    }

    protected override int GetColumnCount()
    {
        return 7;
    }

    /// <summary>
    /// Example: value 4,027,142,000 divided by 2,013,571 gives left 2000 and right 0, both in table
    /// 0. In composite mode the value is shifted by subtracting 10^13 and adding 2015133531096
    /// before this split.
    /// </summary>
    protected override string EncodeDigits(long value)
    {
        int divisor = 2013571;

        if (CompositeMode > 0)
        {
            value -= 10000000000000L;
            value += 2015133531096L;
        }

        int left = (int)(value / divisor);
        // The remainder is below the divisor, so a non-negative value always yields a right half
        // that FindTableIndex accepts; a negative value gives a negative remainder and is
        // rejected.
        int right = (int)(value % divisor);

        int leftIndex = FindTableIndex(left);
        int rightIndex = FindTableIndex(right);

        // A left half above 2013570 (value of 2013571 squared or more) also ends here as
        // CODE_NOT_VALID.
        if (leftIndex == -1 || rightIndex == -1)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // Within its table, a half's offset splits into an odd value (quotient) and an even value
        // (remainder) by that table's divisor.
        int leftOdd = (left - offsets[leftIndex]) / divisors[leftIndex];
        int leftEven = (left - offsets[leftIndex]) % divisors[leftIndex];
        int rightOdd = (right - offsets[rightIndex]) / divisors[rightIndex];
        int rightEven = (right - offsets[rightIndex]) % divisors[rightIndex];

        Group1Pattern = EncodeGroup(1, leftIndex, leftOdd, leftEven);
        Group2Pattern = EncodeGroup(2, rightIndex, rightOdd, rightEven);

        string[] patterns = new string[2];
        patterns[0] = Group1Pattern;
        patterns[1] = Group2Pattern;
        int checksum = ComputeChecksum(patterns);

        LeftCheckChar = trackerSymbols[checksum];

        StringBuilder result = new StringBuilder("11");
        result.Append(Group1Pattern);
        result.Append(LeftCheckChar);
        result.Append(Group2Pattern);
        result.Append("11");
        return result.ToString();
    }

    /// <summary>
    /// The seven ranges are contiguous and cover exactly 0 to 2013570, one less than the split
    /// divisor in EncodeDigits.
    /// </summary>
    protected int FindTableIndex(int value)
    {
        if (value >= 0 && value <= 183063)
            return 0;
        if (value >= 183064 && value <= 820063)
            return 1;
        if (value >= 820064 && value <= 1000775)
            return 2;
        if (value >= 1000776 && value <= 1491020)
            return 3;
        if (value >= 1491021 && value <= 1979844)
            return 4;
        if (value >= 1979845 && value <= 1996938)
            return 5;
        if (value >= 1996939 && value <= 2013570)
            return 6;
        return -1;
    }

    /// <summary>
    /// Interleaves odd and even widths digit by digit (odd first), so the pattern is twice as long
    /// as oddWidths; ComputeChecksum reads 14 digits from each group.
    /// </summary>
    protected override string EncodeGroup(int group, int tableIndex, int oddValue, int evenValue)
    {
        int[] oddWidths = ComputeWidths(oddValue, firstTableBases[tableIndex], firstTableDivisors[tableIndex], 1);
        int[] evenWidths = ComputeWidths(evenValue, secondTableBases[tableIndex], secondTableDivisors[tableIndex], 0);

        StringBuilder widths = new StringBuilder();
        for (int i = 0; i < oddWidths.Length; i++)
        {
            widths.Append(oddWidths[i].ToString());
            widths.Append(evenWidths[i].ToString());
        }
        return widths.ToString();
    }

    /// <summary>
    /// Weights the first 14 width digits of each group by checkWeights[group, position]; the mod-89
    /// result (0 to 88) indexes trackerSymbols.
    /// </summary>
    protected override int ComputeChecksum(string[] patterns)
    {
        int sum = 0;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 14; j++)
                sum += ToDigit(patterns[i][j]) * checkWeights[i, j];
        }
        return sum % 89;
    }
}
