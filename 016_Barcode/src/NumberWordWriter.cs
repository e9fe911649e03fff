namespace Neodynamic.SDK.Barcode;
internal sealed class NumberWordWriter : DigitPatternBarcode
{
    protected override void RenderDigits()
    {
        bok(ResourceStrings.bqj(-1709361910), ResourceStrings.bqj(-1709361806));
        bok(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
        for (int i = 0; i < Data().Length; i++)
        {
            // A character with no entry in DigitPatterns gives a null pattern.
            bok((string)DigitPatterns[Data()[i]], ResourceStrings.bqj(-1709361806));
            bok(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
        }
        if (bnm())
        {
            try
            {
                // Char.Parse only accepts a single-character string, so this throws unless the
                // check digit is between 0 and 9.
                char c = System.Char.Parse(ComputeCheckDigit().ToString(
                            System.Globalization.CultureInfo.InvariantCulture));
                bok((string)DigitPatterns[c], ResourceStrings.bqj(-1709361806));
                bok(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
                // Hands the check digit to bmz after its pattern has been drawn.
                bmz(c);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        bok(ResourceStrings.bqj(-1709361910), ResourceStrings.bqj(-1709361806));
        // The check digit is added to the text only when both bnm and bni are set. Otherwise the
        // text is Data() alone.
        if (bnk())
        {
            if (bnm() && bni())
                bmx(Data() + bmy().ToString());
            else
                bmx(Data());
        }
    }
}
