/*
 * Renders Telepen symbols in numeric or ASCII mode. InitializeLayout rejects empty data (10000)
 * and data not matching the current encoding's pattern (11000), runs the base layout, then calls
 * GenerateBarcode. GenerateBarcode builds symbolBytes as a start byte, the data bytes, an optional
 * checksum byte and a stop byte, and draws each byte as 16 bars taken from charPatterns.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// Telepen barcode
	/// </summary>
	sealed class TelepenBarcode : BarcodeSymbology2
	{
		#region Private fields
		private TelepenEncoding encoding;
		private byte[] dataBytes;
		private byte[] symbolBytes;

		/// <summary>
		/// Indexed by symbol byte value; each number is drawn as its 16-digit binary form, with '1'
		/// as a bar.
		/// </summary>
		private static int[] charPatterns = new int[] { 
			61166, 48058, 58298, 44782, 60346, 47342, 35054, 43962, 60986, 
			47854, 58094, 44602, 60142, 41530, 35386, 43758, 61114, 48014, 58254, 
			44730, 60302, 47290, 35002, 43918, 59534, 47802, 58042, 43150, 60090, 
			41614, 35470, 43706, 61154, 48046, 58286, 44770, 60334, 47330, 35042, 
			43950, 60974, 47842, 58082, 44590, 60130, 41518, 35374, 43746, 61102, 
			47650, 57890, 44718, 59938, 47278, 34990, 43554, 59554, 47790, 58030, 
			43170, 60078, 41634, 35490, 43694, 61162, 48056, 58296, 44778, 60344, 
			47338, 35050, 43960, 60984, 47850, 58090, 44600, 60138, 41528, 35384, 
			43754, 61112, 48010, 58250, 44728, 60298, 47288, 35000, 43914, 59530, 
			47800, 58040, 43146, 60088, 41610, 35466, 43704, 61064, 48042, 58282, 
			44680, 60330, 47240, 34952, 43946, 60970, 47752, 57992, 44586, 60040, 
			41514, 35370, 43656, 61098, 47656, 57896, 44714, 59944, 47274, 34986, 
			43560, 59560, 47786, 58026, 43176, 60074, 41640, 35496 };
		
		
		private static readonly string numericPattern = @"^\d+$";
		private static readonly string alphanumericPattern = @"^[\x00-\x7F]+$";

		#endregion

		#region BarcodeBase overrides
		public override string GetBarcodeData()
		{
			return base.GetBarcodeData();
		}
		/// <summary>
		/// Padding depends on the encoding at the time of the call, so the encoding should be set
		/// first. Example: numeric "123" is stored as "0123" so the digits pair up evenly.
		/// </summary>
		public override void SetBarcodeData(string value)
		{
			if (this.GetEncoding() == TelepenEncoding.Numeric)
			{
				if (value.Length % 2 != 0)
					base.SetBarcodeData(@"0" + value);
				else
					base.SetBarcodeData(value);
			}
			else
				base.SetBarcodeData(value);
		}

		#endregion

		#region Properties
		public TelepenEncoding GetEncoding()
		{
			return this.encoding;
		}
		
		public void SetEncoding(TelepenEncoding value)
		{
			this.encoding = value;
		}
		#endregion

		#region BarcodeBase overrides

		internal override void InitializeLayout()
		{
			if (this.GetBarcodeData() == null ||
				this.GetBarcodeData().Length == 0)
				throw new BarcodeException(10000);
			
			if (!this.IsValidInput(this.GetBarcodeData()))
				throw new BarcodeException(11000);

			base.InitializeLayout();

			this.GenerateBarcode();
		}
		
		#endregion

		#region Public Methods
		public bool IsValidInput(string a)
		{
			if (this.encoding == TelepenEncoding.Alphanumeric)
				return Regex.IsMatch(a, alphanumericPattern);
			else
				return Regex.IsMatch(a, numericPattern);
		}
		
		#endregion
		
		#region Private Methods

		protected void GenerateBarcode()
		{
			BuildSymbolBytes();

			for (int i = 0; i < symbolBytes.Length; i++)
			{
				byte asciiValue = symbolBytes[i];

				// Byte 127 draws nothing.
				if (asciiValue != 127)
				{
					string bars = this.ToBinaryPattern(charPatterns[asciiValue]);

					for (int j = 0; j < bars.Length; j++)
					{
						this.AddBar(bars[j] == '1', this.GetModuleWidth());
					}
				}
			}

			// The caption is the data as stored, including any '0' added in numeric mode.
			if (this.GetUseChecksum())
				this.SetCaption(this.GetBarcodeData());
		}

		private void BuildSymbolBytes()
		{
			int i;

			if (this.encoding == TelepenEncoding.Alphanumeric)
			{
				System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
				this.dataBytes = ae.GetBytes(this.GetBarcodeData());
			}
			else //numeric encoding
			{
				// Numeric mode packs two digits per byte as tens digit times 10 plus units digit
				// plus 27; for example, "0123" gives 28 and 50.
				dataBytes = new byte[this.GetBarcodeData().Length / 2];

				int j = 0;

				for (i = 0; i < this.GetBarcodeData().Length; i += 2)
				{
					// A pair whose second character is 'X' or 'x' becomes the first digit plus 17;
					// for example, "5X" gives 22.
					if (this.GetBarcodeData()[i + 1] == 'X' || this.GetBarcodeData()[i + 1] == 'x')
						dataBytes[j] = (byte)((byte)this.GetBarcodeData()[i] - 48 + 17);
					else
						dataBytes[j] = this.EncodeDigitPair(this.GetBarcodeData()[i], this.GetBarcodeData()[i + 1]);

					j++;
				}

			}

			// With the label shown, one extra slot just before the stop byte holds the checksum;
			// otherwise the array holds only the data plus the start and stop bytes.
			if (this.GetShowLabel())
			{
				byte checkSum = this.ComputeChecksum(this.dataBytes);
				this.symbolBytes = new byte[this.dataBytes.Length + 3];
				this.symbolBytes[this.symbolBytes.Length - 2] = checkSum;
			}
			else
				this.symbolBytes = new byte[this.dataBytes.Length + 2];

			this.symbolBytes[0] = (byte)'_'; //Start/Stop Code 1
			this.symbolBytes[this.symbolBytes.Length - 1] = (byte)'z'; //Start/Stop Code 2

			for (i = 0; i < this.dataBytes.Length; i++)
			{
				symbolBytes[i + 1] = dataBytes[i];
			}
		}

		private string ToBinaryPattern(int n)
		{
			// Shorter values are padded with leading zeros to 16 binary digits.
			string pattern = Convert.ToString(n, 2).PadLeft(16, '0');
			
			return pattern;
		}

		private byte EncodeDigitPair(char number, char nextNumber)
		{
			byte pairNumber = (byte)((byte)(number - 48) * 10 + (byte)(nextNumber - 48) + 27);

			return pairNumber;
		}

		/// <summary>
		/// Sums the data bytes and returns what is needed to reach the next multiple of 127. A sum
		/// of 300 leaves 46 and returns 81; a sum divisible by 127 returns 0.
		/// </summary>
		private byte ComputeChecksum(byte[] asciiValues)
		{
			int sum = 0;

			for (int i = 0; i < asciiValues.Length; i++)
			{
				sum += asciiValues[i];
			}

			if (sum % 127 != 0)
				return (byte)(127 - sum % 127);

			return 0;
		}
		#endregion

	}
}
