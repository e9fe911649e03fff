/*
 * Table-driven base for symbols whose characters are looked up in charPatterns. Each pattern
 * character is added as an element, followed by a fixed pair, between start and stop patterns.
 * ResetElements validates the text, resets through the base class, then calls the virtual
 * EncodeDigits. The constructor calls the virtual InitPatterns, so subclasses can swap the table.
 * When GetInverted() is true, a mod-10 check digit is encoded as well and kept with SetTag for the
 * caption.
 */
namespace Neodynamic.WPF
{
	using System;
	using System.Collections;
	using System.Globalization;

	internal class TableBarcode : BarcodeSymbology
	{
		/// <summary>
		/// Keyed by char and filled by InitPatterns. A character without an entry yields null, and
		/// the encoding loop then fails.
		/// </summary>
		protected Hashtable charPatterns;
		public static String ValidPattern = StringTable.GetCachedString(-809532967);

		public TableBarcode()
		{
			InitPatterns();
		}

		internal override void ResetElements()
		{
			if (string.ReferenceEquals(GetText(), null) || GetText().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!BarcodeSymbology.MatchesPattern(GetText(), ValidPattern))
			{
				throw new BarcodeException(11000);
			}
			base.ResetElements();
			EncodeDigits();
		}
		
		/// <summary>
		/// Empty text, any non-digit character, or any other failure ends in BarcodeException
		/// 13000, because the catch rethrows every exception with that code.
		/// </summary>
		public int ComputeCheckDigit()
		{
			int evenSum = 0;
			int oddSum = 0;
			bool isOdd = true;
			try
			{
				if (GetText() != null && GetText().Length > 0)
				{
					// Weights are applied from the rightmost digit: that digit and every second
					// one to its left are weighted 3, and the others are weighted 1.
					for (int index = GetText().Length - 1; index >= 0; index--)
					{
						if (isOdd)
						{
							oddSum += int.Parse(GetText()[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
						}
						else
						{
							evenSum += int.Parse(GetText()[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
						}
						isOdd = !isOdd;
					}
					// For example, the text 12 gives an odd sum of 2 and an even sum of 1. That
					// makes (6 + 1) % 10 = 7, so the check digit is 3.
					int check = (oddSum * 3 + evenSum) % 10;
					if (check != 0)
					{
						check = 10 - check;
					}
					return check;
				}
				else
				{
					throw new BarcodeException(13000);
				}
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}

		protected virtual void EncodeDigits()
		{
			AddPattern(StringTable.GetCachedString(-809505800), StringTable.GetCachedString(-809524699));
			int position, element, index;
			String pattern;
			// Each pattern character is passed to AddPattern, and a fixed pair follows it.
			for (position = 0; position < GetText().Length; position++)
			{
				pattern = (string)charPatterns[GetText()[position]];
				for (element = 0; element < pattern.Length; element++)
				{
					AddPattern(pattern[element].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
					AddPattern(StringTable.GetCachedString(-809524530), StringTable.GetCachedString(-809530012));
				}
			}
			if (GetInverted())
			{
				try
				{
					// The check digit is turned back into a char so it can index charPatterns; for
					// example, 3 becomes '3'.
					char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
					String checkPattern = (string)charPatterns[checkChar];
					for (index = 0; index < checkPattern.Length; index++)
					{
						AddPattern(checkPattern[index].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
						AddPattern(StringTable.GetCachedString(-809524530), StringTable.GetCachedString(-809530012));
					}
					// The stored tag supplies the check character to the caption below.
					SetTag(checkChar);
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			AddPattern(StringTable.GetCachedString(-809518151), StringTable.GetCachedString(-809518175));
			if (GetRightAligned())
			{
				// The caption includes the check character only when both GetInverted() and
				// GetShowGuards() are true.
				if (GetInverted() && GetShowGuards())
				{
					SetCaption(GetText() + GetTag().ToString());
				}
				else
				{
					SetCaption(GetText());
				}
			}
		}
		/// <summary>
		/// Adds exactly one entry for each of the digits '0' to '9', so other characters have no
		/// pattern unless a subclass adds them.
		/// </summary>
		protected virtual void InitPatterns()
		{
			charPatterns = new Hashtable();
			charPatterns.Add('0', StringTable.GetCachedString(-809518123));
			charPatterns.Add('1', StringTable.GetCachedString(-809518151));
			charPatterns.Add('2', StringTable.GetCachedString(-809518203));
			charPatterns.Add('3', StringTable.GetCachedString(-809518191));
			charPatterns.Add('4', StringTable.GetCachedString(-809518179));
			charPatterns.Add('5', StringTable.GetCachedString(-809518487));
			charPatterns.Add('6', StringTable.GetCachedString(-809518475));
			charPatterns.Add('7', StringTable.GetCachedString(-809518527));
			charPatterns.Add('8', StringTable.GetCachedString(-809518515));
			charPatterns.Add('9', StringTable.GetCachedString(-809505845));
		}
	}
}
