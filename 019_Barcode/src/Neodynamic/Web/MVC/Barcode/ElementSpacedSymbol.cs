/*
 * Draws a start pattern, then each data character's pattern from PatternTable followed by a fixed
 * gap pattern, then a stop pattern. When validated, the shown text is the data unchanged.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class ElementSpacedSymbol : CheckDigitBarcode
	{
		protected override void Encode()
		{
			this.AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));
			int i = 0;
			while (i < this.GetData().Length)
			{
				// The character itself is the key into PatternTable. Every character is followed
				// by its own gap pattern, including the last one before the stop pattern.
				this.AddPattern((string)PatternTable[this.GetData()[i]], EmbeddedResourceStrings.GetString(821041540));
				this.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
				i++;
			}
			this.AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));
			if (this.GetIsValidated())
			{
				this.SetEncodedText(this.GetData());
			}
		}
	}
}
