/*
 * Holds static lookups: whether a programming language is ZPL or CPCL, which resolved ID string a
 * CodePage maps to, and whether an encoding name, after trimming and removing a resolved
 * substring, equals one of fifteen resolved names.
 */
using Neodynamic.SDK.Printing;

internal sealed class PrinterHelpers
{
    internal static bool IsSupportedLanguage(ProgrammingLanguage programmingLanguage)
    {
        // Only ZPL and CPCL count as supported; every other language returns false.
        if (programmingLanguage == ProgrammingLanguage.ZPL
            || programmingLanguage == ProgrammingLanguage.CPCL)
            return true;

        return false;
    }

    internal static string GetCodePageId(CodePage codePage)
    {
        // Seven members map to their own IDs; any other value gets a separate fallback ID not used
        // by them.
        if (codePage == CodePage.A_cp850)
            return StringResolver.GetString(207417999);
        else if (codePage == CodePage.B_cp852)
            return StringResolver.GetString(207418014);
        else if (codePage == CodePage.C_cp860)
            return StringResolver.GetString(207417966);
        else if (codePage == CodePage.D_cp863)
            return StringResolver.GetString(207417982);
        else if (codePage == CodePage.E_cp865)
            return StringResolver.GetString(207417934);
        else if (codePage == CodePage.F_cp857)
            return StringResolver.GetString(207417950);
        else if (codePage == CodePage.G_cp437)
            return StringResolver.GetString(207417902);
        else
            return StringResolver.GetString(207417918);
    }

    internal static bool IsKnownEncoding(string v)
    {
        // A null argument throws on Trim; Replace removes every occurrence of the resolved
        // substring, not only the first.
        var encodingName = v.Trim().Replace(StringResolver.GetString(207417867), string.Empty);
        // Comparison is exact and case-sensitive, so a name differing only in letter case does not
        // match.
        if (encodingName == StringResolver.GetString(207417875) ||
            encodingName == StringResolver.GetString(207418352) ||
            encodingName == StringResolver.GetString(207418307) ||
            encodingName == StringResolver.GetString(207418320) ||
            encodingName == StringResolver.GetString(207418274) ||
            encodingName == StringResolver.GetString(207418291) ||
            encodingName == StringResolver.GetString(207418301) ||
            encodingName == StringResolver.GetString(207418252) ||
            encodingName == StringResolver.GetString(207418210) ||
            encodingName == StringResolver.GetString(207418221) ||
            encodingName == StringResolver.GetString(207418179) ||
            encodingName == StringResolver.GetString(207418198) ||
            encodingName == StringResolver.GetString(207418155) ||
            encodingName == StringResolver.GetString(207418169) ||
            encodingName == StringResolver.GetString(207418125))
            return true;
        else
            return false;
    }
}
