/*
 * Looks up a display string for a CodePage by testing seven members in turn and resolving a fixed
 * numeric ID through StringResolver.
 */
using Neodynamic.SDK.Printing;

internal sealed class CodePageNames
{
    internal static string GetCodePageName(CodePage codePage)
    {
        // Values outside the seven tested members fall through to the same ID as A_cp850, so they
        // resolve to the same text.
        if (codePage == CodePage.A_cp850)
            return StringResolver.GetString(207418086);
        else if (codePage == CodePage.B_cp852)
            return StringResolver.GetString(207418097);
        else if (codePage == CodePage.C_cp860)
            return StringResolver.GetString(207418048);
        else if (codePage == CodePage.D_cp863)
            return StringResolver.GetString(207418067);
        else if (codePage == CodePage.E_cp865)
            return StringResolver.GetString(207418018);
        else if (codePage == CodePage.F_cp857)
            return StringResolver.GetString(207418029);
        else if (codePage == CodePage.G_cp437)
            return StringResolver.GetString(207418044);
        else
            return StringResolver.GetString(207418086);
    }
}
