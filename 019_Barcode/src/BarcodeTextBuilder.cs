/*
 * Validates and stores barcode text, then rewrites it into the form handed to the inherited Aztec
 * encoder. The raw-mode flag decides both which patterns SetData accepts and which branch Encode
 * takes, so set it before SetData. SetData keeps the accepted text in _codeToEncode, which Encode
 * reads later; call SetData before Encode. Encode passes its built string to the base class, runs
 * the base encoding, and only if validation passes resets the data and sets the encoded text.
 */
using System;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class BarcodeTextBuilder : AztecCodeBarcode
{
	public BarcodeTextBuilder()
	{
	}

	private bool _useGS1compositeCode;

	private string _codeToEncode = string.Empty;

	public bool GetRawMode()
	{
		return this._useGS1compositeCode;
	}

	public void SetRawMode(bool value)
	{
		this._useGS1compositeCode = value;
	}

	private bool _addParenthesis = true;

	public bool GetEncodeOutput()
	{
		return this._addParenthesis;
	}

	public void SetEncodeOutput(bool value)
	{
		this._addParenthesis = value;
	}

	public override string GetData()
	{
		return base.GetData();
	}

	/// <summary>
	/// Raw mode stores the value unchanged if it matches "{c1}". Otherwise the check-digit result,
	/// not the raw input, must match one of three patterns. On failure it throws, leaving base data
	/// untouched.
	/// </summary>
	public override void SetData(string value)
	{
		if (this.GetRawMode())
		{
			if (BarcodeBase.MatchesPattern(value, "{c1}"))
			{
				this._codeToEncode = value;
				base.SetData(value);
				return;
			}

			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		else
		{
			this._codeToEncode = Code39Helper.ApplyCheckDigit(value, "Code Data");
			if (BarcodeBase.MatchesPattern(this._codeToEncode, "{d}")
				|| BarcodeBase.MatchesPattern(this._codeToEncode, "{h}")
				|| BarcodeBase.MatchesPattern(this._codeToEncode, "{k}"))
			{
				base.SetData(this._codeToEncode);
				return;
			}

			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}

	protected override void Encode()
	{
		StringBuilder codeToEncode = new StringBuilder();
		if (this.GetRawMode())
		{
			string C1 = "{c1}";
			string FNC1 = "[025d]";
			string stopCode = "<STOP>";
			SetEnableEscapes(true);

			//start code
			codeToEncode.Append(C1 + "<STARTA>" + FNC1);
			// Example: "(01)123(10)AB" splits to "", "01)123", "10)AB"; the empty first piece is
			// skipped, giving "01123", FNC1, "10AB".
			string[] AIs = this._codeToEncode.Split(new char[] {'('});
			for (int i = 0; i < AIs.Length; i++)
			{
				if (AIs[i].Length > 0)
				{
					codeToEncode.Append(AIs[i].Replace(")", string.Empty));
					if (i < AIs.Length - 1)
					{
						codeToEncode.Append(FNC1);
					}
				}
			}

			//stop code
			codeToEncode.Append(C1 + stopCode);
		}
		else
		{
			// The leading '+' is always in the builder, so the LastIndexOf("+") insert further
			// down never gets -1.
			codeToEncode.Append('+');
			if (this._codeToEncode.Contains("(01)"))
			{
				int idxAI01 = this._codeToEncode.IndexOf("(01)");
				string AI01part;
				if (idxAI01 == -1 || idxAI01 == this._codeToEncode.Length - 1)
				{
					AI01part = this._codeToEncode;
				}
				else
				{
					// Everything up to and including "(01)" is copied as is; only the remainder is
					// parsed as '#'-separated fields.
					AI01part = this._codeToEncode.Substring(idxAI01 + 4);
					codeToEncode.Append(this._codeToEncode, 0, idxAI01 + 4);
				}

				// Fields 1 and 2 are read without a length check, so the remainder needs at least
				// two '#' separators.
				string[] AI01parts = AI01part.Split(new char[] {'#'});
				string AI01 = AI01parts[0];
				if (AI01 != Constants.NULLCHAR)
				{
					//01 part
					codeToEncode.Append((int) GS1FormatCode.FNC1inASCIImode);
					// A two-character field adds the digit 8, any other length adds 9; "12" gives
					// "8".
					codeToEncode.Append(AI01.Length == 2 ? 8 : 9);
					codeToEncode.Append(AI01);
				}

				string AI15 = AI01parts[1];
				if (AI15 != Constants.NULLCHAR)
				{
					//15 part
					if (AI01 == Constants.NULLCHAR && !AI01parts[2].StartsWith("20"))
					{
						codeToEncode.Append((int) GS1FormatCode.FNC1inASCIImode);
					}

					codeToEncode.Append(AI15);
				}

				string AI10orAI10K = AI01parts[2];
				string remAI10Addition = string.Empty;
				// A slash at index 0 is not split off. The tail keeps its slash and is appended at
				// the end.
				if (AI10orAI10K.IndexOf('/') > 0)
				{
					remAI10Addition = AI10orAI10K.Substring(AI10orAI10K.IndexOf('/'));
					AI10orAI10K = AI10orAI10K.Substring(0, AI10orAI10K.IndexOf('/'));
				}

				if (AI10orAI10K.StartsWith("20"))
				{
					// Only exactly "20" appends its second character '0'; longer values starting
					// with "20" add nothing.
					if (AI10orAI10K.Length == 2)
					{
						//it's AI20, so special handling
						codeToEncode.Append(AI10orAI10K[1]);
					}
				}
				else
				{
					if (AI01 == Constants.NULLCHAR && AI15 == Constants.NULLCHAR)
					{
						codeToEncode.Append('$');
						if (AI10orAI10K.StartsWith("10"))
						{
							//Code Set A identifier for AI 10
							codeToEncode.Append('+');
						}
					}
					else if (AI10orAI10K.StartsWith("10"))
					{
						//Code Set A identifier 
						codeToEncode.Insert(codeToEncode.ToString().LastIndexOf("+")+1, char.ConvertFromUtf32((int) ShiftCharsetCode.ShiftSetA));
					}

					if (AI10orAI10K.StartsWith("10"))
					{
						StringAppendHelper.AppendSubstring(codeToEncode, AI10orAI10K, 2);
					}
					else
					{
						codeToEncode.Append(AI10orAI10K);
					}
				}

				codeToEncode.Append(remAI10Addition);
			}
			else
			{
				codeToEncode.Append(this._codeToEncode);
			}

			//add checksum char
			codeToEncode.Append(Code39Helper.Mod43CheckChar(codeToEncode.ToString()));
		}

		base.SetData(codeToEncode.ToString());
		base.Encode();
		if (GetIsValidated())
		{
			if (!this.GetRawMode())
			{
				// Only after validation: normal mode wraps the encoded data in ESC_FNC1 on both
				// sides; raw mode restores the stored input text.
				base.SetData(Constants.ESC_FNC1 + base.GetData() + Constants.ESC_FNC1);
			}
			else
			{
				base.SetData(this._codeToEncode);
			}

			if (this._addParenthesis)
			{
				SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
				return;
			}

			SetEncodedText(base.GetData());
		}
	}
}
