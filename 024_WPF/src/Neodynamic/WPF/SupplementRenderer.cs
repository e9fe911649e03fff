/*
 * Draws the two- or five-digit add-on symbols that sit next to an EAN or UPC barcode and computes
 * GTIN check digits. The constructor sets defaults and fills the digit pattern and parity tables,
 * which Render then reads for each digit. Render picks a parity sequence from the data, draws a
 * start pattern, then each digit's even or odd bar pattern with separator patterns between digits.
 * While drawing, it changes the inherited X position, alternate bar height and bar gap, and it
 * restores the bar height and bar gap before returning.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Neodynamic.WPF
{
	/// <summary>
	/// Specifies the additional barcode that can be used to encode extra data next to the main
	/// EAN / UPC barcode.
	/// </summary>
	public enum Supplement
	{
		/// <summary>
		/// Adds no supplemental symbol
		/// </summary>
		None,
		/// <summary>
		/// Add an EAN-2 supplement
		/// </summary>
		Digits2,
		/// <summary>
		/// Add an EAN-5 supplement
		/// </summary>
		Digits5
	}

	/// <summary>
	/// This class is the base class for those barcodes that have supplements:
	///  EAN8 and UPCA.
	/// </summary>
	internal class SupplementRenderer : BarcodeSymbology
	{
		//constructors
		public SupplementRenderer()
		{
			// These defaults apply until a caller uses the one-argument setters; InitializeTables
			// must run here because Render looks up every digit in its tables.
			this.supplementType = Neodynamic.WPF.Supplement.None;
			this.leadingMargin = 0.1;
			this.characterGap = 0.15;
			this.value = string.Empty;
			this.showText = false;
			this.InitializeTables();
		}


		private Supplement supplementType;

		public Supplement SupplementType()
		{
			return this.supplementType;
		}

		public void SupplementType(Supplement type)
		{
			this.supplementType = type;
		}


		private double leadingMargin;

		public double LeadingMargin()
		{
			return this.leadingMargin;
		}

		public void LeadingMargin(double margin)
		{
			this.leadingMargin = margin;
		}


		private double characterGap;

		public double CharacterGap()
		{
			return this.characterGap;
		}

		public void CharacterGap(double gap)
		{
			this.characterGap = gap;
		}


		private string value;
	

		public string Value()
		{
			return this.value;
		}

		public void Value(string data)
		{
			this.value = data;
		}

		private bool showText;

		public bool ShowText()
		{
			return this.showText;
		}

		public void ShowText(bool show)
		{
			this.showText = show;
		}

		/// <summary>
		/// When true, Render widens or narrows the bar gap for digits 1, 2, 7 and 8, with the sign
		/// of the change depending on the digit's parity.
		/// </summary>
		private bool useAlternateParity;

		public virtual bool UseAlternateParity()
		{
			return this.useAlternateParity;
		}

		public virtual void UseAlternateParity(bool use)
		{
			this.useAlternateParity = use;
		}

		
		internal static bool IsParityA(char digit)
		{
			// Returns true only for the digits '1' and '2'; any other character, including
			// non-digits, gives false.
			bool result = false;
			
			if (digit == '1')
			{
				result = true;
			}
			else
			{
				result = (digit == '2');
			}

			return result;
		}

		internal static bool IsParityB(char digit)
		{
			// Returns true only for the digits '7' and '8'.
			bool result = false;
			if (digit == '7')
			{
				result = true;
			}
			else
			{
				result = digit == '8';
			}

			return result;
		}

		public bool Inverted()
		{
			return inverted;
		}

		public void Inverted(bool invert)
		{
			inverted = invert;
		}

		private bool inverted;

		/// <summary>
		/// Static method to calculate the GTIN-13 check digit based on given general data string.
		/// </summary>
		public static int ComputeCheckDigit(string data)
		{
			// Weights digits from the right: the rightmost and every second digit leftward get
			// weight 3, the others weight 1. Example "12": oddSum = 2, evenSum = 1, 2*3 + 1 = 7,
			// so the check digit is 10 - 7 = 3.
			int i, checkDigit;

			int evenSum = 0;
			int oddSum = 0;

			bool odd = true;
			for (i = data.Length - 1; i >= 0; i--)
			{
				if (odd)
				{
					oddSum += Convert.ToInt32(data[i].ToString(), CultureInfo.InvariantCulture);
				}
				else
				{
					evenSum += Convert.ToInt32(data[i].ToString(), CultureInfo.InvariantCulture);
				}

				odd = !odd;
			}

			checkDigit = (oddSum * 3 + evenSum) % 10;
			// A sum ending in 0 gives check digit 0 rather than 10, so the result is always in
			// 0..9.
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}

			return checkDigit;
		}

	

		/// <summary>
		/// Draws the bars for the specified supplement.
		/// </summary>
		/// <param name="data">The supplement digits.</param>
		public void Render(string data)
		{
			// Empty or null data returns before anything changes, so the X position and bar
			// heights are left as they were.
			if (data == null || data.Length == 0 || data == string.Empty)
			{
				return;
			}

			// Shrink compensation is one thirteenth of the module width, e.g. a width of 0.26
			// gives 0.02, added to or taken from the bar gap for selected digits.
			double shrink = this.GetModuleWidth() / 13.0;
			int number;
			int position;
			string parity;
			string pattern = string.Empty;

			double barGap = this.GetBarGap();

			//apply x and y space
			this.SetXPosition(this.GetXPosition() + characterGap);

			// The character gap is applied first, so the recorded left margin is where the
			// supplement itself starts.
			double startX = this.GetXPosition();
			EnsureElements().SetLeftMargin(startX);
			// Saved so the shortened height set below lasts only for this call and is put back at
			// the end.
			double savedBarHeight = this.GetAltBarHeight();


			//apply x space
			double margin;

			// A negative leading margin is clamped to 0, so bars are never made taller than the
			// base height.
			margin = this.LeadingMargin() > 0 ? this.LeadingMargin() : 0;

			if (this.GetShowBorder())
			{
				this.SetAltBarHeight(this.GetAltBarHeight() - margin);
			}
			else
			{
				this.SetAltBarHeight(this.GetBarHeight() - margin);
			}


			if (this.supplementType == Supplement.Digits2)
			{
				try
				{
					// Data that does not parse falls back to 0 and so takes the remainder-0 parity
					// sequence.
					number = Int32.Parse(data, CultureInfo.InvariantCulture);
				}
				catch
				{
					number = 0;
				}

				parity = StringTable.GetCachedString(-809531438);
				// The value modulo 4 chooses among four parity strings; e.g. "34" gives 34 % 4 = 2
				// and the third string. Each character of the chosen string decides whether the
				// matching digit uses the even or odd pattern.
				if (number % 4 == 1)
				{
					parity = StringTable.GetCachedString(-809531431);
				}
				if (number % 4 == 2)
				{
					parity = StringTable.GetCachedString(-809531488);
				}
				if (number % 4 == 3)
				{
					parity = StringTable.GetCachedString(-809531473);
				}

				this.AddPattern(StringTable.GetCachedString(-809522527), StringTable.GetCachedString(-809529990), this.GetAltBarHeight(), margin);
				//first digit 
				if (parity[0] == 'E')
				{
					if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[0]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap + shrink);							
					}
					else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[0]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap -shrink);							
					}
				
					// The pattern tables are keyed by the digit character itself, not by its
					// numeric value.
					pattern = (string)evenPatterns[data[0]];						
				}
				else
				{
					if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[0]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap - shrink);							
					}
					else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[0]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap + shrink);							
					}
				
					pattern = (string)oddPatterns[data[0]];
				}
			
				// The bar gap is restored right after each digit is drawn, so the shrink
				// adjustments never build up from one digit to the next.
				this.AddPattern(pattern, StringTable.GetCachedString(-809518658), this.GetAltBarHeight(), margin);
				//revert to original value
				this.SetBarGap(barGap);


				//guard
				this.AddPattern(StringTable.GetCachedString(-809533308), StringTable.GetCachedString(-809531466), this.GetAltBarHeight(), margin);

				//second char 
				if (parity[1] == 'E')
				{
					if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[1]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap + shrink);							
					}
					else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[1]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap -shrink);							
					}
				
					pattern = (string)evenPatterns[data[1]];						
				}
				else
				{
					if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[1]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap - shrink);							
					}
					else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[1]) && this.UseAlternateParity())
					{
						//adjust for shrink compensation
						this.SetBarGap(barGap + shrink);						
					}
				
					pattern = (string)oddPatterns[data[1]];
				}
			
				this.AddPattern(pattern, StringTable.GetCachedString(-809518658), this.GetAltBarHeight(), margin);
				//revert to original value
				this.SetBarGap(barGap);
			}
			else
			{
				//Supplements.Digits5
				bool odd = true;

				// This path runs for every type other than Digits2 and indexes five characters, so
				// data must hold at least five digits.
				int oddSum = 0;
				int evenSum = 0;

				for (number = data.Length - 1; number >= 0; number--)
				{
					if (odd)
					{
						oddSum += Convert.ToInt32(data[number].ToString(), CultureInfo.InvariantCulture);
					}
					else
					{
						evenSum += Convert.ToInt32(data[number].ToString(), CultureInfo.InvariantCulture);
					}

					odd = !odd;
				}

				// Digits in odd places from the right are weighted 3 and the others 9, and only
				// the last digit of the total is used. Example "52495": oddSum = 5+4+5 = 14,
				// evenSum = 9+2 = 11, 42 + 99 = 141, so parityPatterns[1] is used.
				string weighted = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
				// The last digit is always 0..9, which matches the ten entries of parityPatterns.
				string digitParity = this.parityPatterns[Convert.ToInt32(weighted.Substring(weighted.Length - 1, 1), CultureInfo.InvariantCulture)];


				this.AddPattern(StringTable.GetCachedString(-809522527), StringTable.GetCachedString(-809529990), this.GetAltBarHeight(), margin);
				for (position = 0; position < 5; position++)
				{
					// The parity character at the digit's position chooses the even table for 'E'
					// and the odd table for anything else.
					if (digitParity[position] == 'E')
					{
						if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[position]) && this.UseAlternateParity())
						{
							//adjust for shrink compensation
							this.SetBarGap(barGap + shrink);							
						}
						else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[position]) && this.UseAlternateParity())
						{
							//adjust for shrink compensation
							this.SetBarGap(barGap - shrink);							
						}
				
						pattern = (string)evenPatterns[data[position]];						
					}
					else
					{
						if(Neodynamic.WPF.SupplementRenderer.IsParityA(data[position]) && this.UseAlternateParity())
						{
							//adjust for shrink compensation
							this.SetBarGap(barGap - shrink);							
						}
						else if(Neodynamic.WPF.SupplementRenderer.IsParityB(data[position]) && this.UseAlternateParity())
						{
							//adjust for shrink compensation
							this.SetBarGap(barGap + shrink);							
						}
				
						pattern = (string)oddPatterns[data[position]];
					}
							
					this.AddPattern(pattern, StringTable.GetCachedString(-809518658), this.GetAltBarHeight(), margin);
					//revert to original value
					this.SetBarGap(barGap);

					// Separators go only between digits, giving four for five digits and none
					// after the last one.
					if (position < 4)//guard
					{
						this.AddPattern(StringTable.GetCachedString(-809533308), StringTable.GetCachedString(-809531466), this.GetAltBarHeight(), margin);
					}
				}			
			}
		
			EnsureElements().SetTopMargin(GetXPosition());
			// Puts back the alternate bar height saved at the start, undoing the margin reduction
			// made for the supplement.
			SetAltBarHeight(savedBarHeight);
		}


		/// <summary>
		/// Maps each digit character '0' to '9' to the bar pattern used when its parity character
		/// is 'E'.
		/// </summary>
		protected System.Collections.Hashtable evenPatterns;
		/// <summary>
		/// Maps each digit character '0' to '9' to the bar pattern used when its parity character
		/// is not 'E'.
		/// </summary>
		protected System.Collections.Hashtable oddPatterns;
		/// <summary>
		/// Holds ten parity strings indexed by the last digit of the five-digit weighted sum;
		/// Render reads the first five characters of the chosen string.
		/// </summary>
		protected string[] parityPatterns;

		///<summary>
		/// initializes tables
		/// </summary>
		private void InitializeTables()
		{
			// Both tables are rebuilt on each call, and Hashtable.Add throws on a duplicate key,
			// so each digit must appear once per table.
			evenPatterns = new System.Collections.Hashtable();
			evenPatterns.Add('0', StringTable.GetCachedString(-809533414));
			evenPatterns.Add('1', StringTable.GetCachedString(-809533209));
			evenPatterns.Add('2', StringTable.GetCachedString(-809533204));
			evenPatterns.Add('3', StringTable.GetCachedString(-809533191));
			evenPatterns.Add('4', StringTable.GetCachedString(-809533242));
			evenPatterns.Add('5', StringTable.GetCachedString(-809533229));
			evenPatterns.Add('6', StringTable.GetCachedString(-809533224));
			evenPatterns.Add('7', StringTable.GetCachedString(-809533275));
			evenPatterns.Add('8', StringTable.GetCachedString(-809533262));
			evenPatterns.Add('9', StringTable.GetCachedString(-809533249));

			oddPatterns = new System.Collections.Hashtable();
			oddPatterns.Add('0', StringTable.GetCachedString(-809519100));
			oddPatterns.Add('1', StringTable.GetCachedString(-809519087));
			oddPatterns.Add('2', StringTable.GetCachedString(-809519074));
			oddPatterns.Add('3', StringTable.GetCachedString(-809518869));
			oddPatterns.Add('4', StringTable.GetCachedString(-809518864));
			oddPatterns.Add('5', StringTable.GetCachedString(-809518851));
			oddPatterns.Add('6', StringTable.GetCachedString(-809518902));
			oddPatterns.Add('7', StringTable.GetCachedString(-809533440));
			oddPatterns.Add('8', StringTable.GetCachedString(-809533427));
			oddPatterns.Add('9', StringTable.GetCachedString(-809518889));

			parityPatterns = new string[]{StringTable.GetCachedString(-809531459), StringTable.GetCachedString(-809531511), StringTable.GetCachedString(-809531499), StringTable.GetCachedString(-809531807), StringTable.GetCachedString(-809531795), StringTable.GetCachedString(-809531783), StringTable.GetCachedString(-809531835), StringTable.GetCachedString(-809531823), StringTable.GetCachedString(-809531811), StringTable.GetCachedString(-809531863)};
		}
	}
}
