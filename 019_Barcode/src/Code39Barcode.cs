/*
 * Turns the data string into a Code 39 sequence of character patterns and spaces. BuildGeometry
 * rejects null or empty data and text that fails IsValidInput, runs the base geometry step, then
 * calls Encode. Encode adds the start character, each data character, an optional modulo-43 check
 * character and the stop character. In extended mode each data character is first turned by
 * ToCp1252Byte into an index into _extendedPatterns, and each character of the string found there
 * is drawn through charPatterns; otherwise the data character is looked up directly.
 * ComputeChecksum walks the data the same way, and the guards, validation, encoding and checksum
 * are virtual for derived classes.
 */
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.Web.MVC.Barcode;

internal class Code39Barcode : BarcodeBase
{
	#region Private Class Data Members
	/// <summary>
	/// Holds 44 entries keyed by char: the ten digits, the 26 capital letters, seven punctuation
	/// characters including space, and the asterisk that StartChar and StopChar return as the
	/// guard.
	/// </summary>
	protected Hashtable charPatterns;
	/// <summary>
	/// Holds 128 strings, so valid indexes run from 0 to 127; position n is the entry for byte
	/// value n from ToCp1252Byte, and each character of an entry is drawn through charPatterns.
	/// </summary>
	private string[] _extendedPatterns;
	/// <summary>
	/// Selects both the validation expression in IsValidInput and the per-character path in Encode
	/// and ComputeChecksum.
	/// </summary>
	private bool _extendedMode;
	#endregion //Data Members

	#region Constructors
	public Code39Barcode()
	{
		// Extended mode is on by default, so a caller who wants the basic set must call
		// SetExtendedMode(false) before the symbol is built.
		_extendedMode = true;
		InitCharPatterns();
		InitExtendedPatterns();
	}
	#endregion //Constructors

	/// <summary>
	/// Passed as the second argument to every AddPattern call in this class.
	/// </summary>
	protected static string separatorPattern = EmbeddedResourceStrings.GetString(821042158);
	/// <summary>
	/// IsValidInput picks between this expression and the extended one by the value of
	/// _extendedMode.
	/// </summary>
	private static string _basicCharsPattern = EmbeddedResourceStrings.GetString(821042174);
	private static string _extendedCharsPattern = EmbeddedResourceStrings.GetString(821041936);

	#region Public Members

	/// <summary>
	/// Gets whether the full ASCII (extended) mode is used
	/// </summary>
	public bool IsExtendedMode()
	{
		return _extendedMode;
	}

	/// <summary>
	/// Sets whether the full ASCII (extended) mode is used
	/// </summary>
	public void SetExtendedMode(bool value)
	{
		_extendedMode = value;
	}

	/// <summary>
	/// Text must not be null, because Regex.IsMatch throws ArgumentNullException on null input;
	/// BuildGeometry rules out null before it calls this.
	/// </summary>
	public virtual bool IsValidInput(string text)
	{
		if (_extendedMode)
			return Regex.IsMatch(text, _extendedCharsPattern);

		return Regex.IsMatch(text, _basicCharsPattern);
	}

	#endregion //Public Members

	/// <summary>
	/// Both guards default to the asterisk; a derived class may return another character only if
	/// charPatterns has a key for it.
	/// </summary>
	protected virtual char StartChar()
	{
		return '*';
	}

	protected virtual char StopChar()
	{
		return '*';
	}

	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		if (!IsValidInput(GetData()))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		// Runs before Encode, so the base step is done before any element is added.
		base.BuildGeometry();

		Encode();
	}

	/// <summary>
	/// Each character pattern is followed by a one-module space added with AddElement(false, ...),
	/// except the stop pattern, which ends the symbol with no trailing space.
	/// </summary>
	protected virtual void Encode()
	{
		AddPattern((string)charPatterns[StartChar()], separatorPattern);
		AddElement(false, GetModuleWidth());

		for (int i = 0; i < GetData().Length; i++)
		{
			if (_extendedMode)
			{
				// One data character can expand into several characters here, and each of them is
				// drawn with its own pattern and trailing space.
				string pattern = _extendedPatterns[ToCp1252Byte(GetData()[i])];
				for (int j = 0; j < pattern.Length; j++)
				{
					AddChar(pattern[j]);
				}
			}
			else
			{
				AddChar(GetData()[i]);
			}
		}

		// The check character sits between the data and the stop guard, and it is stored as the
		// tag value so the label below can append it.
		if (GetIncludeChecksum())
		{
			char checksum = ComputeChecksum();
			AddPattern((string)charPatterns[checksum], separatorPattern);
			AddElement(false, GetModuleWidth());
			SetTagValue(checksum);
		}

		AddPattern((string)charPatterns[StopChar()], separatorPattern);

		// The label is set only for validated symbols; for example, with data ABC, printing on and
		// the checksum flags off, it becomes *ABC*.
		if (GetIsValidated())
		{
			string text = GetData();
			if (GetIncludeChecksum() && GetIsChecksumRequired())
				text += GetTagValue().ToString();
			if (GetIsPrintable())
				text = string.Concat(StartChar().ToString(), text, StopChar().ToString());
			SetEncodedText(text);
		}
	}

	private void AddChar(char value)
	{
		AddPattern((string)charPatterns[value], separatorPattern);
		AddElement(false, GetModuleWidth());
	}

	/// <summary>
	/// Adds up the positions of the characters in a ResourceStrings alphabet, skipping asterisks,
	/// takes the sum modulo 43 and returns the character at that position.
	/// </summary>
	protected internal virtual char ComputeChecksum()
	{
		if (GetData() != null && GetData().Length > 0)
		{
			int sum = 0;
			for (int i = 0; i < GetData().Length; i++)
			{
				if (_extendedMode)
				{
					// Uses the same expansion as Encode, so the sum covers the characters actually
					// drawn rather than the raw data.
					string pattern = _extendedPatterns[ToCp1252Byte(GetData()[i])];
					for (int j = 0; j < pattern.Length; j++)
					{
						if (pattern[j] != '*')
							sum += EmbeddedResourceStrings.GetString(821041965).IndexOf(pattern[j]);
					}
				}
				else if (GetData()[i] != '*')
				{
					sum += EmbeddedResourceStrings.GetString(821041965).IndexOf(GetData()[i]);
				}
			}

			// For example, a sum of 100 gives 100 % 43 = 14, so the character at index 14 is
			// returned; the remainder always falls between 0 and 42.
			int remainder = sum % 43;
			try
			{
				if (remainder > 42)
					return '0';
				return EmbeddedResourceStrings.GetString(821041965)[remainder];
			}
			catch
			{
				// A failure while indexing the alphabet is reported as CHECKSUM_GEN_FAILED.
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
			}
		}

		// Null or empty data has no check character and fails with the same error.
		throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
	}

	/// <summary>
	/// Keys are char values, so lookups must use a char and not a string; Hashtable.Add throws on a
	/// repeated key, so each character can appear only once.
	/// </summary>
	private void InitCharPatterns()
	{
		charPatterns = new Hashtable();
		charPatterns.Add('0', EmbeddedResourceStrings.GetString(821042011));
		charPatterns.Add('1', EmbeddedResourceStrings.GetString(821042027));
		charPatterns.Add('2', EmbeddedResourceStrings.GetString(821042043));
		charPatterns.Add('3', EmbeddedResourceStrings.GetString(821041803));
		charPatterns.Add('4', EmbeddedResourceStrings.GetString(821041819));
		charPatterns.Add('5', EmbeddedResourceStrings.GetString(821041835));
		charPatterns.Add('6', EmbeddedResourceStrings.GetString(821041851));
		charPatterns.Add('7', EmbeddedResourceStrings.GetString(821041867));
		charPatterns.Add('8', EmbeddedResourceStrings.GetString(821041883));
		charPatterns.Add('9', EmbeddedResourceStrings.GetString(821041899));
		charPatterns.Add('A', EmbeddedResourceStrings.GetString(821041915));
		charPatterns.Add('B', EmbeddedResourceStrings.GetString(821041675));
		charPatterns.Add('C', EmbeddedResourceStrings.GetString(821041691));
		charPatterns.Add('D', EmbeddedResourceStrings.GetString(821041707));
		charPatterns.Add('E', EmbeddedResourceStrings.GetString(821041723));
		charPatterns.Add('F', EmbeddedResourceStrings.GetString(821041739));
		charPatterns.Add('G', EmbeddedResourceStrings.GetString(821041755));
		charPatterns.Add('H', EmbeddedResourceStrings.GetString(821041771));
		charPatterns.Add('I', EmbeddedResourceStrings.GetString(821041787));
		charPatterns.Add('J', EmbeddedResourceStrings.GetString(821036427));
		charPatterns.Add('K', EmbeddedResourceStrings.GetString(821036443));
		charPatterns.Add('L', EmbeddedResourceStrings.GetString(821036459));
		charPatterns.Add('M', EmbeddedResourceStrings.GetString(821036475));
		charPatterns.Add('N', EmbeddedResourceStrings.GetString(821036491));
		charPatterns.Add('O', EmbeddedResourceStrings.GetString(821036507));
		charPatterns.Add('P', EmbeddedResourceStrings.GetString(821036523));
		charPatterns.Add('Q', EmbeddedResourceStrings.GetString(821036539));
		charPatterns.Add('R', EmbeddedResourceStrings.GetString(821036299));
		charPatterns.Add('S', EmbeddedResourceStrings.GetString(821036315));
		charPatterns.Add('T', EmbeddedResourceStrings.GetString(821036331));
		charPatterns.Add('U', EmbeddedResourceStrings.GetString(821036347));
		charPatterns.Add('V', EmbeddedResourceStrings.GetString(821036363));
		charPatterns.Add('W', EmbeddedResourceStrings.GetString(821036379));
		charPatterns.Add('X', EmbeddedResourceStrings.GetString(821036395));
		charPatterns.Add('Y', EmbeddedResourceStrings.GetString(821036411));
		charPatterns.Add('Z', EmbeddedResourceStrings.GetString(821036171));
		charPatterns.Add('-', EmbeddedResourceStrings.GetString(821036187));
		charPatterns.Add('.', EmbeddedResourceStrings.GetString(821036203));
		charPatterns.Add(' ', EmbeddedResourceStrings.GetString(821036219));
		charPatterns.Add('$', EmbeddedResourceStrings.GetString(821036235));
		charPatterns.Add('/', EmbeddedResourceStrings.GetString(821036251));
		charPatterns.Add('+', EmbeddedResourceStrings.GetString(821036267));
		charPatterns.Add('%', EmbeddedResourceStrings.GetString(821036283));
		charPatterns.Add('*', EmbeddedResourceStrings.GetString(821036043));
	}

	/// <summary>
	/// Array order is the mapping itself: moving an entry changes which byte value it encodes.
	/// </summary>
	private void InitExtendedPatterns()
	{
		_extendedPatterns = new string[]{
			EmbeddedResourceStrings.GetString(821036059), EmbeddedResourceStrings.GetString(821036064),
			EmbeddedResourceStrings.GetString(821036073), EmbeddedResourceStrings.GetString(821036094),
			EmbeddedResourceStrings.GetString(821036103), EmbeddedResourceStrings.GetString(821036108),
			EmbeddedResourceStrings.GetString(821036117), EmbeddedResourceStrings.GetString(821036122),
			EmbeddedResourceStrings.GetString(821036131), EmbeddedResourceStrings.GetString(821036136),
			EmbeddedResourceStrings.GetString(821036145), EmbeddedResourceStrings.GetString(821036934),
			EmbeddedResourceStrings.GetString(821036943), EmbeddedResourceStrings.GetString(821036948),
			EmbeddedResourceStrings.GetString(821036957), EmbeddedResourceStrings.GetString(821036962),
			EmbeddedResourceStrings.GetString(821036971), EmbeddedResourceStrings.GetString(821036976),
			EmbeddedResourceStrings.GetString(821036985), EmbeddedResourceStrings.GetString(821037006),
			EmbeddedResourceStrings.GetString(821037015), EmbeddedResourceStrings.GetString(821037020),
			EmbeddedResourceStrings.GetString(821037029), EmbeddedResourceStrings.GetString(821037034),
			EmbeddedResourceStrings.GetString(821037043), EmbeddedResourceStrings.GetString(821037048),
			EmbeddedResourceStrings.GetString(821036801), EmbeddedResourceStrings.GetString(821036822),
			EmbeddedResourceStrings.GetString(821036831), EmbeddedResourceStrings.GetString(821036836),
			EmbeddedResourceStrings.GetString(821036845), EmbeddedResourceStrings.GetString(821036850),
			EmbeddedResourceStrings.GetString(821040655), EmbeddedResourceStrings.GetString(821036859),
			EmbeddedResourceStrings.GetString(821036864), EmbeddedResourceStrings.GetString(821036873),
			EmbeddedResourceStrings.GetString(821036894), EmbeddedResourceStrings.GetString(821036903),
			EmbeddedResourceStrings.GetString(821036908), EmbeddedResourceStrings.GetString(821036917),
			EmbeddedResourceStrings.GetString(821036922), EmbeddedResourceStrings.GetString(821036675),
			EmbeddedResourceStrings.GetString(821036680), EmbeddedResourceStrings.GetString(821036689),
			EmbeddedResourceStrings.GetString(821036710), EmbeddedResourceStrings.GetString(821042791),
			EmbeddedResourceStrings.GetString(821036719), EmbeddedResourceStrings.GetString(821036727),
			EmbeddedResourceStrings.GetString(821036732), EmbeddedResourceStrings.GetString(821039396),
			EmbeddedResourceStrings.GetString(821036740), EmbeddedResourceStrings.GetString(821040647),
			EmbeddedResourceStrings.GetString(821036748), EmbeddedResourceStrings.GetString(821036756),
			EmbeddedResourceStrings.GetString(821036764), EmbeddedResourceStrings.GetString(821036772),
			EmbeddedResourceStrings.GetString(821036780), EmbeddedResourceStrings.GetString(821036788),
			EmbeddedResourceStrings.GetString(821036796), EmbeddedResourceStrings.GetString(821036549),
			EmbeddedResourceStrings.GetString(821036554), EmbeddedResourceStrings.GetString(821036563),
			EmbeddedResourceStrings.GetString(821036568), EmbeddedResourceStrings.GetString(821036577),
			EmbeddedResourceStrings.GetString(821036598), EmbeddedResourceStrings.GetString(821042150),
			EmbeddedResourceStrings.GetString(821036607), EmbeddedResourceStrings.GetString(821036615),
			EmbeddedResourceStrings.GetString(821036623), EmbeddedResourceStrings.GetString(821036631),
			EmbeddedResourceStrings.GetString(821036639), EmbeddedResourceStrings.GetString(821036647),
			EmbeddedResourceStrings.GetString(821036655), EmbeddedResourceStrings.GetString(821036663),
			EmbeddedResourceStrings.GetString(821036671), EmbeddedResourceStrings.GetString(821035399),
			EmbeddedResourceStrings.GetString(821035407), EmbeddedResourceStrings.GetString(821035415),
			EmbeddedResourceStrings.GetString(821035423), EmbeddedResourceStrings.GetString(821035431),
			EmbeddedResourceStrings.GetString(821035439), EmbeddedResourceStrings.GetString(821035447),
			EmbeddedResourceStrings.GetString(821035455), EmbeddedResourceStrings.GetString(821035463),
			EmbeddedResourceStrings.GetString(821035471), EmbeddedResourceStrings.GetString(821035479),
			EmbeddedResourceStrings.GetString(821035487), EmbeddedResourceStrings.GetString(821035495),
			EmbeddedResourceStrings.GetString(821035503), EmbeddedResourceStrings.GetString(821035511),
			EmbeddedResourceStrings.GetString(821035519), EmbeddedResourceStrings.GetString(821035271),
			EmbeddedResourceStrings.GetString(821035276), EmbeddedResourceStrings.GetString(821035285),
			EmbeddedResourceStrings.GetString(821035290), EmbeddedResourceStrings.GetString(821035299),
			EmbeddedResourceStrings.GetString(821035304), EmbeddedResourceStrings.GetString(821035313),
			EmbeddedResourceStrings.GetString(821035334), EmbeddedResourceStrings.GetString(821035343),
			EmbeddedResourceStrings.GetString(821035348), EmbeddedResourceStrings.GetString(821035357),
			EmbeddedResourceStrings.GetString(821035362), EmbeddedResourceStrings.GetString(821035371),
			EmbeddedResourceStrings.GetString(821035376), EmbeddedResourceStrings.GetString(821035385),
			EmbeddedResourceStrings.GetString(821035150), EmbeddedResourceStrings.GetString(821035159),
			EmbeddedResourceStrings.GetString(821035164), EmbeddedResourceStrings.GetString(821035173),
			EmbeddedResourceStrings.GetString(821035178), EmbeddedResourceStrings.GetString(821035187),
			EmbeddedResourceStrings.GetString(821035192), EmbeddedResourceStrings.GetString(821035201),
			EmbeddedResourceStrings.GetString(821035222), EmbeddedResourceStrings.GetString(821035231),
			EmbeddedResourceStrings.GetString(821035236), EmbeddedResourceStrings.GetString(821035245),
			EmbeddedResourceStrings.GetString(821035250), EmbeddedResourceStrings.GetString(821035259),
			EmbeddedResourceStrings.GetString(821035008), EmbeddedResourceStrings.GetString(821035017),
			EmbeddedResourceStrings.GetString(821035038), EmbeddedResourceStrings.GetString(821035047),
			EmbeddedResourceStrings.GetString(821035052), EmbeddedResourceStrings.GetString(821035061),
			EmbeddedResourceStrings.GetString(821035066), EmbeddedResourceStrings.GetString(821035075)
		};
	}
}
