using System;
using System.Text.RegularExpressions;
using System.Text;

namespace Neodynamic.Silverlight {

	//Common Telepen Encoder
	sealed class TelepenBarcode : BarcodeBase {

		TelepenEncoding encoding;

		byte[] dataArr;
		byte[] telepenData;

		public TelepenBarcode () {
		}

		private static Int32[] TelepenBitPatterns = 
		{   
	    61166, 48058, 58298, 44782, 60346, 47342, 35054, 43962, 
		60986, 47854, 58094, 44602, 60142, 41530, 35386, 43758,
		61114, 48014, 58254, 44730, 60302, 47290, 35002, 43918,
		59534, 47802, 58042, 43150, 60090, 41614, 35470, 43706,
		61154, 48046, 58286, 44770, 60334, 47330, 35042, 43950,
		60974, 47842, 58082, 44590, 60130, 41518, 35374, 43746,
		61102, 47650, 57890, 44718, 59938, 47278, 34990, 43554,
		59554, 47790, 58030, 43170, 60078, 41634, 35490, 43694, 
		61162, 48056, 58296, 44778, 60344, 47338, 35050, 43960, 
		60984, 47850, 58090, 44600, 60138, 41528, 35384, 43754, 
		61112, 48010, 58250, 44728, 60298, 47288, 35000, 43914, 
		59530, 47800, 58040, 43146, 60088, 41610, 35466, 43704, 
		61064, 48042, 58282, 44680, 60330, 47240, 34952, 43946, 
		60970, 47752, 57992, 44586, 60040, 41514, 35370, 43656, 
		61098, 47656, 57896, 44714, 59944, 47274, 34986, 43560, 
		59560, 47786, 58026, 43176, 60074, 41640, 35496
	}; 

		//Telepen constants
		private static string TelepenRegExNumeric = StringTable.Get(1554879668);
		private static string TelepenRegExASCII = StringTable.Get(1554882830);

		public override string Code () {
			return base.Code();
		}

		public override void Code (string value) {
			if (EncodingMode () == TelepenEncoding.Numeric) {
				if (value.Length % 2 != 0) {
					// An odd digit count gets a one-character prefix so that BuildData can always
					// read the digits in pairs.
					base.Code(StringTable.Get(1554889394) + value);
				} else {
					base.Code(value);
				}
			} else {

				base.Code(value);
			}
		}

		public TelepenEncoding EncodingMode () {
			return encoding;
		}

		public void EncodingMode (TelepenEncoding value) {
			encoding = value;
		}

		internal override void BuildBarcode () {
			if (Code() == null || Code().Length == 0) {
				throw new ArgumentException(StringTable.Get(1554885917));
			}

			if (!IsValid (Code())) {
				throw new ArgumentException(StringTable.Get(1554886000));
			}

			base.BuildBarcode ();

			RenderBits ();
		}

		public bool IsValid (string value) {
			if (encoding == TelepenEncoding.Ascii) {
				return Regex.IsMatch(value, TelepenRegExASCII);
			} else {
				return Regex.IsMatch(value, TelepenRegExNumeric);
			}
		}

		protected void RenderBits () {
			string barcodeStr;

			BuildData();

			for (int i = 0; i < telepenData.Length; i++)
			{
				byte b = telepenData[i];

				// The pattern table has 127 entries (indices 0 to 126), so a value of 127 has no
				// pattern and is left out of the bars.
				if (b != 127)
				{
					// input valid bytes
					barcodeStr = ToBinaryString(TelepenBarcode.TelepenBitPatterns[b]);

					for (int j = 0; j < barcodeStr.Length; j++)
					{
						this.AddBar(barcodeStr[j] == '1', this.ModuleWidth());
					}
				}
			}
	
			// Draw text
			if (DisplayCode())
			{
				//Barcode text
				this.SetDisplayText(Code());
			}
		}

		/// <summary>
		/// Builds the bytes to encode, including start, checksum and stop characters
		/// </summary>
		private void BuildData() {
			// if ASCII take the bytes of the text
			if (encoding == TelepenEncoding.Ascii) {
				// In ASCII mode each byte indexes TelepenBitPatterns directly, so every byte must
				// be below 127.
				dataArr = Encoding.UTF8.GetBytes(Code());
			} else {
				dataArr = new byte[Code().Length / 2];
				int j = 0;
				for (int i = 0; i < Code().Length; i = i + 2) {
					// Each digit pair becomes one symbol, so "1234" encodes as two bytes.
					dataArr[j] = DigitPairToByte(Code()[i], Code()[i+1]);
					j++;
				}
			}

			if (this.AddChecksum()) {
				byte checksumValue = ComputeChecksum(dataArr);
				// Layout is start at index 0, data from 1 to n, checksum at n+1 and stop last.
				telepenData = new byte[dataArr.Length + 3]; //barcode data + front and end chars + checksum
				telepenData[telepenData.Length - 2] = checksumValue;
			} else {
				telepenData = new byte[dataArr.Length + 2]; // barcode data + start and end chars
			}

			// Fixed start and stop values; the data copy below fills only the slots between them
			// and the checksum.
			telepenData [0] = 95;
			telepenData[telepenData.Length - 1] = 122;

			for (int i = 0; i < dataArr.Length; i++)
			{
				telepenData[i + 1] = dataArr[i];
			}
		}

		/// <summary>
		/// Converts value to binary string
		/// </summary>
		/// <param name="value">Value to convert</param>
		/// <returns>String of binary values</returns>
		private string ToBinaryString(int value) {
			string compareStr = Convert.ToString (value, 2);
			// Every pattern is drawn as exactly 16 modules, so short binary strings need leading
			// zeros.
			return compareStr.PadLeft (16, '0');
		}

		/// <summary>
		/// Gets the value of a pair of digits for Numeric
		/// </summary>
		private byte DigitPairToByte(char high, char low) {
			// Maps "00".."99" to 27..126. For example "42" gives 4*10+2+27 = 69.
			return (byte)(((byte)high - 48) * 10 + ((byte)low - 48) + 27);
		}

		/// <summary>
		/// Computes the checksum of the byte array
		/// </summary>
		/// <param name="data">Byte array</param>
		/// <returns>byte value of the checksum</returns>
		private byte ComputeChecksum(byte[] data) {
			int total = 0;
			int i;
			for (i = 0; i < data.Length; i++)
			{
				total += data[i];
			}

			// The check value makes the byte total plus checksum a multiple of 127. A total of 300
			// gives 300 % 127 = 46, so the check is 127 - 46 = 81.
			int checksum1 = total % 127;

			if (checksum1 != 0)
			{
				checksum1 = 127 - (total % 127);
				return Convert.ToByte(checksum1);
			}
			else
			{
				return Convert.ToByte(0);
			}
		}
	}	
}
