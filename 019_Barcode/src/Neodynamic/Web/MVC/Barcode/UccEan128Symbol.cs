/*
 * A Code 128 variant fixed to set C with a checksum. SetData accepts only data that matches one
 * pattern and keeps a copy in rawData. After the base encoding, the validated text shows rawData
 * split into groups of 2, 2 and 6 characters plus the rest, joined by a separator string.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class UccEan128Symbol : Code128Symbol
	{
		private string rawData = string.Empty;

		public UccEan128Symbol()
		{
			this.SetIncludeChecksum(true);
			// Set C parses the data as digit pairs, so the accepted data must be digits, apart
			// from any markers.
			this.CodeSet(Code128.C);
		}

		public override string GetData()
		{
			return base.GetData();
		}

		public override void SetData(string value)
		{
			if (BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821056193)))
			{
				this.rawData = value;
				base.SetData(value);
				return;
			}
			throw new BarcodeException(11000);
		}

		protected override void BuildSymbols()
		{
			base.BuildSymbols();
			if (this.GetIsValidated())
			{
				// rawData needs at least 10 characters, otherwise Substring throws. Example:
				// "0012345678901234" is split into "00", "12", "345678" and "901234".
				this.SetEncodedText(this.rawData.Substring(0, 2) + EmbeddedResourceStrings.GetString(821036719) + this.rawData.Substring(2, 2) + EmbeddedResourceStrings.GetString(821036719) + this.rawData.Substring(4, 6) + EmbeddedResourceStrings.GetString(821036719) + this.rawData.Substring(10));
			}
		}
	}
}
