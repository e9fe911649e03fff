/*
 * Encodes a digit string as a linear symbol between start and stop patterns. When GetInverted() is
 * true it appends one or two check digits, chosen by the MsiChecksum setting. ResetElements
 * validates the text and calls EncodeDigits, which draws each digit from Map. The check digits
 * come from ComputeMod10Checksum and ComputeMod11Checksum2, and they are stored as the tag that
 * the caption uses.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.WPF;

internal sealed class ChecksumBarcode : BarcodeSymbology
{
	private Hashtable Map;
	private MsiChecksum msiChecksum;

	public ChecksumBarcode()
	{
		InitMap();
	}

	private static string barPattern = StringTable.GetCachedString(-809524688);
	private static string codePattern = StringTable.GetCachedString(-809532967);

	public MsiChecksum Checksum()
	{
		return this.msiChecksum;
	}

	public void SetChecksum(MsiChecksum value)
	{
		this.msiChecksum = value;
	}

	internal override void ResetElements()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
		{
			throw (new BarcodeException(10000));
		}

		if (!BarcodeSymbology.MatchesPattern(this.GetText(), codePattern))
		{
			throw (new BarcodeException(11000));
		}

		base.ResetElements();

		EncodeDigits();
	}

	/// <summary>
	/// Starting at the rightmost digit, every other digit goes into a number that is doubled; the
	/// doubled number's digits are added to the other digits. For "1234": 2 and 4 give 24, doubled
	/// to 48, so 4+8+1+3=16, and 10-6 gives 4.
	/// </summary>
	public int ComputeMod10Checksum(String input)
	{
		if (input != null && input.Length > 0)
		{
			String str = String.Empty;

			//double value alternate digits
			bool doubleDigit = true;

			// evaluate from right to left
			int i, j;

			var sum = 0;
			for (i = input.Length - 1; i >= 0; i--)
			{
				//just add non dupplicated digits
				if (!doubleDigit)
				{
					sum += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}

				//concat to str the long number
				if (doubleDigit)
				{
					str = input[i].ToString(CultureInfo.InvariantCulture) + str;
				}

				doubleDigit = !doubleDigit;
			}

			//multiply str by 2  (as a number!!)
			str = ((long.Parse(str, CultureInfo.InvariantCulture)) * 2).ToString(CultureInfo.InvariantCulture);

			//add
			for (j = str.Length - 1; j >= 0; j--)
			{
				sum += int.Parse(str[j].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			}

			var v = sum % 10;

			if (v != 0)
			{
				v = 10 - v;
			}
			return v;

		}
		else
		{
			throw (new BarcodeException(10000));
		}


	} //ComputeMod10Checksum

	/// <summary>
	/// Weights run 2 to 7 from the right and then repeat. For "1234": 4*2+3*3+2*4+1*5=30, and 30 %
	/// 11 gives 8. A remainder of 10 returns -1 to mean no digit.
	/// </summary>
	public int ComputeMod11Checksum2(String input)
	{
		int v;
		if (input != null && input.Length > 0)
		{
			//evaluate pesos
			int p = 2;
			var s = 0;

			// evaluate from right to left
			int i;
			for (i = input.Length - 1; i >= 0; i--)
			{
				s += (int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)) * p;

				p++;
				if (p > 7)
				{
					p = 2;
				}
			}

			v = s % 11;

			if (v == 10)
			{
				return -1;
			}
			else
			{
				return v;
			}

		}
		else
		{
			throw (new BarcodeException(10000));
		}
	}


	protected void EncodeDigits()
	{
		String strChecksum = default(string);
		this.AddPattern(StringTable.GetCachedString(-809500817), StringTable.GetCachedString(-809500810));

		int val;
		for (int i = 0; i < GetText().Length; i++)
		{
			this.AddPattern((String)this.Map[GetText()[i]], barPattern);
		}

		// Check digits are added only when GetInverted() is true.
		if (this.GetInverted())
		{
			try
			{
				strChecksum = String.Empty;
				val = -1;

				if (this.Checksum() == MsiChecksum.OneMod10)
				{
					strChecksum = ComputeMod10Checksum(GetText()).ToString();
				}
				else if (this.Checksum() == MsiChecksum.TwoMod10)
				{
					strChecksum = ComputeMod10Checksum(GetText()).ToString();
					// The second digit is computed over the text plus the first; "1234" gives "4",
					// then "12344" gives "8", so the tag becomes "48".
					val = ComputeMod10Checksum(GetText() + strChecksum);
					strChecksum += val.ToString();
				}
				else if (this.Checksum() == MsiChecksum.Mod11AndMod10)
				{
					val = ComputeMod11Checksum2(GetText());
					// A -1 result leaves strChecksum empty, so only the mod 10 digit is appended.
					if (val > -1)
					{
						strChecksum = val.ToString();
					}
					val = ComputeMod10Checksum(GetText() + strChecksum);
					strChecksum += val.ToString();
				}

				int i;
				for (i = 0; i < strChecksum.Length; i++)
				{
					this.AddPattern((String)this.Map[strChecksum[i]], barPattern);
				}
				this.SetTag(strChecksum);
			}
			catch (Exception)
			{
				throw (new BarcodeException(13000));
			}
		}


		this.AddPattern(StringTable.GetCachedString(-809500803), StringTable.GetCachedString(-809529990));

		if (this.GetRightAligned())
		{
			if (this.GetInverted() && this.GetShowGuards())
			{
				this.SetCaption(GetText() + GetTag().ToString());
			}
			else
			{
				this.SetCaption(this.GetText());
			}
		}
	}

	private void InitMap()
	{
		this.Map = new Hashtable();

		this.Map.Add('0', StringTable.GetCachedString(-809500853));
		this.Map.Add('1', StringTable.GetCachedString(-809500844));
		this.Map.Add('2', StringTable.GetCachedString(-809500891));
		this.Map.Add('3', StringTable.GetCachedString(-809500874));
		this.Map.Add('4', StringTable.GetCachedString(-809500921));
		this.Map.Add('5', StringTable.GetCachedString(-809500912));
		this.Map.Add('6', StringTable.GetCachedString(-809500703));
		this.Map.Add('7', StringTable.GetCachedString(-809500686));
		this.Map.Add('8', StringTable.GetCachedString(-809500733));
		this.Map.Add('9', StringTable.GetCachedString(-809500724));
	}

}
