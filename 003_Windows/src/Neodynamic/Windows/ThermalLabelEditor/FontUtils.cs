/*
 * Converts fonts and text alignment between the SDK, GDI+ and WPF, and adds helpers for custom
 * font files, barcode font sizing and text measurement. GDI font conversion only handles fonts
 * named by family; a custom font file goes through a PrivateFontCollection for GDI, or for WPF
 * through a folder URI built by SplitCustomFontPath. Sizes pass through UnitUtils, so an SDK font
 * in any unit becomes points or pixels. All members are static and share no state.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;
using DNET_WPF = System.Windows.Media;
using DNET_GDI = System.Drawing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Provides utilities for converting fonts among SDK, .NET GDI and .NET WPF formats
    /// </summary>
    public class FontUtils
    {
        /// <summary>
        /// Converts a SDK Font to a .NET GDI Font
        /// </summary>
        /// <param name="font">SDK Font</param>
        public static DNET_GDI.Font ConvertToGdiFont(Font font)
        {
            // Only fonts without a custom file are built here; any font with one reaches the throw
            // below.
            if (string.IsNullOrEmpty(font.CustomFontFile))
            {
                DNET_GDI.FontStyle style = DNET_GDI.FontStyle.Regular;
                if (font.Bold) style |= DNET_GDI.FontStyle.Bold;
                if (font.Italic) style |= DNET_GDI.FontStyle.Italic;
                if (font.Strikeout) style |= DNET_GDI.FontStyle.Strikeout;
                if (font.Underline) style |= DNET_GDI.FontStyle.Underline;

                // The SDK size is converted to points first, so a size in any FontUnit gives the
                // same GDI font; GraphicsUnit.Point must match that conversion.
                return new DNET_GDI.Font(font.Name, (float)UnitUtils.ConvertFontUnit(font.Unit, font.Size, FontUnit.Point),
                                    style,
                                    DNET_GDI.GraphicsUnit.Point);
            }
            else
            {
                throw new Exception("Custom font files are not supported as yet");
            }
        }

        /// <summary>
        /// Converts a SDK Font to a .NET GDI FontFamily and PrivateFontCollection
        /// </summary>
        /// <param name="font">SDK Font</param>
        /// <param name="fontCollection">Retrieves a .NET GDI PrivateFontCollection instance that was created when custom font (loaded from a file) is used by the SDK Font</param>
        public static DNET_GDI.FontFamily ConvertToGdiFontFamily(Font font, out DNET_GDI.Text.PrivateFontCollection fontCollection)
        {
            // The collection goes back through the out parameter because the returned family
            // belongs to it; the caller owns it and decides when to dispose it.
            fontCollection = new DNET_GDI.Text.PrivateFontCollection();

            fontCollection.AddFontFile(font.CustomFontFile);
            // A file that yields no family makes this index throw.
            return fontCollection.Families[0];
        }

        /// <summary>
        /// Converts a SDK Font to a .NET WPF FontFamily
        /// </summary>
        /// <param name="font">SDK Font</param>
        public static DNET_WPF.FontFamily ConvertToFontFamily(Font font)
        {
            try
            {
                // Both the file and its family name are needed; if either is empty, the font is
                // looked up by name.
                if (!string.IsNullOrEmpty(font.CustomFontFile) && !string.IsNullOrEmpty(font.CustomFontFileFamilyName))
                {
                    //the URI must point to a folder not a file!
                    var fontUriString = SplitCustomFontPath(font.CustomFontFile, font.CustomFontFileFamilyName);
                    // Part one is the folder URI and part two is "./file#family", which WPF
                    // resolves against that folder.
                    return new DNET_WPF.FontFamily(new Uri(fontUriString[0]), fontUriString[1]);
                }
                else
                {
                    return new DNET_WPF.FontFamily(font.Name);
                }
            }
            catch
            {
                // Any failure, including a URI built from the empty strings SplitCustomFontPath
                // returns for a path without a folder, falls back to Arial instead of propagating.
                return new DNET_WPF.FontFamily("Arial");
            }
        }

        /// <summary>
        /// Converts a .NET GDI Font to a SDK Font
        /// </summary>
        /// <param name="gdiFont">.NET GDI Font</param>
        public static Font ConvertToFont(DNET_GDI.Font gdiFont)
        {
            if (gdiFont == null)
                return null;

            Font font = new Font();

            font.Name = gdiFont.Name;
            font.Bold = gdiFont.Bold;
            font.Italic = gdiFont.Italic;
            font.Strikeout = gdiFont.Strikeout;
            font.Underline = gdiFont.Underline;
            font.Unit = FontUnit.Point;
            // SizeInPoints is used so the unit can always be Point, whatever unit the GDI font was
            // created in.
            font.Size = gdiFont.SizeInPoints;

            return font;
        }

        /// <summary>
        /// Converts a .NET WPF FontFamily to a SDK Font
        /// </summary>
        /// <param name="fontFamily">.NET WPF FontFamily</param>
        public static Font ConvertToFont(DNET_WPF.FontFamily fontFamily)
        {
            if (fontFamily == null)
                return null;

            Font font = new Font();

            // Only the family name is copied; style and size keep the defaults of a new SDK Font.
            font.Name = fontFamily.Source;

            return font;
        }

        internal static System.Windows.TextAlignment ToWpfTextAlignment(TextAlignment e)
        {
            if (e == TextAlignment.Left)
                return System.Windows.TextAlignment.Left;

            if (e == TextAlignment.Center)
                return System.Windows.TextAlignment.Center;

            if (e == TextAlignment.Right)
                return System.Windows.TextAlignment.Right;

            if (e == TextAlignment.Justify)
                return System.Windows.TextAlignment.Justify;

            // Any value not matched above maps to Left; ToSdkTextAlignment below does the same in
            // reverse.
            return System.Windows.TextAlignment.Left;
        }

        internal static TextAlignment ToSdkTextAlignment(System.Windows.TextAlignment e)
        {
            if (e == System.Windows.TextAlignment.Left)
                return TextAlignment.Left;

            if (e == System.Windows.TextAlignment.Center)
                return TextAlignment.Center;

            if (e == System.Windows.TextAlignment.Right)
                return TextAlignment.Right;

            if (e == System.Windows.TextAlignment.Justify)
                return TextAlignment.Justify;

            return TextAlignment.Left;
        }

        internal static string[] SplitCustomFontPath(string fileName, string familyName)
        {
            //the URI must point to a folder not a file!
            string[] fontUriString = new string[] { string.Empty, string.Empty };
            int indx = fileName.LastIndexOf(@"\");
            if (indx > 0)
            {
                indx++;
                fontUriString[0] = @"file:///" + fileName.Substring(0, indx);
                fontUriString[1] = "./" + fileName.Substring(indx);
                fontUriString[1] += "#" + familyName;
            }

            return fontUriString;
        }

        internal static double GetStandardFontSize(Font font)
        {
            // Fonts other than the three barcode fonts below get 10 points, converted to pixels at
            // the end.
            double sz = 10;
            if (font.Name == BarcodeFonts.IDAutomationHC39M.Name)
                sz = 3.9;
            else if (font.Name == BarcodeFonts.IDAutomationHC39M_Free.Name)
            {
                // The size is taken to pixels and back to points at 96 DPI, rounded, then snapped
                // to one of five steps.
                sz = Math.Round(UnitUtils.FontUnitToPixels(font.Unit, font.Size) / 96 * 72, 0);
                if (sz <= 7)
                    sz = 5;
                else if (sz <= 12)
                    sz = 10;
                else if (sz <= 19)
                    sz = 15;
                else if (sz <= 22)
                    sz = 20;
                else sz = 25;

                // Example: 14 pt snaps to 15, giving 6.38 * 3 = 19.14 points.
                sz = 6.38 * (sz / 5.0);
            }
            else if (font.Name == BarcodeFonts.IDAutomationHC128M_Free.Name)
            {
                sz = Math.Round(UnitUtils.FontUnitToPixels(font.Unit, font.Size) / 96 * 72, 0);
                if (sz <= 10)
                    sz = 7;
                else if (sz <= 17)
                    sz = 14;
                else if (sz <= 24)
                    sz = 21;
                else if (sz <= 31)
                    sz = 28;
                else sz = 35;

                // Example: 20 pt snaps to 21, giving 7.5 * 3 = 22.5 points.
                sz = 7.5 * (sz / 7.0);
            }

            // The result is in pixels, whereas the branches above work in points.
            return UnitUtils.FontUnitToPixels(FontUnit.Point, sz);
        }

        internal static bool IsFontNameChar(char ch)
        {
            const string fontNameChars = "*";
            // Only the asterisk counts as a font name character.
            return fontNameChars.IndexOf(ch) >= 0;
        }

        internal static string FilterFontNameChars(string data)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int len = data.Length;
            // Keeps only the characters IsFontNameChar accepts, so "a*b*" becomes "**".
            for (int i = 0; i < len; i++)
                if (IsFontNameChar(data[i]))
                    sb.Append(data[i]);

            return sb.ToString();
        }

        internal static System.Windows.Size MeasureTextSize(string text, DNET_WPF.FontFamily family, System.Windows.FontStyle style,
            System.Windows.FontWeight weight, System.Windows.FontStretch stretch, double size)
        {
            // Invariant culture and left-to-right flow keep the measurement independent of the
            // current UI culture; the brush has no effect on the size.
            var formattedText = new DNET_WPF.FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new DNET_WPF.Typeface(family, style, weight, stretch),
                size,
                DNET_WPF.Brushes.Black);

            return new System.Windows.Size(formattedText.Width, formattedText.Height);
        }
    }
}
