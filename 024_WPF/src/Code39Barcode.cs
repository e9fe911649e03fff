/// <summary>
/// Adds a fixed leading pattern, then for each text character its pattern from charPatterns
/// followed by a second fixed pattern, then a fixed trailing pattern. When GetRightAligned is true,
/// the caption is set to the raw text.
/// </summary>
internal sealed class Code39Barcode : TableBarcode
{
    protected override void EncodeDigits()
    {
        base.AddPattern(StringTable.GetCachedString(-809529710), StringTable.GetCachedString(-809529697));
        for (int index = 0; index < base.GetText().Length; index++)
        {
            base.AddPattern((string) charPatterns[base.GetText()[index]], StringTable.GetCachedString(-809518175));
            base.AddPattern(StringTable.GetCachedString(-809524530), StringTable.GetCachedString(-809530012));
        }
        base.AddPattern(StringTable.GetCachedString(-809530004), StringTable.GetCachedString(-809529990));
        if (base.GetRightAligned())
        {
            base.SetCaption(base.GetText());
        }
    }
}
