/// <summary>
/// Royal Mail Mailmark CMDM (ported from part 001's twin, DataMatrixC40Encoder): data that
/// starts with 'J' and holds 45 to 90 characters, written in C40 in a 24x24 symbol, or 16x48 and
/// 32x32 as the length needs, unless one of those three sizes is chosen.
/// </summary>
internal sealed class DataMatrixBarcode : DataMatrixBarcode2
{
	protected override void RenderModules()
	{
		if (GetText()[0] != 'J' || GetText().Length < 45 || GetText().Length > 90)
			throw new BarcodeException(11000);

		SetEncodingMode(DataMatrixEncoding.C40);
		if (GetFormat() != DataMatrixFormat.C24X24 && GetFormat() != DataMatrixFormat.C32X32 && GetFormat() != DataMatrixFormat.C16X48)
		{
			// Lengths 45 to 51 stay at 24x24, 52 to 70 use 16x48, and 71 to 90 use 32x32.
			SetFormat(DataMatrixFormat.C24X24);
			if (GetText().Length > 51 && GetText().Length <= 70)
				SetFormat(DataMatrixFormat.C16X48);
			else if (GetText().Length > 70)
				SetFormat(DataMatrixFormat.C32X32);
		}

		base.RenderModules();
	}
}
