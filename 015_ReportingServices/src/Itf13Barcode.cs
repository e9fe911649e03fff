/*
 * Renders a 13-digit ITF-13 code. SetText accepts exactly thirteen digits, and RenderBars appends
 * the check digit, giving fourteen digits that are drawn as interleaved pairs between start and
 * stop patterns. When ShowCheck is on, the display text is grouped with spaces.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

internal sealed class Itf13Barcode : Interleaved2Of5Barcode
{
	//local data
	private ItfHmark startHmark;
	private ItfHmark endHmark;
	
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetText()
	{
		return base.GetText();
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetText(string value)
	{
		// Anything other than exactly thirteen digits throws CODE_NOT_VALID. The check digit is
		// added only while rendering, so GetText still returns thirteen digits.
		if (Regex.IsMatch(value, @"^\d{13}$"))
		{
			base.SetText(value);
		}
		else
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}
	
	public ItfHmark GetStartHmark()
	{
		return this.startHmark;
	}
	
	public void SetStartHmark(ItfHmark value)
	{
		this.startHmark = value;
	}

	public ItfHmark GetEndHmark()
	{
		return this.endHmark;
	}

	public void SetEndHmark(ItfHmark value)
	{
		this.endHmark = value;
	}

	protected override void RenderBars()
	{
		
		string text;
		
		try
		{
			int num = this.ComputeCheckDigit();
			// char.Parse requires the invariant-culture string of the check digit to be exactly
			// one character.
			char value = char.Parse(num.ToString(System.Globalization.CultureInfo.InvariantCulture));
			text = string.Concat(base.GetText(), value);
		}
		catch (System.Exception ex)
		{
			throw ex;
		}
		
		this.AddPattern("nnnn", "bwbw");//start
		
		// Each pair's first digit supplies five bar widths and its second supplies five space
		// widths, drawn alternately; the fourteen digits form seven pairs.
		for (int index = 0; index < text.Length; index = index + 2)
		{
			string pattern = (string) BarPatterns[text[index]];
			string pattern2 = (string) BarPatterns[text[index + 1]];
			
			for (int i = 0; i < 5; i++)
			{
				this.AddPattern(pattern[i].ToString(System.Globalization.CultureInfo.InvariantCulture), "b");
				this.AddPattern(pattern2[i].ToString(System.Globalization.CultureInfo.InvariantCulture), "w");
			}
		}
		this.AddPattern("wnn", "bwb");//stop
		

		// The fourteen digits are shown as 1, 2, 5, 5 and 1 characters, for example "1 23 45678
		// 90123 c", where c is the check digit.
		if (this.GetShowCheck())
		{
			object[] parts = new object[9];
			parts[0] = text[0];
			parts[1] = " ";
			parts[2] = text.Substring(1, 2);
			parts[3] = " ";
			parts[4] = text.Substring(3, 5);
			parts[5] = " ";
			parts[6] = text.Substring(8, 5);
			parts[7] = " ";
			parts[8] = text.Substring(13);
			this.SetResult(string.Concat(parts));
		}
	}
}
