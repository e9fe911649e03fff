using System;

namespace Neodynamic.Web.MVC.Barcode
{
	/// <summary>
	/// The Code 128 tables that the constructor fills; this piece of the class is not in the
	/// sources. Widths of the symbol values 0..106 are the standard's (part 007 holds the same
	/// table); a set table gives, for each symbol value, the data value it stands for.
	/// </summary>
	internal partial class Code128Symbol
	{
		internal static readonly string[] Patterns = new string[] {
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
			this.symbolPatterns = Patterns;
			this.setAValues = new int[103];
			this.setBValues = new int[103];
			this.setCValues = new int[103];
			for (int i = 0; i < 96; i++)
			{
				// Set A: space to underscore, then the control characters; set B: space to DEL.
				this.setAValues[i] = i < 64 ? i + 32 : i - 64;
				this.setBValues[i] = i + 32;
			}
			for (int i = 0; i < 103; i++)
			{
				this.setCValues[i] = i;
			}
			// Function characters of sets A and B take the library's FNC codes; the code-set
			// switches take values no data character has.
			this.setAValues[96] = this.setBValues[96] = BarcodeProfessional.CODE128_FNC3;
			this.setAValues[97] = this.setBValues[97] = BarcodeProfessional.CODE128_FNC2;
			this.setAValues[98] = this.setBValues[98] = -98;
			this.setAValues[99] = this.setBValues[99] = -99;
			this.setAValues[100] = -100;
			this.setBValues[100] = BarcodeProfessional.CODE128_FNC4;
			this.setAValues[101] = BarcodeProfessional.CODE128_FNC4;
			this.setBValues[101] = -101;
			this.setAValues[102] = this.setBValues[102] = BarcodeProfessional.CODE128_FNC1;
		}
	}
}
