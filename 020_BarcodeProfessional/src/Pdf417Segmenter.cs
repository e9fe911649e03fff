/*
 * Rewrites a '|'-separated value into newline-separated text with a fixed header, encodes that
 * through the base class, then puts the caller's value back.
 */
using System;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class Pdf417Segmenter : QRCodeEncoder
{
    internal override void ResetBarCollection()
    {
        if (GetValueText() == null || GetValueText().Length == 0)
            throw new BarcodeException(10000);

        char[] segsep = {'|'};

        string originalText = GetValueText();
        string[] Segs = originalText.Split(segsep);

        // At least one '|' is required, and empty pieces are kept, so "A||" counts as three
        // segments.
        if (Segs.Length < 2)
            throw new BarcodeException(11000);

        StringBuilder newText = new StringBuilder(ResourceStrings.GetString(2108221924));
        char nl = '\n';
        newText.Append(nl);
        newText.Append(Segs[0]);
        newText.Append(nl);
        newText.Append('2');
        newText.Append(nl);
        newText.Append(ResourceStrings.GetString(2108221934));

        // For "A|B|C" the lines are the first resource string, A, 2, the second resource string, B
        // and C.
        for (int i = 1; i < Segs.Length; i++)
        {
            newText.Append(nl);
            newText.Append(Segs[i]);
        }

        base.SetValueText(newText.ToString());
        // The finally block restores the original value even when base encoding throws.
        try
        {
            base.ResetBarCollection();
        }
        finally
        {
            base.SetValueText(originalText);
        }
    }
}
