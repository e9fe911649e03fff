/*
 * Checks text against a pattern after upper-casing it, then rebuilds the base Code128Encoder text
 * from that upper-cased copy with marker characters at fixed offsets and lets the base class build
 * the bars with automatic code-set selection. BuildSymbol relies on the copy that SetText stores,
 * so SetText must run first. A static helper maps letters to digits and returns the EAN checksum
 * of 15- or 23-character input.
 */
namespace Neodynamic.WPF
{
	using System;
	using System.Text;

	internal sealed class Code128Numeric : Code128Encoder
	{
		/// <summary>
		/// Holds the upper-cased copy of the text given to SetText, which BuildSymbol slices at
		/// fixed offsets.
		/// </summary>
		private String upperText = String.Empty;
		public Code128Numeric()
		{
		}

		internal static String validPattern = StringTable.GetCachedString(-809523026);

		override public String GetText()
		{
			return base.GetText();
		}

		override public void SetText(String value)
		{
			upperText = value.ToUpperInvariant();
			// Validation uses the upper-cased copy, while the base class receives the value as it
			// was given.
			if (!BarcodeSymbology.MatchesPattern(upperText, validPattern))
			{
				throw new BarcodeException(11000);
			}
			base.SetText(value);
		}

		override protected void BuildSymbol()
		{
			SetInverted(true);
			char splitChar = (char)201;
			char groupChar = '\xcb';
			SetCodeSet(Code128.Auto);
			// This puts the character with code 203 before offsets 0 and 11, and the one with code
			// 201 before offset 8. A 24-character text therefore becomes a marker, 8 characters, a
			// marker, 3 characters, a marker and 13 characters.
			base.SetText(groupChar.ToString() + upperText.Substring(0, 8) + splitChar.ToString() + upperText.Substring(8, 3) + groupChar.ToString() + upperText.Substring(11));
			base.BuildSymbol();
			if (GetRightAligned())
			{
				// The caption takes 16 characters from offset 8, so the text must be at least 24
				// characters long here.
				SetCaption(StringTable.GetCachedString(-809523047) + upperText.Substring(8, 16));
			}
		}

		/// <summary>
		/// Each letter becomes one digit: 'A'-'E' give 5-9 (65 - 60 = 5), 'F'-'O' and 'P'-'Y' give
		/// 0-9, and 'Z' gives 0. Lower case and other characters throw.
		/// </summary>
		internal static int ComputeCheckDigit(String value)
		{
			String data;
			if (value.Length == 23)
			{
				data = value.Substring(8);
			}
			else if (value.Length == 15)
			{
				data = value;
			}
			else
			{
				throw new BarcodeException(13000);
			}
			System.Text.StringBuilder digits = new System.Text.StringBuilder();
			for (int index = 0; index < data.Length; index++)
			{
				if (data[index] >= '0' && data[index] <= '9')
				{
					digits.Append(data[index]);
				}
				else if (data[index] >= 'A' && data[index] <= 'E')
				{
					digits.Append((byte)data[index] - 60);
				}
				else if (data[index] >= 'F' && data[index] <= 'O')
				{
					digits.Append((byte)data[index] - 70);
				}
				else if (data[index] >= 'P' && data[index] <= 'Y')
				{
					digits.Append((byte)data[index] - 80);
				}
				else if (data[index] == 'Z')
				{
					digits.Append('0');
				}
				else
				{
					throw new BarcodeException(13000);
				}
			}
			return BarcodeSymbology.ComputeEanChecksum(digits.ToString());
		}

	}
}
