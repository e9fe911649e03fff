/*
 * Encodes data as a Telepen symbol in ASCII or numeric mode. SetData pads odd numeric input at the
 * front. BuildGeometry rejects empty data (10000) and data failing the mode's regex (11000).
 * BuildSymbols has PrepareBytes turn the data into symbol bytes framed by start 95 and stop 122,
 * with an optional checksum. Each byte's 16-bit pattern from the static patterns table is then
 * drawn as one module-wide element per bit.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class TelepenSymbol : BarcodeBase
	{
		private TelepenEncoding mode;

		private byte[] dataBytes;

		private byte[] symbolBytes;

		private static int[] patterns;

		private static string numericPattern;

		private static string asciiPattern;

		public override string GetData()
		{
			return base.GetData();
		}

		public override void SetData(string value)
		{
			// The mode must be set before the data, because padding is applied only at the moment
			// the data is stored.
			if (this.Mode() == TelepenEncoding.Numeric)
			{
				if (value.Length % 2 != 0)
				{
					// An odd-length numeric string gets one character added at the front so it
					// splits into whole pairs.
					base.SetData(EmbeddedResourceStrings.GetString(821036732) + value);
				}
				else
				{
					base.SetData(value);
				}
				return;
			}
			base.SetData(value);
		}

		public TelepenEncoding Mode()
		{
			return this.mode;
		}

		public void Mode(TelepenEncoding value)
		{
			this.mode = value;
		}

		internal override void BuildGeometry()
		{
			if (this.GetData() == null || this.GetData().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!this.IsValidData(this.GetData()))
			{
				throw new BarcodeException(11000);
			}
			base.BuildGeometry();
			this.BuildSymbols();
		}

		public bool IsValidData(string s)
		{
			if (this.mode != TelepenEncoding.Numeric)
			{
				return Regex.IsMatch(s, TelepenSymbol.asciiPattern);
			}
			return Regex.IsMatch(s, TelepenSymbol.numericPattern);
		}

		protected void BuildSymbols()
		{
			this.PrepareBytes();
			for (int b = 0; b < this.symbolBytes.Length; b++)
			{
				byte b2 = this.symbolBytes[b];
				// A byte value of 127 is skipped and draws nothing.
				if (b2 != 127)
				{
					// Padding to 16 digits makes every pattern span 16 modules, with leading zeros
					// drawn as spaces.
					string text = this.ToBinaryString(TelepenSymbol.patterns[b2]);
					for (int i = 0; i < text.Length; i++)
					{
						this.AddElement(text[i] == '1', this.GetModuleWidth());
					}
				}
			}
			if (this.GetIsValidated())
			{
				this.SetEncodedText(this.GetData());
			}
		}

		private void PrepareBytes()
		{
			if (this.mode != TelepenEncoding.Numeric)
			{
				ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
				this.dataBytes = aSCIIEncoding.GetBytes(this.GetData());
			}
			else
			{
				// One byte per character pair. A pair whose second character is X or x gives digit
				// − 48 + 17, so "5X" gives 22. Any other pair goes through EncodeDigitPair.
				this.dataBytes = new byte[this.GetData().Length / 2];
				int num = 0;
				for (int i = 0; i < this.GetData().Length; i += 2)
				{
					if (this.GetData()[i + 1] == 'X' || this.GetData()[i + 1] == 'x')
					{
						this.dataBytes[num] = (byte)((byte)this.GetData()[i] - 48 + 17);
					}
					else
					{
						this.dataBytes[num] = this.EncodeDigitPair(this.GetData()[i], this.GetData()[i + 1]);
					}
					num++;
				}
			}
			if (this.GetIncludeChecksum())
			{
				byte b = this.ComputeChecksum(this.dataBytes);
				// With a checksum the layout is [95, data…, checksum, 122]. Without one it is [95,
				// data…, 122].
				this.symbolBytes = new byte[this.dataBytes.Length + 3];
				this.symbolBytes[this.symbolBytes.Length - 2] = b;
			}
			else
			{
				this.symbolBytes = new byte[this.dataBytes.Length + 2];
			}
			this.symbolBytes[0] = 95;
			this.symbolBytes[this.symbolBytes.Length - 1] = 122;
			for (int j = 0; j < this.dataBytes.Length; j++)
			{
				this.symbolBytes[j + 1] = this.dataBytes[j];
			}
		}

		private string ToBinaryString(int value)
		{
			return Convert.ToString(value, 2).PadLeft(16, '0');
		}

		private byte EncodeDigitPair(char val1, char val2)
		{
			// Two digits become 10·first + second + 27. Example: "42" gives 40 + 2 + 27 = 69. The
			// range for "00" to "99" is 27–126.
			return (byte)(((byte)val1 - 48) * 10 + ((byte)val2 - 48) + 27);
		}

		/// <summary>
		/// Sums only the data bytes, not the start and stop bytes, and returns the amount that
		/// brings the sum to a multiple of 127. Example: a sum of 200 gives 200 % 127 = 73, and 127
		/// − 73 = 54. A sum of 254 gives 0.
		/// </summary>
		private byte ComputeChecksum(byte[] data)
		{
			int num = 0;
			for (int i = 0; i < data.Length; i++)
			{
				num += data[i];
			}
			if (num % 127 != 0)
			{
				return (byte)(127 - num % 127);
			}
			return 0;
		}
	}
}
