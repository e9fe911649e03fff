using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Neodynamic.SDK.Printing;
using Xunit;

// Faults that gave a wrong result on good input, each read back by an independent
// decoder or checked against the symbology's standard.
public class EncoderFaultTests
{
    // In GS1 (FNC1) mode a single '%' in alphanumeric data is FNC1, so a data '%' is written "%%".
    [Fact]
    public void Gs1QrKeepsAPercentSignInAlphanumericData()
    {
        TextBarcodeBase symbol = new TextBarcodeBase();
        symbol.SetProcessEscapes(true);
        symbol.SetBarcodeData("~110AB%CD");
        symbol.SetErrorCorrection(QRCodeErrorCorrectionLevel.M);
        symbol.SetMargin(1);
        symbol.InitializeLayout();
        Assert.Equal("10AB%CD", BarcodeEncodingTests.DecodeQr(symbol));
    }

    // Seventeen bytes take 3 + 6 + 136 = 145 bits. R11x59 holds 15 data codewords at level H
    // (120 bits) and R9x77 17 (136 bits); in capacity order the first to hold them is R13x59
    // (version 19, 20 codewords).
    [Fact]
    public void RectMicroQrAutoVersionHoldsTheData()
    {
        int version;
        new RectMicroQRCodeSymbol().SelectSegments("xjyyuldyfjovonxtw".Select(c => (int)c).ToArray(), (int)QRCodeErrorCorrectionLevel.H, out version);
        Assert.Equal(19, version);
    }

    // Each pattern digit is one module: '1' dark, '0' light. "123456" is drawn 6..1, then its
    // check digit 9 (digit sum 21).
    [Fact]
    public void CheckedDigitSymbolDrawsOneModulePerPatternDigit()
    {
        CheckedDigitBarcode symbol = new CheckedDigitBarcode();
        symbol.SetModuleWidth(1);
        symbol.SetBarcodeData("123456");
        symbol.InitializeLayout();
        char[] modules = Enumerable.Repeat('0', 49).ToArray();
        foreach (BoundingBox bar in symbol.GetLayoutOrCreate().GetBars())
            for (int x = (int)Math.Round(bar.GetLeft()); x < (int)Math.Round(bar.GetLeft() + bar.GetWidth()); x++)
                modules[x] = '1';
        Assert.Equal("0101111" + "0110001" + "0100011" + "0111101" + "0010011" + "0011001" + "0001011", new string(modules));
    }

    // Korea Post encodes six digits: a seventh, bare or after a separator, is refused and not
    // dropped.
    [Theory]
    [InlineData("1234567")]
    [InlineData("12345 67")]
    public void CheckedDigitSymbolRefusesASeventhDigit(string data)
    {
        CheckedDigitBarcode symbol = new CheckedDigitBarcode();
        symbol.SetBarcodeData(data);
        Assert.Throws<BarcodeException>(() => symbol.InitializeLayout());
    }

    // Codablock F: with set A active after the tab, a lowercase last character looked two bytes
    // ahead, past the sentinel 0, for a lone shift, and threw. A symbol has 2 to 44 rows.
    [Fact]
    public void CodablockFEndsWithALowercaseAfterAControlCharacter()
    {
        Code128Barcode3 symbol = new Code128Barcode3();
        symbol.SetModuleWidth(1);
        symbol.SetBarcodeData("Lot\tb");
        symbol.InitializeLayout();
        Assert.InRange(symbol.GetRowCount(), 2, 44);
    }

    // Australia Post 4-state: start bars 13, FCC and DPID two bars a digit (N table: 1 01, 3 10,
    // 9 30), customer information three bars a character (C table: A 000, 1 300, b 030), tracker
    // filler, four Reed-Solomon parity codewords over GF(64) three bars each, stop bars 13.
    // Digits and lowercase letters read past a short C table and threw.
    [Fact]
    public void AustraliaPostSymbolsFollowTheStandardTables()
    {
        string parity;
        Assert.Equal("13" + "0101" + "1030302221120200" + "3" + "302121310302" + "13", MaxiCodeEncoder.Encode("11" + "39987520", out parity));
        Assert.Equal("50,25,52,50", parity);
        Assert.Equal("13" + "1230" + "1030302221120200" + "000300030" + "3333333" + "100212010233" + "13", MaxiCodeEncoder.Encode("59" + "39987520" + "A1b", out parity));
    }

    private class MacroPdf417 : Pdf417Barcode
    {
        internal int[] DataCodewords()
        {
            BuildCodewords();
            return Codewords.Cast<int>().Take(Codewords.Count - (2 << (int)GetErrorCorrection())).ToArray();
        }
    }

    // The Macro PDF417 control block (928, segment index, file id, 922 on the last segment) is read
    // back by ZXing's PDF417 bit-stream decoder.
    [Fact]
    public void Pdf417MacroControlBlockIsReadBack()
    {
        MacroPdf417 symbol = new MacroPdf417();
        symbol.SetBarcodeData("PDF417");
        symbol.SetSegmentIndex(2);
        symbol.SetSegmentCount(3);
        symbol.SetMacroFileId("123456");
        int[] codewords = symbol.DataCodewords();

        MethodInfo decode = typeof(ZXing.PDF417.PDF417Reader).Assembly.GetType("ZXing.PDF417.Internal.DecodedBitStreamParser")
            .GetMethod("decode", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(int[]), typeof(string), typeof(System.Text.Encoding) }, null);
        ZXing.Common.DecoderResult result = (ZXing.Common.DecoderResult)decode.Invoke(null, new object[] { codewords, "0", System.Text.Encoding.GetEncoding(28591) });
        Assert.NotNull(result);
        Assert.Equal("PDF417", result.Text);
        ZXing.PDF417.PDF417ResultMetadata macro = (ZXing.PDF417.PDF417ResultMetadata)result.Other;
        Assert.Equal(2, macro.SegmentIndex);
        Assert.True(macro.IsLastSegment);
    }
}

public class WebPrintJobFaultTests
{
    // ToString writes an empty address field for a USB printer; CreateFromString must step past it.
    [Fact]
    public void UsbPrinterJobReadsBackItsSettings()
    {
        PrinterSettings ps = new PrinterSettings { ProgrammingLanguage = ProgrammingLanguage.EPL, Dpi = 300 };
        ps.Communication.CommunicationType = CommunicationType.USB;
        WebPrintJob job = new WebPrintJob { ThermalLabel = new ThermalLabel(UnitType.Inch, 4, 3), PrinterSettings = ps };

        WebPrintJob back = new WebPrintJob();
        back.CreateFromString(job.ToString());

        Assert.Equal(CommunicationType.USB, back.PrinterSettings.Communication.CommunicationType);
        Assert.Equal(ProgrammingLanguage.EPL, back.PrinterSettings.ProgrammingLanguage);
        Assert.Equal(300, back.PrinterSettings.Dpi);
    }

    [Fact]
    public void EmptyJobGroupIsRefused()
    {
        Assert.Throws<ArgumentNullException>(() => new WebPrintJobGroup().ToString());
    }
}

public class PageWriterFaultTests
{
    // A 4 x 6 inch page is 288 x 432 points; the writer gave its width as the height and the
    // height as the width. (Its constructors stop at a hidden string, so the writer is made bare.)
    [Fact]
    public void PageWriterKeepsWidthAndHeight()
    {
        TraceWriter writer = (TraceWriter)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TraceWriter));
        writer.SetMetrics(PaperSize.FromInches(4, 6));
        Assert.Equal(288, writer.GetWidth());
        Assert.Equal(432, writer.GetHeight());
    }
}
