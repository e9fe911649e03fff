/*
 * Encodes a digit string, accepted only when it matches a string-table pattern, with a computed
 * check digit appended. The digits are taken in pairs, and the five elements of the two digits'
 * patterns are interleaved one by one between start and stop patterns.
 */
using System;

internal sealed class PairedDigitBarcode : PatternWriter
{
    #region Constructors (1) 

    public PairedDigitBarcode()
        : base()
    {
    }

    #endregion Constructors 

    #region Overrides (3) 

    #region Properties (1) 

    public override string Code()
    {
        return base.Code();
    }

    public override void Code(string value)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(value, StringTable.Get(1554878299)))
        {
            base.Code(value);
        }
        else
        {
            throw new Exception(StringTable.Get(1554882003));
        }
    }

    #endregion Properties 

    #region Methods (1) 

    protected override void WriteDigits()
    {
        string value;

        value = Code();

        // Data of even length gets a leading zero, so the digits pair up once the check digit is
        // appended.
        if (value.Length % 2 == 0)
            value = "0" + value;

        try
        {
            int chk = BarcodeBase.CalculateCheckDigit(value);
            value += chk.ToString();
        }
        catch (Exception ex)
        {
            throw ex;
        }

        #region Encode
        this.AddPattern(StringTable.Get(1554877585), StringTable.Get(1554886720));

        // With a one-character check digit, value has even length here, so value[i + 1] stays in
        // range; "1234" becomes "01234" and, once the check digit is added, gives three pairs.
        for (int i = 0; i < value.Length; i += 2)
        {
            string code1 = barPatternByDigit[value[i]];
            string code2 = barPatternByDigit[value[i + 1]];

            // Each digit's pattern in barPatternByDigit must have at least five elements.
            for (int j = 0; j < 5; j++)
            {
                this.AddPattern(code1[j].ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.Get(1554885576));
                this.AddPattern(code2[j].ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.Get(1554877604));
            }
        }

        this.AddPattern(StringTable.Get(1554877612), StringTable.Get(1554886718));
        #endregion Encode

        if (DisplayCode())
        {
            // The text is split after its 11th character, so value needs at least 11 digits
            // including the check digit.
            SetDisplayText(value.Substring(0, 11) + StringTable.Get(1554885107) + value.Substring(11));
        }
    }

    #endregion Methods 

    #endregion Overrides
}
