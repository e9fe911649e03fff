/*
 * Draws Code 39 bars. Validate checks the content against a character pattern and then calls
 * Encode, which emits a start pattern, one pattern per character, an optional mod-43 check
 * character and a stop pattern, each looked up in patternTable and drawn with barSymbols through
 * AddPattern. In full ASCII mode (_extended, on by default), each content character is first
 * expanded through charsTableExtended into table characters. Encode and ComputeCheckChar both walk
 * that same expansion, so the checksum matches the drawn symbols. The constructor fills both
 * tables, so they exist before any Validate call. The caption reuses the check character that
 * Encode stores with SetTag.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

class Code39Barcode : BarcodeBase
{
	/// <summary>
	/// Symbol string passed with every pattern to AddPattern; it is protected static, so subclasses
	/// share it.
	/// </summary>
	protected static string barSymbols = ResourceStrings.bqj(-1709361384);
	/// <summary>
	/// Input pattern used by IsValidInput when full ASCII mode is off.
	/// </summary>
	private static string CHARS_PATTERN_REG_EXP = ResourceStrings.bqj(-1709361400);
	/// <summary>
	/// Input pattern used by IsValidInput when full ASCII mode is on.
	/// </summary>
	private static string CHECK_CHARS_PATTERN_REG_EXP = ResourceStrings.bqj(-1709361178);

	/// <summary>
	/// Keys are boxed chars, so a lookup must pass a char, not a one-character string. It holds 44
	/// entries, including '*', which the default start and stop characters need.
	/// </summary>
	protected Hashtable patternTable;
	/// <summary>
	/// Full ASCII expansion table; every character of every entry is looked up in patternTable by
	/// Encode.
	/// </summary>
	string[] charsTableExtended;
	/// <summary>
	/// Decides both which input pattern applies and whether characters are expanded before encoding
	/// and summing.
	/// </summary>
	bool _extended;

	/// <summary>
	/// Both tables are built here, so Encode and ComputeCheckChar can index them on any later call;
	/// full ASCII mode starts on.
	/// </summary>
	public Code39Barcode()
	{
		this._extended = true;
		this._initializer();
		this._initializerExtended();
	}


	public bool GetFullAsciiMode()
	{
		return _extended;
	}

	/// <summary>
	/// Takes effect at the next Validate, since IsValidInput, Encode and ComputeCheckChar read the
	/// flag when they run.
	/// </summary>
	public void SetFullAsciiMode(bool value)
	{
		_extended = value;
	}

	/// <summary>
	/// The returned char must be a patternTable key because Encode looks it up; it is also placed
	/// around the caption when GetDisplayStartStopChar is set.
	/// </summary>
	protected virtual char GetStartChar()
	{
		return '*';
	}

	protected virtual char GetStopChar()
	{
		return '*';
	}

	/// <summary>
	/// Emptiness and the input pattern are checked before base.Validate, and Encode runs only after
	/// all checks pass, so a rejected input draws nothing from this call.
	/// </summary>
	internal override void Validate()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeExceptionType.UndefinedTextToEncode);
		}
		else if (!this.IsValidInput(GetContent()))
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}

		base.Validate();

		this.Encode();
	}


	protected virtual void Encode()
	{
		// Each pattern is followed by a one-bar-width space as the gap between characters; the
		// stop pattern at the end gets no trailing gap.
		AddPattern((string)this.patternTable[GetStartChar()], barSymbols);

		AddBar(false, GetBarWidth());

		for (int i = 0; i < GetContent().Length; i++)
		{
			if (_extended)
			{
				// The table is indexed by the character's code from GetByteFromChar, so characters outside the
				// table's range cannot be encoded.
				string encCharEx = this.charsTableExtended[(int)GetByteFromChar(GetContent()[i])];

				for (int j = 0; j < encCharEx.Length; j++)
				{
					EncodeChar(encCharEx[j]);
				}
			}
			else
			{
				EncodeChar(GetContent()[i]);
			}
		}

		// GetShowText gates the check character: when true, it is drawn between the data and the
		// stop pattern and kept with SetTag for the caption below.
		if (GetShowText())
		{
			try
			{
				char encCharChk = this.ComputeCheckChar();

				AddPattern((string)this.patternTable[encCharChk], barSymbols);

				AddBar(false, GetBarWidth());

				SetTag(encCharChk);

			}
			catch (Exception exp)
			{
				throw exp;

			}
		}

		AddPattern((string)this.patternTable[GetStopChar()], barSymbols);

		if (GetDisplayCode())
		{
			// For content ABC with both check flags and start/stop display on, the caption is '*',
			// 'ABC', the check character, then '*' with the default start and stop.
			string text = GetContent();

			// The check character appears in the caption only when both GetShowText and GetDisplayChecksum are set.
			if (GetShowText() && GetDisplayChecksum())
			{
				text += GetTag().ToString();
			}

			if (GetDisplayStartStopChar())
			{
				text = string.Concat(GetStartChar().ToString(), text, GetStopChar().ToString());
			}

			SetResult(text);

		}

	}

	/// <summary>
	/// Draws one table character and its trailing gap; both branches of Encode use it.
	/// </summary>
	private void EncodeChar(char value)
	{
		AddPattern((string)this.patternTable[value], barSymbols);

		AddBar(false, GetBarWidth());
	}

	/// <summary>
	/// Virtual, and Validate calls it, so a subclass can substitute its own character rules.
	/// </summary>
	public virtual bool IsValidInput(string str)
	{
		if (_extended)
		{
			return Regex.IsMatch(str, CHECK_CHARS_PATTERN_REG_EXP);
		}

		return Regex.IsMatch(str, CHARS_PATTERN_REG_EXP);
	}

	/// <summary>
	/// Sums each character's position in a fixed resource string, skipping '*', and returns the
	/// character at position sum modulo 43; a sum of 100 gives 100 % 43 = 14. In full ASCII mode
	/// the expanded characters are summed, as Encode draws them.
	/// </summary>
	protected internal virtual char ComputeCheckChar()
	{

		if (GetContent() == null || GetContent().Length == 0)
			throw new BarcodeException(BarcodeExceptionType.FailedCalculatingCheckSum);

		int intSUM = 0;
		for (int i = 0; i < GetContent().Length; i++)
		{
			if (_extended)
			{
				string encCharEx = charsTableExtended[(int)GetByteFromChar(GetContent()[i])];

				for (int j = 0; j < encCharEx.Length; j++)
				{
					if (encCharEx[j] != '*')
						intSUM += ResourceStrings.bqj(-1709361189).IndexOf(encCharEx[j]);
				}
			}
			else
			{
				if (GetContent()[i] != '*')
					intSUM += ResourceStrings.bqj(-1709361189).IndexOf(GetContent()[i]);
			}
		}

		int modulus = intSUM % 43;

		// An exception while indexing the string, such as a negative remainder when IndexOf's -1
		// values drive the sum below zero, becomes FailedCalculatingCheckSum.
		try
		{
			if (modulus > 42)
				return '0';

			return ResourceStrings.bqj(-1709361189)[modulus];
		}
		catch
		{
			throw new BarcodeException(BarcodeExceptionType.FailedCalculatingCheckSum);
		}
	}


	/// <summary>
	/// Hashtable.Add throws on a duplicate key, so each of the 44 characters (ten digits, 26
	/// capitals, seven symbols and '*') appears once.
	/// </summary>
	private void _initializer()
	{
		patternTable = new Hashtable();

		patternTable.Add('0', ResourceStrings.bqj(-1709361235));
		patternTable.Add('1', ResourceStrings.bqj(-1709361251));
		patternTable.Add('2', ResourceStrings.bqj(-1709361267));
		patternTable.Add('3', ResourceStrings.bqj(-1709361539));
		patternTable.Add('4', ResourceStrings.bqj(-1709361555));
		patternTable.Add('5', ResourceStrings.bqj(-1709361571));
		patternTable.Add('6', ResourceStrings.bqj(-1709361587));
		patternTable.Add('7', ResourceStrings.bqj(-1709361603));
		patternTable.Add('8', ResourceStrings.bqj(-1709361619));
		patternTable.Add('9', ResourceStrings.bqj(-1709361635));

		patternTable.Add('A', ResourceStrings.bqj(-1709361651));
		patternTable.Add('B', ResourceStrings.bqj(-1709361411));
		patternTable.Add('C', ResourceStrings.bqj(-1709361427));
		patternTable.Add('D', ResourceStrings.bqj(-1709361443));
		patternTable.Add('E', ResourceStrings.bqj(-1709361459));
		patternTable.Add('F', ResourceStrings.bqj(-1709361475));
		patternTable.Add('G', ResourceStrings.bqj(-1709361491));
		patternTable.Add('H', ResourceStrings.bqj(-1709361507));
		patternTable.Add('I', ResourceStrings.bqj(-1709361523));
		patternTable.Add('J', ResourceStrings.bqj(-1709364867));

		patternTable.Add('K', ResourceStrings.bqj(-1709364883));
		patternTable.Add('L', ResourceStrings.bqj(-1709364899));
		patternTable.Add('M', ResourceStrings.bqj(-1709364915));
		patternTable.Add('N', ResourceStrings.bqj(-1709364931));
		patternTable.Add('O', ResourceStrings.bqj(-1709364947));
		patternTable.Add('P', ResourceStrings.bqj(-1709364963));
		patternTable.Add('Q', ResourceStrings.bqj(-1709364979));
		patternTable.Add('R', ResourceStrings.bqj(-1709364739));
		patternTable.Add('S', ResourceStrings.bqj(-1709364755));
		patternTable.Add('T', ResourceStrings.bqj(-1709364771));

		patternTable.Add('U', ResourceStrings.bqj(-1709364787));
		patternTable.Add('V', ResourceStrings.bqj(-1709364803));
		patternTable.Add('W', ResourceStrings.bqj(-1709364819));
		patternTable.Add('X', ResourceStrings.bqj(-1709364835));
		patternTable.Add('Y', ResourceStrings.bqj(-1709364851));
		patternTable.Add('Z', ResourceStrings.bqj(-1709365123));
		patternTable.Add('-', ResourceStrings.bqj(-1709365139));
		patternTable.Add('.', ResourceStrings.bqj(-1709365155));
		patternTable.Add(' ', ResourceStrings.bqj(-1709365171));
		patternTable.Add('$', ResourceStrings.bqj(-1709365187));

		patternTable.Add('/', ResourceStrings.bqj(-1709365203));
		patternTable.Add('+', ResourceStrings.bqj(-1709365219));
		patternTable.Add('%', ResourceStrings.bqj(-1709365235));
		patternTable.Add('*', ResourceStrings.bqj(-1709364995));
	}

	/// <summary>
	/// The table has 128 entries, so full ASCII mode covers character codes 0 to 127; Encode draws
	/// every character of an entry as its own pattern with its own gap.
	/// </summary>
	private void _initializerExtended()
	{
		// One entry per character code, indexed by the value from GetByteFromChar.
		charsTableExtended = new string[]{
			ResourceStrings.bqj(-1709365011), ResourceStrings.bqj(-1709365034), ResourceStrings.bqj(-1709365025), ResourceStrings.bqj(-1709365048),
			ResourceStrings.bqj(-1709365071), ResourceStrings.bqj(-1709365062), ResourceStrings.bqj(-1709365085), ResourceStrings.bqj(-1709365076),
			ResourceStrings.bqj(-1709365099), ResourceStrings.bqj(-1709365090), ResourceStrings.bqj(-1709365113), ResourceStrings.bqj(-1709364368),
			ResourceStrings.bqj(-1709364359), ResourceStrings.bqj(-1709364382), ResourceStrings.bqj(-1709364373), ResourceStrings.bqj(-1709364396),
			ResourceStrings.bqj(-1709364387), ResourceStrings.bqj(-1709364410), ResourceStrings.bqj(-1709364401), ResourceStrings.bqj(-1709364424),
			ResourceStrings.bqj(-1709364447), ResourceStrings.bqj(-1709364438), ResourceStrings.bqj(-1709364461), ResourceStrings.bqj(-1709364452),
			ResourceStrings.bqj(-1709364475), ResourceStrings.bqj(-1709364466), ResourceStrings.bqj(-1709364233), ResourceStrings.bqj(-1709364256),
			ResourceStrings.bqj(-1709364247), ResourceStrings.bqj(-1709364270), ResourceStrings.bqj(-1709364261), ResourceStrings.bqj(-1709364284),

			ResourceStrings.bqj(-1709360391), ResourceStrings.bqj(-1709364275), ResourceStrings.bqj(-1709364298), ResourceStrings.bqj(-1709364289),
			ResourceStrings.bqj(-1709364312), ResourceStrings.bqj(-1709364335), ResourceStrings.bqj(-1709364326), ResourceStrings.bqj(-1709364349),
			ResourceStrings.bqj(-1709364340), ResourceStrings.bqj(-1709364619), ResourceStrings.bqj(-1709364610), ResourceStrings.bqj(-1709364633),
			ResourceStrings.bqj(-1709364656), ResourceStrings.bqj(-1709362543), ResourceStrings.bqj(-1709364647), ResourceStrings.bqj(-1709364671),
			ResourceStrings.bqj(-1709364662), ResourceStrings.bqj(-1709359662), ResourceStrings.bqj(-1709364686), ResourceStrings.bqj(-1709360399),
			ResourceStrings.bqj(-1709364678), ResourceStrings.bqj(-1709364702), ResourceStrings.bqj(-1709364694), ResourceStrings.bqj(-1709364718),
			ResourceStrings.bqj(-1709364710), ResourceStrings.bqj(-1709364734), ResourceStrings.bqj(-1709364726), ResourceStrings.bqj(-1709364493),
			ResourceStrings.bqj(-1709364484), ResourceStrings.bqj(-1709364507), ResourceStrings.bqj(-1709364498), ResourceStrings.bqj(-1709364521),

			ResourceStrings.bqj(-1709364544), ResourceStrings.bqj(-1709361392), ResourceStrings.bqj(-1709364535), ResourceStrings.bqj(-1709364559),
			ResourceStrings.bqj(-1709364551), ResourceStrings.bqj(-1709364575), ResourceStrings.bqj(-1709364567), ResourceStrings.bqj(-1709364591),
			ResourceStrings.bqj(-1709364583), ResourceStrings.bqj(-1709364607), ResourceStrings.bqj(-1709364599), ResourceStrings.bqj(-1709363855),
			ResourceStrings.bqj(-1709363847), ResourceStrings.bqj(-1709363871), ResourceStrings.bqj(-1709363863), ResourceStrings.bqj(-1709363887),
			ResourceStrings.bqj(-1709363879), ResourceStrings.bqj(-1709363903), ResourceStrings.bqj(-1709363895), ResourceStrings.bqj(-1709363919),
			ResourceStrings.bqj(-1709363911), ResourceStrings.bqj(-1709363935), ResourceStrings.bqj(-1709363927), ResourceStrings.bqj(-1709363951),
			ResourceStrings.bqj(-1709363943), ResourceStrings.bqj(-1709363967), ResourceStrings.bqj(-1709363959), ResourceStrings.bqj(-1709363727),
			ResourceStrings.bqj(-1709363718), ResourceStrings.bqj(-1709363741), ResourceStrings.bqj(-1709363732), ResourceStrings.bqj(-1709363755),

			ResourceStrings.bqj(-1709363746), ResourceStrings.bqj(-1709363769), ResourceStrings.bqj(-1709363792), ResourceStrings.bqj(-1709363783),
			ResourceStrings.bqj(-1709363806), ResourceStrings.bqj(-1709363797), ResourceStrings.bqj(-1709363820), ResourceStrings.bqj(-1709363811),
			ResourceStrings.bqj(-1709363834), ResourceStrings.bqj(-1709363825), ResourceStrings.bqj(-1709364104), ResourceStrings.bqj(-1709364127),
			ResourceStrings.bqj(-1709364118), ResourceStrings.bqj(-1709364141), ResourceStrings.bqj(-1709364132), ResourceStrings.bqj(-1709364155),
			ResourceStrings.bqj(-1709364146), ResourceStrings.bqj(-1709364169), ResourceStrings.bqj(-1709364192), ResourceStrings.bqj(-1709364183),
			ResourceStrings.bqj(-1709364206), ResourceStrings.bqj(-1709364197), ResourceStrings.bqj(-1709364220), ResourceStrings.bqj(-1709364211),
			ResourceStrings.bqj(-1709363978), ResourceStrings.bqj(-1709363969), ResourceStrings.bqj(-1709363992), ResourceStrings.bqj(-1709364015),
			ResourceStrings.bqj(-1709364006), ResourceStrings.bqj(-1709364029), ResourceStrings.bqj(-1709364020), ResourceStrings.bqj(-1709364043)
											};

	}

}
