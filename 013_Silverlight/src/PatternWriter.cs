/*
 * Encodes a digit string as an interleaved barcode by padding it into digit pairs, optionally
 * appending a check digit, emitting start, pair and stop patterns, then setting the caption.
 */
using System;
using System.Globalization;

internal class PatternWriter : DigitPatternBarcode
{
    public PatternWriter()
    {
    }

    protected override void WriteDigits()
    {
        // Digits are encoded in pairs, so the total length including any check digit must be even;
        // for example "1234" with a checksum becomes the pad, "1234" and one check digit, six
        // characters.
        if (Code().Length % 2 == 0)
        {
            if (AddChecksum())
            {
                Code(Translator.InterleavedPadChar + Code());
            }
        }
        else
        if (!AddChecksum())
        {
            Code(Translator.InterleavedPadChar + Code());
        }

        string data;
        int i, k;
        char char1;

        if (AddChecksum())
        {
            try
            {
                // Only the first character of the check digit's invariant-culture text is used.
                char1 = ComputeCheckDigit().ToString(CultureInfo.InvariantCulture)[0];
                data = Code() + char1;
                SetChecksum(char1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        else
        {
            data = Code();
        }

        //add start delimiter
        AddPattern(Translator.InterleavedTwoOfFiveBarcodeStartDelimiter, Translator.IgnoreCharInCaption);

        string sbars, sspaces;

        for (i = 0; i < data.Length; i += 2)
        {
            // Each pair's first digit supplies the five bar elements and its second the five space
            // elements, taken alternately.
            sbars = barPatternByDigit[data[i]];
            sspaces = barPatternByDigit[data[i + 1]];

            for (k = 0; k < 5; k++)
            {
                AddPattern(sbars[k].ToString(CultureInfo.InvariantCulture), Translator.BarCharInCaption);
                AddPattern(sspaces[k].ToString(CultureInfo.InvariantCulture), Translator.SpaceCharInCaption);
            }
        }

        //add stop delimiter
        AddPattern(Translator.InterleavedTwoOfFiveBarcodeStopDelimiter, Translator.IgnoreCharInCaption);

        if (DisplayCode())
        {
            if (AddChecksum() && DisplayChecksum())
            {
                // The caption uses the code after any padding.
                SetDisplayText(Code() + GetChecksum().ToString());
            }
            else
            {
                SetDisplayText(Code());
            }
        }
    }
}
