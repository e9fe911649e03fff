/// <summary>
/// Fills the digit-to-pattern map for '0' to '9'. Any other character has no entry.
/// </summary>
internal sealed class DigitPatternTable : DigitEncoderBase
{
    internal override void InitDigitPatterns()
    {
        eay = new System.Collections.Hashtable();
        eay.Add('0', EmbeddedResourceStrings.GetString(821054463));
        eay.Add('1', EmbeddedResourceStrings.GetString(821054211));
        eay.Add('2', EmbeddedResourceStrings.GetString(821054231));
        eay.Add('3', EmbeddedResourceStrings.GetString(821054235));
        eay.Add('4', EmbeddedResourceStrings.GetString(821054255));
        eay.Add('5', EmbeddedResourceStrings.GetString(821054259));
        eay.Add('6', EmbeddedResourceStrings.GetString(821054279));
        eay.Add('7', EmbeddedResourceStrings.GetString(821054283));
        eay.Add('8', EmbeddedResourceStrings.GetString(821050151));
        eay.Add('9', EmbeddedResourceStrings.GetString(821054303));
    }
}
