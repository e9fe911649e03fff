/*
 * Requires non-empty text that matches a pattern. It then draws exactly seven digits: the first
 * six of the text, after a fixed substring is removed and it is right-padded with '0', followed by
 * a digit-sum check digit. Each digit is looked up in digitPatterns.
 */
namespace Neodynamic.WPF
{
	using System;
	using System.Text;

internal sealed class MsiPlessey : BarcodeSymbology
	{
		/// <summary>
		/// Element-width strings indexed by digit value 0 to 9.
		/// </summary>
		private String[] digitPatterns = new String[] { StringTable.GetCachedString(-809507227), StringTable.GetCachedString(-809507212), StringTable.GetCachedString(-809507253), StringTable.GetCachedString(-809507238), StringTable.GetCachedString(-809507287), StringTable.GetCachedString(-809507272), StringTable.GetCachedString(-809507319), StringTable.GetCachedString(-809507304), StringTable.GetCachedString(-809507089), StringTable.GetCachedString(-809507080) };
		public MsiPlessey()
		{
		}

		private static String validPattern = StringTable.GetCachedString(-809507127);

		internal override void ResetElements()
		{
			if (string.ReferenceEquals(GetText(), null) || GetText().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!MatchesPattern(GetText(), validPattern))
			{
				throw new BarcodeException(11000);
			}
			base.ResetElements();
			EncodeMsi();
		}
		protected void EncodeMsi()
		{
			int index;
			StringBuilder bars = new StringBuilder();
			// Digits past the sixth are dropped. For example, 123 pads to 123000, its sum of 6
			// gives the check 10 - 6 = 4, and the result is 1230004. A sum ending in 0 gives 0.
			string digits = GetText().Replace(StringTable.GetCachedString(-809518142), string.Empty).PadRight(6, '0');
			int sum = 0;
			for (index = 0; index < 6; index++)
			{
				sum += (byte)digits[index] - 48;
			}
			int check = 10 - (sum % 10);
			if (check == 10)
			{
				check = 0;
			}
			digits = digits.Substring(0, 6) + check.ToString();
			// The six digits are emitted in reverse order, and the check digit comes last.
			for (index = 5; index >= 0; index--)
			{
				bars.Append(digitPatterns[(byte)digits[index] - 48]);
			}
			bars.Append(digitPatterns[(byte)digits[6] - 48]);
			bool isBar = true;
			// Each pattern character is a width in modules. A '0' adds a zero-width space but
			// still flips isBar.
			for (index = 0; index < bars.Length; index++)
			{
				if (bars[index] == '0')
				{
					AddBar(false, GetModuleWidth() * ((byte)bars[index] - 48));
				}
				else
				{
					AddBar(isBar, GetModuleWidth() * ((byte)bars[index] - 48));
				}
				isBar = !isBar;
			}
			if (GetRightAligned())
			{
				// The caption is the text as given, without padding or check digit.
				SetCaption(GetText());
			}
		}

	}
}
