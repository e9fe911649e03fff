/*
 * Builds a Codabar symbol by writing bar patterns for the start character, each text character, an
 * optional check character and the stop character, in that order, through WriteStringToBuilder.
 * The patterns come from a table keyed by character that the constructor fills, and the start and
 * stop settings are read by both Validate and ComputeCheckChar. Validate stores the check
 * character with SetValidationChar before it builds the display text.
 */
using Neodynamic.SDK.Barcode;
using System;
using System.Collections;
using System.Globalization;
namespace Neodynamic.SDK.Barcode;

internal sealed class CodabarBarcode : BarcodeBase
{

    /// <summary>
    /// Keys are boxed chars, so lookups must use a char: a one-letter string would not match.
    /// </summary>
    Hashtable clookUpTable;
    static string CBARSTRING = ResourceStrings.GetString(-1709359645);
    static string CPARSESTRING = ResourceStrings.GetString(-1709359684);

    private CodabarStartStopChar _startChar;
    public CodabarStartStopChar GetStartChar()
    {
        return _startChar;
    }

    public void SetStartChar(CodabarStartStopChar value)
    {
        _startChar = value;
    }

    private CodabarStartStopChar _stopChar;
    public CodabarStartStopChar GetStopChar()
    {
        return _stopChar;
    }

    public void SetStopChar(CodabarStartStopChar value)
    {
        _stopChar = value;
    }

    public CodabarBarcode()
    {
        InitializeCLookUpTable();

        _startChar = CodabarStartStopChar.A;
        _stopChar = CodabarStartStopChar.B;
    }

    internal override void Validate()
    {
        if (GetTextToEncode() == null || GetTextToEncode().Length == 0) throw new BarcodeException(10000); //EMPTY_STRING_ERR

        // The full symbol, with the start and stop letters, must pass the parse check before any
        // pattern is written; otherwise error 11000 is thrown.
        if (!StringCompare(_startChar.ToString(CultureInfo.InvariantCulture) + GetTextToEncode() + _stopChar.ToString(CultureInfo.InvariantCulture), CPARSESTRING))
            throw new BarcodeException(11000); //INVALID_BARCODE_VALUE

        base.Validate();

        // Turns the enum into a table key; any value outside A–D leaves the key at 'A'.
        char Start = 'A';     
        switch (_startChar)
        {
            case CodabarStartStopChar.A:
                Start = 'A';
                break;
            case CodabarStartStopChar.B:
                Start = 'B';
                break;
            case CodabarStartStopChar.C:
                Start = 'C';
                break;
            case CodabarStartStopChar.D:
                Start = 'D';
                break;
        }

        // Every block except the stop pattern gets the same separator resource string appended, so
        // the stop pattern ends the symbol with no trailing separator.
        string block = (string)clookUpTable[Start] + ResourceStrings.GetString(-1709359715);
        WriteStringToBuilder(block, CBARSTRING);

        foreach (char c in GetTextToEncode().ToCharArray())
        {
            block = (string)clookUpTable[c] + ResourceStrings.GetString(-1709359715);
            WriteStringToBuilder(block, CBARSTRING);
        }

        if (HasValidationChar())
        {
            // Any failure while computing or drawing the check character is rethrown as error
            // 13000, with the inner message appended to the standard text.
            try
            {
                char m = ComputeCheckChar();
                block = (string)clookUpTable[m] + ResourceStrings.GetString(-1709359715);
                WriteStringToBuilder(block, CBARSTRING);

                SetValidationChar(m);
            }
            catch (Exception ex)
            {
                throw new BarcodeException(13000, BarcodeException.Errors[13000] + ResourceStrings.GetString(-1709360391) + ex.Message);
            }
        }

        // Starting from the start letter means a stop value outside A–D repeats the start
        // character.
        char Stop = Start;
        switch (_stopChar)
        {
            case CodabarStartStopChar.A:
                Stop = 'A';
                break;
            case CodabarStartStopChar.B:
                Stop = 'B';
                break;
            case CodabarStartStopChar.C:
                Stop = 'C';
                break;
            case CodabarStartStopChar.D:
                Stop = 'D';
                break;
        }

        block = (string)clookUpTable[Stop];
        WriteStringToBuilder(block, ResourceStrings.GetString(-1709359739));

        // The display text is the data, then the check character if both checksum and its display
        // are on, then wrapped in start and stop letters: data 1234, start A, stop B, no checksum
        // gives "A1234B".
        if (GetValueWithin())
        {
            string strOut = GetTextToEncode();
            if (HasValidationChar() && GetDisplayChecksum())
                strOut += GetValidationChar().ToString();

            if (GetDisplayStartStopChar())
            {
                strOut = GetStartChar().ToString() + strOut + GetStopChar().ToString();
            }
            SetTextWithin(strOut);
        }
    }

    /// <summary>
    /// Adds the positions of the start letter, the stop letter and each text character within one
    /// resource string, then returns the character of that string at index (16 − sum mod 16) mod
    /// 16. A sum of 37 leaves 5 and picks index 11, and a sum of 32 picks index 0. Empty or null
    /// text throws 13000.
    /// </summary>
    public char ComputeCheckChar()
    {
        char mod;

        if (GetTextToEncode() != null && GetTextToEncode().Length > 0)
        {
            int Value = 0;
            char Start = 'A';
            switch (_startChar)
            {                    
                case CodabarStartStopChar.A:
                    Start = 'A';
                    break;
                case CodabarStartStopChar.B:
                    Start = 'B';
                    break;
                case CodabarStartStopChar.C:
                    Start = 'C';
                    break;
                case CodabarStartStopChar.D:
                    Start = 'D';
                    break;
            }
            Value += ResourceStrings.GetString(-1709360013).IndexOf(Start);


            // Start is reused to hold the stop letter, and it keeps the start letter if the stop
            // setting is outside A–D.
            switch (_stopChar)
            {
                case CodabarStartStopChar.A:
                    Start = 'A';
                    break;
                case CodabarStartStopChar.B:
                    Start = 'B';
                    break;
                case CodabarStartStopChar.C:
                    Start = 'C';
                    break;
                case CodabarStartStopChar.D:
                    Start = 'D';
                    break;
            }
            Value += ResourceStrings.GetString(-1709360013).IndexOf(Start);

            for (int i = 0; i < GetTextToEncode().Length; i++)
            {
                // A character not found in the string adds −1 to the sum.
                Value += ResourceStrings.GetString(-1709360013).IndexOf(GetTextToEncode()[i]);
            }

            int cd = Value % 16;

            // Maps a remainder of 0 to index 0 instead of 16.
            if (cd != 0) cd = 16 - cd;

            try
            {
                // An index past the end of the string is reported as BarcodeException 13000.
                mod = ResourceStrings.GetString(-1709360013)[cd];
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

        return mod;
    }

    private void InitializeCLookUpTable()
    {
        // Hashtable.Add throws on a duplicate key, so each of these 20 characters can be added
        // only once, and any other character looks up as null.
        clookUpTable = new Hashtable();

        clookUpTable.Add('0', ResourceStrings.GetString(-1709360018));
        clookUpTable.Add('1', ResourceStrings.GetString(-1709360036));
        clookUpTable.Add('2', ResourceStrings.GetString(-1709360054));
        clookUpTable.Add('3', ResourceStrings.GetString(-1709360072));
        clookUpTable.Add('4', ResourceStrings.GetString(-1709360090));
        clookUpTable.Add('5', ResourceStrings.GetString(-1709360108));
        clookUpTable.Add('6', ResourceStrings.GetString(-1709360126));
        clookUpTable.Add('7', ResourceStrings.GetString(-1709359888));
        clookUpTable.Add('8', ResourceStrings.GetString(-1709359874));
        clookUpTable.Add('9', ResourceStrings.GetString(-1709359892));
        clookUpTable.Add('-', ResourceStrings.GetString(-1709359910));
        clookUpTable.Add('$', ResourceStrings.GetString(-1709359928));
        clookUpTable.Add(':', ResourceStrings.GetString(-1709359946));
        clookUpTable.Add('/', ResourceStrings.GetString(-1709359964));
        clookUpTable.Add('.', ResourceStrings.GetString(-1709359982));
        clookUpTable.Add('+', ResourceStrings.GetString(-1709360000));
        clookUpTable.Add('A', ResourceStrings.GetString(-1709359986));
        clookUpTable.Add('B', ResourceStrings.GetString(-1709359236));
        clookUpTable.Add('C', ResourceStrings.GetString(-1709359254));
        clookUpTable.Add('D', ResourceStrings.GetString(-1709359272));

    }

}
