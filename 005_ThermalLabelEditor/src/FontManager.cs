using System;
using System.Drawing;
using System.Drawing.Text;

/// <summary>
/// Asks the system's font list whether a font family is installed.
/// </summary>
internal static class FontManager
{
    public static bool IsFontInstalled(string name)
    {
        using (InstalledFontCollection fonts = new InstalledFontCollection())
        {
            foreach (FontFamily family in fonts.Families)
            {
                if (string.Equals(family.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
