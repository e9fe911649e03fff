/// <summary>
/// The Code 16K tables that the constructor fills; this piece of the class is not in the
/// sources. Symbol characters are the Code 128 widths; start and stop characters of rows 1..16
/// follow the Code 16K specification; the mode tables give the data value of each symbol value.
/// </summary>
internal sealed partial class Code16kBarcode
{
	private static readonly string[] StartStop = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };

	private void InitializeTables()
	{
		patterns = Neodynamic.Web.MVC.Barcode.Code128Symbol.Patterns;
		startPatterns = new string[16];
		stopPatterns = new string[16];
		for (int row = 0; row < 16; row++)
		{
			startPatterns[row] = StartStop[row % 8];
			stopPatterns[row] = StartStop[row < 8 ? row : (row + 4) % 8];
		}
		mode0Values = new int[96];
		mode1Values = new int[96];
		mode2Values = new int[100];
		for (int i = 0; i < 96; i++)
		{
			// Mode 0 is Code 128 set A (space to underscore, then the control characters), mode 1
			// set B (space to DEL), mode 2 the digit pairs of set C.
			mode0Values[i] = i < 64 ? i + 32 : i - 64;
			mode1Values[i] = i + 32;
		}
		for (int i = 0; i < 100; i++)
		{
			mode2Values[i] = i;
		}
	}
}
