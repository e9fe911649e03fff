using Xunit;

// The Silverlight engine's options and drawing need WPF, which Mono lacks, and nearly every encoder
// reads its patterns through the hidden string table; this runs the engine logic that needs
// neither: the Intelligent Mail encoder that SerialBarcode draws from.
public class EngineTests
{
    [Fact]
    public void IntelligentMailEncoderGivesTheSpecificationBars()
    {
        // The USPS example: tracking code and an 11-digit routing code.
        Assert.Equal("AADTFFDFTDADTAADAATFDTDDAAADDTDTTDAFADADDDTFFFDDTTTADFAAADFTDAADA", PostalBarcodeEncoder.Encode("01234567094987654321", "01234567891"));
    }
}
