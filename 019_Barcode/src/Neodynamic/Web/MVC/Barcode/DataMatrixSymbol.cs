/*
 * Accepts data only if it matches dataPattern, begins with 'J' and is 45–90 characters long. Empty
 * data throws 10000 and other failures throw 11000. BuildSymbols then forces C40 encoding and
 * chooses a format by length before handing off to the checksum base class.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class DataMatrixSymbol : ChecksumBase
	{
		private static string dataPattern = EmbeddedResourceStrings.GetString(821052026);

		internal override void BuildGeometry()
		{
			if (this.GetData() == null || this.GetData().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (BarcodeBase.MatchesPattern(this.GetData(), DataMatrixSymbol.dataPattern))
			{
				if (this.GetData()[0] != 'J')
				{
					throw new BarcodeException(11000);
				}
				if (this.GetData().Length < 45 || this.GetData().Length > 90)
				{
					throw new BarcodeException(11000);
				}
			}
			else
			{
				throw new BarcodeException(11000);
			}
			// The geometry is replaced directly here instead of through base.BuildGeometry, so
			// every build starts from an empty collection.
			this.geometry = new ElementCollection();
			this.BuildSymbols();
		}

		protected override void BuildSymbols()
		{
			this.SetEncoding(DataMatrixEncoding.C40);
			// A preset C24X24, C32X32 or C16X48 is kept as is. Otherwise: up to 51 characters
			// gives 24×24, 52–70 gives 16×48, and more than 70 gives 32×32. Example: 60 characters
			// gives 16×48.
			if (this.GetFormat() != DataMatrixFormat.C24X24 && this.GetFormat() != DataMatrixFormat.C32X32 && this.GetFormat() != DataMatrixFormat.C16X48)
			{
				this.SetFormat(DataMatrixFormat.C24X24);
				if (this.GetData().Length > 51 && this.GetData().Length <= 70)
				{
					this.SetFormat(DataMatrixFormat.C16X48);
				}
				else if (this.GetData().Length > 70)
				{
					this.SetFormat(DataMatrixFormat.C32X32);
				}
			}
			base.BuildSymbols();
		}
	}
}
