/*
 * Rejects null or empty text and text outside an allowed character set, then resets the elements
 * and adds each character, uppercased, as a code character; when right-aligned, the unmodified
 * text is copied to the caption.
 */
using System;
using Neodynamic.WPF;

internal sealed class ValidatedBarcode : BarcodeSymbology
{
    private static string chars = StringTable.GetCachedString(-809529738);

    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidDataMissingData);
        }
        if (!BarcodeSymbology.MatchesPattern(GetText(), chars))
        {
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
        }

        base.ResetElements();

        ProcessData();
    }


    protected void ProcessData()
    {
        // When called from ResetElements, the character check has already run on the text before
        // this uppercasing.
        string data = GetText().ToUpperInvariant();

        for (int i=0; i<data.Length; i++)
        {
            AddCodeChar(data[i]);
        }

        if (GetRightAligned())
            SetCaption(GetText());

    }

}
