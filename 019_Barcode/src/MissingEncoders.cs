using System;

// Encoders that BarcodeOptions creates but that no part of the sources holds, under any name
// (every part that offers these symbologies lacks them). Each keeps the settings BarcodeOptions
// passes to it; building the symbol stops with NotSupportedException naming the missing encoder.

internal static class MissingEncoder
{
	internal static NotSupportedException Fail(string symbology)
	{
		return new NotSupportedException("The " + symbology + " encoder is not in the sources.");
	}
}

/// <summary>DotCode.</summary>
internal sealed class DotCodeBarcode : BarcodeBase
{
	private double dotSize;
	private bool useShape;
	private int rows;
	private int columns;
	private string text;
	private bool gs1Mode;

	public void SetDotSize(double value) { dotSize = value; }
	public void SetUseShape(bool value) { useShape = value; }
	public void SetRows(int value) { rows = value; }
	public void SetColumns(int value) { columns = value; }
	public void SetText(string value) { text = value; }
	public void SetGs1Mode(bool value) { gs1Mode = value; }

	internal override void BuildGeometry() { throw MissingEncoder.Fail("DotCode"); }
}

/// <summary>JAB Code.</summary>
internal sealed class JabCodeBarcode : BarcodeBase
{
	private double moduleSize;
	private int rows;
	private int columns;
	private string text1;
	private string text2;
	private string text3;

	public void SetModuleSize(double value) { moduleSize = value; }
	public void SetRows(int value) { rows = value; }
	public void SetColumns(int value) { columns = value; }
	public void SetText1(string value) { text1 = value; }
	public void SetText2(string value) { text2 = value; }
	public void SetText3(string value) { text3 = value; }

	internal override void BuildGeometry() { throw MissingEncoder.Fail("JAB Code"); }
}

/// <summary>Ultracode.</summary>
internal sealed class UltracodeBarcode : BarcodeBase
{
	private double moduleSize;
	internal int errorCorrectionLevel;

	public void SetModuleSize(double value) { moduleSize = value; }

	internal override void BuildGeometry() { throw MissingEncoder.Fail("Ultracode"); }
}
