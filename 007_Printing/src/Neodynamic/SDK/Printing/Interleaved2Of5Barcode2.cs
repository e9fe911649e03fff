/*
 * Converts the barcode data into bar patterns between a start pattern and a stop pattern, and can
 * append a computed check digit first. GetShowLabel and whether the data length is even decide if
 * a resource prefix is added. The same flag decides whether the check digit is appended and stored
 * with SetTag. The caption is set at the end, and only when GetUseChecksum is true.
 */
using System;
namespace Neodynamic.SDK.Printing
{
	internal class Interleaved2Of5Barcode2 : EncodedBarcodeBase
	{
		protected override void BuildBars()
		{
			string nextString = null;
			char c2 = '\0';
			int i2 = 0;

			if ((this.GetBarcodeData().Length % 2) == 0)
			{//Even size
				if (this.GetShowLabel())
				{
					this.SetBarcodeData(ResourceStrings2.GetString(1460767125) + this.GetBarcodeData());
				}
			}
			else
			{
				if (!this.GetShowLabel())
				{
					this.SetBarcodeData(ResourceStrings2.GetString(1460767125) + this.GetBarcodeData());
				}
			}

			if (this.GetShowLabel())
			{
				try
				{
					i2 = ComputeCheckDigit();
					// Convert.ToChar on a string needs exactly one character, so a check digit of
					// 10 or more would throw here.
					c2 = System.Convert.ToChar(i2.ToString(System.Globalization.CultureInfo.InvariantCulture));
					nextString = this.GetBarcodeData() + c2.ToString();
					this.SetTag(c2);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			else
			{
				nextString = this.GetBarcodeData();
			}

			#region "Pattern Creation Algorithm"
			this.AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

			// Characters are taken in pairs, so "1234" is encoded as ('1','2') then ('3','4'). For
			// each of the five elements, the first digit's element and the second digit's element
			// are added in turn, each with its own resource tag.
			for (int i = 0; i < (nextString.Length - 1); i += 2)
			{
				string pattern1 = (string)patternTable[nextString[i]];
				string pattern2 = (string)patternTable[nextString[i + 1]];

				for (int k = 0; k < 5; k++)
				{
					var c = pattern1[k];
					this.AddPattern(c.ToString(System.Globalization.CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
					c = pattern2[k];
					this.AddPattern(c.ToString(System.Globalization.CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
				}
			} //end For
			#endregion

			this.AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

			//draw human readable data beneath the barcode if necessary
			if (GetUseChecksum())
			{
				if (this.GetShowLabel() && GetEnabled())
				{
					this.SetCaption(this.GetBarcodeData() + this.GetTag().ToString());
				}
				else
				{
					this.SetCaption(this.GetBarcodeData());
				}
			}
		}
	}
}
