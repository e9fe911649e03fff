using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Printing;
using Xunit;
using ZXing;
using ZXing.Common;

// Encoders ported from other parts, set up as BarcodeBuilder sets them up (module width, bar
// height and ratio, data): PDF417 is read back by an independent decoder; Code 16K, which it does
// not read, is checked row by row against the symbology's rules.
public class EncoderPortTests
{
    // The layout drawn at `scale` pixels a module, with a quiet zone, as a grey image.
    private static LuminanceSource Image(BarcodeSymbology2 symbol, int scale, out int width)
    {
        BarBounds bounds = symbol.GetLayoutOrCreate().GetBounds();
        int quiet = 10 * scale;
        width = (int)Math.Ceiling(bounds.GetWidth() * scale) + 2 * quiet;
        int height = (int)Math.Ceiling(bounds.GetHeight() * scale) + 2 * quiet;
        byte[] pixels = Enumerable.Repeat((byte)255, width * height).ToArray();
        foreach (BoundingBox bar in symbol.GetLayoutOrCreate().GetBars())
            for (int y = (int)Math.Round(bar.GetTop() * scale); y < (int)Math.Round((bar.GetTop() + bar.GetHeight()) * scale); y++)
                for (int x = (int)Math.Round(bar.GetLeft() * scale); x < (int)Math.Round((bar.GetLeft() + bar.GetWidth()) * scale); x++)
                    pixels[(quiet + y) * width + quiet + x] = 0;
        return new RGBLuminanceSource(pixels, width, height, RGBLuminanceSource.BitmapFormat.Gray8);
    }

    [Theory]
    [InlineData("PDF417 symbol 0123456789", Pdf417ErrorCorrection.Level2, false)]
    [InlineData("Label printing library, row after row of text and numbers 1234567890123", Pdf417ErrorCorrection.Level5, false)]
    [InlineData("Compact", Pdf417ErrorCorrection.Level1, true)]
    public void Pdf417SymbolDecodesToItsData(string data, Pdf417ErrorCorrection level, bool compact)
    {
        Pdf417Barcode symbol = new Pdf417Barcode();
        symbol.SetErrorCorrection(level);
        symbol.SetCompactMode(compact);
        symbol.SetModuleWidth(1);
        symbol.SetWideRatio(3);
        symbol.SetBarcodeData(data);
        symbol.InitializeLayout();
        int width;
        Result result = new ZXing.PDF417.PDF417Reader().decode(new BinaryBitmap(new HybridBinarizer(Image(symbol, 3, out width))),
            new Dictionary<DecodeHintType, object> { { DecodeHintType.PURE_BARCODE, true } });
        Assert.NotNull(result);
        Assert.Equal(data, result.Text);
    }

    // Symbol values of each row: start, guard bar, five characters (Code 128 patterns read from a
    // space) and stop, from a symbol drawn with module 1 and bar height 10.
    private static List<int[]> Code16kRows(string data, Code16k mode, out List<string> startStops)
    {
        Code16kBarcode symbol = new Code16kBarcode();
        symbol.SetCode16kOptions(mode);
        symbol.SetBarHeight(10);
        symbol.SetModuleWidth(1);
        symbol.SetBarcodeData(data);
        symbol.InitializeLayout();
        List<int[]> rows = new List<int[]>();
        startStops = new List<string>();
        foreach (IGrouping<double, BoundingBox> row in symbol.GetLayoutOrCreate().GetBars().Where(b => b.GetHeight() == 10).GroupBy(b => b.GetTop()).OrderBy(g => g.Key))
        {
            StringBuilder widths = new StringBuilder();
            double end = -1;
            foreach (BoundingBox bar in row.OrderBy(b => b.GetLeft()))
            {
                if (end >= 0) widths.Append((int)Math.Round(bar.GetLeft() - end));
                widths.Append((int)Math.Round(bar.GetWidth()));
                end = bar.GetLeft() + bar.GetWidth();
            }
            string w = widths.ToString();
            Assert.Equal(39, w.Length);
            Assert.Equal('1', w[4]);
            startStops.Add(w.Substring(0, 4) + "/" + w.Substring(35));
            rows.Add(Enumerable.Range(0, 5).Select(i => Array.IndexOf(Code128Barcode3.barcodes, w.Substring(5 + 6 * i, 6))).ToArray());
        }
        Assert.Equal(rows.Count, symbol.GetRowCount());
        return rows;
    }

    [Fact]
    public void Code16kRowsCarryIndicatorDataPaddingAndChecks()
    {
        List<string> startStops;
        // Mode 2: digit pairs, and an odd last digit as shift (100) plus its set B value ('5' = 21).
        int[] values = Code16kRows("12345", Code16k.Mode2, out startStops).SelectMany(r => r).ToArray();
        // Row indicator (rows - 2) * 7 + mode, padding 103 up to the two check characters.
        Assert.Equal(new[] { 2, 12, 34, 100, 21, 103, 103, 103 }, values.Take(8).ToArray());
        // First check: sum of (i + 2) * value; second: sum of (i + 1) * value plus the first
        // check weighted by its position, both mod 107.
        int first = 0, second = 0;
        for (int i = 0; i < 8; i++) { first += (i + 2) * values[i]; second += (i + 1) * values[i]; }
        Assert.Equal(first % 107, values[8]);
        Assert.Equal((second + 9 * (first % 107)) % 107, values[9]);
        // Rows 1 and 2 start with patterns 0 and 1 and stop with the same.
        Assert.Equal(new[] { "3211/3211", "2221/2221" }, startStops);

        // Mode 1 (set B): 'A' is 33; eleven characters and the indicator fill three rows, and row
        // 9 onwards would stop with other patterns than they start with.
        List<int[]> rows = Code16kRows("ABCDEFGHIJK", Code16k.Mode1, out startStops);
        Assert.Equal(3, rows.Count);
        Assert.Equal(new[] { 7 + 1, 33, 34, 35, 36 }, rows[0]);
        Assert.Equal("2122/2122", startStops[2]);
        Assert.Throws<BarcodeException>(() => Code16kRows("abc", Code16k.Mode0, out startStops));
    }
}
