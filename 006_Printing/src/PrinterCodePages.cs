/*
 * Maps code page values to stored name strings and checks printer languages and code page names,
 * taking every string from StringResources by numeric id.
 */
using System;
using Neodynamic.SDK.Printing;

internal sealed class PrinterCodePages
{
    /// <summary>
    /// Only EPL and ZPL count as supported; every other language returns false.
    /// </summary>
    internal static bool IsSupportedLanguage(ProgrammingLanguage lang)
    {
        return lang == ProgrammingLanguage.Epl || lang == ProgrammingLanguage.Zpl;
    }

    /// <summary>
    /// Each listed code page has its own string; any other value falls through to a single default
    /// string.
    /// </summary>
    internal static string GetCodePageName(CodePage codePage)
    {
        if (codePage == CodePage.UTF8)
        {
            return StringResources.GetString(1567748142);
        }
        else if (codePage == CodePage.Unicode)
        {
            return StringResources.GetString(1567748159);
        }
        else if (codePage == CodePage.Chinese)
        {
            return StringResources.GetString(1567748303);
        }
        else if (codePage == CodePage.Korean)
        {
            return StringResources.GetString(1567748319);
        }
        else if (codePage == CodePage.Japanese)
        {
            return StringResources.GetString(1567748335);
        }
        else if (codePage == CodePage.ISO8859_8)
        {
            return StringResources.GetString(1567748351);
        }
        else if (codePage == CodePage.Cyrillic)
        {
            return StringResources.GetString(1567748239);
        }
        else
        {
            return StringResources.GetString(1567748255);
        }
    }

    /// <summary>
    /// s must not be null, since Trim is called on it. After trimming, every occurrence of one
    /// stored substring is removed, and the rest must exactly equal, case-sensitively, one of
    /// fifteen stored names.
    /// </summary>
    internal static bool IsKnownCodePageName(string s)
    {
        var flag = s.Trim().Replace(StringResources.GetString(1567748242), string.Empty);
        return (flag == StringResources.GetString(1567748266) ||
            flag == StringResources.GetString(1567748937) ||
            flag == StringResources.GetString(1567748954) ||
            flag == StringResources.GetString(1567748969) ||
            flag == StringResources.GetString(1567748987) ||
            flag == StringResources.GetString(1567748874) ||
            flag == StringResources.GetString(1567748892) ||
            flag == StringResources.GetString(1567748909) ||
            flag == StringResources.GetString(1567748923) ||
            flag == StringResources.GetString(1567749068) ||
            flag == StringResources.GetString(1567749082) ||
            flag == StringResources.GetString(1567749095) ||
            flag == StringResources.GetString(1567749106) ||
            flag == StringResources.GetString(1567748992) ||
            flag == StringResources.GetString(1567749036));
    }
}
