/*
 * Builds a Code 128 symbol from a structured text with a Code 39–style check character. SetText
 * appends a check character and accepts the result only if it matches one of three layouts: plain,
 * '#'-separated, or a plain prefix followed by '/' and a '#'-separated part. Render rewrites that
 * text into a '+'-prefixed string with "$"-style markers, appends a second check character and
 * lets Code128Barcode draw it.
 */
using System;
using System.Text;
using Neodynamic.ReportingServices;

internal sealed class SupplementedBarcode : Code128Barcode
{
	//private data
	private bool useEscapedText = true;
	/// <summary>
	/// Holds the validated input with its check character. Render reads this field because it
	/// replaces the base text with the rebuilt string.
	/// </summary>
	private string text = string.Empty;
	
	public SupplementedBarcode()
	{
	}

	public bool GetUseEscapedText()
	{
		return this.useEscapedText;
	}

	public void SetUseEscapedText(bool value)
	{
		this.useEscapedText = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetText()
	{
		return base.GetText();
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetText(string value)
	{
		
		
		// The check character is appended before validation, so every pattern includes a trailing
		// character for it.
		this.text = Code39Checksum.AppendCheckChar(value, "+");
		
		if (!BarcodeEncoder.IsMatchPattern(this.text, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$") &&
			!BarcodeEncoder.IsMatchPattern(this.text, @"^(0|\d{2}|\d{5})#(0|7|\d{4}|\d{5}|((2|3)\d{6})|5\d{5}|6\d{7}|4\d{8})#((\-|\-[A-Z0-9\-\.\s\$/\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\-\.\s\$/\+%]))$") &&
			!BarcodeEncoder.IsMatchPattern(this.text, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#(\\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\\d{8})?(/14D\\d{8})?(/Q\\d{1,5})?)?$"))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		
		base.SetText(this.text);
	}
	
	protected override void Render()
	{
		
		base.SetIsReversed(true);
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('+');
		
		// For example, with fields 12, 1234 and X1 the builder becomes "+$$8121234X1" before its
		// own check character.
		if (this.text.Contains("#"))
		{
			int num = this.text.IndexOf("/");
			
			string rest;
			
			// If '/' is missing or last, the whole text is parsed as fields. Otherwise everything
			// up to and including '/' is copied as is.
			if (num == -1 || num == this.text.Length - 1)
			{
				rest = this.text;
			}
			else
			{
				rest = this.text.Substring(num + 1); // data after "/"
				stringBuilder.Append(this.text, 0, num + 1);// data before & including "/"
			}
			
			string[] array = rest.Split(new char[]
					{
						'#'
					});
			
			string text = array[0];
			if (text != "0")
			{
				stringBuilder.Append("$$");
				// The marker digit is 8 for a two-digit first field and 9 for any other length;
				// the pattern allows only 2 or 5 digits here.
				stringBuilder.Append((text.Length == 2) ? 8 : 9);
				stringBuilder.Append(text);
			}
			
			string text2 = array[1];
			if (text2 != "0")
			{
				// "$$" precedes the second field only when the first field was "0" and the third
				// does not start with '-'.
				if (text == "0" && !array[2].StartsWith("-"))
				{
					stringBuilder.Append("$$");
				}
				stringBuilder.Append(text2);
			}
			
			string text3 = array[2];
			
			string text4 = "";
			// A '/' suffix after the first character is split off here and appended after the rest
			// of the field.
			if (text3.IndexOf('/') > 0)
			{
				text4 = text3.Substring(text3.IndexOf('/'));
				text3 = text3.Substring(0, text3.IndexOf('/'));
			}
			
			// A field starting with '-' contributes only its second character, and only when it is
			// exactly two characters long.
			if (text3.StartsWith("-"))
			{
				if (text3.Length == 2)
				{
					stringBuilder.Append(text3[1]);
				}
			}
			else
			{
				if (text == "0" && text2 == "0")
				{
					stringBuilder.Append('$');
					if (text3.StartsWith("SN"))
					{
						stringBuilder.Append('+');
					}
				}
				else
				{
					// When an earlier field already added "$$", the '+' for an "SN" field is
					// inserted right after the last '$'.
					if (text3.StartsWith("SN"))
						stringBuilder.Insert(stringBuilder.ToString().LastIndexOf("$") + 1, "+");
				}
				
				if (text3.StartsWith("SN"))
				{
					BuilderHelper.AppendFrom(stringBuilder, text3, 2);
				}
				else
				{
					stringBuilder.Append(text3);
				}
			}
			
			stringBuilder.Append(text4);
			
		}
		else
		{
			stringBuilder.Append(this.text);
		}
		
		// The second check character is computed over the whole rebuilt string, including its
		// leading '+'.
		stringBuilder.Append(Code39Checksum.ComputeCheckChar(stringBuilder.ToString()));
		
		base.SetText(stringBuilder.ToString());
		
		base.Render();
		
		// After drawing, the base text is replaced by the rebuilt string wrapped in '*', and that
		// becomes the display text, escaped or not.
		if (base.GetShowCheck())
		{
			base.SetText("*" + base.GetText() + "*");
			
			if (this.useEscapedText)
				base.SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
			else
				base.SetResult(base.GetText());
		}
	}
}
