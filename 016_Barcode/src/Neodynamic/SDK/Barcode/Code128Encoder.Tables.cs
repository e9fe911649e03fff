namespace Neodynamic.SDK.Barcode
{
	/// <summary>
	/// The tables of the Code 128 encoder, missing from this part: the bar and space widths of the
	/// symbol values 0..102, the starts (103..105) and the stop (106), as the sibling parts hold
	/// them (part 007's Code128Barcode3, part 013); and, per code set, the character each symbol
	/// value stands for. FNC1..FNC4 are the characters BarcodeProfessional.CODE128_FNC1..4
	/// (300..303); the values that stand for no character (shift, code set changes) get numbers
	/// no character can have, so that looking a value up gives its position back.
	/// </summary>
	internal partial class Code128Encoder
	{
		private bool extendedMode;

		/// <summary>The 107 symbol patterns (bar and space widths); Code 16K draws them too.</summary>
		internal static readonly string[] Code128Patterns = new string[] {
			"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
			"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
			"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
			"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
			"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
			"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
			"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
			"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
			"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
			"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
			"114131", "311141", "411131", "211412", "211214", "211232", "2331112"
		};

		private void InitializeTables()
		{
			barPatterns = Code128Patterns;
			const int FNC1 = BarcodeProfessional.CODE128_FNC1, FNC2 = BarcodeProfessional.CODE128_FNC2;
			const int FNC3 = BarcodeProfessional.CODE128_FNC3, FNC4 = BarcodeProfessional.CODE128_FNC4;
			codeSetAValues = new int[103];
			codeSetBValues = new int[103];
			codeSetCValues = new int[103];
			for (int i = 0; i < 64; i++)
			{
				codeSetAValues[i] = 32 + i;
			}
			for (int i = 64; i < 96; i++)
			{
				codeSetAValues[i] = i - 64;
			}
			for (int i = 0; i < 96; i++)
			{
				codeSetBValues[i] = 32 + i;
			}
			for (int i = 0; i < 100; i++)
			{
				codeSetCValues[i] = i;
			}
			int[] a = { FNC3, FNC2, -98, -99, -100, FNC4, FNC1 };
			int[] b = { FNC3, FNC2, -98, -99, FNC4, -101, FNC1 };
			for (int i = 0; i < 7; i++)
			{
				codeSetAValues[96 + i] = a[i];
				codeSetBValues[96 + i] = b[i];
			}
			codeSetCValues[100] = -100;
			codeSetCValues[101] = -101;
			codeSetCValues[102] = FNC1;
		}

		/// <summary>Set by Code128Barcode before it encodes; nothing reads it.</summary>
		internal void SetExtendedMode(bool value)
		{
			extendedMode = value;
		}
	}
}
