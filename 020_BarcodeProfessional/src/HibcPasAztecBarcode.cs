using System.Text;

internal sealed class HibcPasAztecBarcode : AztecCodeEncoder
{
    private bool addOnEnabled;
    private bool humanReadableEnabled = true;
    private string content = string.Empty;

    /// <summary>
    /// Adds a start string and a computed check character to the stored value, optionally wraps
    /// it in an escaped frame, and derives the caption from the rendered content.
    /// </summary>
    public HibcPasAztecBarcode()
    {
    }

    public bool IsHumanReadableEnabled()
    {
        return humanReadableEnabled;
    }

    public void SetAddCheckChar(bool value)
    {
        humanReadableEnabled = value;
    }

    public bool IsAddOnEnabled()
    {
        return addOnEnabled;
    }

    public void SetStructured(bool value)
    {
        addOnEnabled = value;
    }

    public override string GetValueText()
    {
        return base.GetValueText();
    }

    /// <summary>
    /// The value is stored only if, after StripPrefix, it matches one of four accepted
    /// patterns; otherwise BarcodeException 11000 is thrown and the stored content keeps its
    /// old value.
    /// </summary>
    public override void SetValueText(string value)
    {
        content = TextHelper.StripPrefix(value, ResourceStrings.GetString(-1988569857));
        if (BarcodeSymbology.IsMatchPattern(content, ResourceStrings.GetString(-1988569980)) || (BarcodeSymbology.IsMatchPattern(content, ResourceStrings.GetString(-1988569988)) || BarcodeSymbology.IsMatchPattern(content, ResourceStrings.GetString(-1988570149)) || BarcodeSymbology.IsMatchPattern(content, ResourceStrings.GetString(-1988570185))))
        {
            base.SetValueText(content);
            return;
        }
        else
        {
            throw new BarcodeException(11000);
        }
    }

    protected override void BuildModules()
    {
        // The check character is computed over the start string plus the stored content, so it
        // covers the prefix as well as the data.
        System.Text.StringBuilder builder = new
        System.Text.StringBuilder(ResourceStrings.GetString(-1988569857));
        builder.Append(content);
        builder.Append(TextHelper.ComputeCheckCharacter(builder.ToString()));
        base.SetValueText(builder.ToString());
        if (IsAddOnEnabled())
        {
            string escape = ResourceStrings.GetString(-1988569916);
            string terminator = ResourceStrings.GetString(-1988569892);
            // The escape string is added on both sides of the frame, and SetProcessTilde(true)
            // follows, so the base renderer reads these sequences as control codes and does
            // not draw them as literal text.
            base.SetValueText(ResourceStrings.GetString(-1988569880) + escape + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904) +
                base.GetValueText() + escape + terminator);
            SetProcessTilde(true);
        }

        base.BuildModules();
        if (GetShowChecksum())
        {
            // The same marker string goes on both ends of the content; the caption then shows
            // the content either with markers removed or unchanged.
            base.SetValueText(ResourceStrings.GetString(-1988561258) + base.GetValueText() + ResourceStrings.GetString(-1988561258));
            if (humanReadableEnabled)
            {
                SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
            }
            else
            {
                SetCustomText(base.GetValueText());
            }
        }
    }
}
