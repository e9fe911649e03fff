/*
 * Turns a code string into a row of bar patterns framed by start and stop characters. Validate
 * checks the input and then adds the start character chosen by the primary Mode, one pattern per
 * code character, an optional check character and the stop character chosen by the secondary Mode,
 * and finally sets the caption. ComputeCheckCharacter reads the same Mode fields and code.
 */
using System;
using System.Collections;
using System.Globalization;

internal sealed class CheckCodeBuilder:BarcodeBase3
{
	/// <summary>
	/// Maps each allowed character (digits, six symbols and the letters A to D) to its pattern
	/// string, keyed by char.
	/// </summary>
	private Hashtable patterns;

	private Mode primaryLevel;

	private Mode secondaryLevel;

	public CheckCodeBuilder()
	{
		LoadPatterns();
		primaryLevel = Mode.Alpha;
		secondaryLevel = Mode.Beta;
	}

	private static string separator = StringTable.buo(-1373929891);

	private static string validPattern = StringTable.buo(-1373929860);

	public Mode GetPrimaryLevel()
	{
		return primaryLevel;
	}

	public void SetPrimaryLevel(Mode e)
	{
		primaryLevel = e;
	}

	public Mode GetSecondaryLevel()
	{
		return secondaryLevel;
	}

	public void SetSecondaryLevel(Mode e)
	{
		secondaryLevel = e;
	}

	internal override void Validate()
	{
		if (GetCode() == null || GetCode().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		// The pattern is matched against the Mode names placed around the code, so both the modes
		// and the characters must fit before base validation runs.
		if (!BarcodeBase3.MatchesPattern(primaryLevel.ToString(CultureInfo.InvariantCulture) + GetCode() + secondaryLevel.ToString(CultureInfo.InvariantCulture), validPattern))
		{
			throw new BarcodeException(11000);
		}
		base.Validate();
		char cc = 'A';
		switch (primaryLevel)
		{
		case Mode.Alpha:
			cc = 'A';
			break;
		case Mode.Beta:
			cc = 'B';
			break;
		case Mode.Gamma:
			cc = 'C';
			break;
		case Mode.Delta:
			cc = 'D';
			break;
		}
		// Start and data characters get a suffix string appended, while the stop character added
		// later does not.
		string input = (string)patterns[cc] + StringTable.buo(-1373929955);
		AddPattern(input, separator);
		for (int i = 0; i < GetCode().Length; i++)
		{
			string input2 = (string)patterns[GetCode()[i]] + StringTable.buo(-1373929955);
			AddPattern(input2, separator);
		}
		// The check character goes between the data and the stop character only when the border
		// flag is set, and any failure is rethrown as error 13000 with the inner message appended.
		if (GetShowBorder())
		{
			try
			{
				char cc2 = ComputeCheckCharacter();
				string input3 = (string)patterns[cc2] + StringTable.buo(-1373929955);
				AddPattern(input3, separator);
				SetChecksum(cc2);
			}
			catch (Exception ex)
			{
				throw new BarcodeException(13000, BarcodeException.GetErrorMessages()[13000] + StringTable.buo(-1373929785) + ex.Message);
			}
		}
		switch (secondaryLevel)
		{
		case Mode.Alpha:
			cc = 'A';
			break;
		case Mode.Beta:
			cc = 'B';
			break;
		case Mode.Gamma:
			cc = 'C';
			break;
		case Mode.Delta:
			cc = 'D';
			break;
		}
		AddPattern((string)patterns[cc], StringTable.buo(-1373929979));
		if (GetShowCaption())
		{
			string text = GetCode();
			if (GetShowBorder() && GetInverted())
			{
				text += GetChecksum().ToString();
			}
			if (GetUseGuardBars())
			{
				// The caption is wrapped in enum names such as Alpha, not in the letters A to D.
				text = GetPrimaryLevel().ToString() + text + GetSecondaryLevel();
			}
			SetHumanReadableText(text);
		}
	}

	public char ComputeCheckCharacter()
	{
		char result;
		if (GetCode() != null && GetCode().Length > 0)
		{
			int num = 0;
			char cc = 'A';
			switch (primaryLevel)
			{
			case Mode.Alpha:
				cc = 'A';
				break;
			case Mode.Beta:
				cc = 'B';
				break;
			case Mode.Gamma:
				cc = 'C';
				break;
			case Mode.Delta:
				cc = 'D';
				break;
			}
			// Each character adds its position in one lookup string, and a character not found
			// there adds -1.
			num += StringTable.buo(-1373929929).IndexOf(cc);
			switch (secondaryLevel)
			{
			case Mode.Alpha:
				cc = 'A';
				break;
			case Mode.Beta:
				cc = 'B';
				break;
			case Mode.Gamma:
				cc = 'C';
				break;
			case Mode.Delta:
				cc = 'D';
				break;
			}
			num += StringTable.buo(-1373929929).IndexOf(cc);
			for (int i = 0; i < GetCode().Length; i++)
			{
				num += StringTable.buo(-1373929929).IndexOf(GetCode()[i]);
			}
			// The result is what raises the sum to a multiple of 16: a sum of 37 gives 5 and so
			// index 11, while a sum of 32 gives index 0.
			int num2 = num % 16;
			if (num2 != 0)
			{
				num2 = 16 - num2;
			}
			try
			{
				// A negative sum such as -1 gives an index of 17, and if that lies beyond the
				// lookup string the exception becomes error 13000.
				result = StringTable.buo(-1373929929)[num2];
			}
			catch
			{
				throw new BarcodeException(13000);
			}
		}
		else
		{
			throw new BarcodeException(13000);
		}
		return result;
	}

	private void LoadPatterns()
	{
		patterns = new Hashtable();
		patterns.Add('0', StringTable.buo(-1373929518));
		patterns.Add('1', StringTable.buo(-1373929508));
		patterns.Add('2', StringTable.buo(-1373929522));
		patterns.Add('3', StringTable.buo(-1373929480));
		patterns.Add('4', StringTable.buo(-1373929494));
		patterns.Add('5', StringTable.buo(-1373929580));
		patterns.Add('6', StringTable.buo(-1373929594));
		patterns.Add('7', StringTable.buo(-1373929552));
		patterns.Add('8', StringTable.buo(-1373929566));
		patterns.Add('9', StringTable.buo(-1373929556));
		patterns.Add('-', StringTable.buo(-1373929634));
		patterns.Add('$', StringTable.buo(-1373929656));
		patterns.Add(':', StringTable.buo(-1373929606));
		patterns.Add('/', StringTable.buo(-1373929628));
		patterns.Add('.', StringTable.buo(-1373929706));
		patterns.Add('+', StringTable.buo(-1373929728));
		patterns.Add('A', StringTable.buo(-1373929678));
		patterns.Add('B', StringTable.buo(-1373929668));
		patterns.Add('C', StringTable.buo(-1373929682));
		patterns.Add('D', StringTable.buo(-1373930280));
	}
}
