/*
 * Extends the Code39Barcode build with a weighted modulo-11 check character computed from
 * characters 2–9 of the content. The check character and a suffix are appended to the content
 * after the base build.
 */
using System;

sealed class Mod11Barcode : Code39Barcode
{
    string _strPatternCode = ResourceStrings.GetString(1721526918);

    public Mod11Barcode()
    {
        this.Inverted(false);
    }

    internal override void Build()
    {
        if (base.Content() == null && base.Content().Length == 0)
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        if (!IsMatch(base.Content(), _strPatternCode))
            throw new ArgumentException(ResourceStrings.GetString(1721518253));

        base.Build();

        // Content changes only after base.Build, so the added check character and suffix are
        // already in Content when ComputeCheckDigit runs.
        base.Content(base.Content() + GetCheckCharacter() + ResourceStrings.GetString(1721526957));
        ComputeCheckDigit();
    }

    protected internal override char GetCheckCharacter()
    {
        if (base.Content() != null && base.Content().Length > 0)
        {
            // Weights 3,5,7,9,8,6,2,4 apply to indices 2–9, skipping non-digits, so the content
            // needs at least 10 characters. Remainder 0 gives '5', remainder 1 gives '0', and
            // otherwise the check is 11 − remainder. For example, digits 12345678 sum to 192, 192
            // mod 11 = 5, so the check is '6'.
            int[] codeWeight = { 3, 5, 7, 9, 8, 6, 2, 4 };
            int iSum = 0;
            for (int i = 0; i < 8; i++)
            {
                if (UnitConverter.IsDigitCharacter(base.Content()[i + 2]))
                    iSum += int.Parse(base.Content().Substring(i + 2, 1)) * codeWeight[i];
            }
            int iMod10 = iSum % 11;
            if (iMod10 == 0) 
                return '5';
            else if (11 - iMod10 == 10) 
                return '0';
            else
                return (11 - iMod10).ToString()[0];
        }
        else
            throw new Exception(ResourceStrings.GetString(1721519804));
    }
}
