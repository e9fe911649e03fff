/*
 * Wraps the Code 128 encoder. SetData applies a check digit and keeps the input only if it matches
 * one of three accepted formats. BuildSymbols rebuilds the data from rawData into a new string,
 * appends a mod-43 check character and hands the result to the base encoder in its default Auto
 * set. Afterwards the data is wrapped in a delimiter string and shown, with special characters
 * optionally replaced.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Text;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class IntelligentMailSymbol : Code128Symbol
	{
		private bool includeText = true;

		private string rawData = string.Empty;

		public IntelligentMailSymbol()
		{
		}

		public bool IncludeText()
		{
			return this.includeText;
		}

		public void IncludeText(bool value)
		{
			this.includeText = value;
		}

		public override string GetData()
		{
			return base.GetData();
		}

		public override void SetData(string value)
		{
			// rawData keeps the check-digit form of the input. BuildSymbols always starts from it,
			// so later changes to the base data do not affect a rebuild.
			this.rawData = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821035712));
			if (BarcodeBase.MatchesPattern(this.rawData, EmbeddedResourceStrings.GetString(821046448)) || (BarcodeBase.MatchesPattern(this.rawData, EmbeddedResourceStrings.GetString(821046510)) || BarcodeBase.MatchesPattern(this.rawData, EmbeddedResourceStrings.GetString(821047168))))
			{
				base.SetData(this.rawData);
				return;
			}
			throw new BarcodeException(11000);
		}

		protected override void BuildSymbols()
		{
			this.SetIncludeChecksum(true);
			StringBuilder stringBuilder = new StringBuilder();
			// Every rebuilt string starts with '+'. The mod-43 check character below is computed
			// over it too.
			stringBuilder.Append('+');
			if (this.rawData.Contains(EmbeddedResourceStrings.GetString(821047116)))
			{
				int prefixEnd = this.rawData.IndexOf(EmbeddedResourceStrings.GetString(821035729));
				string body;
				// With no separator, or with the separator as the last character, the whole
				// rawData is the body. Otherwise the prefix, including the separator, is copied
				// after '+' and only the rest is split.
				if (prefixEnd == -1 || prefixEnd == this.rawData.Length - 1)
				{
					body = this.rawData;
				}
				else
				{
					body = this.rawData.Substring(prefixEnd + 1);
					stringBuilder.Append(this.rawData, 0, prefixEnd + 1);
				}
				// The body must split on '#' into at least three fields, otherwise the array
				// indexing below throws.
				string[] array = body.Split('#');
				string text = array[0];
				if (text != EmbeddedResourceStrings.GetString(821036732))
				{
					stringBuilder.Append(EmbeddedResourceStrings.GetString(821047124));
					// A length digit comes before the first field: 8 when it has two characters, 9
					// for any other length.
					stringBuilder.Append((text.Length == 2) ? 8 : 9);
					stringBuilder.Append(text);
				}
				string text2 = array[1];
				if (text2 != EmbeddedResourceStrings.GetString(821036732))
				{
					// The separator is added only when the first field was skipped and the third
					// field does not start with the special prefix.
					if (text == EmbeddedResourceStrings.GetString(821036732) && !array[2].StartsWith(EmbeddedResourceStrings.GetString(821042791)))
					{
						stringBuilder.Append(EmbeddedResourceStrings.GetString(821047124));
					}
					stringBuilder.Append(text2);
				}
				string text3 = array[2];
				string suffix = string.Empty;
				// Text from the first '/', when that '/' is not at position 0, is held back and
				// appended after everything else.
				if (text3.IndexOf('/') > 0)
				{
					suffix = text3.Substring(text3.IndexOf('/'));
					text3 = text3.Substring(0, text3.IndexOf('/'));
				}
				if (text3.StartsWith(EmbeddedResourceStrings.GetString(821042791)))
				{
					// For a prefixed third field, only its second character is kept, and only when
					// the field is exactly two characters long.
					if (text3.Length == 2)
					{
						stringBuilder.Append(text3[1]);
					}
				}
				else
				{
					// When both earlier fields were skipped, '$' is added, followed by '+' if the
					// third field has the other prefix.
					if (text == EmbeddedResourceStrings.GetString(821036732) && text2 == EmbeddedResourceStrings.GetString(821036732))
					{
						stringBuilder.Append('$');
						if (text3.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
						{
							stringBuilder.Append('+');
						}
					}
					else if (text3.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
					{
						// If the searched string is absent, LastIndexOf gives -1, so the insertion
						// lands at position 0, in front of the '+'.
						stringBuilder.Insert(stringBuilder.ToString().LastIndexOf(EmbeddedResourceStrings.GetString(821035663)) + 1, EmbeddedResourceStrings.GetString(821035712));
					}
					if (text3.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
					{
						// For this prefix, the field is passed to AppendSubstring with start 2
						// instead of being appended whole.
						StringAppendHelper.AppendSubstring(stringBuilder, text3, 2);
					}
					else
					{
						stringBuilder.Append(text3);
					}
				}
				stringBuilder.Append(suffix);
			}
			else
			{
				stringBuilder.Append(this.rawData);
			}
			stringBuilder.Append(Code39Helper.Mod43CheckChar(stringBuilder.ToString()));
			base.SetData(stringBuilder.ToString());
			// BuildSymbols in the base class reads the data just set, so SetData must come first.
			base.BuildSymbols();
			if (this.GetIsValidated())
			{
				// After encoding, the base data is replaced by the wrapped form, so GetData
				// returns the delimited string from here on.
				base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
				if (this.includeText)
				{
					this.SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
				}
				else
				{
					this.SetEncodedText(base.GetData());
				}
			}
		}
	}
}
