/*
 * Validates HIBC LIC input and turns it into Data Matrix data plus a caption. SetBarcodeData
 * checks the input against the extended pattern or the normal patterns, inserting a check
 * character in normal mode, and stores the accepted text in encodedData. BuildModules then
 * reassembles encodedData into symbol data and hands it to the base builder. When checksum is on,
 * it afterwards replaces the base data to produce the caption. SetIsExtended must be set before
 * SetBarcodeData, since both methods branch on it and encodedData stays empty until a value is
 * accepted.
 */
using System.Text;

/// <summary>
/// HIBC LIC data in a Data Matrix symbol, handled as the HIBC LIC QR Code and Aztec symbols handle
/// it: in normal mode a check character is inserted and the data checked against the primary,
/// secondary and combined patterns; extended mode only accepts one pattern.
/// </summary>
internal sealed class HibcLicDataMatrixBarcode : DataMatrixBarcode
{
	private bool isExtended;

	private bool showText = true;

	/// <summary>
	/// Holds the accepted text: the input as given in extended mode, or the input with its inserted
	/// check character in normal mode; BuildModules reads only this field.
	/// </summary>
	private string encodedData = string.Empty;

	public bool GetShowText()
	{
		return showText;
	}

	public void SetShowText(bool value)
	{
		showText = value;
	}

	public bool GetIsExtended()
	{
		return isExtended;
	}

	public void SetIsExtended(bool value)
	{
		isExtended = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetBarcodeData(string value)
	{
		if (GetIsExtended())
		{
			// In extended mode the value is kept as-is only when it matches the single pattern;
			// otherwise BarcodeException 11000 is thrown and neither encodedData nor the base data
			// changes.
			if (BarcodeSymbology2.IsMatchPattern(value, ResourceStrings2.GetString(1460786198)))
			{
				encodedData = value;
				base.SetBarcodeData(value);
				return;
			}
			throw new Neodynamic.SDK.Printing.BarcodeException(11000);
		}
		// The check character is inserted before matching, so the three patterns are tested
		// against the data with its check character; any one match is enough.
		encodedData = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460769891));
		if (BarcodeSymbology2.IsMatchPattern(encodedData, ResourceStrings2.GetString(1460786596)) || BarcodeSymbology2.IsMatchPattern(encodedData, ResourceStrings2.GetString(1460786578)) || BarcodeSymbology2.IsMatchPattern(encodedData, ResourceStrings2.GetString(1460786420)))
		{
			base.SetBarcodeData(encodedData);
			return;
		}
		throw new Neodynamic.SDK.Printing.BarcodeException(11000);
	}

	/// <summary>
	/// Builds the symbol data and caption from the encoded data before the base class places the
	/// modules.
	/// </summary>
	protected override void BuildModules()
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (GetIsExtended())
		{
			string delimiter = ResourceStrings2.GetString(1460786042);
			string separator = ResourceStrings2.GetString(1460785998);
			string terminator = ResourceStrings2.GetString(1460786002);
			SetExtendedMode(true);
			stringBuilder.Append(ResourceStrings2.GetString(1460785958) + delimiter + ResourceStrings2.GetString(1460785964) + separator);
			// Empty segments are skipped, and a separator follows each non-empty segment except
			// the last one; "(a(b" splits into "", "a", "b" and becomes "a", separator, "b".
			string[] segments = encodedData.Split(new char[1] { '(' });
			for (int i = 0; i < segments.Length; i++)
			{
				if (segments[i].Length > 0)
				{
					stringBuilder.Append(segments[i].Replace(ResourceStrings2.GetString(1460785973), string.Empty));
					if (i < segments.Length - 1)
					{
						stringBuilder.Append(separator);
					}
				}
			}
			stringBuilder.Append(delimiter + terminator);
		}
		else
		{
			stringBuilder.Append('+');
			string value;
			if (encodedData.Contains(ResourceStrings2.GetString(1460786224)))
			{
				// Everything up to and including the separator is copied unchanged, and only the
				// rest is parsed; when the separator is missing or is the final character, the
				// whole text is parsed.
				int separatorIndex = encodedData.IndexOf(ResourceStrings2.GetString(1460778342));
				string content;
				if (separatorIndex == -1 || separatorIndex == encodedData.Length - 1)
				{
					content = encodedData;
				}
				else
				{
					content = encodedData.Substring(separatorIndex + 1);
					stringBuilder.Append(encodedData, 0, separatorIndex + 1);
				}
				// Content needs at least three '#'-separated fields, because fields[1] and
				// fields[2] are read without a length check.
				string[] fields = content.Split(new char[1] { '#' });
				string firstField = fields[0];
				if (firstField != ResourceStrings2.GetString(1460767125))
				{
					stringBuilder.Append(ResourceStrings2.GetString(1460786232));
					// A two-character first field is preceded by 8, any other length by 9.
					stringBuilder.Append((firstField.Length == 2) ? 8 : 9);
					stringBuilder.Append(firstField);
				}
				string secondField = fields[1];
				if (secondField != ResourceStrings2.GetString(1460767125))
				{
					if (firstField == ResourceStrings2.GetString(1460767125) && !fields[2].StartsWith(ResourceStrings2.GetString(1460769947)))
					{
						stringBuilder.Append(ResourceStrings2.GetString(1460786232));
					}
					stringBuilder.Append(secondField);
				}
				value = fields[2];
				string suffix = string.Empty;
				// Text from the first '/' is split off as a suffix and appended after the value,
				// so "AB/12" gives value "AB" and suffix "/12"; a '/' at index 0 is not split.
				if (value.IndexOf('/') > 0)
				{
					suffix = value.Substring(value.IndexOf('/'));
					value = value.Substring(0, value.IndexOf('/'));
				}
				if (value.StartsWith(ResourceStrings2.GetString(1460769947)))
				{
					if (value.Length == 2)
					{
						stringBuilder.Append(value[1]);
					}
				}
				else
				{
					if (firstField == ResourceStrings2.GetString(1460767125) && secondField == ResourceStrings2.GetString(1460767125))
					{
						stringBuilder.Append('$');
						if (value.StartsWith(ResourceStrings2.GetString(1460786177)))
						{
							stringBuilder.Append('+');
						}
					}
					else if (value.StartsWith(ResourceStrings2.GetString(1460786177)))
					{
						stringBuilder.Insert(stringBuilder.ToString().LastIndexOf(ResourceStrings2.GetString(1460778460)) + 1, ResourceStrings2.GetString(1460769891));
					}
					if (value.StartsWith(ResourceStrings2.GetString(1460786177)))
					{
						// Skips the value's first two characters.
						StringBuilderHelper.AppendFromIndex(stringBuilder, value, 2);
					}
					else
					{
						stringBuilder.Append(value);
					}
				}
				stringBuilder.Append(suffix);
			}
			else
			{
				stringBuilder.Append(encodedData);
			}
			// The check character covers everything built so far, including the leading '+'.
			stringBuilder.Append(Code39Utilities.ComputeCheckChar(stringBuilder.ToString()));
		}
		base.SetBarcodeData(stringBuilder.ToString());
		base.BuildModules();
		// By this point the base has built the modules from the assembled data; the base data is
		// then replaced with a wrapped form (normal mode) or encodedData (extended mode) only to
		// produce the caption.
		if (GetUseChecksum())
		{
			if (!GetIsExtended())
			{
				base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
			}
			else
			{
				base.SetBarcodeData(encodedData);
			}
			if (showText)
			{
				SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
			}
			else
			{
				SetCaption(base.GetBarcodeData());
			}
		}
	}
}
