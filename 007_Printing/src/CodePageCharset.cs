/*
 * Maps a CodePage value to a charset name string from ResourceStrings2, testing seven code pages
 * in turn with one fixed resource id each.
 */
using Neodynamic.SDK.Printing;

internal sealed class CodePageCharset
{
    internal static string GetCharsetName(CodePage codePage)
    {
        if (codePage == CodePage.CP932)
        {
            return ResourceStrings2.GetString(1460753913);
        }
        else if (codePage == CodePage.CP1250)
        {
            return ResourceStrings2.GetString(1460753864);
        }
        else if (codePage == CodePage.CP1251)
        {
            return ResourceStrings2.GetString(1460753883);
        }
        else if (codePage == CodePage.CP1252)
        {
            return ResourceStrings2.GetString(1460753834);
        }
        else if (codePage == CodePage.CP1253)
        {
            return ResourceStrings2.GetString(1460753853);
        }
        else if (codePage == CodePage.CP1254)
        {
            return ResourceStrings2.GetString(1460753804);
        }
        else if (codePage == CodePage.CP1255)
        {
            return ResourceStrings2.GetString(1460753823);
        }
        else
        {
            // Any other code page falls back to the same resource id used for CP932 instead of
            // throwing, so unlisted enum values still get a name.
            return ResourceStrings2.GetString(1460753913);
        }
    }
}
