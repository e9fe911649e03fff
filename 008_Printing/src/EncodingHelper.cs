/*
 * Static helpers for text handling per printer language and code page: a raw-language check, a
 * lookup from code page to name, and a validator for encoding names. All names come from string
 * resources and are compared exactly.
 */
using System;
using Neodynamic.SDK.Printing;

#region EncodingHelper
internal sealed class EncodingHelper
{
    /// <summary>
    /// Returns true only for the two EPL variants; every other language gives false.
    /// </summary>
    internal static bool IsRawLanguage(ProgrammingLanguage pl)
    {
        if (pl == ProgrammingLanguage.Epl)
            return true;
        else
            return pl == ProgrammingLanguage.EPLOld;
    }

    /// <summary>
    /// Each of the seven listed values maps to its own resource name. Any other value gets a
    /// separate default name, unlike CharsetMapper, which falls back to its ASCII string.
    /// </summary>
    internal static string GetCodePageName(CodePage @enum)
    {
        if (@enum == CodePage.ASCII)
            return StringResources.LookupString(-1499703134);
        if (@enum == CodePage.UTF8)
            return StringResources.LookupString(-1499703117);
        if (@enum == CodePage.UTF32)
            return StringResources.LookupString(-1499703229);
        if (@enum == CodePage.Unicode)
            return StringResources.LookupString(-1499703213);
        if (@enum == CodePage.BigEndianUnicode)
            return StringResources.LookupString(-1499703197);
        if (@enum == CodePage.CodePage1200)
            return StringResources.LookupString(-1499703181);
        if (@enum == CodePage.CodePage1201)
            return StringResources.LookupString(-1499703293);
        return StringResources.LookupString(-1499703277);
    }

    /// <summary>
    /// Trims surrounding whitespace and removes every occurrence of one resource substring. The
    /// result is accepted only if it equals one of fifteen resource names, using ordinal,
    /// case-sensitive comparison. A null name throws from Trim.
    /// </summary>
    internal static bool IsValidEncodingName(string name)
    {
        string trimmedName = name.Trim().Replace(StringResources.LookupString(-1499703258), string.Empty);

        if (trimmedName == StringResources.LookupString(-1499703234))
            return true;

        return trimmedName == StringResources.LookupString(-1499702819)
            || trimmedName == StringResources.LookupString(-1499702802)
            || trimmedName == StringResources.LookupString(-1499702787)
            || trimmedName == StringResources.LookupString(-1499702897)
            || trimmedName == StringResources.LookupString(-1499702882)
            || trimmedName == StringResources.LookupString(-1499702896)
            || trimmedName == StringResources.LookupString(-1499702879)
            || trimmedName == StringResources.LookupString(-1499702961)
            || trimmedName == StringResources.LookupString(-1499702976)
            || trimmedName == StringResources.LookupString(-1499702930)
            || trimmedName == StringResources.LookupString(-1499702917)
            || trimmedName == StringResources.LookupString(-1499703034)
            || trimmedName == StringResources.LookupString(-1499703020)
            || trimmedName == StringResources.LookupString(-1499703008);
    }

}
#endregion
