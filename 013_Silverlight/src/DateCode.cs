/*
 * Builds a GS1-128 code from a pattern-checked value. Its leading fixed strings and its length
 * decide where an 'È' separator and a GS1 check digit are inserted before base.Encode runs. When
 * the code is shown, the display text is the code without separators, split into groups of four
 * for a format string. flag records that the separator went after 12 characters instead of 8, so
 * the display step skips the matching lead.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class DateCode : GS1128Barcode
{
	public DateCode()
	{
	}

	public override bool IsValidInput(string value)
	{
		return Regex.IsMatch(value, DateCode.validPattern);
	}

	protected override void Encode()
	{
		// length is read once before any rewrite, so every branch tests the length of the value as
		// given.
		int length = this.Code().Length;
		bool flag = false;
		// A value starting with any of five fixed strings and 21 or 25 characters long gets a
		// check digit over the whole value appended, giving 22 or 26.
		if ((this.Code().StartsWith(StringTable.abv(1554879736)) || this.Code().StartsWith(StringTable.abv(1554899042)) || this.Code().StartsWith(StringTable.abv(1554899051)) || this.Code().StartsWith(StringTable.abv(1554899068)) || this.Code().StartsWith(StringTable.abv(1554899333))) && (length == 21 || length == 25))
		{
			base.Code(this.Code() + BarcodeBase.Gs1CheckDigit(this.Code()).ToString());
		}
		else if (this.Code().StartsWith(StringTable.abv(1554899342)))
		{
			// For 29 characters, 'È' goes after the first 8 and a check digit over the remaining
			// 21 is appended, giving 31 characters in all.
			if (length == 29)
			{
				base.Code(string.Concat(new object[]
				{
					this.Code().Substring(0, 8),
					'È',
					this.Code().Substring(8),
					BarcodeBase.Gs1CheckDigit(this.Code().Substring(8)).ToString()
				}));
			}
			else if (length == 33)
			{
				// Characters 8-9 and 12-13 decide whether the separator follows 8 or 12
				// characters. The check digit always covers everything after the separator.
				string text = this.Code().Substring(8, 2);
				string text2 = this.Code().Substring(12, 2);
				// If characters 8-9 match neither of two fixed strings, the split is after 12.
				if (text != StringTable.abv(1554899042) && text != StringTable.abv(1554899051))
				{
					base.Code(string.Concat(new object[]
					{
						this.Code().Substring(0, 12),
						'È',
						this.Code().Substring(12),
						BarcodeBase.Gs1CheckDigit(this.Code().Substring(12)).ToString()
					}));
					flag = true;
				}
				else if (text2 == StringTable.abv(1554899042) || text2 == StringTable.abv(1554899051) || text2 == StringTable.abv(1554899068) || text2 == StringTable.abv(1554899333))
				{
					// If they match one of those, but characters 12-13 match one of four fixed
					// strings, the split is still after 12.
					base.Code(string.Concat(new object[]
					{
						this.Code().Substring(0, 12),
						'È',
						this.Code().Substring(12),
						BarcodeBase.Gs1CheckDigit(this.Code().Substring(12)).ToString()
					}));
					flag = true;
				}
				else
				{
					// Otherwise, the split stays after 8 characters.
					base.Code(string.Concat(new object[]
					{
						this.Code().Substring(0, 8),
						'È',
						this.Code().Substring(8),
						BarcodeBase.Gs1CheckDigit(this.Code().Substring(8)).ToString()
					}));
				}
			}
			else
			{
				// Any other length gets only the separator, with no check digit.
				base.Code(string.Concat(new object[]
				{
					this.Code().Substring(0, 8),
					'È',
					this.Code().Substring(8)
				}));
			}
		}
		else
		{
			// A code matching no leading string is stored unchanged.
			base.Code(this.Code());
		}
		base.Encode();
		if (this.DisplayCode())
		{
			// Separators are removed first, so the positions below count only data characters.
			string text3 = base.Code().Replace('È'.ToString(), string.Empty);
			if (text3.StartsWith(StringTable.abv(1554879736)) || text3.StartsWith(StringTable.abv(1554899042)) || text3.StartsWith(StringTable.abv(1554899051)) || text3.StartsWith(StringTable.abv(1554899068)) || text3.StartsWith(StringTable.abv(1554899333)))
			{
				// Twenty-two characters are a 21-character value plus its digit: five groups of
				// four and a remainder of two. Twenty-six characters add a sixth group.
				if (text3.Length == 22)
				{
					this.encodedText = string.Format(StringTable.abv(1554899344), new object[]
					{
						text3.Substring(0, 4),
						text3.Substring(4, 4),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20)
					});
				}
				else
				{
					this.encodedText = string.Format(StringTable.abv(1554899382), new object[]
					{
						text3.Substring(0, 4),
						text3.Substring(4, 4),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20, 4),
						text3.Substring(24)
					});
				}
			}
			else if (text3.Length == 30)
			{
				// Thirty characters come from the 29-character path. If characters 8-9 equal the
				// first fixed string, the first 8 are shown as 3 and 5 ahead of the groups.
				// Otherwise, those 8 are dropped.
				if (text3.Substring(8, 2) == StringTable.abv(1554879736))
				{
					this.encodedText = string.Format(StringTable.abv(1554899408), new object[]
					{
						text3.Substring(0, 3),
						text3.Substring(3, 5),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20, 4),
						text3.Substring(24, 4),
						text3.Substring(28)
					});
				}
				else
				{
					text3 = text3.Substring(8);
					this.encodedText = string.Format(StringTable.abv(1554899344), new object[]
					{
						text3.Substring(0, 4),
						text3.Substring(4, 4),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20)
					});
				}
			}
			else
			{
				// On the 33-character paths the total is 34 with the digit. Skipping 12 when flag
				// is set, or 8 otherwise, leaves 22 or 26 characters for the group formats.
				if (flag)
				{
					text3 = text3.Substring(12);
				}
				else
				{
					text3 = text3.Substring(8);
				}
				if (text3.Length == 22)
				{
					this.encodedText = string.Format(StringTable.abv(1554899344), new object[]
					{
						text3.Substring(0, 4),
						text3.Substring(4, 4),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20)
					});
				}
				else
				{
					this.encodedText = string.Format(StringTable.abv(1554899382), new object[]
					{
						text3.Substring(0, 4),
						text3.Substring(4, 4),
						text3.Substring(8, 4),
						text3.Substring(12, 4),
						text3.Substring(16, 4),
						text3.Substring(20, 4),
						text3.Substring(24)
					});
				}
			}
			this.SetDisplayText(this.encodedText);
		}
	}

	/// <summary>
	/// IsValidInput accepts a value only when it matches this pattern.
	/// </summary>
	private static string validPattern = StringTable.abv(1554880834);
}
