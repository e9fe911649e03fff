/*
 * Answers per-font questions by comparing the name with table strings: which embedded payload
 * supplies its bytes, which pair of size metrics and which width to use, and whether it is fixed
 * width or scalable. A separate helper converts a hex string carried by a ZPLCmdDU into bytes.
 * Names are matched by exact equality, so a name that differs only in case falls to the defaults,
 * or to the substring test at the end of ResolveFontBytes.
 */
using System;
using Neodynamic.SDK.ZPLPrinter;

internal sealed class GraphicDataDecoder
{
    internal static byte[] ResolveFontBytes(string fontName)
    {
        if (fontName == StringTable.Get(-1373933393))
            return CompressedResource.GetData();

        // Eight names share one payload, and seven of them are the same names IsScalableFont
        // accepts.
        if (fontName == StringTable.Get(-1373932764) || fontName == StringTable.Get(-1373933529) || fontName == StringTable.Get(-1373933521) || fontName == StringTable.Get(-1373933097) || fontName == StringTable.Get(-1373933089) || fontName == StringTable.Get(-1373933113) || fontName == StringTable.Get(-1373933105) || fontName == StringTable.Get(-1373933065))
            return PayloadDecoder5.GetPayload();

        if (fontName == StringTable.Get(-1373933481))
            return MediumFontData.GetData();

        if (fontName == StringTable.Get(-1373933497) || fontName == StringTable.Get(-1373933473))
            return PayloadLoader.GetPayload();

        if (fontName == StringTable.Get(-1373933489))
            return PayloadDecoder.GetData();

        if (fontName == StringTable.Get(-1373933449))
            return PayloadDecoder3.GetDecodedPayload();

        if (fontName == StringTable.Get(-1373933441))
            return PayloadDecoder2.GetPayload();

        if (fontName == StringTable.Get(-1373959361))
            return CompressedPayload2.GetPayload();

        if (fontName == StringTable.Get(-1373933465))
            return PayloadDecoder4.GetDecoded();

        // This test is reached only when no exact name matched, and the name is upper-cased before
        // the substring test. The name must not be null here, because ToUpperInvariant is called
        // on it. Any name still unmatched yields null.
        if (fontName.ToUpperInvariant().Contains(StringTable.Get(-1373959985)))
            return FallbackFontData.GetData();

        return null;
    }

    internal static byte[] HexToBytes(ref ZPLCmdDU zplCmdDu)
    {
        //we check if data is hexData and correct bytes length
        if (zplCmdDu.S > 0 && zplCmdDu.Data.Length > 0 && zplCmdDu.S == zplCmdDu.Data.Length / 2)
        {
            // S must equal half the character count under integer division. Data "0AFF" with S 2
            // gives {0x0A, 0xFF}. With five characters and S 2 the check still passes, and the
            // fifth character is never read. A pair that is not hex makes Convert.ToByte throw
            // FormatException.
            int expectedLen = zplCmdDu.Data.Length / 2;
            byte[] bitmapData = new byte[expectedLen];
            int bitmapIndex = 0;
            int hexIndex = 0;

            while (bitmapIndex < expectedLen)
            {

                bitmapData[bitmapIndex] = Convert.ToByte(zplCmdDu.Data.Substring(hexIndex, 2), 16);
                bitmapIndex++;
                hexIndex += 2;
            }

            return bitmapData;
        }

        // Null signals rejected data; an S of zero or below, an empty string, or a length mismatch
        // all land here.
        return null;
    }

    internal static byte[] LoadFontBytes(string fontName)
    {
        return ResolveFontBytes(fontName);
    }

    /// <summary>
    /// Returns a pair of size metrics per name, and GetScaledWidth reads Item2 of it. Unmatched
    /// names that are not blank get (15, 15), the same pair as the second listed name. Null, empty
    /// or whitespace names get (9, 5), the same pair as the first listed name.
    /// </summary>
    internal static Tuple<float, float> GetFontSize(string fontName)
    {
        if (fontName == StringTable.Get(-1373933393))
            return new Tuple<float, float>(9f, 5f);
        if (fontName == StringTable.Get(-1373932764))
            return new Tuple<float, float>(15f, 15f);
        if (fontName == StringTable.Get(-1373933481))
            return new Tuple<float, float>(11f, 7f);
        if (fontName == StringTable.Get(-1373933497) || fontName == StringTable.Get(-1373933473))
            return new Tuple<float, float>(18f, 10f);
        if (fontName == StringTable.Get(-1373933489))
            return new Tuple<float, float>(28f, 15f);
        if (fontName == StringTable.Get(-1373933449))
            return new Tuple<float, float>(26f, 13f);
        if (fontName == StringTable.Get(-1373933441))
            return new Tuple<float, float>(60f, 40f);
        if (fontName == StringTable.Get(-1373933465))
            return new Tuple<float, float>(21f, 13f);
        if (fontName == StringTable.Get(-1373959361))
            return new Tuple<float, float>(24f, 24f);
        if (fontName == StringTable.Get(-1373933529))
            return new Tuple<float, float>(20f, 18f);
        if (fontName == StringTable.Get(-1373933521))
            return new Tuple<float, float>(28f, 24f);
        if (fontName == StringTable.Get(-1373933097))
            return new Tuple<float, float>(35f, 31f);
        if (fontName == StringTable.Get(-1373933089))
            return new Tuple<float, float>(40f, 35f);
        if (fontName == StringTable.Get(-1373933113))
            return new Tuple<float, float>(48f, 42f);
        if (fontName == StringTable.Get(-1373933105))
            return new Tuple<float, float>(59f, 53f);
        if (fontName == StringTable.Get(-1373933065))
            return new Tuple<float, float>(80f, 71f);
        if (!string.IsNullOrWhiteSpace(fontName))
            return new Tuple<float, float>(15f, 15f);
        return new Tuple<float, float>(9f, 5f);
    }

    internal static float GetScaledWidth(string fontName)
    {
        if (fontName == StringTable.Get(-1373933393))
            return 1f;
        if (fontName == StringTable.Get(-1373933481))
            return 2f;
        if (fontName == StringTable.Get(-1373933497) || fontName == StringTable.Get(-1373933473))
            return 2f;
        if (fontName == StringTable.Get(-1373933489))
            return 5f;
        if (fontName == StringTable.Get(-1373933449))
            return 3f;
        if (fontName == StringTable.Get(-1373933441))
            return 8f;
        if (fontName == StringTable.Get(-1373933465))
            return 6f;
        // Scalable widths grow with Item2: 4 + 4 * Item2 / 18, rounded half away from zero. Item2
        // 18 gives 8, Item2 24 gives 9.33 and so 9, and Item2 71 gives 19.78 and so 20.
        if (IsScalableFont(fontName))
        {
            float baseWidth = 4f;
            Tuple<float, float> size = GetFontSize(fontName);
            return (float)Math.Round(baseWidth + baseWidth * (size.Item2 / 18f), 0, MidpointRounding.AwayFromZero);
        }
        // Any other name, null included, gets 6.
        return 6f;
    }

    internal static bool IsFixedWidthFont(string fontName)
    {
        if (fontName == StringTable.Get(-1373932764))
            return false;
        // True for every name except two table strings, so null and unknown names count as fixed
        // width.
        return fontName != StringTable.Get(-1373933505);
    }

    internal static bool IsScalableFont(string fontName)
    {
        return fontName == StringTable.Get(-1373933529)
            || fontName == StringTable.Get(-1373933521)
            || fontName == StringTable.Get(-1373933097)
            || fontName == StringTable.Get(-1373933089)
            || fontName == StringTable.Get(-1373933113)
            || fontName == StringTable.Get(-1373933105)
            || fontName == StringTable.Get(-1373933065);
    }
}
