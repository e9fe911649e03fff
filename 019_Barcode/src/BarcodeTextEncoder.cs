/*
 * Builds on CodablockFBarcode by reformatting its input before the base text build. SetData
 * applies a check digit through Code39Helper and accepts the result only if it matches one of
 * three patterns, keeping it in _dataString. BuildBarcodeText later reads _dataString and starts
 * the output with '+'. When a marker is present, it rewrites a '#'-separated header holding the
 * encoding type, character set and data. It then appends a Mod 43 check character, stores the
 * result as the data and calls the base build; once validated, the data is wrapped and becomes the
 * encoded text.
 */
#pragma warning disable 1591
using System;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

#region PRIVATE SECTION (NOT FOR EXTERNAL USE)

internal sealed class BarcodeTextEncoder : CodablockFBarcode
{
	private bool _ECIEncodingEnabled = true;
	private string _dataString = string.Empty;

	public BarcodeTextEncoder()
		: base()
	{
	}

	public bool GetUseEncoding()
	{
		return _ECIEncodingEnabled;
	}

	public void SetUseEncoding(bool value)
	{
		_ECIEncodingEnabled = value;
	}

	public override string GetData()
	{
		return base.GetData();
	}

	public override void SetData(string value)
	{
		_dataString = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821035712));

		if (BarcodeBase.MatchesPattern(_dataString, EmbeddedResourceStrings.GetString(821046448)) || BarcodeBase.MatchesPattern(_dataString, EmbeddedResourceStrings.GetString(821046510)) || BarcodeBase.MatchesPattern(_dataString, EmbeddedResourceStrings.GetString(821047168)))
		{
			base.SetData(_dataString);
		}
		else
		{
			throw new BarcodeException(11000);
		}
	}

	protected override void BuildBarcodeText()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append('+');

		if (_dataString.Contains(EmbeddedResourceStrings.GetString(821047116)))
		{
			string data2Encode;

			int SAHeaderPos = _dataString.IndexOf(EmbeddedResourceStrings.GetString(821035729));
			// When the header marker is found and is not the last character, everything up to and
			// including it is copied verbatim and only the rest is parsed.
			if (SAHeaderPos > -1 && SAHeaderPos < _dataString.Length - 1)
			{
				data2Encode = _dataString.Substring(SAHeaderPos + 1);
				sb.Append(_dataString, 0, SAHeaderPos + 1);
			}
			else
			{
				data2Encode = _dataString;
			}

			// Fields 0, 1 and 2 are read below, so fewer than three '#'-separated parts throws
			// IndexOutOfRangeException.
			string[] SAHeader = data2Encode.Split(new char[] { '#' });

			string encType = SAHeader[0];
			if (encType != EmbeddedResourceStrings.GetString(821036732))
			{
				sb.Append(EmbeddedResourceStrings.GetString(821047124));
				// A two-character encoding type is preceded by '8'; any other length is preceded
				// by '9'.
				sb.Append((encType.Length == 2) ? '8' : '9');
				sb.Append(encType);
			}

			string cSet = SAHeader[1];
			if (cSet != EmbeddedResourceStrings.GetString(821036732))
			{
				if (encType == EmbeddedResourceStrings.GetString(821036732) && !SAHeader[2].StartsWith(EmbeddedResourceStrings.GetString(821042791)))
				{
					sb.Append(EmbeddedResourceStrings.GetString(821047124));
				}
				sb.Append(cSet);
			}

			string data = SAHeader[2];
			string dataPlus = string.Empty;

			//Split incoming data by '/' 
			if (data.IndexOf('/') > 0)
			{
				dataPlus = data.Substring(data.IndexOf('/'));
				data = data.Substring(0, data.IndexOf('/'));
			}

			if (data.StartsWith(EmbeddedResourceStrings.GetString(821042791)))
			{
				// Only data of exactly two characters contributes something here, namely its
				// second character.
				if (data.Length == 2)
				{
					sb.Append(data[1]);
				}
			}
			else
			{
				if (encType == EmbeddedResourceStrings.GetString(821036732) && cSet == EmbeddedResourceStrings.GetString(821036732))
				{
					sb.Append('$');
					if(data.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
						sb.Append('+');
				}
				else if(data.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
				{
					// If the searched string is absent, LastIndexOf returns -1, so the insertion
					// lands at position 0.
					sb.Insert(sb.ToString().LastIndexOf(EmbeddedResourceStrings.GetString(821035663)) + 1, EmbeddedResourceStrings.GetString(821035712));
				}

				if(data.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
				{
					StringAppendHelper.AppendSubstring(sb, data, 2);
				}
				else
				{
					sb.Append(data);
				}
			}

			sb.Append(dataPlus);                
		}
		else
		{
			sb.Append(_dataString);
		}

		//append check character
		sb.Append(Code39Helper.Mod43CheckChar(sb.ToString()));

		base.SetData(sb.ToString());            

		base.BuildBarcodeText();

		// Wrapping happens after the base build; special characters are replaced in the encoded
		// text only while encoding is enabled.
		if (GetIsValidated())
		{
			base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
			if (_ECIEncodingEnabled == true)
			{
				SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
			}
			else
			{
				SetEncodedText(base.GetData());
			}
		}
	}
}
#endregion

#pragma warning restore 1591
