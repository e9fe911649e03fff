/*
 * A Code 39 encoder for HIBC data. SetText validates the input against three patterns and keeps
 * it. WriteSymbol rebuilds the encoded text from that kept input, appends a check character, and
 * hands the result to the base writer. Because WriteSymbol rebuilds from the field and not from
 * the base text, it can be called again without encoding its own output.
 */
using System;
using System.Text;
using Neodynamic.WPF;

internal sealed class HibcEncoder : Code39Encoder
{
	private bool includeChecksum = true;
	/// <summary>
	/// Validated input from SetText; the base text is replaced in WriteSymbol.
	/// </summary>
	private string data = string.Empty;

	public HibcEncoder()
	{
	}

	public bool GetIncludeChecksum()
	{
		return this.includeChecksum;
	}

	public void SetIncludeChecksum(bool value)
	{
		includeChecksum = value;
	}

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		data = Code39Helper.ApplyCheckDigit(value, "@");
		// The HIBC data patterns, as its Code 128 twin (CompositeSymbology) checks them.
		if (BarcodeSymbology.MatchesPattern(data, StringTable.GetCachedString(-809527396)) || BarcodeSymbology.MatchesPattern(data, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(data, StringTable.GetCachedString(-809527636)))
		{
			base.SetText(data);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void WriteSymbol()
	{
		SetInverted(false);
		SetExtendedMode(false);
		var stringBuilder = new StringBuilder();
		stringBuilder.Append('+');
		// Only data containing "99" is split into parts. Anything else is written after '+'
		// unchanged.
		if (data.Contains("99"))
		{
			int num = data.IndexOf("@");
			string text;
			// A text portion before an inner '@' is copied through, including the '@'.
			if (num == -1 || num == data.Length - 1)
			{
				text = data;
			}
			else
			{
				text = data.Substring(num + 1);
				stringBuilder.Append(data, 0, num + 1);
			}
			// Expects at least three '#'-separated parts: primary, secondary and field.
			string[] array = text.Split('#');
			string primary = array[0];
			if (primary != "")
			{
				stringBuilder.Append("99");
				// Marker digit 8 for a two-character primary, 9 otherwise.
				var v = (primary.Length == 2) ? 8 : 9;
				stringBuilder.Append(v);
				stringBuilder.Append(primary);
			}
			string secondary = array[1];
			if (secondary != "")
			{
				if (primary == "" && !array[2].StartsWith("$"))
				{
					stringBuilder.Append("99");
				}
				stringBuilder.Append(secondary);
			}
			string field = array[2];
			var suffix = string.Empty;
			// A '/' after the start splits off a suffix that is appended last.
			if (field.IndexOf('/') > 0)
			{
				suffix = field.Substring(field.IndexOf('/'));
				field = field.Substring(0, field.IndexOf('/'));
			}
			if (field.StartsWith("$"))
			{
				if (field.Length == 2)
				{
					stringBuilder.Append(field[1]);
				}
			}
			else
			{
				if (primary == "" && secondary == "")
				{
					stringBuilder.Append('$');
					if (field.StartsWith("="))
					{
						stringBuilder.Append('+');
					}
				}
				else if (field.StartsWith("="))
				{
					// Places '@' right after the last '*' written, or at the front if there is
					// none.
					stringBuilder.Insert(stringBuilder.ToString().LastIndexOf('*') + 1, "@");
				}
				if (field.StartsWith("="))
				{
					CodeSetWriter.AppendEncoded(stringBuilder, field, 2);
				}
				else
				{
					stringBuilder.Append(field);
				}
			}
			stringBuilder.Append(suffix);
		}
		else
		{
			stringBuilder.Append(data);
		}
		// The check character covers everything built, including the leading '+'.
		stringBuilder.Append(Code39Helper.ComputeCheckChar(stringBuilder.ToString()));
		base.SetText(stringBuilder.ToString());
		base.WriteSymbol();
		if (GetRightAligned())
		{
			// The caption shows the base text, passed through NormalizeInput when the checksum is
			// included.
			if (includeChecksum)
			{
				SetCaption(Code39Helper.NormalizeInput(base.GetText()));
				return;
			}
			SetCaption(base.GetText());
		}
	}
}
