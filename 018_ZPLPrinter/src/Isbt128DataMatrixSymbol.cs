/// <summary>
/// A Data Matrix symbol whose content must match the pattern for the selected FormatKind.
/// Formatting prepends a kind-specific prefix. For kinds with the check digit flag, it also
/// computes a check digit that appears only in the caption, never in the encoded content.
/// </summary>
internal sealed class Isbt128DataMatrixSymbol : DataMatrixSymbol
{
    private FormatKind formatKind;
    private string checkDigit = string.Empty;
    private string data = string.Empty;

    public Isbt128DataMatrixSymbol()
    {
    }

    public FormatKind GetKind()
    {
        return formatKind;
    }

    public void SetKind(FormatKind kind)
    {
        formatKind = kind;
    }

    public override string Content
    {
        get
        {
            return base.Content;
        }
        // Validation uses the current formatKind, so SetKind must come before assigning Content. A
        // non-matching value throws BarcodeException 11000 and leaves the content unchanged.
        set
        {
            int kind = (int)formatKind;
            if (BarcodeBase3.MatchesPattern(value, CheckDigitEntry.ValidPatterns[kind]))
            {
                data = value;
                base.Content = value;
                return;
            }
            throw new BarcodeException(11000);
        }
    }

    protected override void ApplyFormat()
    {
        int kind = (int)formatKind;
        if (CheckDigitEntry.CheckDigitFlags[kind])
        {
            string source = data;
            // For kind 0, the check digit is computed over all but the last two characters.
            if (kind == 0)
            {
                source = data.Substring(0, data.Length - 2);
            }
            checkDigit = CheckDigitEntry.ComputeCheckDigit(source);
        }
        base.Content = CheckDigitEntry.Prefixes[kind] + data;
        base.ApplyFormat();
        if (GetShowCaption())
        {
            string format = StringTable.Get(-1373941842);
            // Kind 0 splits data plus check digit into groups of 5, 2, 6, 2 and 1 characters, so
            // it needs at least 16 characters.
            if (kind == 0)
            {
                format = StringTable.Get(-1373941932);
                string full = data + checkDigit;
                SetHumanReadableText(string.Format(format, full.Substring(0, 5), full.Substring(5, 2), full.Substring(7, 6), full.Substring(13, 2), full.Substring(15, 1)));
                return;
            }
            if (CheckDigitEntry.CheckDigitFlags[kind])
            {
                format = StringTable.Get(-1373941901);
                SetHumanReadableText(string.Format(format, data, checkDigit));
                return;
            }
            SetHumanReadableText(string.Format(format, data + checkDigit));
        }
    }
}
