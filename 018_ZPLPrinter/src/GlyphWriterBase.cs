/*
 * Writes one pattern per digit. Validate checks the code, then WriteEntries emits a start pattern
 * and each digit's byteTable pattern element by element. When GetShowBorder is true it adds a
 * check digit from getUCCDigit, then a stop pattern. byteTable maps digit chars to pattern strings
 * and is filled from the constructor by the virtual InitializeByteTable. Subclasses can therefore
 * replace the table and reuse the check digit.
 */
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Industrial 2 of 5, and the base of the other 2 of 5 symbols (ported from part 007): one
/// pattern per digit from byteTable, with a 3:1 weighted check digit.
/// </summary>
internal class GlyphWriterBase : BarcodeBase3
{
	public GlyphWriterBase()
	{
		this.InitializeByteTable();
	}

	protected Hashtable byteTable;

	public static string validationPattern = ResourceStrings2.GetString(1460779053);

	/// <summary>
	/// A null or empty code throws 10000, and a mismatch with validationPattern throws 11000.
	/// WriteEntries runs only after base.Validate succeeds.
	/// </summary>
	internal override void Validate()
	{
		if (this.GetCode() == null || this.GetCode().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeBase3.MatchesPattern(this.GetCode(), GlyphWriterBase.validationPattern))
		{
			throw new BarcodeException(11000);
		}
		base.Validate();
		this.WriteEntries();
	}

	/// <summary>
	/// Weights the rightmost digit and every second one to its left by 3 and the others by 1, then
	/// returns (10 − sum mod 10) mod 10. Example: 123 gives 3×(3+1)+2 = 14, so the digit is 6.
	/// Empty or non-digit codes end in BarcodeException 13000, because the catch rewraps every
	/// error.
	/// </summary>
	public int getUCCDigit()
	{
		try
		{
			if (this.GetCode() != null && this.GetCode().Length > 0)
			{
				int evenSum = 0;
				int oddSum = 0;
				bool flag = true;
				for (int i = this.GetCode().Length - 1; i >= 0; i--)
				{
					if (flag)
					{
						oddSum += int.Parse(this.GetCode()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					}
					else
					{
						evenSum += int.Parse(this.GetCode()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					}
					flag = !flag;
				}
				int checkDigit = (oddSum * 3 + evenSum) % 10;
				if (checkDigit != 0)
				{
					checkDigit = 10 - checkDigit;
				}
				return checkDigit;
			}
			throw new BarcodeException(13000);
		}
		catch
		{
			throw new BarcodeException(13000);
		}
	}

	protected virtual void WriteEntries()
	{
		this.AddPattern(ResourceStrings2.GetString(1460785508), ResourceStrings2.GetString(1460770860));

		for (int i = 0; i < this.GetCode().Length; i++)
		{
			// byteTable must be filled by InitializeByteTable beforehand. A digit that is
			// missing from it gives null here.
			string text = (string)this.byteTable[this.GetCode()[i]];
			// Each pattern element is followed by the same fixed pair of entries, so a digit
			// pattern of n elements adds 2n entries.
			for (int j = 0; j < text.Length; j++)
			{
				this.AddPattern(text[j].ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
				this.AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
			}
		}
		if (this.GetShowBorder())
		{
			try
			{
				// byteTable is keyed by chars, so the numeric check digit is turned back into
				// '0'–'9' before the lookup.
				char cChkDigit = char.Parse(this.getUCCDigit().ToString(CultureInfo.InvariantCulture));
				string text = (string)this.byteTable[cChkDigit];
				for (int j = 0; j < text.Length; j++)
				{
					this.AddPattern(text[j].ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
					this.AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
				}
				this.SetChecksum(cChkDigit);
			}
			catch (Exception thrown)
			{
				throw thrown;
			}
		}
		this.AddPattern(ResourceStrings2.GetString(1460764890), ResourceStrings2.GetString(1460764866));
		if (this.GetShowCaption())
		{
			// The check digit appears in the caption only when it was drawn and GetInverted is
			// true.
			if (this.GetShowBorder() && this.GetInverted())
			{
				this.SetHumanReadableText(this.GetCode() + this.GetChecksum().ToString());
			}
			else
			{
				this.SetHumanReadableText(this.GetCode());
			}
		}
	}

	protected virtual void InitializeByteTable()
	{
		this.byteTable = new Hashtable();
		this.byteTable.Add('0', ResourceStrings2.GetString(1460764926));
		this.byteTable.Add('1', ResourceStrings2.GetString(1460764890));
		this.byteTable.Add('2', ResourceStrings2.GetString(1460764846));
		this.byteTable.Add('3', ResourceStrings2.GetString(1460764850));
		this.byteTable.Add('4', ResourceStrings2.GetString(1460764806));
		this.byteTable.Add('5', ResourceStrings2.GetString(1460764810));
		this.byteTable.Add('6', ResourceStrings2.GetString(1460764830));
		this.byteTable.Add('7', ResourceStrings2.GetString(1460764770));
		this.byteTable.Add('8', ResourceStrings2.GetString(1460764790));
		this.byteTable.Add('9', ResourceStrings2.GetString(1460785513));
	}
}
