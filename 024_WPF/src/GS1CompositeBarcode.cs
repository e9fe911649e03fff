/*
 * Validates input in one of two modes and, at render time, rebuilds it into an encoded data string
 * for the base matrix renderer. SetText stores the accepted input in processedText, and
 * RenderModules always builds from that field. In GS1 mode, '('-delimited fields are joined with
 * separators. Otherwise the data starts with '+', may be rebuilt from three '#'-separated fields,
 * and ends with a computed check character.
 */
using System.Text;
using Neodynamic.WPF;

internal sealed class GS1CompositeBarcode : DataMatrixBarcode2
{
	private bool gs1Mode;
	private bool showHumanText = true;
	private string processedText = string.Empty;

	public GS1CompositeBarcode()
	{
	}

	public bool GetShowHumanText()
	{
		return showHumanText;
	}

	public void SetShowHumanText(bool value)
	{
		showHumanText = value;
	}

	public bool IsGs1Mode()
	{
		return gs1Mode;
	}

	public void SetGs1Mode(bool value)
	{
		gs1Mode = value;
	}

	public override string GetText()
	{
		return base.GetText();
	}

	/// <summary>
	/// Input matching none of the accepted patterns throws BarcodeException(11000). Outside GS1
	/// mode the check-digit step runs before matching, so the stored text already carries it.
	/// </summary>
	public override void SetText(string value)
	{
		if (IsGs1Mode())
		{
			if (BarcodeSymbology.MatchesPattern(value, StringTable.GetCachedString(-809527858)))
			{
				processedText = value;
				base.SetText(value);
				return;
			}
			throw new BarcodeException(11000);
		}

		processedText = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809519162));
		if (BarcodeSymbology.MatchesPattern(processedText, StringTable.GetCachedString(-809527396)) || BarcodeSymbology.MatchesPattern(processedText, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(processedText, StringTable.GetCachedString(-809527636)))
		{
			base.SetText(processedText);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void RenderModules()
	{
		StringBuilder data = new StringBuilder();

		if (IsGs1Mode())
		{
			string separator = StringTable.GetCachedString(-809527892);
			string fieldSeparator = StringTable.GetCachedString(-809527880);
			string terminator = StringTable.GetCachedString(-809527932);

			SetExtendedMode(true);
			data.Append(StringTable.GetCachedString(-809527920) + separator + StringTable.GetCachedString(-809527906) + fieldSeparator);

			// Empty parts, such as the one before a leading '(', add nothing and no separator; a
			// separator follows each non-empty part except the last.
			string[] parts = processedText.Split(new char[] { '(' });
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i].Length > 0)
				{
					data.Append(parts[i].Replace(StringTable.GetCachedString(-809528219), string.Empty));
					if (i < parts.Length - 1)
					{
						data.Append(fieldSeparator);
					}
				}
			}
			data.Append(separator + terminator);
		}
		else
		{
			data.Append('+');

			if (processedText.Contains(StringTable.GetCachedString(-809527824)))
			{
				string rest;
				int index = processedText.IndexOf(StringTable.GetCachedString(-809519147));
				// If the split marker is absent or is the last character, the whole text is parsed
				// as fields. Otherwise everything up to and including it is copied unchanged.
				if (index == -1 || index == processedText.Length - 1)
				{
					rest = processedText;
				}
				else
				{
					rest = processedText.Substring(index + 1);
					data.Append(processedText, 0, index + 1);
				}

				// fields[0] to fields[2] are read, so the text needs at least three '#'-separated
				// fields.
				string[] fields = rest.Split(new char[] { '#' });

				string first = fields[0];
				if (first != StringTable.GetCachedString(-809520134))
				{
					data.Append(StringTable.GetCachedString(-809527816));
					// A two-character first field is preceded by 8, any other length by 9.
					data.Append(first.Length == 2 ? 8 : 9);
					data.Append(first);
				}

				string second = fields[1];
				if (second != StringTable.GetCachedString(-809520134))
				{
					if (first == StringTable.GetCachedString(-809520134) && !fields[2].StartsWith(StringTable.GetCachedString(-809518142)))
					{
						data.Append(StringTable.GetCachedString(-809527816));
					}
					data.Append(second);
				}

				string value = fields[2];
				string suffix = string.Empty;
				// A '/' at position 0 is not split off; otherwise the slash and all after it are
				// held back and appended after the value.
				if (value.IndexOf('/') > 0)
				{
					suffix = value.Substring(value.IndexOf('/'));
					value = value.Substring(0, value.IndexOf('/'));
				}

				if (value.StartsWith(StringTable.GetCachedString(-809518142)))
				{
					if (value.Length == 2)
					{
						data.Append(value[1]);
					}
				}
				else
				{
					if (first == StringTable.GetCachedString(-809520134) && second == StringTable.GetCachedString(-809520134))
					{
						data.Append('$');
						if (value.StartsWith(StringTable.GetCachedString(-809527865)))
						{
							data.Append('+');
						}
					}
					else if (value.StartsWith(StringTable.GetCachedString(-809527865)))
					{
						// LastIndexOf returns -1 when the marker is absent, so the insertion then
						// lands at position 0.
						data.Insert(data.ToString().LastIndexOf(StringTable.GetCachedString(-809519349)) + 1, StringTable.GetCachedString(-809519162));
					}

					if (value.StartsWith(StringTable.GetCachedString(-809527865)))
					{
						CodeSetWriter.AppendEncoded(data, value, 2);
					}
					else
					{
						data.Append(value);
					}
				}

				data.Append(suffix);
			}
			else
			{
				data.Append(processedText);
			}

			// The check character covers everything built so far, including the leading '+'.
			data.Append(Code39Helper.ComputeCheckChar(data.ToString()));
		}

		// base.SetText bypasses this class's validation for the encoded string. GetText now
		// returns the encoded form while processedText keeps the input, so each render starts from
		// the same source.
		base.SetText(data.ToString());
		base.RenderModules();

		if (GetRightAligned())
		{
			if (!IsGs1Mode())
			{
				base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));
			}
			else
			{
				base.SetText(processedText);
			}

			if (showHumanText)
			{
				SetCaption(Code39Helper.NormalizeInput(base.GetText()));
				return;
			}
			SetCaption(base.GetText());
		}
	}
}
