/// <summary>
/// The VIN check that BuildSymbology runs for the VIN Code 39, Data Matrix and QR Code symbologies.
/// </summary>
internal sealed partial class BarcodeGenerator
{
	private const string VinTransliteration = "0123456789.ABCDEFGH..JKLMN.P.R..STUVWXYZ";
	private static readonly int[] VinWeights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };

	/// <summary>
	/// A vehicle identification number has 17 characters, digits and capitals other than I, O and
	/// Q. Each transliterates to a value (A=1 ... H=8, J=1 ... R=9, S=2 ... Z=9, digits as
	/// themselves), the values are weighted 8, 7, 6, 5, 4, 3, 2, 10, 0, 9 ... 2 and the sum mod 11
	/// is the check character in position 9 (10 is written 'X'). Anything else throws error 11000.
	/// </summary>
	private void ValidateVin(string vin)
	{
		if (vin == null || vin.Length != 17)
			throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
		int sum = 0;
		for (int i = 0; i < 17; i++)
		{
			int index = VinTransliteration.IndexOf(vin[i]);
			if (index < 0 || vin[i] == '.')
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			sum += index % 10 * VinWeights[i];
		}
		int check = sum % 11;
		if (vin[8] != (check == 10 ? 'X' : (char)('0' + check)))
			throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
	}
}
