/*
 * Turns the text given to Content(string) into the value that is actually encoded. The input goes
 * through CheckCharCalculator2 with a fixed prefix, is checked against four accepted patterns and
 * is kept in rawContent. EncodeBars later rebuilds the full string from rawContent, adds a
 * computed check character and hands it to the base encoder. Content(string) has to run before
 * EncodeBars, otherwise rawContent is still empty and only the prefix and its check character are
 * encoded.
 */
using Neodynamic.WinRT.Barcode;

internal sealed class CheckedBarcode : TextBarcodeBase
{
    public CheckedBarcode()
        : base()
    {
    }

    public bool IsAddOnEnabled()
    {
        return addOnEnabled;
    }

    public void SetAddOnEnabled(bool value)
    {
        addOnEnabled = value;
    }

    /// <summary>
    /// Read by EncodeBars only when ShowGuard() is true: true sends the caption through
    /// ReplacePlaceholders, false shows the wrapped content unchanged.
    /// </summary>
    private bool addOnEnabled = true;
    /// <summary>
    /// Holds the validated input without the prefix-based check character, so each EncodeBars call
    /// starts again from it instead of from a base content that an earlier call already extended
    /// and wrapped.
    /// </summary>
    private string rawContent = string.Empty;

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // rawContent is assigned before the pattern test, so a rejected value is still stored here
        // while base content keeps its previous value.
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

    protected override void EncodeBars()
    {
        this.Inverted(true);

        System.Text.StringBuilder sb = new System.Text.StringBuilder(ResourceStrings.GetString(1721525539));
        sb.Append(rawContent);

        // The check character is computed over the prefix and the data together, then appended
        // after both.
        sb.Append(CheckCharCalculator2.ComputeCheckChar(sb.ToString())); //force the inserting of the Check Digit        

        base.Content(sb.ToString());

        base.EncodeBars();

        if (this.ShowGuard())
        {
            // After base.EncodeBars the content is wrapped on both sides with the same resource
            // string; Content() returns this wrapped form from then on.
            base.Content(ResourceStrings.GetString(1721517254) + base.Content() + ResourceStrings.GetString(1721517254));

            if (addOnEnabled)
            {
                this.Caption(CheckCharCalculator2.ReplacePlaceholders(base.Content()));
            }
            else
            {
                this.Caption(base.Content());
            }
        }
    }
}
