/*
 * Builds a Codabar barcode as a sequence of bar/space patterns. A start character, each text
 * character, an optional check character and a stop character are looked up in a seven-digit 0/1
 * table and handed to AddPattern, which comes from BarcodeSymbology. The start and stop characters
 * default to A and B and can be changed through their getter/setter pairs before ResetElements
 * runs. ResetElements validates the text, encodes it and, when GetRightAligned is true, sets the
 * caption; it calls CalculateCheckChar when GetInverted is true.
 */
using System;
using System.Collections;
using Neodynamic.WPF;

internal sealed class CodabarBarcode : BarcodeSymbology
{
    /// <summary>
    /// Maps the digits, six symbols and A to D, one entry per character, to a seven-digit 0/1
    /// string. It is filled once in the constructor and only read after that.
    /// </summary>
    Hashtable encodeData;

    static string bitsPattern = @"(\w{7})";
    /// <summary>
    /// Validation regex that ResetElements applies to the start name, the text and the stop name
    /// joined together.
    /// </summary>
    static string dataPattern = StringTable.GetCachedString(-809524497);

    CodabarStartStopChar startChar;
    CodabarStartStopChar stopChar;

    /// <summary>
    /// The lookup table is built before anything can encode, and start A with stop B is the default
    /// pair.
    /// </summary>
    public CodabarBarcode()
    {
        _InitEncodeData();
        startChar = CodabarStartStopChar.A;
        stopChar = CodabarStartStopChar.B;

    }

    public CodabarStartStopChar StartChar()
    {
        return startChar;
    }
    public void StartChar(CodabarStartStopChar value)
    {
        startChar = value;
    }
    public CodabarStartStopChar StopChar()
    {
        return stopChar;
    }
    public void StopChar(CodabarStartStopChar value)
    {
        stopChar = value;
    }


    /// <summary>
    /// Both checks run before base.ResetElements and before any pattern is added. Null or empty
    /// text throws 10000 and a pattern mismatch throws 11000, so nothing is encoded for rejected
    /// text.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        // Joining the enum values to a string uses their names, so start A, text "123" and stop B
        // are tested as "A123B".
        if (!BarcodeSymbology.MatchesPattern(startChar + GetText() + stopChar, dataPattern))
            throw new BarcodeException(11000);

        base.ResetElements();

        char startCh = 'A';
        // Turns the enum into the table key; a value outside A to D leaves the default 'A'.
        switch (startChar)
        {
            case CodabarStartStopChar.A: startCh = 'A'; break;
            case CodabarStartStopChar.B: startCh = 'B'; break;
            case CodabarStartStopChar.C: startCh = 'C'; break;
            case CodabarStartStopChar.D: startCh = 'D'; break;
        }

        //add start char bin
        string sDataA = ((string)encodeData[startCh]) + "0";
        // Every character except the stop gets a trailing "0" to separate it from the next
        // character.
        AddPattern(sDataA, bitsPattern);

        //add chars bars
        for (int i = 0; i < GetText().Length; i++)
        {
            string charBin = ((string)encodeData[GetText()[i]]) + "0";
            AddPattern(charBin, bitsPattern);
        }

        //add check digit (if needed)
        if (GetInverted())
        {
            // GetInverted decides whether a check character is added. It is encoded like a data
            // character and stored with SetTag so the caption code can append it. Any failure
            // becomes BarcodeException 13000 with the inner message appended.
            try
            {
                char ch = CalculateCheckChar();
                string charBin = ((string)encodeData[ch]) + "0";
                AddPattern(charBin, bitsPattern);
                SetTag(ch);
            }
            catch (Exception ex)
            {
                throw new BarcodeException(13000, Neodynamic.WPF.BarcodeException.Errors[13000] + " " + ex.Message);
            }
        }

        //add end char
        switch (stopChar)
        {
            // The stop character reuses startCh as its lookup key.
            case CodabarStartStopChar.A: startCh = 'A'; break;
            case CodabarStartStopChar.B: startCh = 'B'; break;
            case CodabarStartStopChar.C: startCh = 'C'; break;
            case CodabarStartStopChar.D: startCh = 'D'; break;
        }

        // The stop pattern is last, so it gets no separating "0".
        AddPattern((string)encodeData[startCh], @"(\w{8})");


        //prepare text
        if (GetRightAligned())
        {
            // With text "123", start A, stop B and GetShowText true, the caption is "A123B"; the
            // check character goes before B only when GetInverted and GetShowGuards are both true.
            string caption = GetText();
            if (GetInverted() && GetShowGuards())
                caption += GetTag().ToString();
            if (GetShowText())
                caption = StartChar().ToString() + caption + StopChar().ToString();
            SetCaption(caption);
        }
    }

    /// <summary>
    /// Adds the positions of the start character, the stop character and every text character in
    /// one lookup string, then takes the complement modulo 16. The check character is the entry at
    /// that position. Empty or null text throws 13000.
    /// </summary>
    public char CalculateCheckChar()
    {
        char chksumChar;
        if (GetText() != null && GetText().Length > 0)
        {
            int chksum = 0;

            char sc = 'A';
            switch (startChar)
            {
                case CodabarStartStopChar.A: sc = 'A'; break;
                case CodabarStartStopChar.B: sc = 'B'; break;
                case CodabarStartStopChar.C: sc = 'C'; break;
                case CodabarStartStopChar.D: sc = 'D'; break;
            }
            chksum += StringTable.GetCachedString(-809524576).IndexOf(sc);

            switch (stopChar)
            {
                case CodabarStartStopChar.A: sc = 'A'; break;
                case CodabarStartStopChar.B: sc = 'B'; break;
                case CodabarStartStopChar.C: sc = 'C'; break;
                case CodabarStartStopChar.D: sc = 'D'; break;
            }
            chksum += StringTable.GetCachedString(-809524576).IndexOf(sc);


            for (int i = 0; i < GetText().Length; i++)
                chksum += StringTable.GetCachedString(-809524576).IndexOf(GetText()[i]);

            // For example, a sum of 37 gives 37 % 16 = 5 and then 16 - 5 = 11, so the character at
            // index 11 is used; a sum of 32 gives 0, which stays 0.
            chksum = chksum % 16;

            if (chksum != 0)
                chksum = 16 - chksum;

            // An index past the end of the lookup string is turned into BarcodeException 13000.
            try
            {
                chksumChar = StringTable.GetCachedString(-809524576)[chksum];
            }
            catch {
                throw new BarcodeException(13000);
            }
        }
        else
            throw new BarcodeException(13000);

        return chksumChar;
    }


    private void _InitEncodeData()
    {
        // The capacity of 20 matches the 20 entries added below.
        encodeData = new Hashtable(20);
        encodeData.Add('0', "0000110");
        encodeData.Add('1', "1000100");
        encodeData.Add('2', "0100100");
        encodeData.Add('3', "1100010");
        encodeData.Add('4', "0010100");
        encodeData.Add('5', "1010010");
        encodeData.Add('6', "0110010");
        encodeData.Add('7', "0001100");
        encodeData.Add('8', "1001010");
        encodeData.Add('9', "0101010");
        encodeData.Add('-', "0001010");
        encodeData.Add('$', "0011010");
        encodeData.Add(':', "1011000");
        encodeData.Add('/', "1010100");
        encodeData.Add('.', "1100100");
        encodeData.Add('+', "0100110");
        encodeData.Add('A', "0011100");
        encodeData.Add('B', "1010110");
        encodeData.Add('C', "0101100");
        encodeData.Add('D', "0110110");
    }
}
