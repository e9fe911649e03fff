/*
 * Turns print settings into label strings from ResourceStrings2, with one fixed resource id per
 * supported code page and one per right-angle rotation.
 */
using Neodynamic.SDK.Printing;

internal sealed class PrintOptionLabels
{
    internal static string GetCodePageLabel(CodePage codePage)
    {
        if (codePage == CodePage.CP932)
        {
            return ResourceStrings2.GetString(1461116727);
        }
        else if (codePage == CodePage.CP1250)
        {
            return ResourceStrings2.GetString(1461116731);
        }
        else if (codePage == CodePage.CP1251)
        {
            return ResourceStrings2.GetString(1461116687);
        }
        else if (codePage == CodePage.CP1252)
        {
            return ResourceStrings2.GetString(1461116691);
        }
        else if (codePage == CodePage.CP1253)
        {
            return ResourceStrings2.GetString(1461116647);
        }
        else if (codePage == CodePage.CP1254)
        {
            return ResourceStrings2.GetString(1461116651);
        }
        else if (codePage == CodePage.CP1255)
        {
            return ResourceStrings2.GetString(1461116671);
        }
        else
        {
            // Code pages not listed above share one fallback resource id that differs from all
            // seven specific labels.
            return ResourceStrings2.GetString(1461116611);
        }
    }

    internal static string GetRotationLabel(int angle)
    {
        // 0 and 360 count as the same orientation, but there is no modulo step, so 450 or -90 fall
        // through to the empty result.
        if (angle == 0 || angle == 360)
        {
            return ResourceStrings2.GetString(1460766892);
        }
        else if (angle == 90)
        {
            return ResourceStrings2.GetString(1460766860);
        }
        else if (angle == 180)
        {
            return ResourceStrings2.GetString(1460766916);
        }
        else if (angle == 270)
        {
            return ResourceStrings2.GetString(1460766996);
        }
        // Any angle other than 0, 90, 180, 270 or 360 gets an empty string, so callers must cope
        // with a blank label.
        return string.Empty;
    }
}
