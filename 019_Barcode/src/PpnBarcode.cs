/*
 * Validates and normalises input that is either one bare code or '#'-separated key/value pairs,
 * and appends computed two-digit check values where a code is short. The accepted text is stored
 * through base.SetData and read back with GetData while pairs are concatenated. BuildSymbols
 * encodes that text with escapes enabled and a temporary prefix. It then rejects a range of Data
 * Matrix formats read from the lookup table.
 */
using System;
using System.Text.RegularExpressions;

using Neodynamic.Web.MVC.Barcode;
internal sealed class PpnBarcode : ChecksumBase
{
	public override string GetData()
	{
		return base.GetData();
	}
	public override void SetData(string value)
	{
		this.ParseContent(value);
	}
	private void ParseContent(string value)
	{
		// With no '#' at all, the whole value is handled as a single code.
		if (value.Split(new char[]
		{
			'#'
		}).Length == 1)
		{
			string code = value;
			if (Regex.IsMatch(code, EmbeddedResourceStrings.GetString(821055326)))
			{
				if (code.Length == 8)
				{
					// An 8-character code gets a prefix and a check value computed over another
					// resource string followed by the code. The value from
					// CalculateMod97CheckDigit is left-padded to two digits, so 7 becomes "07".
					base.SetData(EmbeddedResourceStrings.GetString(821055353) + code + BarcodeBase.CalculateMod97CheckDigit(EmbeddedResourceStrings.GetString(821050755) + code).ToString().PadLeft(2, '0'));
					return;
				}
				if (code.Length == 10)
				{
					base.SetData(EmbeddedResourceStrings.GetString(821055116) + code + BarcodeBase.CalculateMod97CheckDigit(code).ToString().PadLeft(2, '0'));
					return;
				}
				// Any other length that matched the pattern is taken as ten characters followed by
				// supplied check digits. These must equal the padded check of the first ten
				// characters, or the input is rejected.
				int num = BarcodeBase.CalculateMod97CheckDigit(code.Substring(0, 10));
				if (num.ToString().PadLeft(2, '0') == code.Substring(10))
				{
					base.SetData(EmbeddedResourceStrings.GetString(821055116) + code);
					return;
				}
				throw new BarcodeException(11000);
			}
			else
			{
				throw new BarcodeException(11000);
			}
		}
		else
		{
			// Splitting on '#' must give an even number of parts, read as key, value, key, value.
			// For example, "A#1#B" gives three parts and is rejected.
			if (value.Split(new char[]
			{
				'#'
			}).Length % 2 != 0)
			{
				throw new BarcodeException(11000);
			}
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			bool flag5 = false;
			bool flag7 = false;
			// This separator goes between pairs but never after the last one.
			string str = EmbeddedResourceStrings.GetString(821046932);
			// Clears the stored data so each pair is appended, through GetData, to an empty
			// string.
			base.SetData(string.Empty);
			string[] array = value.Split(new char[]
			{
				'#'
			});
			for (int i = 0; i < array.Length; i += 2)
			{
				string a = array[i];
				string text = array[i + 1];
				if (a == EmbeddedResourceStrings.GetString(821055116))
				{
					// Each flag records that its key has already been seen, so a repeated key
					// throws.
					if (flag)
					{
						throw new BarcodeException(11000);
					}
					if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055326)))
					{
						// The value for this key follows length rules like those for a bare code,
						// but the key text is written before the value.
						if (text.Length == 8)
						{
							base.SetData(this.GetData() + a + EmbeddedResourceStrings.GetString(821050755) + text + BarcodeBase.CalculateMod97CheckDigit(EmbeddedResourceStrings.GetString(821050755) + text).ToString().PadLeft(2, '0'));
						}
						else
						{
							if (text.Length == 10)
							{
								base.SetData(this.GetData() + a + text + BarcodeBase.CalculateMod97CheckDigit(text).ToString().PadLeft(2, '0'));
							}
							else
							{
								int num2 = BarcodeBase.CalculateMod97CheckDigit(text.Substring(0, 10));
								if (!(num2.ToString().PadLeft(2, '0') == text.Substring(10)))
								{
									throw new BarcodeException(11000);
								}
								base.SetData(this.GetData() + a + text);
							}
						}
						// The condition i < Length - 2 holds for every pair except the last. With
						// four parts, only i = 0 adds the separator.
						if (i < array.Length - 2)
						{
							base.SetData(this.GetData() + str);
						}
						flag = true;
					}
					else
					{
						throw new BarcodeException(11000);
					}
				}
				else
				{
					if (a == EmbeddedResourceStrings.GetString(821055125))
					{
						if (flag2)
						{
							throw new BarcodeException(11000);
						}
						if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055130)))
						{
							// This key's value is upper-cased before it is stored, as are the
							// values of the other keys that call ToUpper.
							base.SetData(this.GetData() + a + text.ToUpper());
							if (i < array.Length - 2)
							{
								base.SetData(this.GetData() + str);
							}
							flag2 = true;
						}
						else
						{
							throw new BarcodeException(11000);
						}
					}
					else
					{
						if (a == EmbeddedResourceStrings.GetString(821036623))
						{
							if (flag3)
							{
								throw new BarcodeException(11000);
							}
							if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055164)))
							{
								base.SetData(this.GetData() + a + text);
								if (i < array.Length - 2)
								{
									base.SetData(this.GetData() + str);
								}
								flag3 = true;
							}
							else
							{
								throw new BarcodeException(11000);
							}
						}
						else
						{
							if (a == EmbeddedResourceStrings.GetString(821035463))
							{
								if (flag4)
								{
									throw new BarcodeException(11000);
								}
								if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055218)))
								{
									base.SetData(this.GetData() + a + text.ToUpper());
									if (i < array.Length - 2)
									{
										base.SetData(this.GetData() + str);
									}
									flag4 = true;
								}
								else
								{
									throw new BarcodeException(11000);
								}
							}
							else
							{
								if (a == EmbeddedResourceStrings.GetString(821054985))
								{
									if (flag5)
									{
										throw new BarcodeException(11000);
									}
									if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055007)))
									{
										base.SetData(this.GetData() + a + text);
										if (i < array.Length - 2)
										{
											base.SetData(this.GetData() + str);
										}
										flag5 = true;
									}
									else
									{
										throw new BarcodeException(11000);
									}
								}
								else
								{
									if (a == EmbeddedResourceStrings.GetString(821055061))
									{
										if (flag7)
										{
											throw new BarcodeException(11000);
										}
										if (Regex.IsMatch(text, EmbeddedResourceStrings.GetString(821055066)))
										{
											base.SetData(this.GetData() + a + text.ToUpper());
											if (i < array.Length - 2)
											{
												base.SetData(this.GetData() + str);
											}
											flag7 = true;
										}
										else
										{
											throw new BarcodeException(11000);
										}
									}
									else
									{
										// Any key not matched above is rejected.
										throw new BarcodeException(11000);
									}
								}
							}
						}
					}
				}
			}
			// The input must contain at least one of the first or the last key kind checked above.
			if (!flag && !flag7)
			{
				throw new BarcodeException(11000);
			}
		}
	}
	protected override void BuildSymbols()
	{
		this.SetEnableEscapes(true);
		string data = base.GetData();
		// The prefix is added only for encoding. The finally block restores the unprefixed data
		// even if base.BuildSymbols throws, so GetData never shows the prefix.
		base.SetData(EmbeddedResourceStrings.GetString(821048668) + data);
		try
		{
			base.BuildSymbols();
		}
		finally
		{
			base.SetData(data);
		}
		// The format is read from the lookup table after building, and values 18 to 31 inclusive
		// are refused with BarcodeException(15000).
		DataMatrixFormat dataMatrixFormat = (DataMatrixFormat)this.GetLookupTable()[EmbeddedResourceStrings.GetString(821048682)];
		if ((int)dataMatrixFormat >= 18 && (int)dataMatrixFormat <= 31)
		{
			throw new BarcodeException(15000);
		}
	}
}
