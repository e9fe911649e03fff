/*
 * Handles input the same way as CheckedBarcode, on a Code39Barcode base. Content(string) stores
 * the checked input in rawContent, and ComputeCheckDigit rebuilds the base content as prefix,
 * rawContent and a computed check character. It then clears the base's Inverted and ShowText
 * flags, runs the base computation and sets the caption. Content(string) must be called first,
 * otherwise rawContent is empty.
 */
using Neodynamic.WinRT.Barcode;

internal sealed class PlainBarcode : Code39Barcode
{
    public PlainBarcode()
        : base()
    {
    }

    /// <summary>
    /// Caption() reads textEnabled and ShowText(bool) sets it; the base.ShowText(false) call below
    /// reaches the inherited member instead.
    /// </summary>
    public bool Caption()
    {
        return textEnabled;
    }

    public void ShowText(bool value)
    {
        textEnabled = value;
    }

    /// <summary>
    /// When true and ShowGuard() holds, the caption shows the content after ReplacePlaceholders;
    /// when false, the content as stored.
    /// </summary>
    private bool textEnabled = true;
    private string rawContent = string.Empty;

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // rawContent is overwritten before the pattern test, so it keeps a rejected value while
        // base content does not change.
        rawContent = CheckCharCalculator2.EmbedCheckChar(value, ResourceStrings.GetString(1721525539));

        if (BarcodeBase.IsMatch(rawContent, ResourceStrings.GetString(1721525722))
            || BarcodeBase.IsMatch(rawContent, ResourceStrings.GetString(1721525666))
            || BarcodeBase.IsMatch(rawContent, ResourceStrings.GetString(1721525263))
            || BarcodeBase.IsMatch(rawContent, ResourceStrings.GetString(1721525483)))
        {
            base.Content(rawContent);
        }
        else
        {
            throw new System.Exception(ResourceStrings.GetString(1721531230));
        }
    }

    protected override void ComputeCheckDigit()
    {
        // Both base flags are reset on every call, so values assigned to them from outside are
        // overwritten before the base computation runs.
        this.Inverted(false);
        base.ShowText(false);

        System.Text.StringBuilder sb = new System.Text.StringBuilder(ResourceStrings.GetString(1721525539));
        sb.Append(rawContent);

        // The check character covers the prefix and rawContent together.
        sb.Append(CheckCharCalculator2.ComputeCheckChar(sb.ToString())); //force the inserting of the Check Digit

        base.Content(sb.ToString());

        base.ComputeCheckDigit();

        if (this.ShowGuard())
        {
            if (textEnabled)
            {
                base.Caption(CheckCharCalculator2.ReplacePlaceholders(base.Content()));
            }
            else
            {
                base.Caption(base.Content());
            }
        }
    }
}
