/*
 * Encodes data in two modes over the inherited encoder. SetData checks the input against patterns
 * and keeps the caller's text in rawData. BuildOutput then rewrites rawData into the string the
 * base class draws. After drawing, when validated, it swaps in a display form and sets the encoded
 * text from it. BuildOutput depends on rawData having been set by SetData.
 */
using System;
using System.Text;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class Gs128Encoder : QrCodeEncoder
	{
		private bool gs1Mode;

		private bool trimOutput = true;

		/// <summary>
		/// Keeps the validated input, because BuildOutput replaces the base data with the built
		/// string.
		/// </summary>
		private string rawData = string.Empty;

		public Gs128Encoder()
		{
		}

		public bool GetTrimOutput()
		{
			return trimOutput;
		}

		public void SetTrimOutput(bool value)
		{
			trimOutput = value;
		}

		public bool GetGs1Mode()
		{
			return gs1Mode;
		}

		public void SetGs1Mode(bool value)
		{
			gs1Mode = value;
		}

		public override string GetData()
		{
			return base.GetData();
		}

		public override void SetData(string value)
		{
			if (GetGs1Mode())
			{
				if (BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821047138)))
				{
					rawData = value;
					base.SetData(value);
					return;
				}
				throw new BarcodeException(11000);
			}
			else
			{
				// Outside GS1 mode, the helper's result is what gets validated and stored. It must
				// match at least one of three patterns, or BarcodeException(11000) is thrown.
				rawData = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821035712));
				if (!BarcodeBase.MatchesPattern(rawData, EmbeddedResourceStrings.GetString(821046448)) && !BarcodeBase.MatchesPattern(rawData, EmbeddedResourceStrings.GetString(821046510)) && !BarcodeBase.MatchesPattern(rawData, EmbeddedResourceStrings.GetString(821047168)))
				{
					throw new BarcodeException(11000);
				}
				base.SetData(rawData);
				return;
			}
		}

		protected override void BuildOutput()
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (GetGs1Mode())
			{
				string marker = EmbeddedResourceStrings.GetString(821046912);
				string separator = EmbeddedResourceStrings.GetString(821046932);
				string trailer = EmbeddedResourceStrings.GetString(821046936);
				// Escapes are switched on before the GS1 string is assembled.
				SetEnableEscapes(true);
				stringBuilder.Append(EmbeddedResourceStrings.GetString(821046956) + marker + EmbeddedResourceStrings.GetString(821046962) + separator);
				// Splitting on '(' leaves an empty first part when the data starts with '(', and
				// that part is skipped. The separator goes after every non-empty part except the
				// last.
				string[] parts = rawData.Split(new char[]
				{
					'('
				});
				for (int i = 0; i < parts.Length; i++)
				{
					if (parts[i].Length > 0)
					{
						stringBuilder.Append(parts[i].Replace(EmbeddedResourceStrings.GetString(821048297), string.Empty));
						if (i < parts.Length - 1)
						{
							stringBuilder.Append(separator);
						}
					}
				}
				stringBuilder.Append(marker + trailer);
			}
			else
			{
				stringBuilder.Append('+');
				string body;
				if (rawData.Contains(EmbeddedResourceStrings.GetString(821047116)))
				{
					// When the marker is found and is not the final character, everything up to
					// and including it is copied as-is; only the rest is parsed as fields.
					int index = rawData.IndexOf(EmbeddedResourceStrings.GetString(821035729));
					if (index != -1 && index != rawData.Length - 1)
					{
						body = rawData.Substring(index + 1);
						stringBuilder.Append(rawData, 0, index + 1);
					}
					else
					{
						body = rawData;
					}
					// The body must split into at least three '#'-separated fields, because
					// fields[1] and fields[2] are read without a check.
					string[] fields = body.Split(new char[]
					{
						'#'
					});
					string firstField = fields[0];
					if (firstField != EmbeddedResourceStrings.GetString(821036732))
					{
						stringBuilder.Append(EmbeddedResourceStrings.GetString(821047124));
						// The digit 8 or 9 written before the first field depends only on its
						// length: "AB" gives 8, any other length gives 9.
						stringBuilder.Append((firstField.Length == 2) ? 8 : 9);
						stringBuilder.Append(firstField);
					}
					string secondField = fields[1];
					if (secondField != EmbeddedResourceStrings.GetString(821036732))
					{
						if (firstField == EmbeddedResourceStrings.GetString(821036732) && !fields[2].StartsWith(EmbeddedResourceStrings.GetString(821042791)))
						{
							stringBuilder.Append(EmbeddedResourceStrings.GetString(821047124));
						}
						stringBuilder.Append(secondField);
					}
					string thirdField = fields[2];
					string suffix = string.Empty;
					// A '/' after the first character splits the third field; the part from '/' on
					// is appended unchanged at the end.
					if (thirdField.IndexOf('/') > 0)
					{
						suffix = thirdField.Substring(thirdField.IndexOf('/'));
						thirdField = thirdField.Substring(0, thirdField.IndexOf('/'));
					}
					if (thirdField.StartsWith(EmbeddedResourceStrings.GetString(821042791)))
					{
						if (thirdField.Length == 2)
						{
							stringBuilder.Append(thirdField[1]);
						}
					}
					else
					{
						if (firstField == EmbeddedResourceStrings.GetString(821036732) && secondField == EmbeddedResourceStrings.GetString(821036732))
						{
							stringBuilder.Append('$');
							if (thirdField.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
							{
								stringBuilder.Append('+');
							}
						}
						else if (thirdField.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
						{
							// Inserts a resource string right after the last occurrence of another
							// resource string already in the builder.
							stringBuilder.Insert(stringBuilder.ToString().LastIndexOf(EmbeddedResourceStrings.GetString(821035663)) + 1, EmbeddedResourceStrings.GetString(821035712));
						}
						if (thirdField.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
						{
							StringAppendHelper.AppendSubstring(stringBuilder, thirdField, 2);
						}
						else
						{
							stringBuilder.Append(thirdField);
						}
					}
					stringBuilder.Append(suffix);
				}
				else
				{
					stringBuilder.Append(rawData);
				}
				// The check character is computed over everything built so far, including the
				// leading '+'.
				stringBuilder.Append(Code39Helper.Mod43CheckChar(stringBuilder.ToString()));
			}
			// base.SetData skips this class's validating override and leaves rawData untouched.
			base.SetData(stringBuilder.ToString());
			base.BuildOutput();
			if (GetIsValidated())
			{
				if (!GetGs1Mode())
				{
					// The non-GS1 display form wraps the built data in the same resource string on
					// both sides; GS1 mode shows the original input instead.
					base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
				}
				else
				{
					base.SetData(rawData);
				}
				if (trimOutput)
				{
					SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
					return;
				}
				SetEncodedText(base.GetData());
			}
		}
	}
}
