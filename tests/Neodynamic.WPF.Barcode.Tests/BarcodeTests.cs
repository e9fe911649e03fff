using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Neodynamic.WPF;
using Xunit;

// WPF does not run under Mono: the control, its renderer and the designer's editors are followed
// through the code (README). What runs here: the public checksum helpers, the encoders whose bars
// need no hidden strings, and the designer's help path.
public class BarcodeTests
{
    [Fact]
    public void ChecksumHelpersComputeTheirCheckDigits()
    {
        // EAN weights 3,1 from the right: 3*3 + 2 + 1*3 = 14, check 6.
        Assert.Equal(6, BarcodeUtils.GetModulus10Checksum("123"));
        // PPN: ASCII values weighted 2, 3, ... modulo 97: 49*2 + 49*3 = 245, 245 % 97 = 51.
        Assert.Equal("51", BarcodeUtils.GetPpnChecksum("11"));
        Assert.Equal(1234567 % 7, BarcodeUtils.GetDhlAwbChecksum("1234567"));
    }

    [Fact]
    public void EncodersDrawTheirBars()
    {
        // Pharmacode 1234: wide bars for even steps, narrow for odd, read from the right.
        PharmacodeBarcode pharmacode = new PharmacodeBarcode();
        pharmacode.SetNarrowBarWidth(1);
        pharmacode.SetWideBarWidth(3);
        pharmacode.SetSpaceWidth(2);
        pharmacode.SetText("1234");
        pharmacode.ResetElements();
        List<double> widths = new List<double>();
        foreach (Rect2 bar in pharmacode.EnsureElements().GetItems())
            widths.Add(bar.GetWidth());
        Assert.Equal(new double[] { 1, 1, 3, 3, 1, 3, 1, 1, 3, 3 }, widths);

        // Japan Post: 20 symbol characters and the modulo 19 check character, three bars each,
        // between the two-bar start and stop.
        Assert.Equal("6540123789-a0-b0-c5d3", Code19Barcode.GetSymbolCharacters("6540123789-A-K-Z"));
        Code19Barcode japanPost = new Code19Barcode();
        japanPost.SetText("6540123789-A-K-Z");
        japanPost.ResetElements();
        Assert.Equal(2 + 21 * 3 + 2, japanPost.EnsureElements().GetItems().Count);
        Assert.Throws<BarcodeException>(() => Code19Barcode.GetSymbolCharacters("65401237890123456789012"));
    }

    // Fault of part 025 (Utilities.GetHelpPath): the InstallDir value under the product key was
    // read as a sub-key, so the help file was never found. Mono keeps the registry in files;
    // MONO_REGISTRY_PATH (read at first use) moves it into the test's own folder.
    [Fact]
    public void DesignerFindsTheHelpFileUnderTheInstallFolder()
    {
        string root = Path.Combine(Path.GetTempPath(), "wpf-help-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
        Directory.CreateDirectory(Path.Combine(root, "Help"));
        File.WriteAllText(Path.Combine(root, "Help", "BarcodeWPFHelp.chm"), "");
        Registry.LocalMachine.CreateSubKey(@"Software\Neodynamic\WinControls\Barcode Professional 4.0 for WPF").SetValue("InstallDir", root);

        Assert.Equal(root + "\\Help\\BarcodeWPFHelp.chm", Neodynamic.WPF.Utilities.GetHelpPath());
    }
}
