// Encoders that RenderOptions.Build creates but that no file of part 016 holds (see README):
// each keeps the settings Build hands it, so the settings and Build run, and encoding throws
// NotSupportedException naming the symbology.
namespace Neodynamic.SDK.Barcode;

internal static class MissingEncoder
{
	internal static System.NotSupportedException NotSupported(string symbology)
	{
		return new System.NotSupportedException("The " + symbology + " encoder is not in part 016");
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

/// <summary>The MaxiCode encoder: keeps the settings Build hands it; encoding throws.</summary>
internal sealed class MaxiCodeBarcode : BarcodeBase
{
	private bool structuredAppend;
	private int symbolCount;
	private int symbolIndex;
	private int mode;

	public MaxiCodeBarcode(int mode)
	{
		this.mode = mode;
	}

	public void SetStructuredAppend(bool value)
	{
		structuredAppend = value;
	}

	public void SetSymbolCount(int value)
	{
		symbolCount = value;
	}

	public void SetSymbolIndex(int value)
	{
		symbolIndex = value;
	}

	internal override void Validate()
	{
		throw MissingEncoder.NotSupported("MaxiCode");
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

/// <summary>The Han Xin Code encoder: keeps the settings Build hands it; encoding throws.</summary>
internal sealed class HanXinBarcode : BarcodeBase
{
	private HanXinCodeEncoding encoding;
	private HanXinCodeVersion version;
	private HanXinCodeErrorCorrectionLevel errorCorrection;
	private double moduleSize;
	private string encodingName;
	private bool processTilde;

	public void SetEncoding(HanXinCodeEncoding value)
	{
		encoding = value;
	}

	public void SetVersion(HanXinCodeVersion value)
	{
		version = value;
	}

	public void SetErrorCorrection(HanXinCodeErrorCorrectionLevel value)
	{
		errorCorrection = value;
	}

	public void SetModuleSize(double value)
	{
		moduleSize = value;
	}

	public void SetEncodingName(string value)
	{
		encodingName = value;
	}

	public void SetProcessTilde(bool value)
	{
		processTilde = value;
	}

	internal override void Validate()
	{
		throw MissingEncoder.NotSupported("Han Xin Code");
	}
}

/// <summary>Draws one MICR E-13B character in the given cell: its glyph shapes are in no file of this part.</summary>
internal static class MicreRenderer
{
	internal static void DrawCharacter(System.Drawing.Graphics g, System.Drawing.Brush brush, char character, float x, float y, float width, float height)
	{
		throw MissingEncoder.NotSupported("MICR E-13B glyph");
	}
}

/// <summary>
/// The GS1 Composite (CC-A/CC-B) codeword encoder that the MicroPDF417 and DataBar composite
/// parts call: it turns compacted GS1 data into codewords for the given component type and width.
/// </summary>
internal static class BinaryEncoder
{
	internal sealed class CodewordResult
	{
		internal string cav;
		internal int cax;
		internal int cay;
	}

	internal static CodewordResult cag(string data, int componentType, int columns)
	{
		throw MissingEncoder.NotSupported("GS1 Composite component");
	}
}
