using System;
using System.Text;

namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// Encodes data for MaxiCode symbols
	/// </summary>
	sealed class MaxiCodeEncoder
	{
		/// <summary>
		/// Error correction multiplication table
		/// </summary>
		private static int[,] productTable;
		private static int[] generatorCoefficients;
		private static string digitCodes;
		private static string textCodes;
		
		private static string[] codewords;
		
		private static bool tablesReady;

		/// <summary>
		/// Every table is static and shared by all callers and threads; Encode keeps its data
		/// buffer in locals.
		/// </summary>
		static MaxiCodeEncoder()
		{
			productTable = new int[64, 64];
			generatorCoefficients = new int[ 5];
			digitCodes=@"10011100100101110010110100101111001011010010110011010010" +
				@"11010011000110101100100111001110010011011010110100110110" +
				@"11010010110110011011010111001010110100101101100110110100" +
				@"11001101100101110011010010111001010011010110010110100110" +
				@"11011100100110011010010110110010011010111001010010110100" +
				@"11011000110101001100100110001110001011001011011001101001" +
				@"11001001011100100100101100100111001011011001011011001101" +
				@"11011011001010011010010111000110101100100111001110010011" +
				@"10010111001011010010110101100101011010010110101100100101" +
				@"10111001010010110100101111001010110100101101100010101011" +
				@"11001100100101011010011001010010110010011000110110010101" +
				@"11011001101101001100100101100111010010110101100100101011" +
				@"10010011011010110100101101100110010110100110011010010110" +
				@"10110100110110011011010111001010010110101100100111001010" +
				@"11010001110101001010010100101001010010111001010011001101" +
				@"11011001100110011011010111001010011010110100101011001011" +
				@"10010111010010110100101011011001010010101011010010101101" +
				@"10101101101101100110101010110011010001100101011010110010" +
				@"11001010010110101100100101011001011010100111001010011000" +
				@"11011100101001101010010110101101010011000101100110110011" +
				@"11001101100101100110110100110010110100101100101111001010" +
				@"11001010111001010010101100101011010101011001011010101001" +
				@"11010011100101001100101101101001011011001010101011010011" +
				@"11001110100101101100101100101101101100101011011101010010" +
				@"11011101101001011100110110011011010101100101011010110010" +
				@"11010010110100110001110110010101010110100101101100100011" +
				@"10010110110111010010100100101101100101011010110110100100" +
				@"11001011010101010100101101100100101111010111101110100110" +
				@"10110110110110010101100101101100100110110101101110100100" +
				@"11010101100100101101100100101101101101001101101100100110" +
				@"10010111001101001101100100110110100101101101001110100100" +
				@"11010101101100010110110100101101101011000111010011001001" +
				@"10011010111000101100100111001101101011000111011011001001" +
				@"10110010110100110110100100101101010110011011010100100110" +
				@"11001101100101100110100111001101010101011101011001011000" +
				@"10110110111010010101100101101011000100011101011010101000" +
				@"11010011011100100101110101101101111001010110101100100101" +
				@"11010101101101111001011001010110011010011101011010100100" +
				@"11010010110010110110111010101010110101101101110100100100" +
				@"11011100110101100110011101010001100101011011111010010001" +
				@"11010010100110001110010101010100101101000110011010110011" +
				@"10011100101001100110110101101100010100011001001010101010" +
				@"11001010100110110100100110010011101000100110101101011000" +
				@"10110001110100101011011011100100110101111010010101101001" +
				@"11010101101010101010110101101101011101010101011010100110" +
				@"11001101100101101011001110010001011011100101011100101000" +
				@"11010011001110100010011101101011011011010101001110011000" +
				@"10011000101100101001101101100110110100110101001101011010" +
				@"11010110101110110110110110111100011001100100010110110011" +
				@"11001001010110101110100101101010010100110110010101101010" +
				@"11011010110000110001101110010011011110100100011010111011" +
				@"10110101101110110110001001011110110101111100010101101010" +
				@"10110100110100101101101010011001101100110100110100100101" +
				@"11001110101011101100110111010011101101001100110101011100" +
				@"10011000101110110101010101001100011001011110010100110110" +
				@"10110110010110010110101101110010100011100111100110110101" +
				@"10110101100101111100100111001010011111011011101000100100" +
				@"11010010101110101100110101001010100111001010100101101000" +
				@"10010001110110010001100101001011101011010100100101101000" +
				@"10110110110110110110011011000101001011001011001010110110" +
				@"10110110101100011100100011010111100101010110101100100100" +
				@"11001100101101010101110111100010010101001001010110110110" +
				@"10010010101101110110101100011001100111001100101011001010" +
				@"11010011101101010101111010101010101010100011001100101100" +
				@"11011000100101101001111010010101100110001011001011011010" +
				@"11001010110010100100101101001100110110100101101010010110" +
				@"10010111001100111000110110100101101100110010100010101010" +
				@"10110110101100101010111100011110010001001011010101001000" +
				@"11010011001001101110100110101100010100101101010110100110" +
				@"10010100101111010100100101101010101011100110010100101100" +
				@"10110101110110010001010110110001010110110011011010110110" +
				@"10110100100110111110100100100111100100110110110100101011" +
				@"11011101101001000100100100011111001011001101000010101011" +
				@"10010100110110010101100010101101001101100111001010010110" +
				@"10010111010100100101010111100011001011100011010010101010" +
				@"11011101100101001101110100100010101011011111011010011110" +
				@"10110110011110110011100011010110100101100100011100111101" +
				@"11011010111000110011010110010101000101000111001010011100" +
				@"10010111100001110100100110101011000101000100011011101100" +
				@"10101000101000101001110101001101110110010100101000101000" +
				@"10110101110101101100101100110100011110010001010001110000" +
				@"10010001101110101111110001111100011110100101000011011101" +
				@"11011001100010110101010101001000100100110100101010100000" +
				@"10100101111000100010110100101000100000010110101010010011" +
				@"10100101101111110000100101010100101010011000111111011011" +
				@"11011110101100101001111110111100110000100000101010001111" +
				@"10011001110000110001110100111111101011100010100110010011" +
				@"11001100101100111100100010101001011110100110100100000100" +
				@"10010001100111111101110100110101100011111000111111111100" +
				@"10001010101001010011100101101101101110110010101010101100" +
				@"11000010000010101111010011110001110110110110010001011000" +
				@"11010101000101110100111010100110110010100110010010110011" +
				@"10011000101100110110111010110110100110001110100100101110" +
				@"10101110101001100101101011100011111100110011100101100100" +
				@"11010101000110000000011110101001011101111101011001000000" +
				@"11011110010100100111011010100100110101101101101011101000" +
				@"10100101111001100101111010111101111100111110101010101000" +
				@"10000000100000100000001011101000101100100101010100100110" +
				@"11010011000111000100001011101010000001101110110010100010" +
				@"10101100101101000101110010000011111001001000111010001000" +
				@"10001101011000110010101010010110001101001101000000110001" +
				@"11101111000110010100111111011000110010110110101011011100" +
				@"10110101001110011010111111011110011010100110010010100010" +
				@"10010100110011110011110011010011011111111001100010001110" +
				@"11001001000000010110110111110110100110000011101000100111" +
				@"11001101011111010100000110011100001110011011011001001000" +
				@"10000010000100110100110001011100000000000001000110000111" +
				@"11010011101100011111000100101000010101100110100010111011" +
				@"11000000110001011010101110000000100110101011001001000000" +
				@"10011101011001111100101100011100000010110100101110110111" +
				@"10001000100011010111100000100001001000111111100000011000" +
				@"11100011100110011100100100011111110110010011100100110000" +
				@"10101001111110100000101011000100101101110000001110110011" +
				@"10000110100101100011100011110010001101000110000101001101" +
				@"11011001000110110001101100101110110000010011100101000101" +
				@"11011011000110111110011111001111101011000100010011001011" +
				@"10110110011111100011111100010100101011110000100110000010" +
				@"10010110000001110100001010110000010010010110011110100001" +
				@"11011000010011111001010100011100001101011010000000110100" +
				@"10111111100011101110110111110111110101000011010111100010" +
				@"11000000010000100110111110100000000010111111101111100011" +
				@"11001001110100110010000010110010111010001001101001110000" +
				@"10011110101010100101100011110100111111011011101111111111" +
				@"11100010100100101010101111010110000100100100110001010110" +
				@"11010100101010101010101110011110011111110111000000000000" +
				@"11011100100000010111100110111110101101011101101100110110" +
				@"10111110101011111101110010010110010100010011101100111110" +
				@"11000000111001100111000010001110010101001010011000010101" +
				@"11001100100011110000100111110000001011111101101011011010" +
				@"10011000100100101100101111100110000001100110100000011001" +
				@"11111111110011111101110011110011100000101111101100110101" +
				@"11011000100101101000101111110011000000001000111011001101" +
				@"11100111111010010011000111100100001011100010100110010110";
			// Each character is read as three-character slices at fixed offsets, so its length and
			// order must not change.
			textCodes = @"000001002010011012020021022100101102110111112120121122200201202210211212220221" +
				@"023030031032033103113123130131132133203213223230231232233303313323330331332333" +
				@"222300301302310311312320321322003013";
			codewords = new string[64] {
									 @"100",
									 @"101",
									 @"110",
									 @"000",
									 @"001",
									 @"010",
									 @"011",
									 @"100",
									 @"101",
									 @"110",
									 @"111",
									 @"101",
									 @"110",
									 @"011",
									 @"100",
									 @"111",
									 @"000",
									 @"001",
									 @"001",
									 @"010",
									 @"111",
									 @"000",
									 @"010",
									 @"011",
									 @"000",
									 @"011",
									 @"100",
									 @"101",
									 @"111",
									 @"000",
									 @"110",
									 @"001",
									 @"010",
									 @"000",
									 @"001",
									 @"101",
									 @"111",
									 @"010",
									 @"011",
									 @"110",
									 @"100",
									 @"011",
									 @"100",
									 @"111",
									 @"000",
									 @"001",
									 @"010",
									 @"010",
									 @"011",
									 @"100",
									 @"111",
									 @"101",
									 @"110",
									 @"000",
									 @"101",
									 @"110",
									 @"011",
									 @"100",
									 @"000",
									 @"001",
									 @"101",
									 @"111",
									 @"010",
									 @"011"
								 };
			tablesReady = false;
		}

		/// <summary>
		/// Fills the error correction multiplication table
		/// </summary>
		private static void BuildTables()
		{
			int i, j, Index, next;
			// Products above 63 are reduced by XOR with 0x43, which keeps every value within 0 to
			// 63.
			int Reverse = 0x43;
			int size = 64;
			
			// The tables are built only once; the tablesReady flag stops this from running again.
			if (!tablesReady)
			{
				for (i = 0; i < size; i++)
				{
					productTable[0, i] = 0;
					productTable[1, i] = i;
				}
				Index = 1;
				// Each pass fills the row for twice the previous element by doubling the row
				// before it, so the row order depends on this doubling chain.
				for (i = 0; i < size; i++)
				{
					next = Index * 2;
					if (next >= size)
						next ^= Reverse;
					for (j = 0; j < size; j++)
					{
						productTable[next, j] = productTable[Index, j] * 2;
						if (productTable[next, j] >= size)
							productTable[next, j] ^= Reverse;
					}
					Index = next;
				}
				// The five generator coefficients index rows of the product table in
				// ComputeErrorCorrection.
				generatorCoefficients[0] = 0x30;
				generatorCoefficients[1] = 0x11;
				generatorCoefficients[2] = 0x1D;
				generatorCoefficients[3] = 0x1E;
				generatorCoefficients[4] = 0x01;
				
				tablesReady = true;
			}
		}

		/// <summary>
		/// Encodes the secondary message text.
		/// Letters, digits, space and '#' have their own codes; all other characters use the space code.
		/// </summary>
		/// <param name="value">Code to encode</param>
		/// <returns>Encoded data</returns>
		private static string EncodeText( string value)
		{
			StringBuilder Result = new StringBuilder();
			byte Temp;
			int Index = 0;

			for( int i = 0; i < value.Length; i++)
			{
				Temp = (byte)value[i];
				// Uppercase letters start at slice 0, lowercase at 78, and digits at 156. Example:
				// 'C' gives 6 and '2' gives 162.
				if ( Temp > 64 && Temp < 91)
					Index = ( Temp - 65) * 3; //A-Z
				else if ( Temp > 96 && Temp < 123)
					Index = ( Temp - 97) * 3 + 78; //a-z
				else if ( Temp > 47 && Temp < 58)
					Index = (Temp - 48) * 3 + 156; //0-9
				else if ( Temp == 32)
					Index = textCodes.Length - 6; //Space
				else if ( Temp == 35)
					Index = textCodes.Length - 3; //Pound
				else 
					Index = textCodes.Length - 6;
				
				Result.Append( textCodes, Index, 3);
			}
			
			return Result.ToString();
		}

		/// <summary>
		/// Converts 4 codewords to print data
		/// </summary>
		/// <param name="datarow">4 codewords</param>
		/// <returns>Print data</returns>
		private static string CodewordsToText(int[] datarow)
		{
			StringBuilder Result = new StringBuilder();
			for( int i = 0; i < 4; i++)
			{
				Result.Append(codewords[datarow[i]]);
				continue;
			}

			return Result.ToString();
		}

		/// <summary>
		/// Changes printable codewords back into binary code words
		/// </summary>
		/// <param name="strdata">encoded barcode</param>
		/// <param name="barray">returns binary code</param>
		private static void TextToCodewords( string strdata, ref int[] barray)
		{
			int length = strdata.Length / 3;
			string codeword;
			// A group matching none of the 64 codewords leaves 0 in that buffer slot.
			for ( int i = 1; i <= length; i++)
			{
				codeword = strdata.Substring((i - 1) * 3, 3);
				barray[i - 1] = 0;
				for (int j = 0; j < 64; j++)
				{
					if( codewords[j] == codeword)
					{
						barray[i - 1] = j;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Encodes each digit as a two character block
		/// </summary>
		/// <param name="strdata">digits to encode</param>
		/// <returns></returns>
		private static string EncodeDigits( string strdata)
		{
			StringBuilder Result = new StringBuilder();
			int Index;
			int i = 0;
			while( i < strdata.Length)
			{
				// Throws on a non-digit; the exception becomes a BarcodeException 12000 in Encode.
				Index = int.Parse(strdata[i].ToString()) * 2;
				Result.Append(digitCodes, Index, 2);
				i++;
			}

			return Result.ToString();
		}

		/// <summary>
		/// Main entry point to create a MaxiCode Matrix
		/// </summary>
		/// <param name="strData">data to encode</param>
		/// <param name="printdata">returns the error correction codewords</param>
		/// <returns>Bar code data</returns>
		public static string Encode( string strData, out string printdata)
		{
			string PrimaryMessage, SecondaryMessage, Remainder;
			DateParts CarrierInformation = default(DateParts);

			try
			{
				//do this so you only do it once
				BuildTables();
				// Input needs at least ten characters: two for the mode and eight for the class.
				string strMode = strData.Substring(0, 2);
				string strclass = strData.Substring(2, 8);
				Remainder = string.Empty;

				//set Parameterts by mode
				switch( strMode)
				{ 
					case MaxiCodeConstants.c_ModeStructuredAlphaNumericUsingUPSMethodOfCarrierSpecification:
						CarrierInformation.Day = 5;
						CarrierInformation.Month = 16;
						CarrierInformation.Year = 59;
						
						try
						{
							// Substring throws when the input is shorter than the requested
							// length, so the catch takes whatever is left.
							Remainder = strData.Substring(10, 5);
						}
						catch
						{
							Remainder = strData.Substring(10);
						}
						break;
					
					case MaxiCodeConstants.c_ModeStructuredCarrierMessageUsingNumericalZipCode:
					case MaxiCodeConstants.c_ModeStructuredCarrierMessageUsingNumericalZipCodeExtended:
						CarrierInformation.Day = 10;
						CarrierInformation.Month = 31;
						CarrierInformation.Year = 62;
						
						try
						{
							Remainder = strData.Substring(10, 10);
						}
						catch
						{
							Remainder = strData.Substring(10);
						}
						break;
					
					
					default: //Standard symbol
						CarrierInformation.Day = 0;
						CarrierInformation.Month = 0;
						CarrierInformation.Year = 11;
						break;
				};

				CarrierInformation.Separator = 'C';

				PrimaryMessage = EncodeDigits( strMode) + EncodeDigits( strclass);

				SecondaryMessage = string.Empty;
				if( Remainder != null && Remainder.Length > 0)
				{
					SecondaryMessage = EncodeText( Remainder);
				}

				int Temp = SecondaryMessage.Length;

				// The Year field only marks the mode here: 59 pads the secondary text to 16
				// characters and 62 pads it to 30.
				if( CarrierInformation.Year == 59)
				{

					while( Temp < 16)
					{
						Temp++;
						SecondaryMessage += @" ";
					}
				}
				else if( CarrierInformation.Year == 62)
				{
					while( Temp < 30)
					{
						Temp++;
						SecondaryMessage += @" ";
					}
				}	
			
				Remainder = PrimaryMessage + SecondaryMessage;
			
				// The text is padded to a whole number of three-character groups, since each group
				// becomes one codeword.
				while( Remainder.Length % 3 != 0)
				{
					Remainder += @" ";
				}

				//change 3 char packets to binary for reed solomon
				int codewordCount = Remainder.Length / 3;
				// The data buffer holds at most 100 codewords; longer input makes TextToCodewords go
				// out of range.
				int[] dataCodewords = new int[100];
				TextToCodewords( Remainder, ref dataCodewords);

				int[] datarow = new int[4];
			
				//generate reed solomon code words
				ComputeErrorCorrection( codewordCount, ref dataCodewords, ref datarow);

				printdata = datarow[0].ToString() + "," + datarow[1].ToString() + "," + datarow[2].ToString() + "," + datarow[3].ToString();
				//convert binary code words to printable
				string ec32bits = CodewordsToText( datarow); //add 4 codes

				// The same start character is used at both ends.
				return ( char)MaxiCodeConstants.c_MaxiCodeStart + Remainder + ec32bits + ( char)MaxiCodeConstants.c_MaxiCodeStart;
			}
			catch (Exception e)
			{
				throw new BarcodeException(12000, BarcodeException.Errors[12000] + "," + e.Message);
			}

		}

		/// <summary>
		/// This function will perform the Reed Solomon generation
		/// This function requires the data as 6bit representations
		/// </summary>
		/// <param name="x">number of incoming codewords</param>
		/// <param name="a">incoming data stream - this data must by 6bit data</param>
		/// <param name="b">returned data as 6 bit representions</param>
		private static void ComputeErrorCorrection( int x, ref int[] a, ref int[] b)
		{
			int y, z, i;
			// The working array has room for only 31 entries, so more than 27 data codewords would
			// overflow it.
			int[] c = new int[31];

			y = x + 4; //number of codewords including 4 of reserved space

			//clear reserved codeword space
			c[0] = 0;
			c[1] = 0;
			c[2] = 0;
			c[3] = 0;

			//copy encoded codeword data after the reserved space
			for ( i = 4; i <= y - 1; i++)
			{
				// The data is copied in reverse after the four reserved slots, so the newest
				// codeword is at the low end.
				c[i] = a[y - 1 - i];
			}

			//make the word into a polynomial using exclusive or
			for ( i = x - 1; i >= 0; i--)
			{
				for ( z = 0; z <= 4; z++) //for all elements of EC Table 1-5
				{
					// This divides by the generator polynomial, leaving a remainder of four
					// codewords in c[0] to c[3].
					c[i + z] ^= productTable[generatorCoefficients[z], c[i + 4]];
				}
			}

			//move the first 4 codewords into array b
			for ( i = 0; i <= 3; i++)
			{
				// The remainder is reversed into b to match the data order.
				b[i] = c[3 - i];
			}
		}
	}
}
