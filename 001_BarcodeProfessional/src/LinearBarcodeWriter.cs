/*
 * Writes a bar sequence in three parts. First comes a start pattern, then each content character's
 * CharPatterns entry followed by a fixed separator, then a stop pattern. The fixed patterns come
 * from ResourceStrings, and the label is set to the content when GetShowGuards is true.
 */
using System.Text;

internal sealed class LinearBarcodeWriter : LuhnChecksumEncoder
{
    
    protected override void DrawBars()
    {
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));

        int n = 0;
        while (n < GetContent().Length)
        {
            AddPattern((string)CharPatterns[GetContent()[n]], ResourceStrings.GetString(-1988566080));
            AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
            n += 1;
        }

        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));

        if (this.GetShowGuards())
        {
            SetLabel(GetContent());
        }
    }
}
