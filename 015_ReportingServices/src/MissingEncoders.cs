using System;
using System.Collections;
using Neodynamic.ReportingServices;

// Encoders that BarcodeGenerator.BuildSymbology creates and that cannot be built from the
// sources. DotCode, JAB Code and Ultracode have an encoder in no part. Han Xin stands in parts
// 001 (HanXinCodeWriter) and 020 (HanXinCode2), whose capacity, block and alignment tables are
// declared there and filled in none. The twins of the others in part 007 rest on that part's
// hidden string table for their data: DPD's validation pattern and check alphabet (007
// Code32Barcode), the Numly number pattern and caption (GroupedCodeBarcode), the USPS container
// barcode pattern (PrefixedBarcode), the Datalogic 2 of 5 start and stop patterns
// (PlainCode39Barcode), the Plessey patterns (PlesseyBarcode) and the French postal 39 AR
// pattern and suffix (ModulusElevenBarcode). Each stand-in keeps the settings BuildSymbology
// passes to it; building the symbol stops with NotSupportedException naming what is missing.

internal static class MissingEncoder
{
	internal static NotSupportedException Fail(string what)
	{
		return new NotSupportedException("The " + what + " is not in the sources.");
	}
}

/// <summary>Han Xin Code.</summary>
internal sealed class HanXinCodeBarcode : BarcodeEncoder
{
	private HanXinCodeEncoding encoding;
	private HanXinCodeVersion version;
	private HanXinCodeErrorCorrectionLevel errorCorrectionLevel;
	private double moduleSize;
	private string charset;
	private bool compliant;
	public void SetEncoding(HanXinCodeEncoding value) { encoding = value; }
	public void SetVersion(HanXinCodeVersion value) { version = value; }
	public void SetErrorCorrectionLevel(HanXinCodeErrorCorrectionLevel value) { errorCorrectionLevel = value; }
	public void SetModuleSize(double value) { moduleSize = value; }
	public void SetCharset(string value) { charset = value; }
	public void SetCompliant(bool value) { compliant = value; }
	internal override void Initialize() { throw MissingEncoder.Fail("Han Xin Code encoder's version and block tables"); }
}

/// <summary>DotCode.</summary>
internal sealed class DotCodeBarcode : BarcodeEncoder
{
	private double dotWidth;
	private bool invert;
	private int rows;
	private int columns;
	private string dotText;
	private bool linkEnabled;
	public void SetDotWidth(double value) { dotWidth = value; }
	public void SetInvert(bool value) { invert = value; }
	public void SetRows(int value) { rows = value; }
	public void SetColumns(int value) { columns = value; }
	public void SetDotText(string value) { dotText = value; }
	public void SetLinkEnabled(bool value) { linkEnabled = value; }
	internal override void Initialize() { throw MissingEncoder.Fail("DotCode encoder"); }
}

/// <summary>JAB Code.</summary>
internal sealed class JabCodeBarcode : BarcodeEncoder
{
	private double moduleSize;
	private int columns;
	private int rows;
	private string startPattern;
	private string palette;
	private string endPattern;
	public void SetModuleSize(double value) { moduleSize = value; }
	public void SetColumns(int value) { columns = value; }
	public void SetRows(int value) { rows = value; }
	public void SetStartPattern(string value) { startPattern = value; }
	public void SetPalette(string value) { palette = value; }
	public void SetEndPattern(string value) { endPattern = value; }
	internal override void Initialize() { throw MissingEncoder.Fail("JAB Code encoder"); }
}

/// <summary>Ultracode.</summary>
internal sealed class UltracodeBarcode : BarcodeEncoder
{
	private double density;
	internal int ErrorCorrectionLevel;
	public void SetDensity(double value) { density = value; }
	internal override void Initialize() { throw MissingEncoder.Fail("Ultracode encoder"); }
}

/// <summary>DPD parcel barcode (Code 128).</summary>
internal sealed class DpdCodeBarcode : Code128Barcode
{
	internal override void Initialize() { throw MissingEncoder.Fail("DPD barcode's validation pattern and check alphabet"); }
}

/// <summary>Numly number (Code 39).</summary>
internal sealed class EsnBarcode : Code39Barcode
{
	internal override void Initialize() { throw MissingEncoder.Fail("Numly number's data pattern and caption"); }
}

/// <summary>French postal 39 AR (Code 39 with a check digit and a suffix).</summary>
internal sealed class ChecksumSuffixBarcode : Code39Barcode
{
	internal override void Initialize() { throw MissingEncoder.Fail("French postal 39 AR data pattern and suffix"); }
}

/// <summary>USPS Intelligent Mail container barcode (GS1-128).</summary>
internal sealed class RestrictedCodeBarcode : Gs1BarcodeEncoder
{
	internal override void Initialize() { throw MissingEncoder.Fail("USPS Intelligent Mail container barcode's data pattern"); }
}

/// <summary>Datalogic 2 of 5.</summary>
internal sealed class DataLogic2of5Barcode : PostnetEncoder
{
	internal override void Initialize() { throw MissingEncoder.Fail("Datalogic 2 of 5 start and stop patterns"); }
}

/// <summary>Plessey.</summary>
internal sealed class HexadecimalBarcode : BarcodeEncoder
{
	internal override void Initialize() { throw MissingEncoder.Fail("Plessey bar patterns"); }
}
