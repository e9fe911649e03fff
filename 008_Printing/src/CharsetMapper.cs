/*
 * Maps a CodePage value to a charset string from the string resources by checking seven values in
 * turn. Any other value falls back to the string used for ASCII, because both cases read the same
 * resource key.
 */
using Neodynamic.SDK.Printing;

#region CharsetMapper
internal sealed class CharsetMapper
{
    internal static string GetCharset(CodePage @enum)
    {
        if (@enum == CodePage.ASCII)
            return StringResources.LookupString(-1499703093);
        if (@enum == CodePage.UTF8)
            return StringResources.LookupString(-1499703076);
        if (@enum == CodePage.UTF32)
            return StringResources.LookupString(-1499703059);
        if (@enum == CodePage.Unicode)
            return StringResources.LookupString(-1499703042);
        if (@enum == CodePage.BigEndianUnicode)
            return StringResources.LookupString(-1499703153);
        if (@enum == CodePage.CodePage1200)
            return StringResources.LookupString(-1499703168);
        if (@enum == CodePage.CodePage1201)
            return StringResources.LookupString(-1499703151);

        return StringResources.LookupString(-1499703093);
    }
}
#endregion
