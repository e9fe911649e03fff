/*
 * Turns the value text into a sequence of bar patterns and an optional label text.
 * ResetBarCollection validates the input, then adds the start character's pattern, one pattern per
 * value character from the table that InitPatterns fills, an optional check character from
 * CalculateCheckDigit, and the stop character's pattern. The constructor defaults the start and
 * stop characters to A and B, and the setters can change them before a build. The check character
 * is stored with SetTag so the label step can append it to the shown text.
 */
using System;
using System.Collections;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class CodabarEncoder:BarcodeSymbology
{
	/// <summary>
	/// Keyed by char, and filled once in the constructor; ResetBarCollection looks up the start,
	/// value, check and stop characters here.
	/// </summary>
	private Hashtable patterns;
	private CodabarStartStopChar startChar;
	private CodabarStartStopChar stopChar;
	public CodabarEncoder()
	{
		this.InitPatterns();
		this.startChar=CodabarStartStopChar.A;
		this.stopChar=CodabarStartStopChar.B;
	}
	private static string charSet=ResourceStrings.GetString(2108214195);
	private static string startStopChars=ResourceStrings.GetString(2108214252);
	public CodabarStartStopChar GetStartChar()
	{
		return this.startChar;
	}
	public void SetStartChar(CodabarStartStopChar value)
	{
		this.startChar=value;
	}
	public CodabarStartStopChar GetStopChar()
	{
		return this.stopChar;
	}
	public void SetStopChar(CodabarStartStopChar value)
	{
		this.stopChar=value;
	}
	internal override void ResetBarCollection()
	{
		if(this.GetValueText()==null||this.GetValueText().Length==0)
		{
			throw new BarcodeException(10000);
		}
		// The start name, value and stop name are joined and matched as one string, so the check
		// covers the whole symbol. Any throw here comes before base.ResetBarCollection is called.
		if(!BarcodeSymbology.IsMatchPattern(this.startChar.ToString(System.Globalization.CultureInfo.InvariantCulture)+this.GetValueText()+this.stopChar.ToString(System.Globalization.CultureInfo.InvariantCulture),CodabarEncoder.startStopChars))
		{
			throw new BarcodeException(11000);
		}
		base.ResetBarCollection();
		char ch='A';
		switch(this.startChar)
		{
			case CodabarStartStopChar.A:
				ch='A';
				break;
			case CodabarStartStopChar.B:
				ch='B';
				break;
			case CodabarStartStopChar.C:
				ch='C';
				break;
			case CodabarStartStopChar.D:
				ch='D';
				break;
			default:
				break;
		}
		// The start pattern and each value pattern get an extra resource string appended. The stop
		// pattern gets none and is added with a different second argument.
		string startPattern=(string)this.patterns[ch]+ResourceStrings.GetString(2108214221);
		this.AddPattern(startPattern,CodabarEncoder.charSet);
		int index;
		for(index=0;index<this.GetValueText().Length;index++)
		{
			string charPattern=(string)this.patterns[this.GetValueText()[index]]+ResourceStrings.GetString(2108214221);
			this.AddPattern(charPattern,CodabarEncoder.charSet);
		}
		// The check character is added only when GetIsDrawn is true. Any failure in computing or
		// adding it is rethrown as error 13000 with the inner message appended.
		if(this.GetIsDrawn())
		{
			try
			{
				char checkDigit=this.CalculateCheckDigit();
				string checkPattern=(string)this.patterns[checkDigit]+ResourceStrings.GetString(2108214221);
				this.AddPattern(checkPattern,CodabarEncoder.charSet);
				// Stored so the label step below can read it back through GetTag.
				this.SetTag(checkDigit);
			}
			catch(Exception ex)
			{
				throw new BarcodeException(13000,BarcodeException.Errors[13000]+ResourceStrings.GetString(2108214441)+ex.Message);
			}
		}
		switch(this.stopChar)
		{
			case CodabarStartStopChar.A:
				ch='A';
				break;
			case CodabarStartStopChar.B:
				ch='B';
				break;
			case CodabarStartStopChar.C:
				ch='C';
				break;
			case CodabarStartStopChar.D:
				ch='D';
				break;
			default:
				break;
		}
		this.AddPattern((string)this.patterns[ch],ResourceStrings.GetString(2108214229));
		// For example, with start A, stop B, value "123", the label shown and no appended check
		// character, the custom text becomes "A123B". When drawn and auto-sized, the stored check
		// character goes between the value and the stop name.
		if(this.GetShowChecksum())
		{
			string text=this.GetValueText();
			if(this.GetIsDrawn()&&this.GetAutoSize())
			{
				text+=this.GetTag().ToString();
			}
			if(this.GetShowLabel())
			{
				text=this.GetStartChar().ToString()+text+this.GetStopChar().ToString();
			}
			this.SetCustomText(text);
		}
	}
	/// <summary>
	/// Sums the positions, in one lookup string, of the start character, the stop character and
	/// every value character, then picks the character in that string at the position that brings
	/// the sum up to a multiple of 16. It throws error 13000 for null or empty value text.
	/// </summary>
	public char CalculateCheckDigit()
	{
		if(this.GetValueText()!=null&&this.GetValueText().Length>0)
		{
			int sum=0;
			char ch='A';
			switch(this.startChar)
			{
				case CodabarStartStopChar.A:
					ch='A';
					break;
				case CodabarStartStopChar.B:
					ch='B';
					break;
				case CodabarStartStopChar.C:
					ch='C';
					break;
				case CodabarStartStopChar.D:
					ch='D';
					break;
				default:
					break;
			}
			sum+=ResourceStrings.GetString(2108213795).IndexOf(ch);
			switch(this.stopChar)
			{
				case CodabarStartStopChar.A:
					ch='A';
					break;
				case CodabarStartStopChar.B:
					ch='B';
					break;
				case CodabarStartStopChar.C:
					ch='C';
					break;
				case CodabarStartStopChar.D:
					ch='D';
					break;
				default:
					break;
			}
			sum+=ResourceStrings.GetString(2108213795).IndexOf(ch);
			int index;
			for(index=0;index<this.GetValueText().Length;index++)
			{
				sum+=ResourceStrings.GetString(2108213795).IndexOf(this.GetValueText()[index]);
			}
			// For example, a sum of 37 leaves 5, so the index is 16 - 5 = 11. A sum of 32 leaves
			// 0, which stays 0 rather than becoming 16.
			int remainder=sum%16;
			if(remainder!=0)
			{
				remainder=16-remainder;
			}
			// An index beyond the end of the lookup string is turned into error 13000.
			try
			{
				char result=ResourceStrings.GetString(2108213795)[remainder];
				return result;
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}
		else
		{
			throw new BarcodeException(13000);
		}
	}
	/// <summary>
	/// It holds twenty distinct keys, so Hashtable.Add never meets a duplicate. It must run before
	/// any lookup in ResetBarCollection.
	/// </summary>
	private void InitPatterns()
	{
		this.patterns=new Hashtable();
		this.patterns.Add('0',ResourceStrings.GetString(2108213822));
		this.patterns.Add('1',ResourceStrings.GetString(2108213772));
		this.patterns.Add('2',ResourceStrings.GetString(2108213786));
		this.patterns.Add('3',ResourceStrings.GetString(2108213864));
		this.patterns.Add('4',ResourceStrings.GetString(2108213878));
		this.patterns.Add('5',ResourceStrings.GetString(2108213828));
		this.patterns.Add('6',ResourceStrings.GetString(2108213842));
		this.patterns.Add('7',ResourceStrings.GetString(2108213920));
		this.patterns.Add('8',ResourceStrings.GetString(2108213934));
		this.patterns.Add('9',ResourceStrings.GetString(2108213948));
		this.patterns.Add('-',ResourceStrings.GetString(2108213898));
		this.patterns.Add('$',ResourceStrings.GetString(2108213912));
		this.patterns.Add(':',ResourceStrings.GetString(2108213990));
		this.patterns.Add('/',ResourceStrings.GetString(2108214004));
		this.patterns.Add('.',ResourceStrings.GetString(2108213954));
		this.patterns.Add('+',ResourceStrings.GetString(2108213968));
		this.patterns.Add('A',ResourceStrings.GetString(2108213982));
		this.patterns.Add('B',ResourceStrings.GetString(2108213548));
		this.patterns.Add('C',ResourceStrings.GetString(2108213562));
		this.patterns.Add('D',ResourceStrings.GetString(2108213512));
	}
}
