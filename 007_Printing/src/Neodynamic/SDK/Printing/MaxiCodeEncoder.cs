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
			digitCodes=@"00010210111220212230";
			// Each character is read as three-character slices at fixed offsets, so its length and
			// order must not change.
			textCodes = @"000001002010011012020021022100101102110111112120121122200201202210211212220221" +
				@"023030031032033103113123130131132133203213223230231232233303313323330331332333" +
				@"222300301302310311312320321322003013";
			codewords = new string[64] {
									 @"000",
									 @"001",
									 @"002",
									 @"003",
									 @"010",
									 @"011",
									 @"012",
									 @"013",
									 @"020",
									 @"021",
									 @"022",
									 @"023",
									 @"030",
									 @"031",
									 @"032",
									 @"033",
									 @"100",
									 @"101",
									 @"102",
									 @"103",
									 @"110",
									 @"111",
									 @"112",
									 @"113",
									 @"120",
									 @"121",
									 @"122",
									 @"123",
									 @"130",
									 @"131",
									 @"132",
									 @"133",
									 @"200",
									 @"201",
									 @"202",
									 @"203",
									 @"210",
									 @"211",
									 @"212",
									 @"213",
									 @"220",
									 @"221",
									 @"222",
									 @"223",
									 @"230",
									 @"231",
									 @"232",
									 @"233",
									 @"300",
									 @"301",
									 @"302",
									 @"303",
									 @"310",
									 @"311",
									 @"312",
									 @"313",
									 @"320",
									 @"321",
									 @"322",
									 @"323",
									 @"330",
									 @"331",
									 @"332",
									 @"333"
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
				// bars and 62 pads it to 30, with tracker bars.
				if( CarrierInformation.Year == 59)
				{

					while( Temp < 16)
					{
						Temp++;
						SecondaryMessage += @"3";
					}
				}
				else if( CarrierInformation.Year == 62)
				{
					while( Temp < 30)
					{
						Temp++;
						SecondaryMessage += @"3";
					}
				}	
			
				Remainder = PrimaryMessage + SecondaryMessage;
			
				// The text is padded to a whole number of three-character groups, since each group
				// becomes one codeword.
				while( Remainder.Length % 3 != 0)
				{
					Remainder += @"3";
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

				// The same start and stop bars are used at both ends.
				return MaxiCodeConstants.c_MaxiCodeStart + Remainder + ec32bits + MaxiCodeConstants.c_MaxiCodeStart;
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
