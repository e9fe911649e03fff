/*
 * Holds static key arrays and a startup timestamp used to check a license text against its
 * signature. It also builds the byte commands for a row of filled rectangles that draw characters.
 * VerifyKeyForMode reads two ThermalLabel strings, picks one of four three-key sets and calls
 * VerifyKey. VerifyKey returns true when a text is null or blank, the signature fails, an error
 * occurs, or an embedded date is more than 30 days before startup. BuildBarcodeShapes looks up
 * each character's rectangle list in CodeWidthTables and serializes every rectangle in one of four
 * output formats.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class SymbolShapeBuilder
{
    /// <summary>
    /// Set to UtcNow ticks in the static constructor, so day counts are measured from type
    /// initialization.
    /// </summary>
    private static long startTicks = 0L;

    /// <summary>
    /// One of twelve 16-byte arrays allocated in the static constructor. VerifyKeyForMode passes
    /// them to VerifyKey in fixed triples.
    /// </summary>
    internal static byte[] KeyPrimary;

    internal static byte[] KeySecondary;

    internal static byte[] KeyTertiary;

    internal static byte[] KeyAlternate;

    internal static byte[] KeyAlternateTwo;

    internal static byte[] KeyAlternateThree;

    internal static byte[] KeyFallback;

    internal static byte[] KeyFallbackTwo;

    internal static byte[] KeyFallbackThree;

    internal static byte[] KeyTrialPrimary;

    internal static byte[] KeyTrialSecondary;

    internal static byte[] KeyTrialTertiary;

    static SymbolShapeBuilder()
    {
        startTicks = 0L;
        KeyPrimary = new byte[16];
        KeySecondary = new byte[16];
        KeyTertiary = new byte[16];
        KeyAlternate = new byte[16];
        KeyAlternateTwo = new byte[16];
        KeyAlternateThree = new byte[16];
        KeyFallback = new byte[16];
        KeyFallbackTwo = new byte[16];
        KeyFallbackThree = new byte[16];
        KeyTrialPrimary = new byte[16];
        KeyTrialSecondary = new byte[16];
        KeyTrialTertiary = new byte[16];
        startTicks = DateTime.UtcNow.Ticks;
    }

    internal static int DaysSinceStart(long ticks)
    {
        // 864,000,000,000 ticks of 100 ns make one day. Integer division truncates, so ticks 45.9
        // days before startup give 45, and a time after startup gives a negative count.
        return (int)((startTicks - ticks) / 864000000000L);
    }

    private static long ParseDigits(string text, int startIndex)
    {
        long defaultValue = 0L;

        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        byte code = 0;

        // Collects every ASCII digit (codes 48 to 57) from startIndex to the end, skipping other
        // characters rather than stopping. For example, "a12-3b4" from index 0 gives 1234. No
        // digits, or a startIndex past the end, gives 0. A value above Int64.MaxValue makes
        // Int64.Parse throw OverflowException.
        for (int index = startIndex; index < text.Length; index++)
        {
            code = (byte)text[index];

            if (code >= 48 && code <= 57)
                digits.Append(text[index]);
        }

        if (digits.Length > 0)
            return Int64.Parse(digits.ToString());
        else
            return defaultValue;
    }

    internal static bool VerifyKey(string key, string name, byte[] iv, byte[] s, byte[] i)
    {
        string haystack = key;
        string needle = name;

        if (haystack != null && needle != null)
        {
            haystack = haystack.Trim();
            needle = needle.Trim();

            if (haystack.Length == 0 || needle.Length == 0)
                return true;

            try
            {
                SignatureVerifier verifier = new SignatureVerifier(iv, s, i);
                // The result is inverted: retVal is false only when the signature over the UTF-16
                // bytes of the key verifies.
                bool retVal = !verifier.VerifySignature(System.Text.Encoding.Unicode.GetBytes(haystack), fs.cpu(needle));

                if (!retVal)
                {
                    //Verify if expired License
                    int pos = haystack.IndexOf(CodeWidthTables.NoticeTextSecond);
                    // The marker must be found past position 0. Digits are then read as a tick
                    // value, starting eight characters after the marker.
                    if (pos > 0) //Expired License
                    {
                        try
                        {
                            long licDateTicksExp = ParseDigits(haystack, pos + 8);
                            // For example, a date 40 days before startup gives 40 > 30, so the
                            // result is true; 30 days or fewer keeps it false. A parse failure
                            // also yields true.
                            if (DaysSinceStart(licDateTicksExp) > 30)
                                retVal = true;
                        }
                        catch
                        {
                            retVal = true;
                        }
                    }
                }

                return retVal;
            }
            catch
            {
                return true;
            }
        }
        else
            return true;
    }

    internal static bool VerifyKeyForMode(bool eval)
    {
        string full = Neodynamic.SDK.Printing.ThermalLabel.hgj;
        string license = Neodynamic.SDK.Printing.ThermalLabel.hgk;

        byte[] iv, s, i;
        iv = null;
        s = null;
        i = null;

        if (full != null && license != null)
        {
            if (eval)
            {
                // With eval set, or with NoticeTextFirst in the text, the trial triple is used
                // when the text contains resource string 1461138066, and the alternate triple when
                // it does not.
                iv = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialPrimary : KeyAlternate;
                s = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialSecondary : KeyAlternateTwo;
                i = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialTertiary : KeyAlternateThree;
            }
            else if (full != null && full.IndexOf(CodeWidthTables.NoticeTextFirst) != -1)
            {
                iv = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialPrimary : KeyAlternate;
                s = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialSecondary : KeyAlternateTwo;
                i = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyTrialTertiary : KeyAlternateThree;
            }
            else
            {
                // Otherwise the fallback triple is used when the text contains that same string,
                // and the primary triple when it does not.
                iv = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyFallback : KeyPrimary;
                s = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyFallbackTwo : KeySecondary;
                i = full.Contains(ResourceStrings2.GetString(1461138066)) ? KeyFallbackThree : KeyTertiary;
            }

            return VerifyKey(full, license, iv, s, i);
        }
        else
            return true;
    }

    internal static byte[] BuildBarcodeShapes(int format)
    {
        // Two random digits go on each side of the decoded TrialTagBytes text. Only the first nine
        // characters of the result are drawn, so it must be at least nine characters long.
        string prefix = UnitConversion.RandomInt(0, 10).ToString() + UnitConversion.RandomInt(0, 10).ToString();
        string suffix = UnitConversion.RandomInt(0, 10).ToString() + UnitConversion.RandomInt(0, 10).ToString();

        #region "DigitsArrayOfDotsDefs"

        List<int[]> digitsArrayOfDotDefs = new List<int[]>();
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetA);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetB);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetC);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetD);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetE);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetF);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetG);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetH);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetI);
        digitsArrayOfDotDefs.Add(CodeWidthTables.WidthsSetJ);

        #endregion

        string WO = prefix + Encoding.UTF8.GetString(CodeWidthTables.TrialTagBytes) + suffix;

        List<byte> finalBytes = new List<byte>();

        // A single rectangle object is reused for every rectangle. Each one is serialized right
        // after its fields are set, before the next iteration overwrites them.
        RectangleShapeItem dotRect = new RectangleShapeItem
        {
            UnitType = UnitType.DotsPerInch,
            FillColor = Color.Black,
            StrokeThickness = 0
        };

        // left advances by each character's width w plus the fixed gap dpi (6). For example, "1"
        // then "T" from left 10 give 10 + 12 + 6 = 28, then 28 + 18 + 6 = 52.
        int left = 10;
        int top = 10;
        int dpi = 6;

        int w = 24;

        int totalDigits = 9;

        int[] dotsDef = null;

        for (int i = 0; i < totalDigits; ++i)
        {
            // WO begins with a digit, so dotsDef is set on the first pass. A later character
            // matching no case reuses the previous character's table and width.
            if (Char.IsDigit(WO[i]))
            {
                dotsDef = digitsArrayOfDotDefs[WO[i] - '0'];
                w = WO[i] == '1' ? 12 : 24;
            }
            else if ((byte)WO[i] == 84) //T
            {
                dotsDef = CodeWidthTables.WidthsSetK;
                w = 18;
            }
            else if ((byte)WO[i] == 82) //R
            {
                dotsDef = CodeWidthTables.WidthsSetL;
                w = 24;
            }
            else if ((byte)WO[i] == 73) //I
            {
                dotsDef = CodeWidthTables.WidthsSetM;
                w = 18;
            }
            else if ((byte)WO[i] == 65) //A
            {
                dotsDef = CodeWidthTables.WidthsSetN;
                w = 24;
            }
            else if ((byte)WO[i] == 76) //L
            {
                dotsDef = CodeWidthTables.WidthsSetO;
                w = 18;
            }

            // Each table is a flat list of groups of four: x and y offsets from the character
            // origin, then width and height.
            for (int j = 0; j < dotsDef.Length; j += 4)
            {
                dotRect.X = left + dotsDef[j];
                dotRect.Y = top + dotsDef[j + 1];

                dotRect.Width = dotsDef[j + 2];
                dotRect.Height = dotsDef[j + 3];

                // Formats 2 and 3 set gxe to 50 before serializing. Any format other than 0 to 3
                // adds nothing, giving an empty array.
                if (format == 0)
                    finalBytes.AddRange(dotRect.__n89dbb15f25b52e890a07ca7c());
                else if (format == 1)
                    finalBytes.AddRange(dotRect.__n63d64784361006e1cc48837b());
                else if (format == 2)
                {
                    dotRect.gxe = 50;
                    finalBytes.AddRange(dotRect.__n3df45c27c3a9d8dd3ed0aced());
                }
                else if (format == 3)
                {
                    dotRect.gxe = 50;
                    finalBytes.AddRange(dotRect.__n41b27b1bacb3a6fe4872d6fe());
                }
            }

            left += w + dpi;
        }

        return finalBytes.ToArray();
    }
}
