/*
 * Builds a MaxiCode symbol of 144 six-bit codewords and draws it as 33 staggered rows of 30
 * modules. Initialize checks the text, then DrawSymbol calls BuildData. BuildData fills the
 * codewords in order: primary words 0–9, then secondary message symbols from EncodeSecondary, then
 * Reed-Solomon check words for the primary block and for two interleaved halves of the secondary
 * block. DrawSymbol finally reads the codewords as one bit stream through moduleMap.
 */
using System;
using System.Collections;
using System.Text;
using Neodynamic.ReportingServices;

internal sealed class MaxiCodeSymbol : BarcodeEncoder
{
    /// <summary>
    /// Pattern given to BarcodeEncoder.IsMatchPattern to accept or reject the whole text in
    /// Initialize.
    /// </summary>
    private static string allowedChars;
    /// <summary>
    /// Column 0 holds a symbol value and columns 1 to 5 hold the byte that each code set maps to
    /// that symbol, as LookupSymbol and FindCodeSet read it.
    /// </summary>
    private static readonly int[,] codeSets;
    /// <summary>
    /// Holds one entry per row and column. An entry of -1 sets the AddBarFlagged flag regardless of
    /// data, 0 clears it, and n above 0 uses bit n-1 of the codeword bit stream.
    /// </summary>
    private int[,] moduleMap;
    /// <summary>
    /// Words 0–9 are primary data, 10–19 primary check words, and 20–143 secondary data and check
    /// words, interleaved.
    /// </summary>
    private int[] codewords;
    private int mode;
    private bool escapeFlag;
    private int serviceClass;
    private int secondaryLevel;
    private bool isAppended;

    /// <summary>The mode (2 to 6) is fixed when the symbol is made.</summary>
    public MaxiCodeSymbol(int mode)
    {
        this.mode = mode;
    }

    public bool GetEscapeFlag()
    {
        return escapeFlag;
    }

    public void SetEscapeFlag(bool value)
    {
        escapeFlag = value;
    }

    public int GetServiceClass()
    {
        return serviceClass;
    }

    public void SetServiceClass(int value)
    {
        // Values outside 1–8 fall back to 1; GetStructuredAppendChar later stores the value minus
        // one in three bits.
        if (value < 1 || value > 8)
        {
            serviceClass = 1;
        }
        else
        {
            serviceClass = value;
        }
    }

    public int GetSecondaryLevel()
    {
        return secondaryLevel;
    }

    public void SetSecondaryLevel(int value)
    {
        // Values outside 1–8 fall back to 1. Any value above 1 switches structured append on in
        // BuildData and caps serviceClass.
        if (value < 1 || value > 8)
        {
            secondaryLevel = 1;
        }
        else
        {
            secondaryLevel = value;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool HasValidInput()
    {
        return true;
    }

    internal override void Initialize()
    {
        // The whole text is checked against allowedChars before base.Initialize and DrawSymbol
        // run.
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!BarcodeEncoder.IsMatchPattern(GetText(), allowedChars))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();
        DrawSymbol();
    }

    protected void DrawSymbol()
    {
        // BuildData must fill all 144 codewords before they are flattened into 864 bits, most
        // significant bit first.
        BuildData();
        int row;
        int column;
        int moduleIndex;
        double x;
        double y;
        double rowHeight;
        StringBuilder bits = new StringBuilder();
        for (row = 0; row < 144; row++)
        {
            bits.Append(ToBinaryString(codewords[row], 6));
        }

        x = 0d;
        y = 0d;
        // The row pitch is the module height minus half of the half-width row offset (sin 30° =
        // 0.5), about 0.0315, so consecutive rows overlap vertically.
        rowHeight = 0.0401574803 - 0.01732283465 * Math.Sin(0.5235987755982988);
        moduleIndex = 0;
        for (row = 0; row < 33; row++)
        {
            for (column = 0; column < 30; column++)
            {
                moduleIndex = moduleMap[row, column];
                AddBarFlagged(x, y, 0.0346456693, 0.0401574803, moduleIndex == -1 || (moduleIndex > 0 && bits[moduleIndex - 1] == '1'));
                x += 0.0346456693;
            }

            // Odd rows start half a module width to the right: after row 0 x becomes 0.0173, and
            // after row 1 it returns to 0.
            if (row % 2 != 0)
            {
                x = 0d;
            }
            else
            {
                x = 0.01732283465;
            }

            y += rowHeight;
        }
    }

    private void BuildData()
    {
        string data = escapeFlag ? ParseEscapes(GetText()) : GetText();
        // Any secondaryLevel above 1 means structured append, and serviceClass is capped at
        // secondaryLevel, so 5 with 3 becomes 3.
        isAppended = secondaryLevel > 1;
        if (serviceClass > secondaryLevel)
        {
            serviceClass = secondaryLevel;
        }

        string message = null;
        int country;
        int service;
        string postalCode;
        int firstSeparator;
        int secondSeparator;
        int thirdSeparator;
        int fourthSeparator;
        int separator;
        if (mode == 2 || mode == 3)
        {
            try
            {
                // The header is "[)>", RS, "01", GS, which is seven characters. The postal code
                // starts at index 9, after two more characters, and runs up to the second GS.
                // Country and service are the three characters after the second and third GS. The
                // message keeps the first nine characters plus everything after the fourth GS.
                if (data.StartsWith(GetMessageHeader()))
                {
                    firstSeparator = data.IndexOf('\u001D');
                    secondSeparator = data.IndexOf('\u001D', firstSeparator + 1);
                    thirdSeparator = data.IndexOf('\u001D', secondSeparator + 1);
                    fourthSeparator = data.IndexOf('\u001D', thirdSeparator + 1);
                    postalCode = data.Substring(9, secondSeparator - 9);
                    country = int.Parse(data.Substring(secondSeparator + 1, 3));
                    service = int.Parse(data.Substring(thirdSeparator + 1, 3));
                    message = data.Substring(0, 9) + data.Substring(fourthSeparator + 1);
                }
                else
                {
                    // Without the header the layout is fixed. The postal code runs up to the first
                    // GS, country is the next three characters, one character is skipped, service
                    // is the next three, one more is skipped, then the message follows. For
                    // example, "12345" GS "123" GS "045" GS "TEXT" gives country 123, service 45
                    // and message TEXT.
                    separator = data.IndexOf('\u001D');
                    postalCode = data.Substring(0, separator);
                    country = int.Parse(data.Substring(separator + 1, 3));
                    service = int.Parse(data.Substring(separator + 5, 3));
                    message = data.Substring(separator + 9);
                }

                if (mode == 2)
                {
                    EncodeNumericPrimary(postalCode, country, service);
                }
                else
                {
                    EncodeAlphanumericPrimary(postalCode, country, service);
                }
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }

        if (mode == 4 || mode == 5 || mode == 6)
        {
            // The mode number goes into word 0. When appended, words 1 and 2 get 33 and the
            // structured-append word, and the whole text becomes the message.
            codewords[0] = mode;
            message = data;
            if (isAppended)
            {
                codewords[1] = 33;
                codewords[2] = GetStructuredAppendChar();
            }
        }

        // Code page 28591 (ISO-8859-1) yields one byte per character for the byte-level code-set
        // lookups.
        Encoding latin1 = Encoding.GetEncoding(28591);
        EncodeSecondary(latin1.GetBytes(message));
        // The primary check words are computed only after EncodeSecondary, because in modes 4 to 6
        // words 1–9 hold message symbols that they must cover.
        ComputePrimaryErrorCorrection();
        int errorCorrectionCount;
        // Mode 5 uses 56 secondary check words and 68 data words, the other modes 40 and 84;
        // either way the total is 124, filling positions 20 to 143.
        if (mode == 5)
        {
            errorCorrectionCount = 56;
        }
        else
        {
            errorCorrectionCount = 40;
        }

        ComputeSecondaryErrorCorrection(errorCorrectionCount);
    }

    private void EncodeNumericPrimary(string postalCode, int country, int service)
    {
        string bits;
        int index;
        string[] parts = new string[5];
        // Packs service (10 bits), country (10 bits), postal length (6 bits), postal value (30
        // bits, enough for nine digits) and 0010, 60 bits in all. The 6-bit chunks are stored in
        // reverse: the first chunk goes to word 9 and the last to word 0, whose low four bits are
        // therefore 0010, mode 2.
        parts[0] = ToBinaryString(service, 10);
        parts[1] = ToBinaryString(country, 10);
        parts[2] = ToBinaryString(postalCode.Length, 6);
        parts[3] = ToBinaryString(int.Parse(postalCode), 30);
        parts[4] = "0010";
        bits = string.Concat(parts);
        for (index = 0; index < 10; index++)
        {
            codewords[9 - index] = BinaryToInt(bits.Substring(index * 6, 6));
        }
    }

    private void EncodeAlphanumericPrimary(string postalCode, int country, int service)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ToBinaryString(service, 10));
        builder.Append(ToBinaryString(country, 10));
        int index;
        int position;
        // The postal code is upper-cased and padded with spaces to six characters; characters
        // after the sixth are ignored.
        string padded = postalCode.ToUpper().PadRight(6, ' ');
        for (index = 0; index < 6; index++)
        {
            // Letters map to 1–26 (A is 1), digits keep their ASCII codes 48–57, and anything
            // else, including the padding, maps to 32, so "AB1" gives 1, 2, 49, 32, 32, 32.
            if (UnitConversion.IsUpperAsciiLetter(padded[index]))
            {
                builder.Append(ToBinaryString((byte)padded[index] - 64, 6));
            }
            else if (UnitConversion.IsDigit(padded[index]))
            {
                builder.Append(ToBinaryString((byte)padded[index], 6));
            }
            else
            {
                builder.Append(ToBinaryString(32, 6));
            }
        }

        // Uses the same 60-bit layout and reversed storage as EncodeNumericPrimary, so word 0 ends
        // in 0011, mode 3.
        builder.Append("0011");
        string bits = builder.ToString();
        for (position = 0; position < 10; position++)
        {
            codewords[9 - position] = BinaryToInt(bits.Substring(position * 6, 6));
        }
    }

    private void ComputePrimaryErrorCorrection()
    {
        int[] primary = new int[20];
        // Only the ten primary data words are fed to the encoder; its ten check words are read
        // back from index 10 into positions 10–19.
        Array.Copy(codewords, primary, 10);
        int[] buffer = new int[primary.Length + 1];
        Array.Copy(primary, buffer, 10);
        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitTables(67);
        encoder.BuildGenerator(10, 1);
        encoder.ComputeCheckWords(ref buffer, 10);
        Array.Copy(buffer, 10, codewords, 10, 10);
    }

    private void ComputeSecondaryErrorCorrection(int errorCorrectionCount)
    {
        int index;
        int dataCount = 68;
        if (errorCorrectionCount == 40)
        {
            dataCount = 84;
        }

        int position;
        int[] oddWords = new int[dataCount / 2];
        int[] evenWords = new int[dataCount / 2];
        // Splits the secondary data by parity: words at 20, 22, 24… go to oddWords and 21, 23, 25…
        // to evenWords. Each half gets 42 words (with 40 check words) or 34 (with 56).
        for (index = 0; index < dataCount; index++)
        {
            if (index % 2 == 0)
            {
                oddWords[index / 2] = codewords[index + 20];
            }
            else
            {
                evenWords[(index - 1) / 2] = codewords[index + 20];
            }
        }

        ReedSolomonEncoder encoder;
        // Each buffer holds its data, half of the check words and one extra slot; the loop below
        // reads the check words right after the data.
        int[] oddBuffer = new int[oddWords.Length + errorCorrectionCount / 2 + 1];
        Array.Copy(oddWords, oddBuffer, oddWords.Length);
        int[] evenBuffer = new int[evenWords.Length + errorCorrectionCount / 2 + 1];
        Array.Copy(evenWords, evenBuffer, evenWords.Length);
        encoder = new ReedSolomonEncoder();
        encoder.InitTables(67);
        encoder.BuildGenerator(errorCorrectionCount / 2, 1);
        encoder.ComputeCheckWords(ref oddBuffer, dataCount / 2);
        encoder.ComputeCheckWords(ref evenBuffer, dataCount / 2);

        // Re-interleaves the two streams from position 20, so word 20+2k comes from oddBuffer[k]
        // and word 21+2k from evenBuffer[k], 124 words in all.
        position = 20;
        for (index = 0; index < (dataCount + errorCorrectionCount) / 2; index++)
        {
            codewords[position] = oddBuffer[index];
            position++;
            codewords[position] = evenBuffer[index];
            position++;
        }
    }

    private string GetMessageHeader()
    {
        object[] parts = new object[4];
        // Seven characters: "[)>", record separator U+001E, "01", group separator U+001D.
        parts[0] = "[)>";
        parts[1] = '\u001E';
        parts[2] = "01";
        parts[3] = '\u001D';
        return string.Concat(parts);
    }

    private string ToBinaryString(int value)
    {
        // A length of 0 means no padding.
        return ToBinaryString(value, 0);
    }

    private string ToBinaryString(int value, int length)
    {
        string bits = Convert.ToString(value, 2);
        // PadLeft only widens, so a value needing more bits than length comes back longer.
        return bits.PadLeft(length, '0');
    }

    private int BinaryToInt(string bits)
    {
        return Convert.ToInt32(bits, 2);
    }

    private byte BinaryToByte(string bits)
    {
        return Convert.ToByte(bits, 2);
    }

    private int FindCodeSet(int value)
    {
        // Scans row by row, testing sets 1 to 5 within each row. A byte held by several sets
        // therefore gets the set of the earliest row containing it, which is not necessarily the
        // lowest set number; the result is -1 if no set holds it.
        for (int count = codeSets.GetLength(0), row = 0; row < count; row++)
        {
            if (codeSets[row, 1] == value)
            {
                return 1;
            }
            if (codeSets[row, 2] == value)
            {
                return 2;
            }
            if (codeSets[row, 3] == value)
            {
                return 3;
            }
            if (codeSets[row, 4] == value)
            {
                return 4;
            }
            if (codeSets[row, 5] == value)
            {
                return 5;
            }
        }
        return -1;
    }

    private int LookupSymbol(int value, int codeSet)
    {
        // Returns column 0 of the first row whose codeSet column holds the byte, or -1 when that
        // set lacks it.
        for (int count = codeSets.GetLength(0), row = 0; row < count; row++)
        {
            if (codeSets[row, codeSet] == value)
            {
                return codeSets[row, 0];
            }
        }
        return -1;
    }

    /// <summary>
    /// Turns the message bytes into 6-bit symbols, starting in code set 1 and switching sets as
    /// needed. It then checks the count against the mode's capacity and copies the symbols into
    /// codewords.
    /// </summary>
    private void EncodeSecondary(byte[] data)
    {
        int index;
        ArrayList symbols;
        int targetSet;
        bool shifted;
        int current;
        int codeSet = 1;
        targetSet = -1;
        current = 0;
        int[] encoded;
        int reserved;
        int length;
        int symbol = 0;
        symbols = new ArrayList();
        int digitCount = 0;
        shifted = false;
        length = data.Length;
        index = 0;
        while (index < length)
        {
            digitCount = CountDigits(data, index);
            // A run of nine or more ASCII digits becomes symbol 31 plus five words holding the
            // 9-digit value; shorter digit runs are encoded one digit at a time from set 1.
            if (digitCount >= 9)
            {
                symbols.Add(31);
                AppendNumericBlock(ref symbols, data, index);
                index += 9;
            }
            else
            {
                current = data[index];
                // A digit met while another set is current makes set 1 the target.
                if (digitCount > 0)
                {
                    if (codeSet == 1)
                    {
                        symbols.Add(LookupSymbol(current, codeSet));
                        index++;
                        continue;
                    }
                    targetSet = 1;
                }
                else
                {
                    // A byte held by the current set is emitted without a switch; otherwise
                    // FindCodeSet picks the target.
                    symbol = LookupSymbol(current, codeSet);
                    if (symbol > -1)
                    {
                        symbols.Add(symbol);
                        index++;
                        continue;
                    }
                    targetSet = FindCodeSet(current);
                }

                symbol = LookupSymbol(current, targetSet);
                if (codeSet == targetSet)
                {
                    symbols.Add(symbol);
                }
                else
                {
                    switch (codeSet)
                    {
                        case 1:
                            switch (targetSet)
                            {
                                case 2:
                                    // From set 1 to set 2, latch 63 is used only when the next
                                    // byte is in set 2 and not in set 1; otherwise 59 shifts for
                                    // this one character. For example, two bytes found only in set
                                    // 2 give 63 followed by both symbols.
                                    if (index + 1 < length && LookupSymbol(data[index + 1], 2) > -1 && LookupSymbol(data[index + 1], 1) == -1)
                                    {
                                        codeSet = targetSet;
                                        symbols.Add(63);
                                    }
                                    else
                                    {
                                        symbols.Add(59);
                                        shifted = true;
                                    }
                                    break;
                                case 3:
                                    // Sets 3, 4 and 5 are reached only by a one-character shift,
                                    // 60, 61 or 62, from whichever set is current.
                                    symbols.Add(60);
                                    shifted = true;
                                    break;
                                case 4:
                                    symbols.Add(61);
                                    shifted = true;
                                    break;
                                case 5:
                                    symbols.Add(62);
                                    shifted = true;
                                    break;
                            }
                            break;
                        case 2:
                            switch (targetSet)
                            {
                                case 1:
                                    // From set 2 back to set 1 there are four cases. If the next
                                    // three bytes are in set 1, latch 63 is used. If only the next
                                    // two are, 57 is followed by three set-1 symbols, this byte
                                    // and the next two. If only the next one is, 56 is followed by
                                    // two symbols. Otherwise 59 shifts.
                                    if (index + 1 < length && LookupSymbol(data[index + 1], 1) > -1 && index + 2 < length && LookupSymbol(data[index + 2], 1) > -1 && index + 3 < length && LookupSymbol(data[index + 3], 1) > -1)
                                    {
                                        codeSet = targetSet;
                                        symbols.Add(63);
                                    }
                                    else
                                    {
                                        if (index + 1 < length && LookupSymbol(data[index + 1], 1) > -1 && index + 2 < length && LookupSymbol(data[index + 2], 1) > -1)
                                        {
                                            symbols.Add(57);
                                            symbols.Add(LookupSymbol(current, targetSet));
                                            // index moves past each byte emitted here, so continue
                                            // skips the index++ at the end of the loop.
                                            index++;
                                            current = data[index];
                                            symbols.Add(LookupSymbol(current, targetSet));
                                            index++;
                                            current = data[index];
                                            symbols.Add(LookupSymbol(current, targetSet));
                                            index++;
                                            continue;
                                        }
                                        if (index + 1 < length && LookupSymbol(data[index + 1], 1) > -1)
                                        {
                                            symbols.Add(56);
                                            symbols.Add(LookupSymbol(current, targetSet));
                                            index++;
                                            current = data[index];
                                            symbols.Add(LookupSymbol(current, targetSet));
                                            index++;
                                            continue;
                                        }
                                        symbols.Add(59);
                                        shifted = true;
                                    }
                                    break;
                                case 3:
                                    symbols.Add(60);
                                    shifted = true;
                                    break;
                                case 4:
                                    symbols.Add(61);
                                    shifted = true;
                                    break;
                                case 5:
                                    symbols.Add(62);
                                    shifted = true;
                                    break;
                            }
                            break;
                        case 3:
                            switch (targetSet)
                            {
                                case 1:
                                    // From sets 3, 4 and 5, set 1 is latched with 58 and set 2
                                    // with 63.
                                    codeSet = targetSet;
                                    symbols.Add(58);
                                    break;
                                case 2:
                                    codeSet = targetSet;
                                    symbols.Add(63);
                                    break;
                                case 4:
                                    symbols.Add(61);
                                    shifted = true;
                                    break;
                                case 5:
                                    symbols.Add(62);
                                    shifted = true;
                                    break;
                            }
                            break;
                        case 4:
                            switch (targetSet)
                            {
                                case 1:
                                    codeSet = targetSet;
                                    symbols.Add(58);
                                    break;
                                case 2:
                                    codeSet = targetSet;
                                    symbols.Add(63);
                                    break;
                                case 3:
                                    symbols.Add(60);
                                    shifted = true;
                                    break;
                                case 5:
                                    symbols.Add(62);
                                    shifted = true;
                                    break;
                            }
                            break;
                        case 5:
                            switch (targetSet)
                            {
                                case 1:
                                    codeSet = targetSet;
                                    symbols.Add(58);
                                    break;
                                case 2:
                                    codeSet = targetSet;
                                    symbols.Add(63);
                                    break;
                                case 3:
                                    symbols.Add(60);
                                    shifted = true;
                                    break;
                                case 4:
                                    symbols.Add(61);
                                    shifted = true;
                                    break;
                            }
                            break;
                    }

                    // After a shift the byte is taken from the target set and the current set is
                    // kept; after a latch codeSet already equals the target.
                    if (shifted)
                    {
                        symbols.Add(LookupSymbol(current, targetSet));
                        shifted = false;
                    }
                    else
                    {
                        symbols.Add(LookupSymbol(current, codeSet));
                    }
                }
                index++;
            }
        }

        encoded = (int[])symbols.ToArray(typeof(int));
        // When appended, two words are reserved for the structured-append pair. The limits are 84
        // in modes 2 and 3, 93 in modes 4 and 6 (nine primary slots plus 84), and 77 otherwise
        // (nine plus 68 in mode 5).
        reserved = isAppended ? 2 : 0;
        if (mode == 2 || mode == 3)
        {
            if (encoded.Length + reserved > 84)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
        }
        else if (mode == 4 || mode == 6)
        {
            if (encoded.Length + reserved > 93)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
        }
        else if (encoded.Length + reserved > 77)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }

        if (mode == 2 || mode == 3)
        {
            if (isAppended)
            {
                // In modes 2 and 3 the append pair opens the secondary block at 20 and 21, and the
                // message starts at 22.
                codewords[20] = 33;
                codewords[21] = GetStructuredAppendChar();
            }
            Array.Copy(encoded, 0, codewords, 20 + reserved, encoded.Length);
        }
        if (mode == 4 || mode == 6 || mode == 5)
        {
            // In modes 4-6 the first 9 - reserved symbols fill primary positions after the mode
            // word, and the rest continue at position 20.
            if (encoded.Length < 9 - reserved)
            {
                // With append on and 12 symbols, 7 fill words 3–9 and the remaining 5 go to 20–24.
                Array.Copy(encoded, 0, codewords, 1 + reserved, encoded.Length);
            }
            else
            {
                Array.Copy(encoded, 0, codewords, 1 + reserved, 9 - reserved);
            }
            if (encoded.Length > 9 - reserved)
            {
                Array.Copy(encoded, 9 - reserved, codewords, 20, encoded.Length - 9 + reserved);
            }
        }
    }

    private int CountDigits(byte[] data, int start)
    {
        // Returns the length of the run of ASCII digits (48–57) beginning at start, or 0 when
        // start is past the end.
        int length = data.Length;
        if (start >= length)
        {
            return 0;
        }
        int count = 0;
        for (int index = start; index < length; index++)
        {
            if (data[index] < 48 || data[index] > 57)
            {
                break;
            }
            count++;
        }
        return count;
    }

    private void AppendNumericBlock(ref ArrayList symbols, byte[] data, int start)
    {
        StringBuilder digits = new StringBuilder();
        // Expects nine digits at start; 123456789 becomes a 30-bit value split into 7, 22, 60, 52
        // and 21.
        for (int index = start; index < start + 9; index++)
        {
            digits.Append((data[index] - 48).ToString());
        }

        string bits = ToBinaryString(int.Parse(digits.ToString()), 30);
        for (int part = 0; part < 5; part++)
        {
            symbols.Add(BinaryToInt(bits.Substring(part * 6, 6)));
        }
    }

    private string ParseEscapes(string text)
    {
        StringBuilder builder = new StringBuilder();
        int index = 0;
        int length = text.Length;
        int value = 0;
        while (index < length)
        {
            // A ~ followed by three digits becomes the character with that decimal code, so ~029
            // gives the group separator U+001D; any other ~ is kept as it is.
            if (text[index] == '~' && index + 1 < length && UnitConversion.IsDigit(text[index + 1]) && index + 2 < length && UnitConversion.IsDigit(text[index + 2]) && index + 3 < length && UnitConversion.IsDigit(text[index + 3]))
            {
                value = int.Parse(text.Substring(index + 1, 3));
                builder.Append((char)value);
                index += 4;
            }
            else
            {
                builder.Append(text[index]);
                index++;
            }
        }
        return builder.ToString();
    }

    private int GetStructuredAppendChar()
    {
        // Packs serviceClass-1 into the high three bits and secondaryLevel-1 into the low three,
        // so 2 and 3 give 001 010, which is 10.
        return BinaryToInt(ToBinaryString(serviceClass - 1, 3) + ToBinaryString(secondaryLevel - 1, 3));
    }
}
