using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Code 128 based barcode built from a registered mail number (two letters, eight digits and
/// a check digit, two letters)
/// </summary>

sealed class Gs1Code128Barcode : Code128Encoder
{
    string rawValue = string.Empty;

    #region constructors...
    public Gs1Code128Barcode()
        : base()
    {
        this.SetShowText(true);

        this.SetCodeSet(Code128.Auto);
    }
    #endregion

    #region properties...

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // Accepts two letters, eight digits (a ninth is the check digit) and two letters, the
        // groups that RenderBars slices.
        if (IsMatchPattern(value, @"^(R[A-Y]{1}|NN|LX|VV)(\d{8}|\d{9})([A-Z]{2})$"))
        {
            rawValue = value;
            base.SetText(value);

        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }

    #endregion

    #region methods...

    // Method overriden from Code128Encoder...
    protected override void RenderBars()
    {
        // A value of length 12 gets a computed digit inserted after its tenth character, making 13
        // characters for the substrings below.
        if (rawValue.Length == 12)
        {
            int align = CalculateMod11Checksum(rawValue.Substring(2, 8));
            rawValue = rawValue.Substring(0, 10) + align.ToString() + rawValue.Substring(10, 2);
        }

        // Data is rewritten just before rendering, so the stored value differs from what SetData
        // received: the set markers 202 (set B) and 203 (set C) put the first two characters in
        // set B, the eight digits in set C and the last three in set B.
        base.SetText("\u00CA" + rawValue.Substring(0, 2) + "\u00CB" + rawValue.Substring(2, 8) + "\u00CA" + rawValue.Substring(10, 3));

        base.RenderBars();

        if (this.GetDisplayCode())
        {
            // The caption regroups the 13 characters as 2-2-3-3-3.
            this.SetResult(rawValue.Substring(0, 2) + "-" + rawValue.Substring(2, 2) + "-" + rawValue.Substring(4, 3) + "-" + rawValue.Substring(7, 3) + "-" + rawValue.Substring(10, 3));
        }

    }
    #endregion
}
