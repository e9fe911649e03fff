/*
 * Maps a code page value or a rotation in degrees to a display string fetched from StringResolver
 * by numeric id.
 */
using Neodynamic.SDK.Printing;

internal sealed class PrintLookups
{
    internal static string GetCodePageName(Neodynamic.SDK.Printing.CodePage codePage)
    {
        if (codePage == Neodynamic.SDK.Printing.CodePage.UTF8)
        {
            return StringResolver.GetString(207413374);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.ASCII)
        {
            return StringResolver.GetString(207413322);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.ISO_8859_1)
        {
            return StringResolver.GetString(207413334);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.Windows1250)
        {
            return StringResolver.GetString(207413282);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.Windows1251)
        {
            return StringResolver.GetString(207413294);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.Windows1252)
        {
            return StringResolver.GetString(207413306);
        }
        if (codePage == Neodynamic.SDK.Printing.CodePage.Windows1253)
        {
            return StringResolver.GetString(207413254);
        }
        // Any code page other than the seven tested above shares this fallback string.
        return StringResolver.GetString(207413266);
    }

    internal static string GetRotationName(int rotation)
    {
        // Both 0 and 360 map to the same name, and only exact values match, so -90 or 450 are not
        // normalized.
        if (rotation == 0 || rotation == 360)
        {
            return StringResolver.GetString(207419718);
        }
        if (rotation == 90)
        {
            return StringResolver.GetString(207413278);
        }
        if (rotation == 180)
        {
            return StringResolver.GetString(207420115);
        }
        // Anything outside 0, 90, 180, 270 and 360, such as 45, yields an empty string rather than
        // an exception.
        if (rotation != 270)
        {
            return string.Empty;
        }
        return StringResolver.GetString(207413734);
    }
}
