/*
 * Turns input into Data Matrix text in one of two forms. The first is a lone number, which is
 * checked against, or completed with, a two-digit mod-97 check. The second is '#'-separated
 * identifier-value pairs, each checked and appended with a group delimiter between pairs. Results
 * are stored through base.SetText, which skips the overridden SetText, so parsing is not
 * re-entered. At render time the stored text carries a prefix only while the base render runs, and
 * Data Matrix formats from Ecc0 to Ecc80 are rejected afterwards.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

internal sealed class PpnBarcode : DataMatrixBarcode2
{
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        this.ParseCompositeData(value);
    }


    private void ParseCompositeData(string barcode)
    {
        // Splitting on '#' gives one token for a bare number and an even count for
        // identifier-value pairs; any other odd count is rejected.
        string[] tokens = barcode.Split('#');
        if (tokens.Length == 1)
        {
            if (Regex.IsMatch(tokens[0], StringTable.GetCachedString(-809501036)))
            {
                // With eight characters the check is computed over a fixed string plus the number,
                // but a different fixed prefix is written before it; a check of 7 is written as 07
                // by PadLeft.
                if (tokens[0].Length == 8)
                {
                    string prefix = StringTable.GetCachedString(-809501315);
                    int test = BarcodeSymbology.ComputeMod97Checksum(StringTable.GetCachedString(-809533308) + tokens[0]);
                    base.SetText(prefix + tokens[0] + test.ToString().PadLeft(2, '0'));
                }
                else if (tokens[0].Length == 10)
                {
                    // With ten characters the check is computed over the whole number and
                    // appended.
                    int test = BarcodeSymbology.ComputeMod97Checksum(tokens[0]);
                    base.SetText(StringTable.GetCachedString(-809501366) + tokens[0] + test.ToString().PadLeft(2, '0'));
                }
                else
                {
                    // Any other length is read as ten payload characters followed by a supplied
                    // check, which must equal the padded computed value; a length under ten other
                    // than eight makes Substring(0, 10) throw ArgumentOutOfRangeException.
                    int test = BarcodeSymbology.ComputeMod97Checksum(tokens[0].Substring(0,10));
                    if (test.ToString().PadLeft(2, '0') == tokens[0].Substring(10))
                        base.SetText(StringTable.GetCachedString(-809501366) + tokens[0]);
                    else
                        throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                }

            }
            else
                throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);

            return;
        }
        else if (tokens.Length % 2 != 0)
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);

        string group_delimiter;
        string ai;
        string data;
        // There is one flag per identifier, so a repeated identifier throws; two of them also
        // decide the final requirement below.
        bool foundOverhead = false, foundSerial = false, foundPartNumber = false, foundRevision = false, foundExpDate = false, foundBatch = false;
        foundOverhead = false;

        group_delimiter = StringTable.GetCachedString(-809527880);
        // The text is rebuilt from empty by repeated appends, so a throw partway through leaves
        // the groups appended so far stored.
        base.SetText(string.Empty);

        for (int i = 0; i < tokens.Length; i += 2)
        {
            ai = tokens[i];
            data = tokens[i + 1];

            // This uses the same three length cases as the bare form, but the identifier is
            // written first, and eight-character data gets the same fixed string used in its check
            // instead of a separate prefix.
            if (ai == StringTable.GetCachedString(-809501366))
            {
                if (foundPartNumber) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501036)))
                {
                    if (data.Length == 8)
                    {
                        int dataEval = BarcodeSymbology.ComputeMod97Checksum(StringTable.GetCachedString(-809533308) + data);
                        base.SetText(base.GetText() + ai + StringTable.GetCachedString(-809533308) + data + dataEval.ToString().PadLeft(2, '0'));
                    }
                    else if (data.Length == 10)
                    {
                        int dataEval = BarcodeSymbology.ComputeMod97Checksum(data);
                        base.SetText(base.GetText() + ai + data + dataEval.ToString().PadLeft(2, '0'));
                    }
                    else
                    {
                        int dataEval = BarcodeSymbology.ComputeMod97Checksum(data.Substring(0,10));
                        if (dataEval.ToString().PadLeft(2, '0') == data.Substring(10))
                            base.SetText(base.GetText() + ai + data);
                        else
                            throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                    }

                    // The delimiter goes only between groups: with four tokens, i = 0 passes
                    // because 0 < 2, but i = 2 does not, so nothing trails the last group.
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);

                    foundPartNumber = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else if (ai == StringTable.GetCachedString(-809501359))
            {
                if (foundRevision) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501352)))
                {
                    // Uppercasing happens after the pattern check, so the pattern sees the
                    // original case; the values under foundSerial and foundExpDate are written
                    // unchanged.
                    base.SetText(base.GetText() + ai + data.ToUpper());
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);
                    foundRevision = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else if (ai == StringTable.GetCachedString(-809520565))
            {
                if (foundSerial) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501382)))
                {
                    base.SetText(base.GetText() + ai + data);
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);
                    foundSerial = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else if (ai == StringTable.GetCachedString(-809520445))
            {
                if (foundBatch) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501200)))
                {
                    base.SetText(base.GetText() + ai + data.ToUpper());
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);
                    foundBatch = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else if (ai == StringTable.GetCachedString(-809501235))
            {
                if (foundExpDate) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501221)))
                {
                    base.SetText(base.GetText() + ai + data);
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);
                    foundExpDate = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else if (ai == StringTable.GetCachedString(-809501295))
            {
                if (foundOverhead) throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
                if (Regex.IsMatch(data, StringTable.GetCachedString(-809501288)))
                {
                    base.SetText(base.GetText() + ai + data.ToUpper());
                    if (i < (tokens.Length - 2))
                        base.SetText(base.GetText() + group_delimiter);
                    foundOverhead = true;
                }
                else
                    throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
            }
            else
                throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
        }

        // Input with neither the group tracked by foundOverhead nor the one tracked by
        // foundPartNumber is rejected, even if the other groups were valid.
        if (!foundOverhead && !foundPartNumber)
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
    }



    protected override void RenderModules()
    {
        SetExtendedMode(true);

        // The original text is kept so the finally block can restore it whether or not the base
        // render throws, leaving GetText unaffected by the prefix.
        string text = base.GetText();
        base.SetText(StringTable.GetCachedString(-809530022) + text);
        
        try
        {
            base.RenderModules();
        }
        finally
        {
            base.SetText(text);
        }


        // The format is read from the property bag after rendering, so a rejected ECC format
        // throws only once the base render has run; the range test relies on Ecc0 through Ecc80
        // being numerically contiguous in the enum.
        DataMatrixFormat format = (DataMatrixFormat)GetProperties()[StringTable.GetCachedString(-809530072)];

        if (format >= DataMatrixFormat.Ecc0 && format <= DataMatrixFormat.Ecc80)
        {
            throw new BarcodeException(BarcodeException.ExceptionType.GS1DataMatrixECCOrder);
        }

    }

}
