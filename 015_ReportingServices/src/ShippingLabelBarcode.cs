/*
 * Validates label text in one of three forms: a primary code, a '#'-separated secondary code, or
 * both joined by '/'. When bars are built, the text is rewritten into a '+'-prefixed string with
 * '$' markers and a trailing check character, then handed to the Code 39 base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Neodynamic.ReportingServices;

internal sealed class ShippingLabelBarcode:Code39Barcode
{
	private bool addCheckDigit = true;
	private string data = string.Empty;
	public override string GetText()
	{
		string text;
		text = base.GetText();
		return text;
	}
	public override void SetText(string value)
	{
		// data holds the text with the character added by AppendCheckChar. Validation runs on that
		// string, and BuildBars later reads data rather than the base text.
		data = Code39Checksum.AppendCheckChar(value, "+");
		if (BarcodeEncoder.IsMatchPattern(data, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$")||BarcodeEncoder.IsMatchPattern(data, "^(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#((\\-|\\-[A-Z0-9\\-\\.\\s\\$/\\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\\-\\.\\s\\$/\\+%]))$")||BarcodeEncoder.IsMatchPattern(data, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#(\\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\\d{8})?(/14D\\d{8})?(/Q\\d{1,5})?)?$"))
		{
			base.SetText(data);
		}
		else
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}
	protected override void BuildBars()
	{
		SetIsReversed(false);
		SetExtendedMode(false);
		StringBuilder builder;
		builder = new StringBuilder();
		builder.Append('+');
		if (data.Contains("#"))
		{
			string field = null;
			int slashIndex;
			slashIndex = data.IndexOf("/");
			string rest;
			// A slash that is missing or in last position means there is no primary part;
			// otherwise the primary part and its slash are copied, and only what follows is
			// parsed.
			if (slashIndex == -1||slashIndex == (data.Length-1))
			{
				rest = data;
			}
			else
			{
				rest = data.Substring(slashIndex+1);
				builder.Append(data, 0, slashIndex+1);
			}
			string secondary;
			secondary = rest;
			char[] separators = new char[1];
			separators[0] = '#';
			string[] parts;
			parts = secondary.Split(separators);
			string quantity;
			quantity = parts[0];
			// A quantity of "0" means no quantity; otherwise "$$" followed by 8 (two digits) or 9
			// (any other length) precedes it. Example: "05#7#ABC" becomes "+$$805", then "7", then
			// "ABC".
			if (quantity != "0")
			{
				builder.Append("$$"+(quantity.Length == 2 ? '8' : '9'));
				builder.Append(quantity);
			}
			string dateField;
			dateField = parts[1];
			if (dateField != "0")
			{
				// The date gets a "$$" prefix only when there is no quantity and the field does
				// not start with '-'.
				if (quantity == "0" && !parts[2].StartsWith("-"))
				{
					builder.Append("$$");
				}
				builder.Append(dateField);
			}
			field = parts[2];
			string suffix = "";
			if (field.IndexOf('/')>0)
			{
				suffix = field.Substring(field.IndexOf('/'));
				field = field.Substring(0, field.IndexOf('/'));
			}
			// A field consisting of "-" plus one character contributes only that character.
			if (field.StartsWith("-"))
			{
				if (field.Length == 2)
				{
					builder.Append(field[1]);
				}
			}
			else
			{
				// With no quantity and no date, a single '$' is added, followed by '+' for an SN
				// field; otherwise the '+' goes right after the last '$' already written.
				if (((quantity == "0")&&(dateField == "0")))
				{
					builder.Append('$');
					if (field.StartsWith("SN"))
					{
						builder.Append('+');
					}
				}
				else if (field.StartsWith("SN"))
				{
					builder.Insert(builder.ToString().LastIndexOf("$")+1, "+");
				}
				if (field.StartsWith("SN"))
				{
					BuilderHelper.AppendFrom(builder, field, 2);
				}
				else
				{
					builder.Append(field);
				}
			}
			builder.Append(suffix);
		}
		else
		{
			builder.Append(data);
		}
		// The check character covers the whole rebuilt string, including the leading '+'.
		builder.Append(Code39Checksum.ComputeCheckChar(builder.ToString()));
		base.SetText(builder.ToString());
		base.BuildBars();
		if (GetShowCheck())
		{
			if (addCheckDigit)
			{
				SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
			}
			else
			{
				SetResult(base.GetText());
			}
		}
	}
	public bool GetAddCheckDigit()
	{
		return addCheckDigit;
	}
	public void SetAddCheckDigit(bool value)
	{
		addCheckDigit = value;
	}
}
