/// <summary>
/// Small lookups for printer output settings: whether a programming language is one of two direct
/// ones, which name goes with a code page, and whether a string names one of a fixed set of code
/// pages. Every name comes from ResourceStrings2, so the methods return or compare those resource
/// values rather than literals.
/// </summary>
internal sealed class PrintingHelpers {
    internal static bool IsDirectLanguage(Neodynamic.SDK.Printing.ProgrammingLanguage a)
    {
        Neodynamic.SDK.Printing.ProgrammingLanguage p = a;
        if ((p == Neodynamic.SDK.Printing.ProgrammingLanguage.Fingerprint))
        {
            return true;
        }
        else
        {
            return (p == Neodynamic.SDK.Printing.ProgrammingLanguage.DirectProtocol);
        }
    }
    internal static string GetCodePageName(Neodynamic.SDK.Printing.CodePage a)
    {
        Neodynamic.SDK.Printing.CodePage x = a;
        // Seven code pages, CP850 and CP1250 through CP1255, each get their own name, and any
        // other value reaches the final return.
        if ((x == Neodynamic.SDK.Printing.CodePage.CP850))
        {
            return ResourceStrings2.GetString(1460702465);
        }
        else
        {
            if ((a == Neodynamic.SDK.Printing.CodePage.CP1250))
            {
                return ResourceStrings2.GetString(1460702480);
            }
            else
            {
                if ((a == Neodynamic.SDK.Printing.CodePage.CP1251))
                {
                    return ResourceStrings2.GetString(1460702432);
                }
            }
        }
        if ((a == Neodynamic.SDK.Printing.CodePage.CP1252))
        {
            return ResourceStrings2.GetString(1460702448);
        }
        if ((a == Neodynamic.SDK.Printing.CodePage.CP1253))
        {
            return ResourceStrings2.GetString(1460702400);
        }
        if ((a == Neodynamic.SDK.Printing.CodePage.CP1254))
        {
            return ResourceStrings2.GetString(1460702416);
        }
        if ((a == Neodynamic.SDK.Printing.CodePage.CP1255))
        {
            return ResourceStrings2.GetString(1460702368);
        }
        return ResourceStrings2.GetString(1460702384);
    }
    internal static bool IsKnownCodePageName(string a) {
        // Trims the input and removes every occurrence of one resource substring before comparing.
        // A null input throws here.
        string x = a.Trim().Replace(ResourceStrings2.GetString(1460771115), string.Empty);
        // String equality here is ordinal and case-sensitive, so the cleaned name must exactly
        // match one of the fifteen resource strings.
        return (((((((((((((((x == ResourceStrings2.GetString(1460702341)) || (x == ResourceStrings2.GetString(1460702306))) || (x == ResourceStrings2.GetString(1460702325))) || (x == ResourceStrings2.GetString(1460702274))) || (x == ResourceStrings2.GetString(1460702292))) || (x == ResourceStrings2.GetString(1460702245))) || (x == ResourceStrings2.GetString(1460702263))) || (x == ResourceStrings2.GetString(1460702214))) || (x == ResourceStrings2.GetString(1460702228))) || (x == ResourceStrings2.GetString(1460702183))) || (x == ResourceStrings2.GetString(1460702197))) || (x == ResourceStrings2.GetString(1460702144))) || (x == ResourceStrings2.GetString(1460702173))) || (x == ResourceStrings2.GetString(1460702123))) || (x == ResourceStrings2.GetString(1460702087)));
    }
}
