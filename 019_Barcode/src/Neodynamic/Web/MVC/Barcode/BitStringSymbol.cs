/*
 * Draws a fixed bar pattern selected by the encoding mode. BuildGeometry first lets the base class
 * prepare the geometry. It then converts the mode's entry in the static bitPatterns table to a
 * binary string and adds one module-wide element per digit: a bar for '1' and a space for '0'.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class BitStringSymbol : BarcodeBase
	{
		private FIM encodingMode;

		private static int[] bitPatterns;

		internal override void BuildGeometry()
		{
			base.BuildGeometry();
			string text = this.ToBitString(this.GetEncodingMode());
			for (int i = 0; i < text.Length; i++)
			{
				this.AddElement(text[i] == '1', this.GetModuleWidth());
			}
		}

		public FIM GetEncodingMode()
		{
			return this.encodingMode;
		}

		public void SetEncodingMode(FIM fim)
		{
			this.encodingMode = fim;
		}

		private string ToBitString(FIM fim)
		{
			// The enum's integer value is the table index. Convert.ToString drops leading zeros,
			// so the number of elements drawn depends on the highest set bit of the entry.
			return Convert.ToString(BitStringSymbol.bitPatterns[(int)fim], 2);
		}
	}
}
