/*
 * Text helpers for label layout. MeasureLabel estimates printed text size from fixed per-character
 * widths chosen by font name and target language. MeasureRenderedWidth instead measures text with
 * a SkiaSharp paint and trims blank pixels found by drawing it. A shared table of date tokens
 * drives detection, escaping, trimming and expansion with the current time. IsRightToLeft
 * classifies single characters, and HasRightToLeftChars and ReorderBidi build on it for
 * mixed-direction strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Printing;
using SkiaSharp;

internal sealed class TextUtilities
{
    /// <summary>
    /// Width per ASCII byte for letters, digits and some punctuation, used only by the ZPL branch
    /// of MeasureLabel. Bytes with no entry add nothing to the width.
    /// </summary>
    private static Dictionary<byte, double> CharWidths;

    /// <summary>
    /// Ten pairs: column 0 is the token searched for in text, and column 1 is what EscapeTokens
    /// writes after the escape character. ExpandDatePlaceholders replaces the same tokens in the
    /// same order.
    /// </summary>
    private static readonly string[,] DatePlaceholders = new string[10, 2] { { ResourceStrings2.GetString(1461137072), ResourceStrings2.GetString(1460766788) }, { ResourceStrings2.GetString(1461137060), ResourceStrings2.GetString(1461147155) }, { ResourceStrings2.GetString(1461137032), ResourceStrings2.GetString(1460770824) }, { ResourceStrings2.GetString(1461136958), ResourceStrings2.GetString(1460766884) }, { ResourceStrings2.GetString(1461136996), ResourceStrings2.GetString(1461147163) }, { ResourceStrings2.GetString(1461137002), ResourceStrings2.GetString(1460732731) }, { ResourceStrings2.GetString(1461137017), ResourceStrings2.GetString(1460766972) }, { ResourceStrings2.GetString(1461136980), ResourceStrings2.GetString(1460766916) }, { ResourceStrings2.GetString(1461136931), ResourceStrings2.GetString(1461147533) }, { ResourceStrings2.GetString(1461136907), ResourceStrings2.GetString(1460766868) } };

    static TextUtilities()
    {
        CharWidths = new Dictionary<byte, double>();
        CharWidths.Add((byte)65, 0.0827);
        CharWidths.Add((byte)66, 0.0709);
        CharWidths.Add((byte)67, 0.0748);
        CharWidths.Add((byte)68, 0.0787);
        CharWidths.Add((byte)69, 0.0709);
        CharWidths.Add((byte)70, 0.063);
        CharWidths.Add((byte)71, 0.0787);
        CharWidths.Add((byte)72, 0.0787);
        CharWidths.Add((byte)73, 0.0394);
        CharWidths.Add((byte)74, 0.063);
        CharWidths.Add((byte)75, 0.0787);
        CharWidths.Add((byte)76, 0.063);
        CharWidths.Add((byte)77, 0.1024);
        CharWidths.Add((byte)78, 0.0787);
        CharWidths.Add((byte)79, 0.0787);
        CharWidths.Add((byte)80, 0.0709);
        CharWidths.Add((byte)81, 0.0787);
        CharWidths.Add((byte)82, 0.0787);
        CharWidths.Add((byte)83, 0.0709);
        CharWidths.Add((byte)84, 0.0709);
        CharWidths.Add((byte)85, 0.0709);
        CharWidths.Add((byte)86, 0.0787);
        CharWidths.Add((byte)87, 0.1102);
        CharWidths.Add((byte)88, 0.0709);
        CharWidths.Add((byte)89, 0.0787);
        CharWidths.Add((byte)90, 0.0709);
        CharWidths.Add((byte)48, 0.0709);
        CharWidths.Add((byte)49, 0.063);
        CharWidths.Add((byte)50, 0.063);
        CharWidths.Add((byte)51, 0.063);
        CharWidths.Add((byte)52, 0.063);
        CharWidths.Add((byte)53, 0.063);
        CharWidths.Add((byte)54, 0.063);
        CharWidths.Add((byte)55, 0.063);
        CharWidths.Add((byte)56, 0.063);
        CharWidths.Add((byte)57, 0.063);
        CharWidths.Add((byte)97, 0.063);
        CharWidths.Add((byte)98, 0.063);
        CharWidths.Add((byte)99, 0.063);
        CharWidths.Add((byte)100, 0.063);
        CharWidths.Add((byte)101, 0.063);
        CharWidths.Add((byte)102, 0.0394);
        CharWidths.Add((byte)103, 0.0709);
        CharWidths.Add((byte)104, 0.0709);
        CharWidths.Add((byte)105, 0.0394);
        CharWidths.Add((byte)106, 0.0394);
        CharWidths.Add((byte)107, 0.0709);
        CharWidths.Add((byte)108, 0.0394);
        CharWidths.Add((byte)109, 0.1024);
        CharWidths.Add((byte)110, 0.063);
        CharWidths.Add((byte)111, 0.063);
        CharWidths.Add((byte)112, 0.063);
        CharWidths.Add((byte)113, 0.063);
        CharWidths.Add((byte)114, 0.0394);
        CharWidths.Add((byte)115, 0.0551);
        CharWidths.Add((byte)116, 0.0394);
        CharWidths.Add((byte)117, 0.063);
        CharWidths.Add((byte)118, 0.063);
        CharWidths.Add((byte)119, 0.0866);
        CharWidths.Add((byte)120, 0.063);
        CharWidths.Add((byte)121, 0.063);
        CharWidths.Add((byte)122, 0.063);
        CharWidths.Add((byte)32, 0.0394);
        CharWidths.Add((byte)33, 0.0394);
        CharWidths.Add((byte)34, 0.063);
        CharWidths.Add((byte)35, 0.0709);
        CharWidths.Add((byte)36, 0.0709);
        CharWidths.Add((byte)37, 0.1181);
        CharWidths.Add((byte)38, 0.0866);
        CharWidths.Add((byte)39, 0.0394);
        CharWidths.Add((byte)40, 0.0394);
        CharWidths.Add((byte)41, 0.0394);
        CharWidths.Add((byte)42, 0.063);
        CharWidths.Add((byte)43, 0.1102);
        CharWidths.Add((byte)44, 0.0394);
        CharWidths.Add((byte)45, 0.1102);
        CharWidths.Add((byte)46, 0.0394);
        CharWidths.Add((byte)47, 0.006);
        CharWidths.Add((byte)91, 0.0394);
        CharWidths.Add((byte)93, 0.0394);
        CharWidths.Add((byte)95, 0.1102);
        CharWidths.Add((byte)96, 0.0394);
        CharWidths.Add((byte)124, 0.063);
        CharWidths.Add((byte)58, 0.0394);
        CharWidths.Add((byte)59, 0.0394);
        CharWidths.Add((byte)60, 0.1181);
        CharWidths.Add((byte)61, 0.1102);
        CharWidths.Add((byte)62, 0.1181);
        CharWidths.Add((byte)63, 0.063);
        CharWidths.Add((byte)64, 0.1024);
    }

    /// <summary>
    /// Returns width and height through out parameters, in the units of the table values. A font
    /// name matching none of the three branches yields 0 and 0.
    /// </summary>
    internal static void MeasureLabel(string value, Font font, ProgrammingLanguage language, out double width, out double height)
    {
        double result = 0.0;
        double num = 0.0;
        // Each branch divides this size code with integer division, so the scale factors step in
        // whole numbers.
        int num2 = UnitConversion.GetFontCodeSize(font);
        height = 0.0;
        result = 0.0;
        if (font.Name == ResourceStrings2.GetString(1460702111))
        {
            // e.g. a size code of 18 gives factor 2, so "AB" is 2 × 0.0591 × 2 = 0.2364 wide and
            // 0.0709 × 2 = 0.1418 high. Codes below 9 give factor 0 and both come out 0.
            result = value.Length * 0.0591 * (num2 / 9);
            height = 0.0709 * (num2 / 9);
        }
        else if (font.Name == ResourceStrings2.GetString(1460701766))
        {
            // The division is done on integers before conversion: a code of 56 gives 2, and any
            // code below 28 gives 0.
            num = num2 / 28;
            if (language == ProgrammingLanguage.EPL)
            {
                double num3 = 0.0787;
                // The EPL branch raises a factor of 0 to 1, so small codes still get a width.
                if (num <= 0.0)
                {
                    num = 1.0;
                }

                result = value.Length * num3 * num;
            }
            else if (language == ProgrammingLanguage.ZPL)
            {
                int length = value.Length;
                for (int i = 0; i < length; i++)
                {
                    // The cast keeps only the low 8 bits of the char, and that byte is the lookup
                    // key.
                    byte key = (byte)value[i];
                    if (CharWidths.ContainsKey(key))
                    {
                        result += CharWidths[key] * num;
                    }
                }

                // One fixed deduction per string, not per gap. e.g. "AB" at factor 2 gives (0.0827
                // + 0.0709) × 2 − 0.0276 × 2 = 0.252.
                if (length > 1)
                {
                    result -= 0.0276 * num;
                }
            }

            // Height is set for every language in this branch, but width stays 0 for languages
            // other than EPL and ZPL. With factor 0 in the ZPL path, both come out 0.
            height = 0.1024 * num;
        }
        else if (font.Name == ResourceStrings2.GetString(1460701791))
        {
            // This font ignores the size code and uses a fixed width per character and a fixed
            // height.
            result = value.Length * 0.0394;
            height = 0.0492;
        }

        width = result;
    }

    /// <summary>
    /// An ordinal substring test against each column-0 token; null or empty input is false.
    /// </summary>
    internal static bool ContainsDatePlaceholder(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        for (int i = 0; i < DatePlaceholders.GetLength(0); i++)
        {
            if (value.Contains(DatePlaceholders[i, 0]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first candidate character, in resource-string order, that does not occur in
    /// value, and '%' when every candidate occurs. value must not be null.
    /// </summary>
    internal static char FindUnusedDelimiter(string value)
    {
        string text = ResourceStrings2.GetString(1461147107);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (value.IndexOf(c) < 0)
            {
                return c;
            }
        }

        return '%';
    }

    internal static string EscapeTokens(string value, char escape)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        // The escape character is placed before each column-1 replacement.
        string text = escape.ToString();
        // Replacements run in table order over text already changed, so a later token can match
        // text written by an earlier replacement.
        for (int i = 0; i < DatePlaceholders.GetLength(0); i++)
        {
            value = value.Replace(DatePlaceholders[i, 0], text + DatePlaceholders[i, 1]);
        }

        return value;
    }

    /// <summary>
    /// Replaces each token with the current local time, formatted by that token's own format string
    /// and the given culture. Input with no token is returned as is.
    /// </summary>
    internal static string ExpandDatePlaceholders(string value, System.Globalization.CultureInfo culture)
    {
        if (!ContainsDatePlaceholder(value))
        {
            return (value);
        }

        if (culture == null)
        {
            // A null culture falls back to one built from a resource name.
            culture = new System.Globalization.CultureInfo(ResourceStrings2.GetString(1461137104));
        }

        // Read once, so every token in the string reflects the same instant.
        DateTime now = DateTime.Now;
        // Uses the same token order as DatePlaceholders, with each token replaced wherever it
        // occurs.
        return (value.Replace(ResourceStrings2.GetString(1461137072), now.ToString(ResourceStrings2.GetString(1461137029), culture)).Replace(ResourceStrings2.GetString(1461137060), now.ToString(ResourceStrings2.GetString(1461137067), culture)).Replace(ResourceStrings2.GetString(1461137032), now.ToString(ResourceStrings2.GetString(1461137054), culture)).Replace(ResourceStrings2.GetString(1461136958), now.ToString(ResourceStrings2.GetString(1461136898), culture)).Replace(ResourceStrings2.GetString(1461136996), now.ToString(ResourceStrings2.GetString(1460779072), culture)).Replace(ResourceStrings2.GetString(1461137002), now.ToString(ResourceStrings2.GetString(1461137008), culture)).Replace(ResourceStrings2.GetString(1461137017), now.ToString(ResourceStrings2.GetString(1461136975), culture)).Replace(ResourceStrings2.GetString(1461136980), now.ToString(ResourceStrings2.GetString(1461136986), culture)).Replace(ResourceStrings2.GetString(1461136931), now.ToString(ResourceStrings2.GetString(1461136937), culture)).Replace(ResourceStrings2.GetString(1461136907), now.ToString(ResourceStrings2.GetString(1461136927), culture)));
    }

    /// <summary>
    /// Removes one trailing token if value ends with any, taking the first match in table order by
    /// ordinal comparison. Otherwise it drops the final character, e.g. "abc" becomes "ab". Null or
    /// empty is returned unchanged.
    /// </summary>
    internal static string TrimTrailingToken(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        for (int i = 0; i < DatePlaceholders.GetLength(0); i++)
        {
            string text = DatePlaceholders[i, 0];
            if (value.EndsWith(text, StringComparison.Ordinal))
            {
                return (value.Substring(0, value.Length - text.Length));
            }
        }

        return (value.Substring(0, value.Length - 1));
    }

    /// <summary>
    /// Checks fixed code-point ranges: everything below U+05BE is false. The span U+05BE–U+085E and
    /// everything from U+FB1D up are tested range by range, and between them only U+200F is true.
    /// e.g. 'A' fails the first test, while U+05D0 matches the U+05D0–U+05EA range.
    /// </summary>
    internal static bool IsRightToLeft(char c)
    {
        bool result = false;
        if (c >= '\u05be')
        {
            if (c <= '\u085e')
            {
                if (c == '\u05be')
                {
                    result = true;
                }
                else if (c == '\u05c0')
                {
                    result = true;
                }
                else if (c == '\u05c3')
                {
                    result = true;
                }
                else if (c == '\u05c6')
                {
                    result = true;
                }
                else if ('\u05d0' <= c && c <= '\u05ea')
                {
                    result = true;
                }
                else if ('\u05f0' <= c && c <= '\u05f4')
                {
                    result = true;
                }
                else if (c == '\u0608')
                {
                    result = true;
                }
                else if (c == '\u060b')
                {
                    result = true;
                }
                else if (c == '\u060d')
                {
                    result = true;
                }
                else if (c == '\u061b')
                {
                    result = true;
                }
                else if ('\u061e' <= c && c <= '\u064a')
                {
                    result = true;
                }
                else if ('\u066d' <= c && c <= '\u066f')
                {
                    result = true;
                }
                else if ('\u0671' <= c && c <= '\u06d5')
                {
                    result = true;
                }
                else if ('\u06e5' <= c && c <= '\u06e6')
                {
                    result = true;
                }
                else if ('\u06ee' <= c && c <= '\u06ef')
                {
                    result = true;
                }
                else if ('\u06fa' <= c && c <= '\u070d')
                {
                    result = true;
                }
                else if (c == '\u0710')
                {
                    result = true;
                }
                else if ('\u0712' <= c && c <= '\u072f')
                {
                    result = true;
                }
                else if ('\u074d' <= c && c <= '\u07a5')
                {
                    result = true;
                }
                else if (c == '\u07b1')
                {
                    result = true;
                }
                else if ('\u07c0' <= c && c <= '\u07ea')
                {
                    result = true;
                }
                else if ('\u07f4' <= c && c <= '\u07f5')
                {
                    result = true;
                }
                else if (c == '\u07fa')
                {
                    result = true;
                }
                else if ('\u0800' <= c && c <= '\u0815')
                {
                    result = true;
                }
                else if (c == '\u081a')
                {
                    result = true;
                }
                else if (c == '\u0824')
                {
                    result = true;
                }
                else if (c == '\u0828')
                {
                    result = true;
                }
                else if ('\u0830' <= c && c <= '\u083e')
                {
                    result = true;
                }
                else if ('\u0840' <= c && c <= '\u0858')
                {
                    result = true;
                }
                else if (c == '\u085e')
                {
                    result = true;
                }
            }
            else if (c == '\u200f')
            {
                result = true;
            }
            else if (c >= '\ufb1d')
            {
                if (c == '\ufb1d')
                {
                    result = true;
                }
                else if ('\ufb1f' <= c && c <= '\ufb28')
                {
                    result = true;
                }
                else if ('\ufb2a' <= c && c <= '\ufb36')
                {
                    result = true;
                }
                else if ('\ufb38' <= c && c <= '\ufb3c')
                {
                    result = true;
                }
                else if (c == '\ufb3e')
                {
                    result = true;
                }
                else if ('\ufb40' <= c && c <= '\ufb41')
                {
                    result = true;
                }
                else if ('\ufb43' <= c && c <= '\ufb44')
                {
                    result = true;
                }
                else if ('\ufb46' <= c && c <= '\ufbc1')
                {
                    result = true;
                }
                else if ('\ufbd3' <= c && c <= '\ufd3d')
                {
                    result = true;
                }
                else if ('\ufd50' <= c && c <= '\ufd8f')
                {
                    result = true;
                }
                else if ('\ufd92' <= c && c <= '\ufdc7')
                {
                    result = true;
                }
                else if ('\ufdf0' <= c && c <= '\ufdfc')
                {
                    result = true;
                }
                else if ('\ufe70' <= c && c <= '\ufe74')
                {
                    result = true;
                }
                else if ('\ufe76' <= c && c <= '\ufefc')
                {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// True if any character passes IsRightToLeft. Empty input gives false, and null throws from
    /// Enumerable.Any.
    /// </summary>
    internal static bool HasRightToLeftChars(string value)
    {
        return value.Any((char m) => IsRightToLeft(m));
    }

    /// <summary>
    /// Right-to-left characters and spaces are copied through in order. Each run of other
    /// characters is buffered and passed to TextEncoder.ReverseRun as one piece when a right-to-left
    /// character, a space or the end of the string closes the run.
    /// </summary>
    internal static string ReorderBidi(string value)
    {
        // stringBuilder buffers the open run of other characters, and stringBuilder2 collects the
        // output.
        System.Text.StringBuilder stringBuilder;
        System.Text.StringBuilder stringBuilder2;
        char c;
        bool flag;
        System.Globalization.UnicodeCategory unicodeCategory = System.Globalization.UnicodeCategory.UppercaseLetter;
        stringBuilder2 = new System.Text.StringBuilder();
        stringBuilder = new System.Text.StringBuilder();
        int length = value.Length;
        // flag is false while a run is being buffered, and turns true after a flushed run or a
        // right-to-left character.
        flag = true;
        for (int i = 0; i < length; i++)
        {
            c = value[i];
            unicodeCategory = char.GetUnicodeCategory(c);
            if (IsRightToLeft(c))
            {
                // A right-to-left character that ends a buffered run flushes the run first, so the
                // pieces keep their original order in the output.
                if (!flag)
                {
                    flag = true;
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder2.Append(TextEncoder.ReverseRun(stringBuilder.ToString()));
                        stringBuilder.Length = 0;
                    }
                }

                stringBuilder2.Append(c);
            }
            else if (unicodeCategory == System.Globalization.UnicodeCategory.SpaceSeparator)
            {
                // A space with nothing buffered is just appended and leaves flag unchanged.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder2.Append(TextEncoder.ReverseRun(stringBuilder.ToString()));
                    stringBuilder.Length = 0;
                    flag = true;
                }

                stringBuilder2.Append(c);
            }
            else
            {
                flag = false;
                stringBuilder.Append(c);
            }
        }

        // A run still open at the end is flushed here. e.g. with a right-to-left letter, a space
        // and "12", the letter and space are copied, and "12" goes to ReverseRun at this point.
        if (stringBuilder.Length > 0)
        {
            stringBuilder2.Append(TextEncoder.ReverseRun(stringBuilder.ToString()));
            stringBuilder.Length = 0;
        }

        return (stringBuilder2.ToString());
    }

    /// <summary>
    /// Returns the width of value in paint units: the larger of advance width and ink bounds, plus
    /// extra width for leading and trailing spaces, minus the blank columns found after the text's
    /// ink when it is drawn.
    /// </summary>
    internal static float MeasureRenderedWidth(string value, SKPaint paint, float baseline, bool isRightToLeft, bool detectRightToLeft)
    {
        // Null, empty or all-whitespace text measures 0.
        if (string.IsNullOrWhiteSpace(value))
        {
            return (0f);
        }

        // When detection is on, the isRightToLeft argument is ignored.
        if (detectRightToLeft)
        {
            isRightToLeft = HasRightToLeftChars(value);
        }

        string text = (isRightToLeft ? BidiConverter.ReorderRuns(value) : value);
        // This setting stays on the caller's paint after the method returns.
        paint.SubpixelText = true;
        // Only ' ' characters at each end are counted.
        int num = text.Length - text.TrimStart(' ').Length;
        int num2 = text.Length - text.TrimEnd(' ').Length;
        float num3 = 0f;
        if (num > 0 || num2 > 0)
        {
            // Each leading or trailing space adds the width difference between two resource
            // strings.
            num3 = (paint.MeasureText(ResourceStrings2.GetString(1461133974)) - paint.MeasureText(ResourceStrings2.GetString(1460779072))) * (num + num2);
        }

        SKRect bounds = SKRect.Empty;
        // e.g. an advance of 100.4 and bounds of 98 give 100.4, which rounds to a 100-pixel
        // bitmap.
        float num4 = Math.Max(paint.MeasureText(text, ref bounds), bounds.Width);
        int num5 = 0;
        // The bitmap height is FontMetrics.XMax rounded away from zero.
        using (SKBitmap sKBitmap = new SKBitmap((int)Math.Round(num4, 0, MidpointRounding.AwayFromZero), (int)Math.Round(paint.FontMetrics.XMax, 0, MidpointRounding.AwayFromZero), isOpaque:true))
        {
            using (SKCanvas sKCanvas = new SKCanvas(sKBitmap))
            {
                sKBitmap.Erase(SKColors.White);
                SKColor color = paint.Color;
                // Black on white, so any ink differs from the background; the caller's colour is
                // put back after the scan.
                paint.Color = SKColors.Black;
                // Translating then rotating 180° maps (x, y) to (width − x, height − y), so the
                // end of the text lands at the left edge.
                sKCanvas.Translate(sKBitmap.Width, sKBitmap.Height);
                sKCanvas.RotateDegrees(180f);
                sKCanvas.DrawText(text, 0, baseline, paint);
                SKColor[] pixels = sKBitmap.Pixels;
                SKColor sKColor = SKColor.Empty;
                // Scans columns from the left, top to bottom within each, stopping at the first
                // non-white pixel. Its column index is the blank width after the text's ink.
                for (int i = 0; i < sKBitmap.Width; i++)
                {
                    for (int j = 0; j < sKBitmap.Height; j++)
                    {
                        sKColor = pixels[j * sKBitmap.Width + i];
                        if (sKColor != SKColors.White)
                        {
                            num5 = i;
                            break;
                        }
                    }

                    // Ink in column 0 and no ink at all both leave num5 at 0, so nothing is
                    // trimmed.
                    if (num5 != 0)
                    {
                        break;
                    }
                }

                paint.Color = color;
            }
        }

        // e.g. 100.4 plus two trailing spaces of 5 each, minus 7 blank columns, gives 103.4.
        return (num4 + num3 - num5);
    }
}
