/*
 * Checks the value text against a resource character set, then requires a leading 'J' and a length
 * of 45 to 90. It encodes with C40, picking the format by length unless C24X24, C32X32 or C16X48
 * is already set.
 */
using System.Drawing.Drawing2D;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;


#region Symbology Implementation


/// <summary>
/// (Internal class)
/// </summary>
internal sealed class DataMatrixCoder : BarcodeBase
{
	static string allowedChars = ResourceStrings.GetString(2108201151);

	internal override void ResetBarCollection()
	{
		if (GetValueText() == null || GetValueText().Length == 0) 
			throw new BarcodeException(10000);

		if (IsMatchPattern(GetValueText(), allowedChars))
		{
			if (GetValueText()[0] != 'J')
				throw new BarcodeException(11000);

			if (GetValueText().Length < 45 || GetValueText().Length > 90)
				throw new BarcodeException(11000);

		}
		else throw new BarcodeException(11000);
			

		// A fresh collection is created before Encode fills it.
		barCollection = new BarCollection();

		Encode();
		
	}

	protected override void Encode()
	{
		SetEncoding(DataMatrixEncoding.C40);

		// For example, 60 characters under another format give C16X48, 45–51 give C24X24 and 71–90
		// give C32X32. A preset C24X24 is kept even for 90 characters.
		if (GetFormat() != DataMatrixFormat.C24X24 
			&& GetFormat() != DataMatrixFormat.C32X32 
			&& GetFormat() != DataMatrixFormat.C16X48)
		{
			SetFormat(DataMatrixFormat.C24X24);

			if (GetValueText().Length > 51 && GetValueText().Length <= 70)
				SetFormat(DataMatrixFormat.C16X48);
			else if (GetValueText().Length > 70)
				SetFormat(DataMatrixFormat.C32X32);
		}

		base.Encode();
	}
}
#endregion
