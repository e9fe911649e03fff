/*
 * Encodes data as a Code 128 symbol. BuildGeometry rejects empty data (10000) and data that fails
 * the selected code set's regex (11000), then calls BuildSymbols. In Auto mode, BuildSymbols hands
 * the work to EncodeAuto. Otherwise it emits a start pattern, one pattern per character or digit
 * pair, a checksum symbol and a stop pattern. Every symbol index selects a string in
 * symbolPatterns, which AddPattern draws. Characters 201–203 act as code-set markers. These and
 * 300–303 are dropped from the human-readable text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal partial class Code128Symbol : BarcodeBase
	{
		/// <summary>
		/// Bar/space pattern strings indexed by symbol value. Every emitted symbol, including
		/// start, switch and checksum symbols, is looked up here by index.
		/// </summary>
		private string[] symbolPatterns;

		/// <summary>
		/// Character value for each symbol index in set A. FindIndex maps a character back to its
		/// index, and a result of -1 is treated as "not in this set".
		/// </summary>
		private int[] setAValues;

		private int[] setBValues;

		/// <summary>
		/// Numeric pair values for set C. ComputeChecksum looks pairs up here, while BuildSymbols
		/// uses the pair value itself as the pattern index.
		/// </summary>
		private int[] setCValues;

		private Code128 codeSet;

		/// <summary>
		/// Flags string passed with every data, start and checksum pattern. The stop pattern is
		/// given its own flags string instead.
		/// </summary>
		private static string barSpaceFlags = EmbeddedResourceStrings.GetString(821039360);

		private static string setAPattern = EmbeddedResourceStrings.GetString(821041428);

		private static string setBPattern = EmbeddedResourceStrings.GetString(821041465);

		private static string setCPattern = EmbeddedResourceStrings.GetString(821041514);

		private static string autoPattern = EmbeddedResourceStrings.GetString(821041282);

		/// <summary>
		/// The tables must be filled before anything is encoded. The defaults are automatic
		/// code-set selection with a checksum.
		/// </summary>
		public Code128Symbol()
		{
			this.InitializeTables();
			this.codeSet = Code128.Auto;
			this.SetIncludeChecksum(true);
		}

		public Code128 CodeSet()
		{
			return this.codeSet;
		}

		public void CodeSet(Code128 value)
		{
			this.codeSet = value;
		}

		internal override void BuildGeometry()
		{
			if (this.GetData() == null || this.GetData().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!this.MatchesCodeSet(this.GetData()))
			{
				throw new BarcodeException(11000);
			}
			base.BuildGeometry();
			this.BuildSymbols();
		}

		/// <summary>
		/// Picks the regex for the current code set. Regex.IsMatch succeeds on a match anywhere in
		/// the string unless the pattern itself is anchored.
		/// </summary>
		public bool MatchesCodeSet(string s)
		{
			string pattern = string.Empty;
			switch (this.codeSet)
			{
			case Code128.Auto:
				pattern = Code128Symbol.autoPattern;
				break;
			case Code128.A:
				pattern = Code128Symbol.setAPattern;
				break;
			case Code128.B:
				pattern = Code128Symbol.setBPattern;
				break;
			case Code128.C:
				pattern = Code128Symbol.setCPattern;
				break;
			}
			return Regex.IsMatch(s, pattern);
		}

		/// <summary>
		/// Weighted sum: starts at 103, 104 or 105 for set A, B or C, then adds each symbol index
		/// times its 1-based position, and takes the total mod 103. Example with indices 33 and 34
		/// in set B: 104 + 33×1 + 34×2 = 205, and 205 % 103 = 102. It returns the table value at
		/// that index, not the index itself. Empty data, an unknown character or an index outside
		/// the table throws 13000.
		/// </summary>
		public int ComputeChecksum()
		{
			if (this.GetData() != null && this.GetData().Length > 0)
			{
				int num = 0;
				int num2 = 0;
				int[] array = new int[0];
				switch (this.codeSet)
				{
				case Code128.A:
					num = 103;
					array = this.setAValues;
					break;
				case Code128.B:
					num = 104;
					array = this.setBValues;
					break;
				case Code128.C:
					num = 105;
					array = this.setCValues;
					break;
				}
				int i = 1;
				int num4 = 0;
				for (int j = 0; j < this.GetData().Length; j++)
				{
					if (this.codeSet == Code128.C)
					{
						// In set C, two characters are read as one decimal pair and j skips past
						// the second. An odd final digit is read alone, so "123" yields 12 and
						// then 3.
						char c = this.GetData()[j];
						string text = c.ToString(CultureInfo.InvariantCulture);
						j++;
						if (j < this.GetData().Length)
						{
							string text2 = text;
							c = this.GetData()[j];
							text = text2 + c.ToString(CultureInfo.InvariantCulture);
						}
						num4 = int.Parse(text);
						num2 = BarcodeBase.FindIndex(array, num4);
						if (num2 != -1)
						{
							num += num2 * i;
						}
						else
						{
							throw new BarcodeException(13000);
						}
					}
					else
					{
						num4 = this.GetData()[j];
						num2 = BarcodeBase.FindIndex(array, num4);
						if (num2 != -1)
						{
							num += num2 * i;
						}
						else
						{
							throw new BarcodeException(13000);
						}
					}
					i++;
				}
				int num5 = num % 103;
				try
				{
					return array[num5];
				}
				catch
				{
					throw new BarcodeException(13000);
				}
			}
			throw new BarcodeException(13000);
		}

		/// <summary>
		/// Start, data, checksum and stop are emitted in that order. The checksum value returned by
		/// ComputeChecksum is mapped back to its symbol index with FindIndex before drawing.
		/// </summary>
		protected virtual void BuildSymbols()
		{
			int num3 = 0;
			if (this.codeSet == Code128.Auto)
			{
				this.EncodeAuto();
			}
			else
			{
				int[] array = new int[0];
				switch (this.codeSet)
				{
				case Code128.A:
					array = this.setAValues;
					// The start symbol for the fixed set. The checksum seed in ComputeChecksum
					// must stay in step with this choice.
					this.AddPattern(EmbeddedResourceStrings.GetString(821042935), Code128Symbol.barSpaceFlags);
					break;
				case Code128.B:
					array = this.setBValues;
					this.AddPattern(EmbeddedResourceStrings.GetString(821042936), Code128Symbol.barSpaceFlags);
					break;
				case Code128.C:
					array = this.setCValues;
					this.AddPattern(EmbeddedResourceStrings.GetString(821042701), Code128Symbol.barSpaceFlags);
					break;
				}
				int num = 0;
				int num2 = 0;
				for (int i = 0; i < this.GetData().Length; i++)
				{
					if (this.codeSet == Code128.C)
					{
						string text = this.GetData()[i].ToString(CultureInfo.InvariantCulture);
						i++;
						if (i < this.GetData().Length)
						{
							text += this.GetData()[i].ToString(CultureInfo.InvariantCulture);
						}
						num2 = int.Parse(text);
						if (num != -1)
						{
							this.AddPattern(this.symbolPatterns[num2], Code128Symbol.barSpaceFlags);
						}
					}
					else
					{
						num2 = this.GetData()[i];
						num = BarcodeBase.FindIndex(array, num2);
						if (num != -1)
						{
							this.AddPattern(this.symbolPatterns[num], Code128Symbol.barSpaceFlags);
						}
					}
				}
				try
				{
					int num4 = this.ComputeChecksum();
					num = BarcodeBase.FindIndex(array, num4);
					if (num != -1)
					{
						this.AddPattern(this.symbolPatterns[num], Code128Symbol.barSpaceFlags);
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
				this.AddPattern(EmbeddedResourceStrings.GetString(821042718), EmbeddedResourceStrings.GetString(821039475));
			}
			// The encoded text keeps every character except the markers 201–203 and 300–303.
			if (this.GetIsValidated())
			{
				StringBuilder stringBuilder = new StringBuilder();
				num3 = 0;
				for (int k = 0; k < this.GetData().Length; k++)
				{
					num3 = this.GetData()[k];
					if (num3 != 201 && num3 != 202 && num3 != 203 && num3 != 300 && num3 != 301 && num3 != 302 && num3 != 303)
					{
						stringBuilder.Append(this.GetData()[k]);
					}
				}
				this.SetEncodedText(stringBuilder.ToString());
			}
		}

		/// <summary>
		/// Counts consecutive ASCII digits starting at pos and returns 0 when pos is at the end or
		/// on a non-digit. Example: "12AB" from position 0 gives 2.
		/// </summary>
		private int CountDigits(int pos)
		{
			int num = 0;
			while (pos < this.GetData().Length)
			{
				if (this.GetData()[pos] < '0' || this.GetData()[pos] > '9')
				{
					break;
				}
				num++;
				pos++;
			}
			return num;
		}

		/// <summary>
		/// Builds a list of symbol indices, switching code sets as the data requires, then draws
		/// them and appends a checksum computed from the same list. Data whose first character is a
		/// marker 201–203 is sent to EncodeWithCodeSetMarkers instead. Example: "12345678" starts
		/// in C with pairs 12, 34, 56, 78. The checksum is 105 + 12 + 68 + 168 + 312 = 665, and 665
		/// % 103 = 47.
		/// </summary>
		private void EncodeAuto()
		{
			int num = this.GetData()[0];
			if (num != 201 && num != 202 && num != 203)
			{
				List<int> list = new List<int>();
				int num2 = 0;
				char c = 'B';
				int num3 = 104;
				int num4 = this.CountDigits(0);
				// Set C is chosen only for exactly two digits, or for at least four leading
				// digits. Otherwise a control character below 32 selects A, and anything else
				// selects B.
				if ((this.GetData().Length == 2 && num4 == 2) || (this.GetData().Length >= 4 && num4 >= 4))
				{
					c = 'C';
					num3 = 105;
					// An odd digit run leaves its last digit for a later set, so "12345X" packs 12
					// and 34 in C.
					if (num4 % 2 != 0)
					{
						num4--;
					}
					for (int i = 0; i < num4; i += 2)
					{
						num = int.Parse(this.GetData()[i].ToString(CultureInfo.InvariantCulture) + this.GetData()[i + 1].ToString(CultureInfo.InvariantCulture));
						list.Add(num);
					}
					num2 += num4;
				}
				else if (num < 32)
				{
					// Values below 32 exist only in set A, so they force A as the start set.
					c = 'A';
					num3 = 103;
					list.Add(BarcodeBase.FindIndex(this.setAValues, num));
					num2++;
				}
				else
				{
					c = 'B';
					num3 = 104;
					list.Add(BarcodeBase.FindIndex(this.setBValues, num));
					num2++;
				}
				switch (c)
				{
				case 'A':
					this.AddPattern(EmbeddedResourceStrings.GetString(821042935), Code128Symbol.barSpaceFlags);
					break;
				case 'B':
					this.AddPattern(EmbeddedResourceStrings.GetString(821042936), Code128Symbol.barSpaceFlags);
					break;
				case 'C':
					this.AddPattern(EmbeddedResourceStrings.GetString(821042701), Code128Symbol.barSpaceFlags);
					break;
				}
				// num2 is the next unread position. Each pass either consumes characters in the
				// current set or emits a switch symbol.
				while (num2 < this.GetData().Length)
				{
					switch (c)
					{
					case 'A':
					{
						num4 = this.CountDigits(num2);
						// A run of four or more digits moves to set C. With an odd count, one
						// digit is first encoded in the current set so the remainder pairs evenly.
						if (num4 >= 4)
						{
							if (num4 % 2 != 0)
							{
								list.Add(BarcodeBase.FindIndex(this.setAValues, this.GetData()[num2]));
								num4--;
								num2++;
							}
							c = 'C';
							// Symbol 99 switches to C for the rest of the symbol, not just the
							// next character.
							list.Add(99);
							int num6 = num2;
							while (num6 < num2 + num4)
							{
								num = int.Parse(this.GetData()[num6].ToString(CultureInfo.InvariantCulture) + this.GetData()[num6 + 1].ToString(CultureInfo.InvariantCulture));
								list.Add(num);
								num6 += 2;
							}
							num2 += num4;
						}
						else if ((this.GetData()[num2] >= '\0' && this.GetData()[num2] <= '_') || (this.GetData()[num2] >= '\u012c' && this.GetData()[num2] <= '\u012f'))
						{
							list.Add(BarcodeBase.FindIndex(this.setAValues, this.GetData()[num2]));
							num2++;
						}
						else
						{
							c = 'B';
							// Symbol 100 switches to B permanently. It is used for characters
							// outside set A's ranges.
							list.Add(100);
							list.Add(BarcodeBase.FindIndex(this.setBValues, this.GetData()[num2]));
							num2++;
						}
						break;
					}
					case 'B':
					{
						num4 = this.CountDigits(num2);
						if (num4 >= 4)
						{
							if (num4 % 2 != 0)
							{
								list.Add(BarcodeBase.FindIndex(this.setBValues, this.GetData()[num2]));
								num4--;
								num2++;
							}
							c = 'C';
							list.Add(99);
							int num7 = num2;
							while (num7 < num2 + num4)
							{
								num = int.Parse(this.GetData()[num7].ToString(CultureInfo.InvariantCulture) + this.GetData()[num7 + 1].ToString(CultureInfo.InvariantCulture));
								list.Add(num);
								num7 += 2;
							}
							num2 += num4;
						}
						else if ((this.GetData()[num2] >= ' ' && this.GetData()[num2] <= '\u007f') || (this.GetData()[num2] >= '\u012c' && this.GetData()[num2] <= '\u012f'))
						{
							list.Add(BarcodeBase.FindIndex(this.setBValues, this.GetData()[num2]));
							num2++;
						}
						else
						{
							c = 'A';
							// Symbol 101 switches to A, for characters outside set B's printable
							// range and 300–303.
							list.Add(101);
							list.Add(BarcodeBase.FindIndex(this.setAValues, this.GetData()[num2]));
							num2++;
						}
						break;
					}
					case 'C':
					{
						// Set C always switches out here without consuming anything. It chooses A
						// when the next character is a control value up to 0x1F and B otherwise.
						num4 = this.CountDigits(num2);
						if (num4 == 1)
						{
							if (this.GetData().Length < num2 + 1)
							{
								if (this.GetData()[num2 + 1] <= '\u001f')
								{
									c = 'A';
									list.Add(101);
								}
								else
								{
									c = 'B';
									list.Add(100);
								}
							}
							else
							{
								c = 'B';
								list.Add(100);
							}
						}
						else if (this.GetData()[num2] <= '\u001f')
						{
							c = 'A';
							list.Add(101);
						}
						else
						{
							c = 'B';
							list.Add(100);
						}
						break;
					}
					}
				}
				int[] array = list.ToArray();
				// Emits each symbol in order and accumulates the checksum from the start value
				// num3, with 1-based positions. Switch symbols count like data symbols.
				for (int j = 0; j < array.Length; j++)
				{
					this.AddPattern(this.symbolPatterns[array[j]], Code128Symbol.barSpaceFlags);
					num3 += array[j] * (j + 1);
				}
				// The remainder is used directly as a symbol index, with no table lookup.
				int item = num3 % 103;
				this.AddPattern(this.symbolPatterns[item], Code128Symbol.barSpaceFlags);
				this.AddPattern(EmbeddedResourceStrings.GetString(821042718), EmbeddedResourceStrings.GetString(821039475));
			}
			else
			{
				this.EncodeWithCodeSetMarkers();
			}
		}

		/// <summary>
		/// Handles data that opens with a marker: 201, 202 or 203 selects start A, B or C, and any
		/// other value leaves the A defaults. Later markers emit switch symbols 101, 100 and 99.
		/// The checksum and stop pattern follow the same scheme as EncodeAuto.
		/// </summary>
		private void EncodeWithCodeSetMarkers()
		{
			char ch = 'A';
			int num = 103;
			int num2 = this.GetData()[0];
			if (num2 == 201)
			{
				ch = 'A';
				num = 103;
			}
			if (num2 == 202)
			{
				ch = 'B';
				num = 104;
			}
			if (num2 == 203)
			{
				ch = 'C';
				num = 105;
			}
			switch (ch)
			{
			case 'A':
				this.AddPattern(EmbeddedResourceStrings.GetString(821042935), Code128Symbol.barSpaceFlags);
				break;
			case 'B':
				this.AddPattern(EmbeddedResourceStrings.GetString(821042936), Code128Symbol.barSpaceFlags);
				break;
			case 'C':
				this.AddPattern(EmbeddedResourceStrings.GetString(821042701), Code128Symbol.barSpaceFlags);
				break;
			}
			ArrayList arrayList = new ArrayList();
			int num3 = 0;
			// Starts at 1 because the first character was used only to pick the start set.
			for (int i = 1; i < this.GetData().Length; i++)
			{
				num3 = this.GetData()[i];
				if (num3 == 201)
				{
					ch = 'A';
					arrayList.Add(101);
				}
				else if (num3 == 202)
				{
					ch = 'B';
					arrayList.Add(100);
				}
				else if (num3 == 203)
				{
					ch = 'C';
					arrayList.Add(99);
				}
				else if (num3 >= 300)
				{
					// Values 300 and above are looked up in the current set's table, including set
					// C.
					if (ch == 'C')
					{
						arrayList.Add(BarcodeBase.FindIndex(this.setCValues, num3));
					}
					else if (ch == 'A')
					{
						arrayList.Add(BarcodeBase.FindIndex(this.setAValues, num3));
					}
					else if (ch == 'B')
					{
						arrayList.Add(BarcodeBase.FindIndex(this.setBValues, num3));
					}
				}
				else if (ch == 'C')
				{
					// In set C, two characters are consumed as one decimal pair and the value is
					// stored as the index directly. A C segment therefore needs an even number of
					// digits.
					num2 = int.Parse(this.GetData()[i].ToString(CultureInfo.InvariantCulture) + this.GetData()[i + 1].ToString(CultureInfo.InvariantCulture));
					arrayList.Add(num2);
					i++;
				}
				else if (ch == 'A')
				{
					num2 = BarcodeBase.FindIndex(this.setAValues, num3);
					arrayList.Add(num2);
				}
				else if (ch == 'B')
				{
					num2 = BarcodeBase.FindIndex(this.setBValues, num3);
					arrayList.Add(num2);
				}
			}
			int[] array = (int[])arrayList.ToArray(typeof(int));
			for (int j = 0; j < array.Length; j++)
			{
				this.AddPattern(this.symbolPatterns[array[j]], Code128Symbol.barSpaceFlags);
				num += array[j] * (j + 1);
			}
			int item = num % 103;
			this.AddPattern(this.symbolPatterns[item], Code128Symbol.barSpaceFlags);
			this.AddPattern(EmbeddedResourceStrings.GetString(821042718), EmbeddedResourceStrings.GetString(821039475));
		}
	}
}
