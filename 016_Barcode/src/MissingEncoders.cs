// Encoders that RenderOptions.Build creates but that no part holds (DotCode, JAB Code, Ultracode;
// see README): each keeps the settings Build hands it, so the settings and Build run, and
// encoding throws NotSupportedException naming the symbology.
namespace Neodynamic.SDK.Barcode;

internal static class MissingEncoder
{
	internal static System.NotSupportedException NotSupported(string symbology)
	{
		return new System.NotSupportedException("The " + symbology + " encoder is in no part");
	}
}

/// <summary>The Ultracode encoder: keeps the settings Build hands it; encoding throws.</summary>
internal sealed class UltracodeBarcode : BarcodeBase
{
	private double moduleSize;
	internal int ErrorCorrectionLevel;

	public void SetModuleSize(double value)
	{
		moduleSize = value;
	}

	internal override void Validate()
	{
		throw MissingEncoder.NotSupported("Ultracode");
	}
}

/// <summary>The DotCode encoder: keeps the settings Build hands it; encoding throws.</summary>
internal sealed class DotCodeBarcode : BarcodeBase
{
	private double moduleSize;
	private bool mirror;
	private int rows;
	private int columns;
	private string encodingName;
	private bool gs1Enabled;

	public void SetModuleSize(double value)
	{
		moduleSize = value;
	}

	public void SetMirror(bool value)
	{
		mirror = value;
	}

	public void SetRows(int value)
	{
		rows = value;
	}

	public void SetColumns(int value)
	{
		columns = value;
	}

	public void SetEncodingName(string value)
	{
		encodingName = value;
	}

	public void SetGs1Enabled(bool value)
	{
		gs1Enabled = value;
	}

	internal override void Validate()
	{
		throw MissingEncoder.NotSupported("DotCode");
	}
}

/// <summary>The JAB Code encoder: keeps the settings Build hands it; encoding throws.</summary>
internal sealed class JabCodeBarcode : BarcodeBase
{
	private double moduleSize;
	private int colorCount;
	private int symbolCount;
	private string symbolPositions;
	private string symbolVersions;
	private string symbolEccLevels;

	public void SetModuleSize(double value)
	{
		moduleSize = value;
	}

	public void SetColorCount(int value)
	{
		colorCount = value;
	}

	public void SetSymbolCount(int value)
	{
		symbolCount = value;
	}

	public void SetSymbolPositions(string value)
	{
		symbolPositions = value;
	}

	public void SetSymbolVersions(string value)
	{
		symbolVersions = value;
	}

	public void SetSymbolEccLevels(string value)
	{
		symbolEccLevels = value;
	}

	internal override void Validate()
	{
		throw MissingEncoder.NotSupported("JAB Code");
	}
}


