namespace Neodynamic.SDK.Barcode;
internal sealed class NumberWordWriter : DigitPatternBarcode
{
    protected override void RenderDigits()
    {
        AddPattern(ResourceStrings.bqj(-1709361910), ResourceStrings.bqj(-1709361806));
        AddPattern(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
        for (int i = 0; i < Data().Length; i++)
        {
            // A character with no entry in DigitPatterns gives a null pattern.
            AddPattern((string)DigitPatterns[Data()[i]], ResourceStrings.bqj(-1709361806));
            AddPattern(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
        }
        if (GetShowText())
        {
            try
            {
                // Char.Parse only accepts a single-character string, so this throws unless the
                // check digit is between 0 and 9.
                char c = System.Char.Parse(ComputeCheckDigit().ToString(
                            System.Globalization.CultureInfo.InvariantCulture));
                AddPattern((string)DigitPatterns[c], ResourceStrings.bqj(-1709361806));
                AddPattern(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
                // Hands the check digit to SetTag after its pattern has been drawn.
                SetTag(c);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        AddPattern(ResourceStrings.bqj(-1709361910), ResourceStrings.bqj(-1709361806));
        // The check digit is added to the text only when both GetShowText and GetDisplayChecksum are set. Otherwise the
        // text is Data() alone.
        if (GetDisplayCode())
        {
            if (GetShowText() && GetDisplayChecksum())
                SetResult(Data() + GetTag().ToString());
            else
                SetResult(Data());
        }
    }
}
