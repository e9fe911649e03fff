/*
 * Turns the text into Code 128 bar patterns. Validate rejects empty text and text that fails the
 * regex for the chosen code set, runs base validation, then calls RenderBars. For a fixed set A, B
 * or C, RenderBars adds a start pattern, one pattern per character (or per digit pair in C), the
 * check symbol from ComputeCheckSymbol and a stop pattern. For Auto, the symbol values are built
 * in Auto, which switches between sets as the text demands. If the first character is 201, 202 or
 * 203, the work goes instead to EncodeAutoFNCCode, which follows those switch characters. All
 * paths read the tables that the constructor fills through InitializeTables.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;

namespace Neodynamic.SDK.Barcode
{
	internal partial class Code128Encoder : BarcodeBase
	{
		//variables...
		private static string elementStyle = ResourceStrings.bqj(-1709359626);
		private static string patternA = ResourceStrings.bqj(-1709361694); //normal expression for data only with code128A
		private static string patternB = ResourceStrings.bqj(-1709361713); //normal expression for data only with code128B
		private static string patternC = ResourceStrings.bqj(-1709361764); //normal expression for data only with code128C
		private static string patternAuto = ResourceStrings.bqj(-1709362060); //normal expression for data only with code128Auto
		
		/// <summary>
		/// Bar patterns indexed by symbol value; the three set tables are searched with IndexOf,
		/// and the index found is the symbol value used here.
		/// </summary>
		private string[] barPatterns;
		private int[] codeSetAValues;
		private int[] codeSetBValues;
		private int[] codeSetCValues;
		private Code128 codeSet;

		public Code128Encoder() : base()
		{
			// The tables must exist before any encoding runs; the default set is Auto and text
			// display is on.
			InitializeTables();
			codeSet = Code128.Auto;
			SetShowText(true);
		}

		public Code128 GetCodeSet()
		{
			return codeSet;
		}

		public void SetCodeSet(Code128 value)
		{
			codeSet = value;
		}

		internal override void Validate()
		{

			// This check must come before MatchesSetPattern, because Regex.IsMatch throws on a
			// null string.
			if (GetText() == null || GetText().Length == 0)
				throw new BarcodeException(BarcodeError.InputDataCanNotBeEqualToNullOrNothingOrEmpty);

			if (!MatchesSetPattern(GetText()))
				throw new BarcodeException(BarcodeError.DataCanNotContainsInvalidCharacter);

			base.Validate();
			// Bars are drawn only after base validation succeeds.
			RenderBars();

		}

		public bool MatchesSetPattern(string strData)
		{
			string strRegExp = string.Empty;
			
			// A codeSet outside these four cases leaves the pattern empty, and an empty regex
			// matches any string.
			switch (codeSet)
			{
				case Code128.Auto:
					strRegExp = patternAuto;
					break;
				case Code128.A:
					strRegExp = patternA;
					break;
				case Code128.B:
					strRegExp = patternB;
					break;
				case Code128.C:
					strRegExp = patternC;
					break;
			}
			
			// A new Regex is built on every call.
			Regex checker = new Regex(strRegExp);
			return checker.IsMatch(strData);
		}

		/// <summary>
		/// Starts from the start-symbol value (103, 104 or 105 for A, B or C) and adds each symbol
		/// index times its 1-based position, then takes the sum mod 103. For example, set B with
		/// indices 33 and 34 gives 104 + 33 + 68 = 205, and 205 % 103 = 102. The result is the
		/// table entry at that index, not the index. Auto is not handled here, because Auto
		/// computes its own check value.
		/// </summary>
		public int ComputeCheckSymbol()
		{
			int intRes, i, intIndex = 0,intSum = 0;
			int[] array = new int[0];
			switch (codeSet)
			{
				case Code128.A:
					intSum = 103;
					array = codeSetAValues;
					break;
				case Code128.B:
					intSum = 104;
					array = codeSetBValues;
					break;
				case Code128.C:
					intSum = 105;
					array = codeSetCValues;
					break;

			}


			if (GetText() != null && GetText().Length > 0)
			{
				int mult = 1;
				int asciiValue = 0;

				for (i = 0; i < GetText().Length; i++)
				{
					if (codeSet == Code128.C)
					{
						// In set C the ++i consumes the second digit of a pair, so "1234" yields
						// 12 and 34 at weights 1 and 2; with an odd length the last digit is
						// parsed alone.
						string tmpStr = GetText()[i].ToString(CultureInfo.InvariantCulture);
						if (++i < GetText().Length)
							tmpStr += GetText()[i].ToString(CultureInfo.InvariantCulture);

						asciiValue = int.Parse(tmpStr);
						intIndex = BarcodeBase.IndexOf(array, asciiValue);
						if (intIndex != -1)
							intSum += (intIndex * mult);
						else
							throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);

					}
					else
					{
						asciiValue = GetText()[i];
						intIndex = BarcodeBase.IndexOf(array, asciiValue);
						if (intIndex != -1)
							intSum += (intIndex * mult);
						else
							throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);
					}
					// mult counts symbols, not characters, so pairs in set C advance it once.
					mult++;
				}
				int pos = intSum % 103;
				try
				{
					// Any bad position ends as ChecksumCanNotBeCalculated rather than
					// IndexOutOfRangeException.
					intRes = array[pos];
				}
				catch
				{
					throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);
				}
			}
			else
			{
				throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);
			}
			return intRes;
		}

		//methods...
		protected virtual void RenderBars()
		{
			//prepare the array that contains the integer value of the characters to write 
			if (codeSet == Code128.Auto)
			{
				Auto();
			}
			else
			{
				int[] array = new int[0];

				switch (codeSet)
				{
					case Code128.A:
						array = codeSetAValues;
						AddPattern(ResourceStrings.bqj(-1709362687), elementStyle);
						break;
					case Code128.B:
						array = codeSetBValues;
						AddPattern(ResourceStrings.bqj(-1709362674), elementStyle);
						break;
					case Code128.C:
						array = codeSetCValues;
						AddPattern(ResourceStrings.bqj(-1709362437), elementStyle);
						break;
				}

				// intIndex is never updated in the C branch, so the test there always passes and
				// the pair value itself selects the bar pattern.
				int intIndex = 0;
				int i, asciiValue;
				for (i = 0; i < GetText().Length; i++)
				{
					if (codeSet == Code128.C)
					{
						string tmpStr = GetText()[i].ToString(CultureInfo.InvariantCulture);
						if(++i < GetText().Length)
							tmpStr += GetText()[i].ToString(CultureInfo.InvariantCulture);

						asciiValue = int.Parse(tmpStr);
						if (intIndex != -1)
							AddPattern(barPatterns[asciiValue], elementStyle);
					}
					else
					{
						asciiValue = GetText()[i];
						intIndex = BarcodeBase.IndexOf(array, asciiValue);
						// A character not found in the set's table adds no bars.
						if (intIndex != -1)
							AddPattern(barPatterns[intIndex], elementStyle);
					}
				}

				try
				{
					// ComputeCheckSymbol returns a table entry, so IndexOf maps it back to the
					// symbol index before the pattern lookup.
					int chkSum = ComputeCheckSymbol();
					intIndex = BarcodeBase.IndexOf(array, chkSum);
					if (intIndex != -1)
						AddPattern(barPatterns[intIndex], elementStyle);

					// The stop pattern uses its own element style, unlike the start and data
					// patterns.
					AddPattern(ResourceStrings.bqj(-1709362456), ResourceStrings.bqj(-1709359739));
				}
				catch(Exception err)
				{
					throw err;
				}
			}


			// The human-readable text leaves out the code points 201–203 (set-switch markers for
			// EncodeAutoFNCCode) and 300–303.
			if (GetDisplayCode())
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for(int i = 0; i < GetText().Length; i++)
				{
					int charValue = GetText()[i];
					if (charValue != 201 && charValue != 202 && charValue != 203 &&
						charValue != 300 && charValue != 301 && charValue != 302 && charValue != 303)
						sb.Append(GetText()[i]);
				}
				SetResult(sb.ToString());
			}
		}

		/// <summary>
		/// Counts the consecutive ASCII digits from index onward and stops at the first non-digit.
		/// It returns 0 when the character at index is not a digit or index is past the end; for
		/// example, "12a" from 0 gives 2.
		/// </summary>
		private int GetNumbersCount(int index)
		{

			int count = 0;	
			
			for (; index < GetText().Length; index++)
			{
				
				switch(GetText()[index])
				{
					case '0':
						break;
					case '1':
						break;
					case '2':
						break;
					case '3':
						break;
					case '4':
						break;
					case '5':
						break;
					case '6':
						break;
					case '7':
						break;
					case '8':
						break;
					case '9':
						break;

					default:
						return count;

				}

				count += 1;
	
			}
			
			return count;
		
		}

		private void Auto()
		{
			// Validate has already rejected empty text, so index 0 exists.
			int asciiValue = GetText()[0];

			if (asciiValue == 201 ||
				asciiValue == 202 ||
				asciiValue == 203)
			{
				EncodeAutoFNCCode();
				return;
			}

			List<int> tmpValueIndexesList = new List<int>();

			int i = 0, tmpValueIndexesListCount = 0;

			char activeCharset = 'B';
			int intSum = 104;
			int tmpCount = GetNumbersCount(0);
			
			// Starts in set C when the whole text is two digits or when at least four digits lead.
			// An odd run drops its last digit, which is encoded later: with "12345X" the count of
			// 5 becomes 4, so the pairs 12 and 34 are added and i becomes 4.
			if ((GetText().Length == 2 && tmpCount >= 2) || tmpCount >= 4) 
			{
				activeCharset = 'C';
				intSum = 105;

				if (tmpCount % 2 != 0)
					tmpCount--;

				for (int i2 = 0; i2 < tmpCount; i2 += 2)
				{
					asciiValue = int.Parse(GetText()[i2].ToString(CultureInfo.InvariantCulture) + GetText()[i2 + 1].ToString(CultureInfo.InvariantCulture));
					tmpValueIndexesList.Add(asciiValue);
				}

				i += tmpCount;
			}
			else if (asciiValue < 32)
			{
				activeCharset = 'A';
				intSum = 103;
				// The list holds symbol values; the patterns and the checksum are produced from it
				// after the loop.
				tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetAValues, asciiValue));
				i++;
			}
			else
			{
				activeCharset = 'B';
				intSum = 104;
				tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetBValues, asciiValue));
				i++;
			}

			switch(activeCharset)
			{
				case 'A':
					AddPattern(ResourceStrings.bqj(-1709362687), elementStyle);
					break;
				case 'B':
					AddPattern(ResourceStrings.bqj(-1709362674), elementStyle);
					break;
				case 'C':
					AddPattern(ResourceStrings.bqj(-1709362437), elementStyle);
					break;
			}

			// On each pass in A or B the code either moves a run of four or more digits into set
			// C, encodes one character in the current set, or adds a switch symbol and encodes
			// that character in the other set. The values 99, 100 and 101 are the switch symbols
			// to C, B and A.
			while (i < GetText().Length)
			{

				if (activeCharset == 'A')
				{

					tmpCount = GetNumbersCount(i);
					// Set A covers codes 0–95 plus the special range 300–303.
					bool inCharsetA = GetText()[i] >= (char)0 && GetText()[i] <= (char)95 || 
											GetText()[i] >= (char)300 && GetText()[i] <= (char)303;
					

					if (tmpCount >= 4)
					{
						
						// With an odd run the first digit is encoded in the current set, so the
						// digits left for C form whole pairs: five digits give one A or B symbol,
						// then CODE C, then two pairs.
						if (tmpCount % 2 != 0)
						{
							tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetAValues, GetText()[i]));
							tmpCount--;
							i++;
						}

						activeCharset = 'C';
						tmpValueIndexesList.Add(99);
						for (int i2 = i; i2 < i + tmpCount; i2 += 2)
						{
							asciiValue = int.Parse(GetText()[i2].ToString(CultureInfo.InvariantCulture) +
								GetText()[i2 + 1].ToString(CultureInfo.InvariantCulture));
							tmpValueIndexesList.Add(asciiValue);
						}

						i += tmpCount;
					}
					else if (inCharsetA) //check code in charset A
					{
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetAValues, GetText()[i]));
						i++;
					}
					else
					{
						activeCharset = 'B';
						tmpValueIndexesList.Add(100);
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetBValues, GetText()[i]));
						i++;
					}
				}
				else if (activeCharset == 'B')
				{
					
					tmpCount = GetNumbersCount(i);
					// Set B covers codes 32–127 plus 300–303.
					bool inCharsetB = GetText()[i] >= (char)32 && GetText()[i] <= (char)127 || 
												GetText()[i] >= (char)300 && GetText()[i] <= (char)303;

					if (tmpCount >= 4)
					{
						
						if (tmpCount % 2 != 0)
						{
							tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetBValues, GetText()[i]));
							tmpCount--;
							i++;
						}

						activeCharset = 'C';
						tmpValueIndexesList.Add(99);
						for (int i2 = i; i2 < i + tmpCount; i2 += 2)
						{
							asciiValue = int.Parse(GetText()[i2].ToString(CultureInfo.InvariantCulture) +
								GetText()[i2 + 1].ToString(CultureInfo.InvariantCulture));
							tmpValueIndexesList.Add(asciiValue);
						}

						i += tmpCount;
					}
					else if (inCharsetB) //check code in charset B
					{
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetBValues, GetText()[i]));
						i++;
					}
					else
					{
						activeCharset = 'A';
						tmpValueIndexesList.Add(101);
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetAValues, GetText()[i]));
						i++;
					}

				}
				else if (activeCharset == 'C')
				{
					// The C branch only adds a switch symbol and moves i by nothing; the next pass
					// encodes the character in the new set. A control character below 32 leads to
					// A, anything else to B.
					tmpCount = GetNumbersCount(i);
					// GetText().Length < i + 1 can never be true while i < GetText().Length, so a single
					// leftover digit always switches to set B.
					if (tmpCount == 1)
					{
						if (GetText().Length < i + 1)
						{
							if (GetText()[i + 1] <= 31)
							{
								activeCharset = 'A';
								tmpValueIndexesList.Add(101);
							}
							else
							{
								activeCharset = 'B';
								tmpValueIndexesList.Add(100);
							}
						}
						else 
						{
							activeCharset = 'B';
							tmpValueIndexesList.Add(100);
						}
					}
					else if (GetText()[i] <= 31)
					{
						activeCharset = 'A';
						tmpValueIndexesList.Add(101);
					}
					else
					{
						activeCharset = 'B';
						tmpValueIndexesList.Add(100);
					}
				}

			}

			// Each value is weighted by its 1-based position and added to the start value; the sum
			// mod 103 is used directly as the check pattern's index. For example, start B (104)
			// with values [33, 34] gives 205, and index 102.
			tmpValueIndexesListCount = tmpValueIndexesList.Count;
			int[] values = tmpValueIndexesList.ToArray();
			for (i = 0; i < tmpValueIndexesListCount; i++)
			{
				AddPattern(barPatterns[values[i]], elementStyle);
				intSum += (values[i] * (i + 1));
			}

			int pos = intSum % 103;
			AddPattern(barPatterns[pos], elementStyle);
			AddPattern(ResourceStrings.bqj(-1709362456), ResourceStrings.bqj(-1709359739));

		}

		/// <summary>
		/// The first character chooses the start set (201 for A, 202 for B, 203 for C). Later 201,
		/// 202 and 203 add the switch symbols 101, 100 and 99. Codes of 300 or more are looked up
		/// in the current set's table. Other characters are encoded one at a time in A or B, or as
		/// a two-digit pair in C.
		/// </summary>
		private void EncodeAutoFNCCode()
		{

			char activeCharset = 'A';
			int value = 0, tmpValueIndexesListCount = 0;
			int intSum = 103, asciiValue = 0;
			
			asciiValue = GetText()[0];

			if (asciiValue == 201)
			{
				activeCharset = 'A';
				intSum = 103;
			}

			if (asciiValue == 202)
			{
				activeCharset = 'B';
				intSum = 104;
			}

			if (asciiValue == 203)
			{
				activeCharset = 'C';
				intSum = 105;
			}

			switch (activeCharset)
			{
				case 'A':
					AddPattern(ResourceStrings.bqj(-1709362687), elementStyle);
					break;
				case 'B':
					AddPattern(ResourceStrings.bqj(-1709362674), elementStyle);
					break;
				case 'C':
					AddPattern(ResourceStrings.bqj(-1709362437), elementStyle);
					break;
			}

			ArrayList tmpValueIndexesList = new ArrayList();
			
			for (int i = 1; i < GetText().Length; i++)
			{

				asciiValue = GetText()[i];
				
				if (asciiValue == 201)
				{
					activeCharset = 'A';
					tmpValueIndexesList.Add(101);
				}
				else if (asciiValue == 202)
				{
					activeCharset = 'B';
					tmpValueIndexesList.Add(100);
				}
				else if (asciiValue == 203)
				{
					activeCharset = 'C';
					tmpValueIndexesList.Add(99);
				}
				else if (asciiValue >= 300)
				{
					if (activeCharset == 'C')
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetCValues, asciiValue));
					else if (activeCharset == 'A')
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetAValues, asciiValue));
					else if (activeCharset == 'B')
						tmpValueIndexesList.Add(BarcodeBase.IndexOf(codeSetBValues, asciiValue));
				}
				else
				{
					if (activeCharset == 'C')
					{
						// In set C the following character is read as the second digit, and the
						// extra i++ skips it.
						value = int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture) + GetText()[i + 1].ToString(CultureInfo.InvariantCulture));
						tmpValueIndexesList.Add(value);
						i++;
					}
					else if (activeCharset == 'A')
					{
						value = BarcodeBase.IndexOf(codeSetAValues, asciiValue);
						tmpValueIndexesList.Add(value);
					}
					else if (activeCharset == 'B')
					{
						value = BarcodeBase.IndexOf(codeSetBValues, asciiValue);
						tmpValueIndexesList.Add(value);
					}
				}

			}

			tmpValueIndexesListCount = tmpValueIndexesList.Count;
			// ToArray(typeof(int)) returns an Array that is cast to int[] for indexing.
			int[] arr = (int[])tmpValueIndexesList.ToArray(typeof(int));
			for (int i = 0; i < tmpValueIndexesListCount; i++)
			{
				AddPattern(barPatterns[arr[i]], elementStyle);
				intSum += (arr[i] * (i + 1));
			}

			// As in Auto, the sum mod 103 is used directly as the index of the check pattern.
			int pos = intSum % 103;
			AddPattern(barPatterns[pos], elementStyle);
			AddPattern(ResourceStrings.bqj(-1709362456), ResourceStrings.bqj(-1709359739));
		}
	}

}
