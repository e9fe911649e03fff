namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The bars of the Plessey encoder: this piece of the class (and its twin in part 001,
/// AlphanumericEncoder.EncodeBars) is in no file.
/// </summary>
internal sealed partial class SpacedCodeBarcode
{
	private void jl()
	{
		throw MissingEncoder.NotSupported("Plessey");
	}
}
