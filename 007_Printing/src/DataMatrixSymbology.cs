/*
 * Validates the input for this Data Matrix variant, then builds it with C40 encoding and a symbol
 * size picked from the data length. InitializeLayout has to run first, because it rejects bad data
 * before BuildModules reads the length.
 */
using System.Runtime.CompilerServices;
internal sealed class DataMatrixSymbology : DataMatrixBarcode
{
	private static string codePattern = ResourceStrings2.GetString(1460790045);

	internal override void InitializeLayout()
	{
		// Null or empty data raises error 10000. Every other rejection below raises 11000.
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
		{
			throw new global::Neodynamic.SDK.Printing.BarcodeException(10000);
		}
		if (BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), codePattern))
		{
			// Data that matches the pattern must also begin with 'J' and be 45 to 90 characters
			// long.
			if (GetBarcodeData()[0] != 'J')
			{
				throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
			}
			if (GetBarcodeData().Length < 45 || GetBarcodeData().Length > 90)
			{
				throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
			}
		}
		else
		{
			throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
		}
		layout = new BarLayout();
		BuildModules();
	}

	protected override void BuildModules()
	{
		SetEncoding(global::Neodynamic.SDK.Printing.DataMatrixEncoding.C40);
		if (GetFormat() != global::Neodynamic.SDK.Printing.DataMatrixFormat.C24X24 && GetFormat() != global::Neodynamic.SDK.Printing.DataMatrixFormat.C32X32 && GetFormat() != global::Neodynamic.SDK.Printing.DataMatrixFormat.C16X48)
		{
			// Any other preset size is replaced according to length: up to 51 characters gets
			// 24x24, 52 to 70 gets 16x48, and over 70 gets 32x32. For example, 60 characters gives
			// 16x48. A preset 24x24, 32x32 or 16x48 is kept whatever the length.
			SetFormat(global::Neodynamic.SDK.Printing.DataMatrixFormat.C24X24);
			if (GetBarcodeData().Length > 51 && GetBarcodeData().Length <= 70)
			{
				SetFormat(global::Neodynamic.SDK.Printing.DataMatrixFormat.C16X48);
			}
			else if (GetBarcodeData().Length > 70)
			{
				SetFormat(global::Neodynamic.SDK.Printing.DataMatrixFormat.C32X32);
			}
		}
		base.BuildModules();
	}
}
