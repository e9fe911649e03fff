/*
 * Encodes content as a Code 128 barcode fixed to code set C. It accepts only text that matches a
 * pattern stored in resources. When ShowGuard() is on, it captions the text as four groups of 2,
 * 2, 6 and the remaining characters, with a resource separator between them. The constructor turns
 * Inverted on, and Content(string) keeps a raw copy that EncodeBars reads after the base encoding.
 */
using System;

internal sealed class Code128CBarcode : TextBarcodeBase
{
    private string rawContent = string.Empty;

    public Code128CBarcode()
    {
        this.Inverted(true);
        this.SetCodeSet(Neodynamic.WinRT.Code128.C);
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string a)
    {
        if (BarcodeBase.IsMatch(a, ResourceStrings.GetString(1721531058)))
        {
            this.rawContent = a;
            base.Content(a);
        }
        else
        {
            throw new Exception(ResourceStrings.GetString(1721531678));
        }
    }

    protected override void EncodeBars()
    {
        base.EncodeBars();
        if (this.ShowGuard())
        {
            // rawContent must hold ten or more characters; with fewer, or if Content was never
            // set, Substring throws.
            string[] parts = new string[7];
            parts[0] = this.rawContent.Substring(0, 2);
            parts[1] = ResourceStrings.GetString(1721524092);
            parts[2] = this.rawContent.Substring(2, 2);
            parts[3] = ResourceStrings.GetString(1721524092);
            parts[4] = this.rawContent.Substring(4, 6);
            parts[5] = ResourceStrings.GetString(1721524092);
            parts[6] = this.rawContent.Substring(10);
            this.Caption(string.Concat(parts));
        }
    }
}
