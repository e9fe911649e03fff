/// <summary>
/// The Code 16K tables the encoder reads (InitTables is called by the constructor), as part 007
/// writes them: the symbol characters are the Code 128 patterns, read from a space; each mode's
/// table gives the character code of each symbol value (-1 for the function values 96..102);
/// rows 1 to 16 start and stop with one of the eight start/stop patterns.
/// </summary>
sealed partial class Code16kBarcode
{
	static readonly string[] startStopPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };
	static readonly int[] rowStarts = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };
	static readonly int[] rowStops = { 0, 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 0, 1, 2, 3 };

	void InitTables ()
	{
		patterns = new Code128Barcode ().GetPatternTable ();
		modeAValues = new int[103];
		modeBValues = new int[103];
		modeCValues = new int[103];
		for (int value = 0; value < 103; value++)
		{
			modeAValues[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -1);
			modeBValues[value] = value < 96 ? value + 32 : -1;
			modeCValues[value] = value < 100 ? value : -1;
		}
		startPatterns = new string[16];
		stopPatterns = new string[16];
		for (int row = 0; row < 16; row++)
		{
			startPatterns[row] = startStopPatterns[rowStarts[row]] + "1";
			stopPatterns[row] = startStopPatterns[rowStops[row]];
		}
	}
}
