/*
 * Checks the editor helpers against known values: unit conversion with rounding, copying one label
 * document's settings and pages into another, refusing a width narrower than the side margins, and
 * the GS1 modulus-10 and Code 39 modulus-43 check characters.
 */
using System;
using System.Collections.ObjectModel;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using Xunit;
using BarcodeItemUtils = Neodynamic.Windows.ThermalLabelEditor.BarcodeItemUtils;

public class UnitUtilsTests
{
    // The label app converts label sizes with this call (frmMain.LoadSaveAndLicense.cs: label width/height to inches).
    [Theory]
    [InlineData(UnitType.Inch, 1.0, UnitType.Mm, 2, 25.4)]
    [InlineData(UnitType.Mm, 101.6, UnitType.Inch, 4, 4.0)]
    [InlineData(UnitType.Point, 72.0, UnitType.Inch, 4, 1.0)]
    [InlineData(UnitType.Inch, 2.0, UnitType.Dot, 0, 192.0)]
    public void Convert_GivesTheValueInTheOtherUnit_RoundedToTheDigits(UnitType from, double value, UnitType to, int digits, double expected)
    {
        // Each row gives the source unit, the value, the target unit, the rounding digits and the
        // expected value; the 2-inch row expecting 192 dots means 96 dots an inch here.
        Assert.Equal(expected, UnitUtils.Convert(from, value, to, digits));
    }
}

public class LabelDocumentTests
{
    [Fact]
    public void UpdateFrom_CopiesTheSettingsAndGivesTheCopyItsOwnPages()
    {
        var source = new LabelDocument { UnitType = UnitType.Mm, Width = 100, Height = 50, LabelsPerRow = 2, IsDuplexDesign = true };
        source.Pages = new Collection<ThermalLabelPage> { new ThermalLabelPage { X = 0, Y = 0, Width = 100, Height = 50 } };

        var copy = new LabelDocument();
        copy.UpdateFrom(source);

        Assert.Equal(UnitType.Mm, copy.UnitType);
        Assert.Equal(100, copy.Width);
        Assert.Equal(50, copy.Height);
        Assert.Equal(2, copy.LabelsPerRow);
        Assert.True(copy.IsDuplexDesign);
        Assert.Single(copy.Pages);
        Assert.Equal(100, copy.Pages[0].Width);
        // NotSame shows that the page is copied, not shared, so changing the copy's page leaves
        // the source's page as it was.
        Assert.NotSame(source.Pages[0], copy.Pages[0]);
    }

    [Fact]
    public void Width_SmallerThanTheLeftAndRightMargins_IsRefusedAndKept()
    {
        var doc = new LabelDocument { Width = 4, Height = 4 };
        doc.Margin = new FrameThickness(1.5, 0, 2.5, 0);

        // The left margin of 1.5 plus the right margin of 2.5 is 4.0, so 3.9 leaves no room and
        // must throw; any exception type is accepted here.
        Assert.ThrowsAny<Exception>(() => doc.Width = 3.9);
        // The refused value must not be stored, so the width stays 4.
        Assert.Equal(4, doc.Width);
    }
}

public class BarcodeItemUtilsTests
{
    [Fact]
    public void GetModulus10Checksum_GivesTheGs1CheckDigit()
    {
        // 4006381333931 is a valid EAN-13, so the check digit of its first 12 digits is 1.
        Assert.Equal(1, BarcodeItemUtils.GetModulus10Checksum("400638133393"));
    }

    [Fact]
    public void GetModulus10Checksum_RefusesCodesWithOtherCharacters()
    {
        // The letter A means the input is not all digits, so this must throw ArgumentException
        // rather than return a digit.
        Assert.Throws<ArgumentException>(() => BarcodeItemUtils.GetModulus10Checksum("12A4"));
    }

    [Fact]
    public void GetCode39Checksum_GivesTheModulus43Character()
    {
        // C+O+D+E+3+9 = 12+24+13+14+3+9 = 75; 75 mod 43 = 32, which is W.
        Assert.Equal("W", BarcodeItemUtils.GetCode39Checksum("CODE39"));
    }
}
