using Microsoft.ReportingServices.RdlObjectModel;
using Neodynamic.ReportingServices;
using Xunit;
using ZXing;

/// <summary>The encoders ported or mended here, and the faults mended in part 015.</summary>
public class EngineTests
{
    // The check digits that AddChecksum adds are read back with the data.
    [Theory]
    [InlineData(Symbology.Ean13, "590123412345", BarcodeFormat.EAN_13, "5901234123457")]
    [InlineData(Symbology.Interleaved2of5, "1234567", BarcodeFormat.ITF, "12345670")]
    [InlineData(Symbology.GS1DataBar14, "0950110153000", BarcodeFormat.RSS_14, "09501101530003")]
    [InlineData(Symbology.GS1DataBarExpanded, "(01)98898765432106(3202)012345", BarcodeFormat.RSS_EXPANDED, "(01)98898765432106(3202)012345")]
    public void PortedEncodersDecode(Symbology symbology, string code, BarcodeFormat format, string expected)
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        designer.Symbology = symbology;
        designer.Code = code;
        Assert.Equal(expected, ReportItemTests.Preview(designer, format));
    }

    // Code 93 in its base set: its check characters are read back with the data.
    [Fact]
    public void Code93BaseSetChecksumMatchesTheBars()
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        designer.Symbology = Symbology.Code93;
        designer.Extended = false;
        designer.Code = "PRICE $5/ITEM";
        Assert.Equal("PRICE $5/ITEM", ReportItemTests.Preview(designer, BarcodeFormat.CODE_93));
    }

    // The item is sized and then drawn, and each pass builds the symbol: the code format pattern
    // is applied to the code once, not again to the formatted code. The mod 43 check of "A12345"
    // is 10 + 1 + 2 + 3 + 4 + 5 = 25, "P".
    [Fact]
    public void CodeFormatPatternIsAppliedOnce()
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        designer.Code = "12345";
        designer.CodeFormatPattern = "A{0}";
        Assert.Equal("A12345P", ReportItemTests.Preview(designer, BarcodeFormat.CODE_39));
    }

    // Six UPC-E digits in number system 1 carry that system's check digit and parity.
    [Fact]
    public void UpcENumberSystemOneIsReadBack()
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        designer.Symbology = Symbology.UpcE;
        designer.UpcESystem = UpcE.System1;
        designer.Code = "123456";
        Assert.Equal("11234562", ReportItemTests.Preview(designer, BarcodeFormat.UPC_E));
    }

    [Fact]
    public void VinIsCheckedBeforeEncoding()
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        designer.Symbology = Symbology.VINCode39;
        designer.Code = "1M8GDM9AXKP042788";
        Assert.Equal("1M8GDM9AXKP042788", ReportItemTests.Preview(designer, BarcodeFormat.CODE_39));
        designer.Code = "1M8GDM9A1KP042788";
        Assert.Throws<BarcodeException>(() => ReportItemTests.Preview(designer, BarcodeFormat.CODE_39));
    }

    [Fact]
    public void TextSetToTopIsDrawnAboveTheBars()
    {
        BarcodeDesigner designer = ReportItemTests.NewItem();
        Assert.Equal(Alignment.AboveCenter, designer.GetTextAlignment());
        Assert.Equal(Alignment.BelowCenter, designer.GetCodeAlignment());
        designer.CodeVerticalAlign = new ReportExpression<VerticalAlignments>(VerticalAlignments.Top);
        designer.CodeAlign = new ReportExpression<TextAlignments>(TextAlignments.Right);
        Assert.Equal(Alignment.AboveRight, designer.GetCodeAlignment());
    }

    // Korea Post: digits 6 to 1, then the check digit 9, each with its bar and space widths in
    // modules; the digit table was never filled.
    [Fact]
    public void KoreaPostDrawsTheStandardWidths()
    {
        KoreaPostBarcode barcode = new KoreaPostBarcode();
        barcode.SetModuleWidth(1);
        barcode.SetText("123456");
        barcode.Initialize();
        System.Text.StringBuilder modules = new System.Text.StringBuilder();
        foreach (BoundingBox bar in barcode.GetOrCreateBars().GetElements())
            modules.Append('0', (int)System.Math.Round(bar.X) - modules.Length).Append('1', (int)System.Math.Round(bar.Width));
        Assert.Equal("10001000000000001000100010000000100000001000100000001000100000001000100010000000000010001000100000001000000010001000100000000001000100010001000100010000000100000001", modules.ToString());
    }

    [Fact]
    public void RectMicroQrNumericCountFieldsFollowTheStandard()
    {
        // R11x27, R13x43 and R13x77 are versions 11, 18 and 20.
        Assert.Equal(4, SymbolProfile.Level1.GetWidth(11));
        Assert.Equal(6, SymbolProfile.Level1.GetWidth(18));
        Assert.Equal(7, SymbolProfile.Level1.GetWidth(20));
    }

    [Fact]
    public void PpnAcceptsOctoberDates()
    {
        ElementStringEncoder ppn = new ElementStringEncoder();
        ppn.SetText("9N#110375286414#D#251015#16D#20251031");
        Assert.Contains("D251015", ppn.GetText());
        Assert.Contains("16D20251031", ppn.GetText());
    }

    // An AI 90 field with no letter in its first four characters takes the general method: its
    // '0' flag bit, then "90" as the 7-bit digit pair 1101011.
    [Fact]
    public void CompositeAi90WithoutLetterStartsWithTheGeneralMethodBit()
    {
        Assert.StartsWith("01101011", Code128Encoder.EncodeData("9012345", 1, 4).Bits);
    }
}
