using System;
using System.Globalization;

internal class PatternWriter : DigitPatternBarcode
{
    public PatternWriter()
    {
    }

    /// <summary>
    /// Interleaved 2 of 5 encodes digits in pairs, so the digits plus any check digit must come to
    /// an even count before the pair loop runs.
    /// </summary>
    protected override void WriteDigits()
    {
        // Even length with a check digit, or odd length without one, gets one pad char in front so
        // the total stays even.
        if (RawDataEx().Length % 2 == 0)
        {
            if (ShowCheckSum())
            {
                RawDataEx(Translator.InterleavedPadChar + RawDataEx());
            }
        }
        else
        if (!ShowCheckSum())
        {
            RawDataEx(Translator.InterleavedPadChar + RawDataEx());
        }

        string data;
        int i, k;
        char char1;

        if (ShowCheckSum())
        {
            try
            {
                char1 = ComputeCheckDigit().ToString(CultureInfo.InvariantCulture)[0];
                data = RawDataEx() + char1;
                writeAddChar(char1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        else
        {
            data = RawDataEx();
        }

        //add start delimiter
        writeAddChar(Translator.InterleavedTwoOfFiveBarcodeStartDelimiter, Translator.IgnoreCharInCaption);

        string sbars, sspaces;

        // Each pair fills five bar slots and five space slots, so this step of two assumes an even
        // length.
        for (i = 0; i < data.Length; i += 2)
        {
            sbars = barPatternByDigit[data[i]];
            sspaces = barPatternByDigit[data[i + 1]];

            // The bar and space elements alternate, giving ten elements for each pair.
            for (k = 0; k < 5; k++)
            {
                writeAddChar(sbars[k].ToString(CultureInfo.InvariantCulture), Translator.BarCharInCaption);
                writeAddChar(sspaces[k].ToString(CultureInfo.InvariantCulture), Translator.SpaceCharInCaption);
            }
        }

        //add stop delimiter
        writeAddChar(Translator.InterleavedTwoOfFiveBarcodeStopDelimiter, Translator.IgnoreCharInCaption);

        if (ShowText())
        {
            if (ShowCheckSum() && isStandardCheckSum())
            {
                writeAddChar(RawDataEx() + CalculateChecksum().ToString());
            }
            else
            {
                writeAddChar(RawDataEx());
            }
        }
    }
}
