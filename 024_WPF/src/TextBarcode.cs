/*
 * Checks text for a Code128 symbol and adds an extra check character before encoding. SetText
 * passes the input through Code39Helper.ApplyCheckDigit and stores the result in normalizedCode.
 * It hands that result to the base only if it matches one of four patterns. BuildSymbol must run
 * after SetText, because it encodes normalizedCode and replaces the base text.
 */
using System.Linq;

internal sealed class TextBarcode : Code128Encoder
{
    private bool showText4 = true;
    /// <summary>
    /// This stays empty until SetText succeeds, and BuildSymbol encodes whatever it holds.
    /// </summary>
    private string normalizedCode = string.Empty;

    public TextBarcode()
    {
    }

    public bool GetShowText4()
    {
        return this.showText4;
    }
    public void SetShowText4(bool value)
    {
        this.showText4 = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        normalizedCode = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809528211));

        if (BarcodeSymbology.MatchesPattern(normalizedCode, StringTable.GetCachedString(-809528204)) || BarcodeSymbology.MatchesPattern(normalizedCode, StringTable.GetCachedString(-809528084)) ||
            BarcodeSymbology.MatchesPattern(normalizedCode, StringTable.GetCachedString(-809528183)) || BarcodeSymbology.MatchesPattern(normalizedCode, StringTable.GetCachedString(-809506011)))
            base.SetText(normalizedCode);
        else
            throw new Neodynamic.WPF.BarcodeException(11000);
    }

    protected override void BuildSymbol()
    {
        SetInverted(true);

        System.Text.StringBuilder lPAddittionalChecksum = new System.Text.StringBuilder(StringTable.GetCachedString(-809528211));
        lPAddittionalChecksum.Append(normalizedCode);
        // The check character is computed over the prefix as well as the code.
        lPAddittionalChecksum.Append(Code39Helper.ComputeCheckChar(lPAddittionalChecksum.ToString()));

        base.SetText(lPAddittionalChecksum.ToString());

        base.BuildSymbol();

        if (GetRightAligned())
        {
            // The same cached string goes on both ends after encoding, so it affects the caption
            // and later GetText calls but not the bars.
            base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));

            if (showText4)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());
        }


    }




}
