/*
 * Turns pipe-separated text into a line-feed-separated message and hands it to the base layout.
 * The first field follows a "BCD" header. Fixed "2" and "SCT" lines come next, and every later
 * field gets its own line. Fewer than two fields is rejected.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class GiroCode : BarcodeLayoutBase
{
    internal override void Initialize()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        char LineFeed = (char) 10;

        string[] fields = this.GetText().Split('|');

        if (fields.Length < 2)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        //Construct message
        System.Text.StringBuilder sb = new System.Text.StringBuilder("BCD");

        sb.Append(LineFeed);
        sb.Append(fields[0]);
        sb.Append(LineFeed);
        sb.Append('2');
        sb.Append(LineFeed);
        sb.Append("SCT");

        for (int x = 1; x < fields.Length; ++x)
        {
            sb.Append(LineFeed);
            sb.Append(fields[x]);
        }

        // The text is replaced before base.Initialize, so the base encodes the assembled message
        // rather than the raw input.
        base.SetText(sb.ToString());

        base.Initialize();
    }
}
