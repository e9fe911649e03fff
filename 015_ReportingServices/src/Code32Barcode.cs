/*
 * Encodes digits and uppercase letters as a sequence of code characters from a four-symbol
 * alphabet. Initialize validates the text and then calls Render. Render emits an optional start
 * character 'A', the four-symbol pattern of each digit or letter, an optional check character from
 * ComputeCheckChar, and an optional stop character 'F'. It then sets the display text. Whitespace
 * passes validation but both Render and ComputeCheckChar skip it.
 */
using System;
using System.Collections;
using Neodynamic.ReportingServices;

internal sealed class Code32Barcode : BarcodeEncoder
{
	
	//local data
	private Hashtable patterns;
	/// <summary>
	/// Set to true by the constructor, so start and stop characters are emitted unless
	/// SetUseStartStop(false) is called.
	/// </summary>
	private bool useStartStop;
	private static string validPattern;
	
	
	//Constructor
	public Code32Barcode()
	{
		this.useStartStop = true;
		this.BuildPatternTable();
	}
	
	static Code32Barcode()
	{
		validPattern = "^[0-9A-Z\\s]*$";
	}
	
	public bool GetUseStartStop()
	{
		return this.useStartStop;
	}

	public void SetUseStartStop(bool value)
	{
		this.useStartStop = value;
	}
	
	internal override void Initialize()
	{
		// Validation runs before base.Initialize and Render, so Render can assume non-empty text
		// made only of digits, uppercase letters and whitespace.
		if (this.GetText() == null || this.GetText().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeEncoder.IsMatchPattern(this.GetText(), Code32Barcode.validPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.Initialize();
		this.Render();
	}
	
	public char ComputeCheckChar()
	{
		if (this.GetText() != null && this.GetText().Length > 0)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			for (int i = 0; i < this.GetText().Length; i++)
			{
				if (UnitConversion.IsDigit(this.GetText()[i]) || UnitConversion.IsUpperAsciiLetter(this.GetText()[i]))
				{
					// The index 0–35 is split into a quotient and a remainder by 6. Each part maps
					// to part + 1, except 5, which maps to 0. For example 'Z' (35) gives quotient
					// 5 → 0 and remainder 5 → 0.
					num = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(this.GetText()[i]) / 6;
					if (num >= 5)
					{
						num2 = 0;
					}
					else
					{
						num2 = num + 1;
					}
					num3 += num2;
					num = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(this.GetText()[i]) - num * 6;
					if (num >= 5)
					{
						num2 = 0;
					}
					else
					{
						num2 = num + 1;
					}
					num4 += num2;
				}
			}
			// A sum that is a multiple of 6 becomes 6 instead of 0, so both sums end up in 1–6.
			num3 %= 6;
			if (num3 == 0)
			{
				num3 = 6;
			}
			num4 %= 6;
			if (num4 == 0)
			{
				num4 = 6;
			}
			// The two sums give an index 0–35: values under 10 become '0'–'9' (+48) and the rest
			// become 'A'–'Z' (+55). For text "1", the sums are 1 and 2, giving (0·6)+1 = 1 and so
			// '1'.
			num2 = (num3 - 1) * 6 + num4 - 1;
			char result;
			if (num2 < 10)
			{
				result = (char) (num2 + 48);
			}
			else
			{
				result = (char) (num2 + 55);
			}
			return result;
		}
		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}
	
	protected void Render()
	{
		
		if (this.GetUseStartStop())
		{
			this.AddCodeChar('A');
		}
		
		string pattern;
		int i;
		
		pattern = string.Empty;
		
		//Encode data
		for (i = 0; i < this.GetText().Length; i++)
		{
			if (UnitConversion.IsDigit(this.GetText()[i]) || UnitConversion.IsUpperAsciiLetter(this.GetText()[i]))
			{
				pattern = (string) this.patterns[this.GetText()[i]];
				for (int j = 0; j < pattern.Length; j++)
				{
					this.AddCodeChar(pattern[j]);
				}
			}
		}
		
		//Encode check digit C
		if (this.GetIsReversed())
		{
			try
			{
				char c = this.ComputeCheckChar();
				string text = (string) this.patterns[c];
				
				for (i = 0; i < pattern.Length; i++)
				{
					this.AddCodeChar(text[i]);
				}
				// The check character is kept as the tag so that the display text below can append
				// it.
				this.SetTag(c);
			}
			catch
			{
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
			}
		}
		
		if (this.GetUseStartStop())
		{
			this.AddCodeChar('F');
		}
		
		// The display text is set only when ShowCheck is on; it includes the check character only
		// if that character was encoded and ShowFull is on.
		if (this.GetShowCheck())
		{
			if (this.GetIsReversed() && this.GetShowFull())
			{
				this.SetResult(this.GetText() + this.GetTag().ToString());
			}
			else
			{
				this.SetResult(this.GetText());
			}
		}
	}
	
	private void BuildPatternTable()
	{
		this.patterns = new Hashtable();
		this.patterns.Add('0', "TTFF");
		this.patterns.Add('1', "TDAF");
		this.patterns.Add('2', "TDFA");
		this.patterns.Add('3', "DTAF");
		this.patterns.Add('4', "DTFA");
		this.patterns.Add('5', "DDAA");
		this.patterns.Add('6', "TADF");
		this.patterns.Add('7', "TFTF");
		this.patterns.Add('8', "TFDA");
		this.patterns.Add('9', "DATF");
		this.patterns.Add('A', "DADA");
		this.patterns.Add('B', "DFTA");
		this.patterns.Add('C', "TAFD");
		this.patterns.Add('D', "TFAD");
		this.patterns.Add('E', "TFFT");
		this.patterns.Add('F', "DAAD");
		this.patterns.Add('G', "DAFT");
		this.patterns.Add('H', "DFAT");
		this.patterns.Add('I', "ATDF");
		this.patterns.Add('J', "ADTF");
		this.patterns.Add('K', "ADDA");
		this.patterns.Add('L', "FTTF");
		this.patterns.Add('M', "FTDA");
		this.patterns.Add('N', "FDTA");
		this.patterns.Add('O', "ATFD");
		this.patterns.Add('P', "ADAD");
		this.patterns.Add('Q', "ADFT");
		this.patterns.Add('R', "FTAD");
		this.patterns.Add('S', "FTFT");
		this.patterns.Add('T', "FDAT");
		this.patterns.Add('U', "AADD");
		this.patterns.Add('V', "AFTD");
		this.patterns.Add('W', "AFDT");
		this.patterns.Add('X', "FATD");
		this.patterns.Add('Y', "FADT");
		this.patterns.Add('Z', "FFTT");
	}
}
