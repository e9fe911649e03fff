/*
 * Encodes an all-digit payload as a sequence of binary bar patterns. BuildGeometry rejects empty
 * data or data that fails the stored input pattern, runs the base geometry step, then calls
 * BuildPatternText. BuildPatternText emits a guard pattern, one table pattern per digit, an
 * optional check digit and a closing guard. The digit-to-pattern Hashtable is filled by the
 * constructor through the virtual InitializeDigitPatterns, so subclasses can supply their own
 * table. GetData removes a fixed substring from the stored data, so every later step sees the
 * filtered value.
 */
using System;
using Neodynamic.Web.MVC.Barcode;

internal class DigitEncoderBase : BarcodeBase

{
    private static string _regularInputPattern = EmbeddedResourceStrings.GetString(821048158);

    /// <summary>
    /// Keyed by the boxed char '0' to '9', not by int; lookups with GetData()[i] and with the
    /// check-digit char depend on that key type.
    /// </summary>
    internal System.Collections.Hashtable digitPatterns;

    public DigitEncoderBase()
    {
        InitializeDigitPatterns();
    }

    public override string GetData()
    {
        return base.GetData().Replace(EmbeddedResourceStrings.GetString(821042791), string.Empty);
    }

    public override void SetData(string value)
    {
        base.SetData(value);
    }

    internal override void BuildGeometry()
    {
        if ((GetData() == null) || (GetData().Length == 0))
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!BarcodeBase.MatchesPattern(GetData(), _regularInputPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.BuildGeometry();
        BuildPatternText();
    }

    /// <summary>
    /// Sums the digits and returns the amount needed to reach the next multiple of ten. "123" sums
    /// to 6, 6 % 10 = 6, giving 10 - 6 = 4; "1234" sums to 10 and gives 0. Each character goes
    /// through int.Parse, so a non-digit raises a FormatException.
    /// </summary>
    public int ComputeCheckDigit()
    {
        char nthChar = default(char);


        if ((GetData() != null) && (GetData().Length > 0))
        {
            int acc = 0;

            for (int i = 0; i < GetData().Length; i++)
            {
                nthChar = GetData()[i];
                acc += int.Parse(nthChar.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
            }

            int chk = acc % 10;

            if (chk != 0)
            {
                chk = 10 - chk;
            }

            return chk;
        }

        // Reached only for null or empty data.
        throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);


    }

    protected virtual void BuildPatternText()
    {
        AddBinaryPattern(EmbeddedResourceStrings.GetString(821039396));
        for (int i = 0; i < GetData().Length; i++)
        {
            string tmp_code = (string)digitPatterns[GetData()[i]];
            AddBinaryPattern(tmp_code);
        }

        if (GetIncludeChecksum())
        {

            // Any exception inside this block, including a FormatException from ComputeCheckDigit,
            // is rethrown as CHECKSUM_GEN_FAILED.
            try
            {
                // The check digit 0..9 is turned into its single-character form so it can index
                // the char-keyed pattern table; it is also kept as the tag value for the readable
                // text.
                char ck = char.Parse(ComputeCheckDigit().ToString(System.Globalization.CultureInfo.InvariantCulture));
                string tmp_code = (string)digitPatterns[ck];
                AddBinaryPattern(tmp_code);
                SetTagValue(ck);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED); // some unknow error?, should never happend
            }

        }


        // The same pattern opens and closes the symbol.
        AddBinaryPattern(EmbeddedResourceStrings.GetString(821039396));

        // The check digit appears in the human-readable text only when it is both encoded and
        // required; otherwise the text is the data alone.
        if (GetIsValidated())
        {
            if (GetIncludeChecksum() && GetIsChecksumRequired())
                SetEncodedText(GetData() + GetTagValue().ToString());
            else
                SetEncodedText(GetData());
        }

    }

    internal virtual void InitializeDigitPatterns()
    {
        digitPatterns = new System.Collections.Hashtable();
        digitPatterns.Add('0', EmbeddedResourceStrings.GetString(821065096));
        digitPatterns.Add('1', EmbeddedResourceStrings.GetString(821065116));
        digitPatterns.Add('2', EmbeddedResourceStrings.GetString(821065120));
        digitPatterns.Add('3', EmbeddedResourceStrings.GetString(821065140));
        digitPatterns.Add('4', EmbeddedResourceStrings.GetString(821065144));
        digitPatterns.Add('5', EmbeddedResourceStrings.GetString(821065164));
        digitPatterns.Add('6', EmbeddedResourceStrings.GetString(821050131));
        digitPatterns.Add('7', EmbeddedResourceStrings.GetString(821065168));
        digitPatterns.Add('8', EmbeddedResourceStrings.GetString(821065188));
        digitPatterns.Add('9', EmbeddedResourceStrings.GetString(821065192));
    }
}
