/*
 * Draws digit-only text from per-digit patterns stored in a Hashtable. Validate rejects empty text
 * and text that fails ValidationPattern, runs base validation, then calls RenderDigits.
 * RenderDigits adds a start pattern, then each digit's pattern with every pattern character
 * followed by a fixed element, an optional check digit from ComputeCheckDigit, and a stop pattern.
 * Finally it sets the display text.
 */
using System;
using System.Globalization;
using System.Collections;

namespace Neodynamic.SDK.Barcode
{
	internal class DigitPatternBarcode : BarcodeBase
	{
		//variables...
		protected Hashtable DigitPatterns;

		//fixed variables...
        public static string ValidationPattern = ResourceStrings.bqj(-1709367399); 

		/// <summary>Fills the digit patterns, which every 2 of 5 encoder draws from.</summary>
		public DigitPatternBarcode()
		{
			InitializeDigitPatterns();
		}

		//methods...
		internal override void Validate()
		{
			if (GetText() == null || GetText().Length == 0)
				throw new BarcodeException(BarcodeError.InputDataCanNotBeEqualToNullOrNothingOrEmpty);

			if (BarcodeBase.IsMatchPattern(GetText(), ValidationPattern) == false)
				throw new BarcodeException(BarcodeError.DataCanNotContainsInvalidCharacter);

			// Digits are drawn only after base validation succeeds.
			base.Validate();
			RenderDigits();
			
		}

		
		/// <summary>
		/// Scans right to left and weights the rightmost digit and every second one after it by 3,
		/// the rest by 1. The result is the amount needed to reach the next multiple of 10. For
		/// "123" this is (3 + 1) * 3 + 2 = 14, so 14 % 10 = 4 and the check digit is 6. Any
		/// failure, including a non-digit in int.Parse or empty text, is rethrown as
		/// ChecksumCanNotBeCalculated.
		/// </summary>
		public int ComputeCheckDigit()
		{
			try
			{
				if (GetText() != null && GetText().Length > 0)
				{
					int intSum = 0, intOddPositionRes = 0;
					bool doAdd = true;
				
					for (int i = GetText().Length - 1; i >= 0; i--)
					{
						if (doAdd)
							intOddPositionRes += int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
						else
							intSum += int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

						doAdd = !doAdd;
				
					}
					int checkDigit = (((intOddPositionRes * 3) + (intSum)) % 10);
					if (checkDigit != 0)
						checkDigit = 10 - checkDigit;

					return checkDigit;
				}
				else
				{
					throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);
				}
			}
			catch
			{
				throw new BarcodeException(BarcodeError.ChecksumCanNotBeCalculated);
			}
		}

		protected virtual void RenderDigits()
		{

			
			AddPattern(ResourceStrings.bqj(-1709374037), ResourceStrings.bqj(-1709359626));			

			int i, j;
			string v;

			for (i = 0; i < GetText().Length; i++)
			{
				//get coded string from hashtable
				v = (string)DigitPatterns[GetText()[i]];
				// Each character of the digit's pattern becomes its own element and is followed by
				// a fixed second element.
				for (j = 0; j < v.Length; j++)
				{
					AddPattern(v[j].ToString(CultureInfo.InvariantCulture), ResourceStrings.bqj(-1709359654));
					AddPattern(ResourceStrings.bqj(-1709359715),  ResourceStrings.bqj(-1709368872));
				}
			}

			//check digit
			if (GetShowText() == true)
			{
				try
				{
					// ComputeCheckDigit returns 0–9, so its string is one character, and char keys
					// match the table's keys.
					char c = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
					v = (string)DigitPatterns[c];
					for (j = 0; j < v.Length; j++)
					{
						AddPattern(v[j].ToString(CultureInfo.InvariantCulture), ResourceStrings.bqj(-1709359654));
						AddPattern(ResourceStrings.bqj(-1709359715), ResourceStrings.bqj(-1709368872));
					}
					//set the value for displaying in human readable form
					SetTag(c);
				}
				catch(Exception err)
				{
					throw err;
				}
			}

			AddPattern(ResourceStrings.bqj(-1709361814), ResourceStrings.bqj(-1709361806));
			
			//show human readable text
			if (GetDisplayCode())
			{
				// The check digit appears in the text only when it was drawn (ShowText) and
				// DisplayChecksum is also on.
				if (GetShowText() == true && GetDisplayChecksum() == true)						//Checksum enabled and displayed in human readable
					SetResult(GetText() + GetTag());
				else
					SetResult(GetText());
			}

		}

		/// <summary>
		/// This virtual method is called from the constructor, so an override runs before any
		/// derived constructor body has set that class's state. The keys are chars, so a lookup
		/// with a string key finds nothing.
		/// </summary>
		protected virtual void InitializeDigitPatterns()
		{
			//initializing the hashtable with the character encodings
			DigitPatterns = new Hashtable();
			DigitPatterns.Add('0', ResourceStrings.bqj(-1709362554)); 
			DigitPatterns.Add('1', ResourceStrings.bqj(-1709361814)); 
            DigitPatterns.Add('2', ResourceStrings.bqj(-1709361834)); 
            DigitPatterns.Add('3', ResourceStrings.bqj(-1709361854)); 
            DigitPatterns.Add('4', ResourceStrings.bqj(-1709361842)); 
            DigitPatterns.Add('5', ResourceStrings.bqj(-1709361862)); 
            DigitPatterns.Add('6', ResourceStrings.bqj(-1709361882)); 
            DigitPatterns.Add('7', ResourceStrings.bqj(-1709361902)); 
            DigitPatterns.Add('8', ResourceStrings.bqj(-1709361890));
            DigitPatterns.Add('9', ResourceStrings.bqj(-1709374056)); 

		}
	}

}
