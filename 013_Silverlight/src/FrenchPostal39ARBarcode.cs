using System;

/// <summary>
/// French postal Code 39 with a weighted mod-11 check character appended to the code during the
/// build. Ported from the twin in part 014 (Mod11Barcode).
/// </summary>
internal sealed class FrenchPostal39ARBarcode : CheckedBarcodeBase
{
    string _strPatternCode = ResourceStrings.GetString(1721526918);

    public FrenchPostal39ARBarcode()
    {
        this.AddChecksum(false);
    }

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
            throw new ArgumentException(StringTable.abv(1554885917));
        if (!IsMatch(Code(), _strPatternCode))
            throw new ArgumentException(StringTable.abv(1554886000));

        base.BuildBarcode();

        base.Code(Code() + ComputeCheckDigit() + ResourceStrings.GetString(1721526957));
        // The base build already drew the data without the check character; start over.
        layout = new BarLayout();
        CurrentX(0d);
        WriteBars();
    }

    /// <summary>
    /// Weights the eight characters after the first two by 3,5,7,9,8,6,2,4, skipping non-digits.
    /// A code shorter than ten characters throws IndexOutOfRangeException.
    /// </summary>
    protected internal override char ComputeCheckDigit()
    {
        if (Code() != null && Code().Length > 0)
        {
            int[] codeWeight = { 3, 5, 7, 9, 8, 6, 2, 4 };
            int iSum = 0;
            for (int i = 0; i < 8; i++)
            {
                if (Utilities.IsDigit(Code()[i + 2]))
                    iSum += int.Parse(Code().Substring(i + 2, 1)) * codeWeight[i];
            }
            int iMod10 = iSum % 11;
            // A remainder of 0 maps to '5' and a result of 10 to '0', so the check is always one
            // character.
            if (iMod10 == 0)
                return '5';
            else if (11 - iMod10 == 10)
                return '0';
            else
                return (11 - iMod10).ToString()[0];
        }
        else
            throw new Exception(StringTable.abv(1554885473));
    }
}
