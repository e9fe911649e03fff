/*
 * Prepares data for a checksum-based symbol: it expands the application-identifier text and marks
 * separators before the base class builds the symbols.
 */
using System;
using System.Text;

internal sealed class FlaggedTextBarcode : ChecksumBase
{
    private bool enabled = false;

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool @value)
    {
        enabled = @value;
    }

    protected override void BuildSymbols()
    {
        if (GetEnabled())
        {
            Gs1CompositeBarcode.EncodeAiSequence(GetData());
        }

        /* For printable outputs we automatically add the Text if it is null or empty */
        if (GetIsValidated() && String.IsNullOrEmpty(GetEncodedText()))
        {
            // The display text is built from the data before SetData below rewrites it, so the
            // inserted markers never show up in it.
            SetEncodedText(Gs1CompositeBarcode.FormatAiData(GetData()));
        }


        SetEnableEscapes(true);

        string sdata = Gs1CompositeBarcode.ExpandAiData(GetData());
        // The same resource string is put at the front and also replaces every 'È' in the expanded
        // data.
        SetData(EmbeddedResourceStrings.GetString(821049000) + sdata.Replace('È'.ToString(), EmbeddedResourceStrings.GetString(821049000)));

        base.BuildSymbols();
    }
}
