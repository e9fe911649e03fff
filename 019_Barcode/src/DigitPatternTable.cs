/// <summary>
/// Fills the inherited digitPatterns hashtable with one resource pattern string for each character
/// '0' through '9', keyed by the char. A new Hashtable replaces any earlier one, so calling this
/// again resets the map; characters other than the ten digits have no entry.
/// </summary>
internal sealed class DigitPatternTable : DigitEncoderBase
{
    internal override void InitializeDigitPatterns()
    {
        digitPatterns = new System.Collections.Hashtable();
        digitPatterns.Add('0', EmbeddedResourceStrings.GetString(821054463));
        digitPatterns.Add('1', EmbeddedResourceStrings.GetString(821054211));
        digitPatterns.Add('2', EmbeddedResourceStrings.GetString(821054231));
        digitPatterns.Add('3', EmbeddedResourceStrings.GetString(821054235));
        digitPatterns.Add('4', EmbeddedResourceStrings.GetString(821054255));
        digitPatterns.Add('5', EmbeddedResourceStrings.GetString(821054259));
        digitPatterns.Add('6', EmbeddedResourceStrings.GetString(821054279));
        digitPatterns.Add('7', EmbeddedResourceStrings.GetString(821054283));
        digitPatterns.Add('8', EmbeddedResourceStrings.GetString(821050151));
        digitPatterns.Add('9', EmbeddedResourceStrings.GetString(821054303));
    }
}
