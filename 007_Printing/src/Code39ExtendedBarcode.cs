/*
 * Builds a symbol either from escaped structured input (strict mode) or from plain text with an
 * optional '#'-separated section, then passes the assembled string to the AztecBarcode base for
 * drawing. SetBarcodeData validates the text and stores it in a field, and DrawSymbol reads that
 * field later. Both branch on the strict flag, so the flag should be set before SetBarcodeData;
 * otherwise the data is drawn under a different rule from the one it was validated against.
 */
using Neodynamic.SDK.Printing;
using System.Text;

internal sealed class Code39ExtendedBarcode : AztecBarcode
{
	private bool strictInput;

	private bool showText = true;

	private string data = string.Empty;

	public bool GetShowText()
	{
		return showText;
	}

	public void SetShowText(bool value)
	{
		showText = value;
	}

	public bool GetStrictInput()
	{
		return strictInput;
	}

	public void SetStrictInput(bool value)
	{
		strictInput = value;
	}

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string s)
	{
		if (GetStrictInput())
		{
			// Strict input is stored exactly as given, with no check character inserted.
			if (BarcodeSymbology2.IsMatchPattern(s, ResourceStrings2.GetString(1460786198)))
			{
				data = s;
				base.SetBarcodeData(s);
				return;
			}
			throw new BarcodeException(11000);
		}
		else
		{
			data = Code39Utilities.InsertCheckChar(s, ResourceStrings2.GetString(1460769891));
			if (!BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786596)) && !BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786578)) && !BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786164)))
			{
				throw new BarcodeException(11000);
			}
			base.SetBarcodeData(data);
			return;
		}
	}

	protected override void DrawSymbol()
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (GetStrictInput())
		{
			string marker = ResourceStrings2.GetString(1460786042);
			string separator = ResourceStrings2.GetString(1460785998);
			string terminator = ResourceStrings2.GetString(1460786002);
			SetEscapeSequencesEnabled(true);
			stringBuilder.Append(ResourceStrings2.GetString(1460785958) + marker + ResourceStrings2.GetString(1460785964) + separator);
			// Each '(' starts a new part. Empty parts, from a leading or doubled '(', are skipped.
			// A separator follows every appended part except the element at the last index, so
			// "A(B" gives A, separator, B.
			string[] parts = data.Split(new char[]
			{
				'('
			});
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part.Length > 0)
				{
					stringBuilder.Append(part.Replace(ResourceStrings2.GetString(1460785973), string.Empty));
					if (i < parts.Length - 1)
					{
						stringBuilder.Append(separator);
					}
				}
			}
			stringBuilder.Append(marker + terminator);
		}
		else
		{
			stringBuilder.Append('+');
			if (data.Contains(ResourceStrings2.GetString(1460786224)))
			{
				// Text up to and including the split marker is copied as is. If the marker is
				// missing or is the last character, the whole data becomes the body.
				int splitIndex = data.IndexOf(ResourceStrings2.GetString(1460778342));
				string body;
				if (splitIndex == -1 || splitIndex == data.Length - 1)
				{
					body = data;
				}
				else
				{
					body = data.Substring(splitIndex + 1);
					stringBuilder.Append(data, 0, splitIndex + 1);
				}
				// The body needs at least two '#' characters, because fields[1] and fields[2] are
				// read without any length check.
				string[] fields = body.Split(new char[]
				{
					'#'
				});
				string firstField = fields[0];
				if (firstField != ResourceStrings2.GetString(1460767125))
				{
					stringBuilder.Append(ResourceStrings2.GetString(1460786232));
					// Writes 8 when the first field has exactly two characters and 9 for any other
					// length.
					stringBuilder.Append((firstField.Length == 2) ? 8 : 9);
					stringBuilder.Append(firstField);
				}
				string secondField = fields[1];
				if (secondField != ResourceStrings2.GetString(1460767125))
				{
					if (firstField == ResourceStrings2.GetString(1460767125))
					{
						if (!fields[2].StartsWith(ResourceStrings2.GetString(1460769947)))
						{
							stringBuilder.Append(ResourceStrings2.GetString(1460786232));
						}
					}
					stringBuilder.Append(secondField);
				}
				string thirdField = fields[2];
				if (thirdField.StartsWith(ResourceStrings2.GetString(1460769947)))
				{
					if (thirdField.Length == 2)
					{
						stringBuilder.Append(thirdField[1]);
					}
				}
				else
				{
					if (firstField == ResourceStrings2.GetString(1460767125) && secondField == ResourceStrings2.GetString(1460767125))
					{
						stringBuilder.Append('$');
						if (thirdField.StartsWith(ResourceStrings2.GetString(1460786177)))
						{
							stringBuilder.Append('+');
						}
					}
					else if (thirdField.StartsWith(ResourceStrings2.GetString(1460786177)))
					{
						// Inserts just after the last occurrence of a resource string already in
						// the builder. If that string is absent, LastIndexOf returns -1 and the
						// insert happens at index 0.
						stringBuilder.Insert(stringBuilder.ToString().LastIndexOf(ResourceStrings2.GetString(1460778460)) + 1, ResourceStrings2.GetString(1460769891));
					}
					if (thirdField.StartsWith(ResourceStrings2.GetString(1460786177)))
					{
						StringBuilderHelper.AppendFromIndex(stringBuilder, thirdField, 2);
					}
					else
					{
						stringBuilder.Append(thirdField);
					}
				}
			}
			else
			{
				stringBuilder.Append(data);
			}
			// The check character is computed over everything built so far, including the leading
			// '+'.
			stringBuilder.Append(Code39Utilities.ComputeCheckChar(stringBuilder.ToString()));
		}
		base.SetBarcodeData(stringBuilder.ToString());
		base.DrawSymbol();
		if (GetUseChecksum())
		{
			if (!GetStrictInput())
			{
				base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
			}
			else
			{
				// In strict mode the caption source is reset to the raw stored data, not the
				// escaped string that was drawn.
				base.SetBarcodeData(data);
			}
			if (showText)
			{
				SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
				return;
			}
			SetCaption(base.GetBarcodeData());
		}
	}
}
