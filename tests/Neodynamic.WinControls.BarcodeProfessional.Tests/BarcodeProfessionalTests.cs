using Neodynamic.WinControls.BarcodeProfessional;
using Xunit;

// The control, its settings and most encoders read the hidden string table first (see README),
// so these tests run the jobs and encoders that get past it.
public class ChecksumUtilityTests
{
    [Fact]
    public void Code11ChecksumHasOneDigitOrForcedTwo()
    {
        // Weights 1.. from the right, '-' counts 10: 5 + 8 + 30 + 12 + 10 + 6 = 71, 71 % 11 = 5.
        Assert.Equal("5", BarcodeUtils.GetCode11Checksum("123-45", false));
        // K over the data and C with weights 1..9: 5 + 10 + 12 + 40 + 15 + 12 + 7 = 101 -> 2.
        Assert.Equal("52", BarcodeUtils.GetCode11Checksum("123-45", true));
    }

    [Fact]
    public void VinCheckCharacterIsValidated()
    {
        BarcodeUtils.VinChecksumValidation("1M8GDM9AXKP042788");
        Assert.Equal(11000, Assert.Throws<BarcodeException>(() => BarcodeUtils.VinChecksumValidation("1M8GDM9A1KP042788")).ErrorCode);
        Assert.Throws<BarcodeException>(() => BarcodeUtils.VinChecksumValidation("1M8GDM9AXKP04278"));
    }

    [Fact]
    public void Mod7CheckDigitTakesTenDigitAwbNumbers()
    {
        // 3318810025 is past Int32.MaxValue; 3318810025 % 7 = 6.
        Assert.Equal(6, BarcodeBase.CalculateMod7Checksum("3318810025"));
    }
}

public class EncoderFaultTests
{
    [Fact]
    public void IntelligentMailBarsMatchTheUspsExamples()
    {
        // The bar/character maps and the 2-of-13 and 5-of-13 tables were never filled.
        Assert.Equal("ATTFATTDTTADTAATTDTDTATTDAFDDFADFDFTFFFFFTATFAAAATDFFTDAADFTFDTDT", IntelligentMailEncoder.Encode("01234567094987654321", ""));
        Assert.Equal("AADTFFDFTDADTAADAATFDTDDAAADDTDTTDAFADADDDTFFFDDTTTADFAAADFTDAADA", IntelligentMailEncoder.Encode("01234567094987654321", "01234567891"));
        PostalBarcodeEncoder barcode = new PostalBarcodeEncoder();
        barcode.SetContent("0123456709498765432101234567891");
        barcode.ResetShapes();
        Assert.Equal(65, barcode.GetShapes().GetBars().Count);
    }

    [Fact]
    public void ItalianPostPadsEvenLengthDataWithALeadingZero()
    {
        // The text is off: its separator is a hidden string.
        Interleaved2Of5Encoder even = new Interleaved2Of5Encoder();
        even.SetShowGuards(false);
        even.SetContent("123456789012");
        even.ResetShapes();
        Interleaved2Of5Encoder padded = new Interleaved2Of5Encoder();
        padded.SetShowGuards(false);
        padded.SetContent("0123456789012");
        padded.ResetShapes();
        // Start 2 bars, 7 digit pairs of 5 bars each, stop 2 bars.
        Assert.Equal(39, even.GetShapes().GetBars().Count);
        Assert.Equal(padded.GetShapes().GetBars(), even.GetShapes().GetBars());
    }

    [Theory]
    [InlineData("123-456", true)]
    [InlineData("12345", true)]
    [InlineData("1234567", false)]
    public void KoreaPostAcceptsTheHyphenatedForm(string code, bool valid)
    {
        MsiEncoder barcode = new MsiEncoder();
        barcode.SetContent(code);
        if (valid)
            barcode.ResetShapes();
        else
            Assert.Equal(11000, Assert.Throws<BarcodeException>(() => barcode.ResetShapes()).ErrorCode);
    }

    // Digits 6 to 1, then the check digit 9, each with its bar and space widths in modules.
    [Fact]
    public void KoreaPostDrawsTheStandardWidths()
    {
        MsiEncoder barcode = new MsiEncoder();
        barcode.SetModuleWidth(1);
        barcode.SetContent("123456");
        barcode.ResetShapes();
        System.Text.StringBuilder modules = new System.Text.StringBuilder();
        foreach (BarRectangle2 bar in barcode.GetShapes().GetBars())
            modules.Append('0', (int)System.Math.Round(bar.GetLeft()) - modules.Length).Append('1', (int)System.Math.Round(bar.GetWidth()));
        Assert.Equal("10001000000000001000100010000000100000001000100000001000100000001000100010000000000010001000100000001000000010001000100000000001000100010001000100010000000100000001", modules.ToString());
    }
}
