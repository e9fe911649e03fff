/*
 * Validates text with a regular expression, then draws it as character pairs between start and
 * stop patterns. The first character of each pair supplies the bar widths and the second the space
 * widths. When GetInverted() is true, a weighted checksum digit is appended before encoding. The
 * caption regroups the characters at fixed offsets.
 */
namespace Neodynamic.WPF
{
	using System;

internal sealed class DeutschePostLeitcodeBarcode : EanUpcBarcodeBase
	{

		override public string GetText()
		{
			return base.GetText();
		}

		override public void SetText(String value)
		{
			if (System.Text.RegularExpressions.Regex.IsMatch(value, StringTable.GetCachedString(-809527318)))
			{
				base.SetText(value);
				return ;
			}
			throw new BarcodeException(11000);
		}

		override protected void EncodeDigits()
		{
			// A fixed substring is removed first, so only the remaining characters are paired and
			// checked.
			string text = GetText().Replace(StringTable.GetCachedString(-809520149), string.Empty);
			if (GetInverted())
			{
				try
				{
					int checksum = BarcodeSymbology.ComputeWeighted94Checksum(text);
					text += checksum.ToString();
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			AddPattern(StringTable.GetCachedString(-809529710), StringTable.GetCachedString(-809529697));
			// Five bar elements from the first character are interleaved with five space elements
			// from the second. The text must therefore have an even length, and each character
			// needs an entry in charPatterns.
			for (int position = 0; position < text.Length; position += 2)
			{
				int index;
				String barPattern = (string)charPatterns[text[position]];
				String spacePattern = (string)charPatterns[text[position + 1]];
				for (index = 0; index < 5; index++)
				{
					char element = barPattern[index];
					AddPattern(element.ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
					element = spacePattern[index];
					AddPattern(element.ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.GetCachedString(-809530012));
				}
			}
			AddPattern(StringTable.GetCachedString(-809530004), StringTable.GetCachedString(-809529990));
			if (GetRightAligned())
			{
				// The caption groups 5, 3, 3 and 2 characters with one separator and puts another
				// before the rest, so at least 13 characters are needed.
				SetCaption(text.Substring(0, 5) + StringTable.GetCachedString(-809520149) + text.Substring(5, 3) + StringTable.GetCachedString(-809520149) + text.Substring(8, 3) + StringTable.GetCachedString(-809520149) + text.Substring(11, 2) + StringTable.GetCachedString(-809522966) + text.Substring(13));
			}
		}

	}
}
