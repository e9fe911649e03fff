/*
 * Validates and builds ISBT 128 barcodes for one of 34 data structures. The structure is picked by
 * the dataStructure field, which indexes three parallel static tables of prefixes, content
 * patterns and check-digit flags. SetBarcodeData strips the structure's prefix, checks the content
 * (splitting compound messages into parts) and keeps it in codeText. BuildSymbol then adds the
 * prefix back, optionally computes a mod-37 check character and sets the caption. SetDataStructure
 * must be called before SetBarcodeData, because the prefix and pattern come from the current
 * structure.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class Isbt128Symbology : BarcodeBase
{
	/// <summary>
	/// Indexed by structure number. True marks structures whose caption carries a computed check
	/// character; the check character is never added to the encoded data.
	/// </summary>
	internal static bool[] CheckDigitRequired;

	internal static string[] Prefixes;

	internal static string[] ContentPatterns;

	private global::Neodynamic.SDK.Printing.Isbt128DataStructure dataStructure;

	private string checkDigit = string.Empty;

	/// <summary>
	/// Holds validated content: the data without its prefix for ordinary structures, or the full
	/// input for structure 22.
	/// </summary>
	private string codeText = string.Empty;

	public Isbt128Symbology()
	{
	}

	static Isbt128Symbology()
	{
		CheckDigitRequired = new bool[34]
		{
			true, false, false, false, false, false, false, false, false, false,
			true, true, true, true, true, true, false, false, true, false,
			false, false, false, false, false, false, true, false, false, false,
			false, false, false, false
		};
		Prefixes = new string[34]
		{
			ResourceStrings2.GetString(1460769925),
			ResourceStrings2.GetString(1460785533),
			ResourceStrings2.GetString(1460785474),
			ResourceStrings2.GetString(1460785483),
			ResourceStrings2.GetString(1460785488),
			ResourceStrings2.GetString(1460785497),
			ResourceStrings2.GetString(1460785454),
			ResourceStrings2.GetString(1460785463),
			ResourceStrings2.GetString(1460785468),
			ResourceStrings2.GetString(1460785413),
			ResourceStrings2.GetString(1460785418),
			ResourceStrings2.GetString(1460785427),
			ResourceStrings2.GetString(1460785432),
			ResourceStrings2.GetString(1460785377),
			ResourceStrings2.GetString(1460785398),
			ResourceStrings2.GetString(1460785407),
			ResourceStrings2.GetString(1460785348),
			ResourceStrings2.GetString(1460785357),
			ResourceStrings2.GetString(1460785362),
			ResourceStrings2.GetString(1460785371),
			ResourceStrings2.GetString(1460785312),
			ResourceStrings2.GetString(1460778253),
			ResourceStrings2.GetString(1460785321),
			ResourceStrings2.GetString(1460785342),
			ResourceStrings2.GetString(1460785287),
			ResourceStrings2.GetString(1460785292),
			ResourceStrings2.GetString(1460785301),
			ResourceStrings2.GetString(1460785306),
			ResourceStrings2.GetString(1460777985),
			ResourceStrings2.GetString(1460777956),
			ResourceStrings2.GetString(1460785251),
			ResourceStrings2.GetString(1460785256),
			ResourceStrings2.GetString(1460778015),
			ResourceStrings2.GetString(1460785265)
		};
		// Several structures share the same pattern key, so they accept the same content.
		ContentPatterns = new string[34]
		{
			ResourceStrings2.GetString(1460785222),
			ResourceStrings2.GetString(1460785200),
			ResourceStrings2.GetString(1460785161),
			ResourceStrings2.GetString(1460789190),
			ResourceStrings2.GetString(1460789192),
			ResourceStrings2.GetString(1460789190),
			ResourceStrings2.GetString(1460789192),
			ResourceStrings2.GetString(1460789190),
			ResourceStrings2.GetString(1460789192),
			ResourceStrings2.GetString(1460789211),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460789126),
			ResourceStrings2.GetString(1460789151),
			ResourceStrings2.GetString(1460789102),
			ResourceStrings2.GetString(1460789080),
			ResourceStrings2.GetString(1460789016),
			ResourceStrings2.GetString(1460788934),
			ResourceStrings2.GetString(1460788958),
			ResourceStrings2.GetString(1460789192),
			ResourceStrings2.GetString(1460788896),
			ResourceStrings2.GetString(1460789190),
			ResourceStrings2.GetString(1460789175),
			ResourceStrings2.GetString(1460788870),
			ResourceStrings2.GetString(1460788848),
			ResourceStrings2.GetString(1460788811),
			ResourceStrings2.GetString(1460788770),
			ResourceStrings2.GetString(1460788789),
			ResourceStrings2.GetString(1460788737),
			ResourceStrings2.GetString(1460788676)
		};
	}

	/// <summary>
	/// Digits count as 0 to 9 and uppercase letters as 10 to 35; every other character, lowercase
	/// included, is skipped. Each counted value is added and the total doubled modulo 37. The final
	/// (38 - sum) % 37 lies in 0..36 and indexes the check-character string. For "12": (0+1)*2=2,
	/// (2+2)*2=8, (38-8)%37=30, so position 30 is returned.
	/// </summary>
	internal static string ComputeCheckDigit(string text)
	{
		int sum = 0;
		int value = 0;
		string checkCharacters = ResourceStrings2.GetString(1460788664);
		for (int i = 0; i < text.Length; i++)
		{
			int code = (byte)text[i];
			bool isDigit = code >= 48 && code <= 57;
			bool isLetter = code >= 65 && code <= 90;
			if (isDigit || isLetter)
			{
				if (isDigit)
				{
					value = code - 48;
				}
				else
				{
					value = code - 65 + 10;
				}
				sum = (sum + value) * 2 % 37;
			}
		}
		value = (38 - sum) % 37;
		return checkCharacters[value].ToString();
	}

	public global::Neodynamic.SDK.Printing.Isbt128DataStructure GetDataStructure()
	{
		return dataStructure;
	}

	public void SetDataStructure(global::Neodynamic.SDK.Printing.Isbt128DataStructure value)
	{
		dataStructure = value;
	}

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string value)
	{
		int structure = (int)dataStructure;
		string prefix = Prefixes[structure];
		string data = null;
		// A leading prefix is removed when present, so content is accepted with or without it.
		if (value.StartsWith(prefix))
		{
			data = value.Substring(prefix.Length);
		}
		else
		{
			data = value;
		}
		// Structure 22 is a compound message. Two leading digits give the number of parts, the
		// next three characters are skipped, and the rest is a run of parts, each starting with
		// '=' or '&'.
		if (structure == 22)
		{
			int count = 0;
			try
			{
				count = int.Parse(data.Substring(0, 2));
			}
			catch
			{
			}
			// A count that fails to parse stays 0 and is rejected the same way as a zero count.
			if (count <= 0)
			{
				throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
			}
			global::System.Collections.ArrayList parts = new global::System.Collections.ArrayList();
			string content = data.Substring(5);
			if (content[0] != '=' && content[0] != '&')
			{
				throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
			}
			// Splitting on both delimiters yields the parts; a count of "03" requires exactly
			// three. Empty parts from adjacent delimiters count too.
			string[] groups = content.Substring(1).Split('=');
			for (int i = 0; i < groups.Length; i++)
			{
				parts.AddRange(groups[i].Split('&'));
			}
			if (parts.Count != count)
			{
				throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
			}
			int index = -1;
			string partData = null;
			foreach (object part in parts)
			{
				// Each part is found by its first occurrence in content and must lie past the
				// leading delimiter.
				index = content.IndexOf(part.ToString());
				if (index < 1)
				{
					throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
				}
				// If the character found there is in the resource character set, the whole part is
				// checked against pattern 0.
				if (ResourceStrings2.GetString(1460788588).IndexOf(content[index]) >= 0)
				{
					partData = part.ToString();
					index = 0;
				}
				else
				{
					// Otherwise the delimiter before the part plus the part's first character form
					// a two-character code looked up in Prefixes. The rest of the part is then
					// checked against that structure's pattern.
					index = BarcodeSymbology2.IndexOf2(Prefixes, content.Substring(index - 1, 2));
					if (index < 1)
					{
						throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
					}
					partData = part.ToString().Substring(1);
				}
				if (!BarcodeSymbology2.IsMatchPattern(partData, ContentPatterns[index]))
				{
					throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
				}
			}
			// Compound values are stored whole, prefixes included, because BuildSymbol passes them
			// to the base class unchanged.
			codeText = value;
			base.SetBarcodeData(value);
			return;
		}
		if (BarcodeSymbology2.IsMatchPattern(data, ContentPatterns[structure]))
		{
			codeText = data;
			base.SetBarcodeData(data);
			return;
		}
		throw new global::Neodynamic.SDK.Printing.BarcodeException(11000);
	}

	protected override void BuildSymbol()
	{
		int num = (int)dataStructure;
		// Cleared on every build so that a check character from an earlier structure never reaches
		// the caption.
		checkDigit = string.Empty;
		if (CheckDigitRequired[num])
		{
			string value = codeText;
			if (num == 0)
			{
				// Structure 0 leaves its last two characters out of the check computation.
				value = codeText.Substring(0, codeText.Length - 2);
			}
			checkDigit = ComputeCheckDigit(value);
		}
		if (num == 22)
		{
			base.SetBarcodeData(codeText);
		}
		else
		{
			base.SetBarcodeData(Prefixes[num] + codeText);
		}
		// The base.SetBarcodeData calls above replace the stored data with the prefixed form, so
		// GetBarcodeData returns prefix plus content after a build.
		base.BuildSymbol();
		if (!GetUseChecksum())
		{
			// Without the checksum option, the caption stays as the base class set it.
			return;
		}
		string text = ResourceStrings2.GetString(1460788565);
		if (num == 0)
		{
			text = ResourceStrings2.GetString(1460788571);
			// For structure 0, the content plus check character is cut into groups of 5, 2, 6, 2
			// and 1 characters, which needs at least 16 characters.
			string text2 = codeText + checkDigit;
			SetCaption(global::System.String.Format(text, text2.Substring(0, 5), text2.Substring(5, 2), text2.Substring(7, 6), text2.Substring(13, 2), text2.Substring(15, 1)));
		}
		else if (CheckDigitRequired[num])
		{
			text = ResourceStrings2.GetString(1460788542);
			SetCaption(global::System.String.Format(text, codeText, checkDigit));
		}
		else
		{
			// Structures without a check flag have an empty checkDigit here, so the caption shows
			// only the content.
			SetCaption(global::System.String.Format(text, codeText + checkDigit));
		}
	}
}
