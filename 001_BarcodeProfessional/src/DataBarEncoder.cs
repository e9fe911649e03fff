/// <summary>
/// Encodes a numeric value as two width strings with a check entry placed between them.
/// BuildFourStateString may offset the value, then splits it by 2013571 into left and right halves.
/// FindGroup places each half in one of seven value ranges, and EncodeGroup turns the half's
/// in-range offset into interleaved odd and even widths. ComputeCheckValue weighs both halves to
/// pick the middle check entry, and guard strings wrap the result. The group-indexed arrays and
/// WeightTable must be filled before encoding.
/// </summary>
internal sealed class DataBarEncoder : FourStateBarcodeBase
{
    protected int[] GroupStarts;

    protected int[] GroupDivisors;

    protected int[] OddModules;

    protected int[] EvenModules;

    protected int[] OddWidths;

    protected int[] EvenWidths;

    protected int[,] WeightTable;

    protected string[] CheckCharacters;

    protected override short GetFormatVariant()
    {
        return 3;
    }

    protected override int GetCodeLength()
    {
        return 7;
    }

    protected override string BuildFourStateString(long value)
    {
        if (this.encoderKind > 0)
        {
            value -= 10000000000000L;
            value += 2015133531096L;
        }
        int divisor = 2013571;
        // Example: 2013572 gives leftPart 1 and rightPart 1, and both fall in group 0. A
        // non-negative value always leaves a remainder in 0 to 2013570. A negative value yields a
        // negative remainder, which FindGroup rejects.
        long leftPart = value / divisor;
        long rightPart = value % divisor;
        int leftValue = (int)leftPart;
        int rightValue = (int)rightPart;
        int leftGroup = this.FindGroup(leftValue);
        int rightGroup = this.FindGroup(rightValue);
        if (leftGroup == -1 || rightGroup == -1)
        {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
        }
        // The offset within the group is divided by that group's divisor: the quotient feeds the
        // odd widths and the remainder feeds the even widths. For example, offset 25 with divisor
        // 10 gives 2 and 5.
        int leftOdd = (leftValue - this.GroupStarts[leftGroup]) / this.GroupDivisors[leftGroup];
        int leftEven = (leftValue - this.GroupStarts[leftGroup]) % this.GroupDivisors[leftGroup];
        int rightOdd = (rightValue - this.GroupStarts[rightGroup]) / this.GroupDivisors[rightGroup];
        int rightEven = (rightValue - this.GroupStarts[rightGroup]) % this.GroupDivisors[rightGroup];
        this.bitsA = this.EncodeGroup(1, leftGroup, leftOdd, leftEven);
        this.bitsB = this.EncodeGroup(2, rightGroup, rightOdd, rightEven);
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
        // The seven ranges are contiguous and together cover 0 to 2013570, one less than the split
        // divisor.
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
        int[] oddWidths = this.ComputeCharacterWidths(oddValue, this.OddModules[group], this.OddWidths[group], 1);
        int[] evenWidths = this.ComputeCharacterWidths(evenValue, this.EvenModules[group], this.EvenWidths[group], 0);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Widths alternate odd then even at each position, so evenWidths must be at least as long
        // as oddWidths.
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
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 14; j++)
            {
                sum += this.CharToDigit(parts[i][j]) * this.WeightTable[i, j];
            }
        }
        // Each half contributes its first 14 characters, weighted by its own WeightTable row. A
        // non-negative sum gives 0 to 88, so CheckCharacters needs 89 entries.
        return sum % 89;
    }
}
