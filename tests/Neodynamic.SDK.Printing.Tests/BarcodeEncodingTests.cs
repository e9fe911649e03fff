using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Printing;
using Xunit;
using ZXing;
using ZXing.Common;

// Rules of the symbol encoders: Code 128, QR Code and PDF417. Expected values come from the
// symbology standards (width tables, worked examples), and QR symbols are read back by an
// independent decoder.
public class BarcodeEncodingTests
{
    // Bar and space widths in modules, read from the layout of a symbol drawn with module 1.
    private static string Widths(BarcodeSymbology2 symbol)
    {
        List<BoundingBox> bars = symbol.GetLayoutOrCreate().GetBars().OrderBy(b => b.GetLeft()).ToList();
        StringBuilder widths = new StringBuilder();
        double end = 0;
        foreach (BoundingBox bar in bars)
        {
            if (bar.GetLeft() > end) widths.Append((int)Math.Round(bar.GetLeft() - end));
            widths.Append((int)Math.Round(bar.GetWidth()));
            end = bar.GetLeft() + bar.GetWidth();
        }
        return widths.ToString();
    }

    private static BarcodeBase DrawCode128(string data, Code128 set)
    {
        BarcodeBase symbol = new BarcodeBase();
        symbol.SetCode128Options(set);
        symbol.SetModuleWidth(1);
        symbol.SetBarcodeData(data);
        symbol.InitializeLayout();
        return symbol;
    }

    [Fact]
    public void Code128SetCDrawsStartPairCheckAndStopPatterns()
    {
        // Start C (105), value 12, check (105 + 12) % 103 = 14, stop.
        Assert.Equal("211232" + "112232" + "122231" + "2331112", Widths(DrawCode128("12", global::Neodynamic.SDK.Printing.Code128.C)));
    }

    [Fact]
    public void Code128AutoSwitchesSetsForDigitRunsAndControlCharacters()
    {
        BarcodeBase symbol = new BarcodeBase();
        // An odd run of nine digits keeps its first digit in set B, then latches C (99) for the
        // pairs and back to B (100) for the letters.
        Assert.Equal(new[] { 104, 33, 34, 35, 17, 99, 23, 45, 67, 89, 100, 88, 89, 90 }, symbol.GetSymbolValues("ABC123456789xyz"));
        // A tab needs set A (101), and the next lower case letter set B again.
        Assert.Equal(new[] { 104, 65, 101, 73, 100, 66 }, symbol.GetSymbolValues("a\tb"));
        // Four or more leading digits start in set C.
        Assert.Equal(new[] { 105, 12, 34, 56, 78 }, symbol.GetSymbolValues("12345678"));
    }

    [Fact]
    public void Code128RejectsDataOutsideTheChosenSet()
    {
        Assert.Throws<BarcodeException>(() => DrawCode128("123", global::Neodynamic.SDK.Printing.Code128.C));
        Assert.Throws<BarcodeException>(() => DrawCode128("abc", global::Neodynamic.SDK.Printing.Code128.A));
        Assert.Throws<BarcodeException>(() => DrawCode128("\t", global::Neodynamic.SDK.Printing.Code128.B));
    }

    private static TextBarcodeBase Qr(string data, QRCodeErrorCorrectionLevel level, QRCodeVersion version = QRCodeVersion.Automatic, QRCodeMask mask = QRCodeMask.Auto)
    {
        TextBarcodeBase symbol = new TextBarcodeBase();
        symbol.SetBarcodeData(data);
        symbol.SetErrorCorrection(level);
        symbol.SetVersion(version);
        symbol.SetMask(mask);
        symbol.SetMargin(1);
        symbol.InitializeLayout();
        return symbol;
    }

    private static HashSet<Tuple<int, int>> DarkModules(BarcodeSymbology2 symbol)
    {
        return new HashSet<Tuple<int, int>>(symbol.GetLayoutOrCreate().GetBars().Select(b => Tuple.Create((int)b.GetLeft(), (int)b.GetTop())));
    }

    internal static string DecodeQr(TextBarcodeBase symbol)
    {
        int size = (int)Math.Round(symbol.GetLayoutOrCreate().GetBounds().GetWidth());
        int scale = 4, quiet = 16, width = size * scale + 2 * quiet;
        byte[] pixels = Enumerable.Repeat((byte)255, width * width).ToArray();
        foreach (Tuple<int, int> module in DarkModules(symbol))
            for (int dy = 0; dy < scale; dy++)
                for (int dx = 0; dx < scale; dx++)
                    pixels[(quiet + module.Item2 * scale + dy) * width + quiet + module.Item1 * scale + dx] = 0;
        LuminanceSource source = new RGBLuminanceSource(pixels, width, width, RGBLuminanceSource.BitmapFormat.Gray8);
        Result result = new ZXing.QrCode.QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source)),
            new Dictionary<DecodeHintType, object> { { DecodeHintType.PURE_BARCODE, true } });
        return result == null ? null : result.Text;
    }

    [Theory]
    [InlineData("HELLO WORLD", QRCodeErrorCorrectionLevel.Q)]
    [InlineData("01234567890123456789", QRCodeErrorCorrectionLevel.L)]
    [InlineData("Hello, world! abc", QRCodeErrorCorrectionLevel.H)]
    [InlineData("Ünïcödé ß", QRCodeErrorCorrectionLevel.M)]
    [InlineData("Smile \U0001F600 ok", QRCodeErrorCorrectionLevel.M)]
    public void QrSymbolDecodesToItsData(string data, QRCodeErrorCorrectionLevel level)
    {
        Assert.Equal(data, DecodeQr(Qr(data, level)));
    }

    [Fact]
    public void QrLargeMultiBlockSymbolsDecodeWithEveryMask()
    {
        string text = string.Concat(Enumerable.Range(0, 400).Select(i => (char)('a' + i % 26)));
        Assert.Equal(text, DecodeQr(Qr(text, QRCodeErrorCorrectionLevel.H)));
        for (int mask = 1; mask <= 8; mask++)
        {
            Assert.Equal("MASK 12345", DecodeQr(Qr("MASK 12345", QRCodeErrorCorrectionLevel.Q, QRCodeVersion.V7, (QRCodeMask)mask)));
        }
    }

    [Fact]
    public void QrFormatVersionAndSizeFollowTheStandard()
    {
        // Format information of level M with mask 0 is 101010000010010 (bit 14 first), placed
        // along row 8 and column 8 beside the top-left finder.
        HashSet<Tuple<int, int>> dark = DarkModules(Qr("HELLO WORLD", QRCodeErrorCorrectionLevel.M, QRCodeVersion.Automatic, QRCodeMask.Mask0));
        int[][] cells = Enumerable.Range(0, 6).Select(i => new[] { 8, i }).Concat(new[] { new[] { 8, 7 }, new[] { 8, 8 }, new[] { 7, 8 } })
            .Concat(Enumerable.Range(9, 6).Select(i => new[] { 14 - i, 8 })).ToArray();
        string format = new string(cells.Select(c => dark.Contains(Tuple.Create(c[0], c[1])) ? '1' : '0').Reverse().ToArray());
        Assert.Equal("101010000010010", format);

        // Version 7 carries the 18-bit version information 000111110010010100 above the
        // bottom-left finder (bit i at column i / 3, row size - 11 + i % 3).
        TextBarcodeBase v7 = Qr("V7", QRCodeErrorCorrectionLevel.L, QRCodeVersion.V7);
        dark = DarkModules(v7);
        string version = new string(Enumerable.Range(0, 18).Select(i => dark.Contains(Tuple.Create(i / 3, 45 - 11 + i % 3)) ? '1' : '0').Reverse().ToArray());
        Assert.Equal("000111110010010100", version);

        // Eleven alphanumeric characters fit version 1 at level Q (capacity 16) but not at H
        // (capacity 10), which takes version 2 (25 modules).
        Assert.Equal(21, Qr("HELLO WORLD", QRCodeErrorCorrectionLevel.Q).GetLayoutOrCreate().GetBounds().GetWidth(), 3);
        Assert.Equal(25, Qr("HELLO WORLD", QRCodeErrorCorrectionLevel.H).GetLayoutOrCreate().GetBounds().GetWidth(), 3);
    }

    [Fact]
    public void Pdf417CompactionMatchesTheStandardExamples()
    {
        Pdf417Barcode symbol = new Pdf417Barcode();
        // Text: alpha, latch to mixed (28), digits, pad 29.
        Assert.Equal(new[] { 453, 178, 121, 239 }, symbol.EncodeText("PDF417"));
        // Numeric: 902 latch, then "1" + digits in base 900.
        Assert.Equal(new[] { 902, 1, 624, 434, 632, 282, 200 }, symbol.EncodeNumeric("000213298174000"));
        // Bytes: 924 latch for a multiple of six, six bytes as five base-900 codewords.
        Assert.Equal(new[] { 924, 163, 238, 432, 766, 244 }, symbol.EncodeBytes(Encoding.ASCII.GetBytes("alcool")));
        // Auto picks numeric compaction only for 13 or more digits.
        Assert.Equal(902, symbol.CompactData("1234567890123", Pdf417CompactionType.Automatic)[0]);
        Assert.NotEqual(902, symbol.CompactData("123456789012", Pdf417CompactionType.Automatic)[0]);
    }

    [Fact]
    public void Pdf417ErrorCorrectionMakesTheSymbolDivisibleByTheGenerator()
    {
        Pdf417Barcode symbol = new Pdf417Barcode();
        int[] data = { 5, 453, 178, 121, 239 };
        for (int level = 0; level <= 3; level++)
        {
            int count = 2 << level;
            int[] all = data.Concat(symbol.ComputeErrorCorrection(data, Pdf417Barcode.CoefficientTable, count, level)).ToArray();
            // The generator's roots are 3^1 .. 3^count (mod 929); the whole codeword polynomial
            // must vanish at each of them.
            for (int i = 1, root = 3; i <= count; i++, root = root * 3 % 929)
            {
                long value = 0;
                foreach (int c in all) value = (value * root + c) % 929;
                Assert.Equal(0, value);
            }
        }
    }

    [Theory]
    // Numeric data only, FNC1 after a variable-length field, and a switch to ISO 646 characters
    // with an FNC1 inside that mode.
    [InlineData("0112345678901231", "(01)12345678901231")]
    [InlineData("0112345678901231\u00C810ABC123", "(01)12345678901231(10)ABC123")]
    [InlineData("10ABCdef-./xyz\u00C821123456", "(10)ABCdef-./xyz(21)123456")]
    [InlineData("010001234567890531030001231599123110ABCDEFGHIJ", "(01)00012345678905(3103)000123(15)991231(10)ABCDEFGHIJ")]
    public void Gs1DataBarExpandedSymbolDecodesToItsData(string data, string expected)
    {
        GS1DataBarExpandedBarcode symbol = new GS1DataBarExpandedBarcode();
        string widths = symbol.EncodeElements(data, false);
        int scale = 2, quiet = 20;
        BitArray row = new BitArray(widths.Sum(w => w - '0') * scale + 2 * quiet);
        int x = quiet;
        for (int i = 0; i < widths.Length; i++)
        {
            for (int m = 0; m < (widths[i] - '0') * scale; m++, x++)
            {
                // Elements alternate light and dark, starting with the light module of the guard.
                if (i % 2 == 1) row[x] = true;
            }
        }
        Result result = new ZXing.OneD.RSS.Expanded.RSSExpandedReader().decodeRow(0, row, null);
        Assert.NotNull(result);
        Assert.Equal(expected, result.Text);
    }

    [Theory]
    // Smallest version for the data and level: M1 digits only (symbol 0), M2-L (1), M3-M (4),
    // M4-Q (7).
    [InlineData("12345", QRCodeErrorCorrectionLevel.L, 11, 0)]
    [InlineData("01234567", QRCodeErrorCorrectionLevel.L, 13, 1)]
    [InlineData("HELLO WORLD", QRCodeErrorCorrectionLevel.M, 15, 4)]
    [InlineData("ABCDEF1234", QRCodeErrorCorrectionLevel.Q, 17, 7)]
    public void MicroQrFormatInformationNamesVersionAndLevel(string data, QRCodeErrorCorrectionLevel level, int size, int symbolNumber)
    {
        MicroQrCodeBarcode symbol = new MicroQrCodeBarcode();
        symbol.SetBarcodeData(data);
        symbol.SetErrorCorrection(level);
        symbol.SetMargin(1);
        symbol.InitializeLayout();
        Assert.Equal(size, symbol.GetLayoutOrCreate().GetBounds().GetWidth(), 3);
        // Bits 14..7 along row 8 from column 1, bits 6..0 up column 8 from row 7, masked with
        // 0x4445; the top five bits are symbol number and mask, the rest a BCH(15,5) remainder.
        HashSet<Tuple<int, int>> dark = DarkModules(symbol);
        int bits = 0;
        for (int column = 1; column <= 8; column++) bits = bits << 1 | (dark.Contains(Tuple.Create(column, 8)) ? 1 : 0);
        for (int row = 7; row >= 1; row--) bits = bits << 1 | (dark.Contains(Tuple.Create(8, row)) ? 1 : 0);
        bits ^= 0x4445;
        int remainder = bits >> 10;
        for (int i = 0; i < 10; i++) remainder = (remainder << 1) ^ ((remainder >> 9) * 0x537);
        Assert.Equal(bits & 0x3FF, remainder);
        Assert.Equal(symbolNumber, bits >> 12);
    }
}
