/*
 * Builds a MaxiCode symbol as 33 rows of 30 rectangles, with alternate rows shifted by half a
 * module. ResetShapes validates the content, then DrawModules calls EncodeData to refill the
 * 144-entry codewords array. Modes 2 and 3 pack postal code, country and service class into
 * codewords 0 to 9, and modes 4 to 6 put the mode and the start of the message there.
 * EncodeMessage maps the message bytes onto five code sets, and primary and secondary check
 * codewords from ReedSolomonEncoder complete the array. DrawModules then turns the 864 bits into
 * modules through moduleMap. The codewords, structuredAppend and columns fields are rewritten on
 * every draw, so they hold only the latest symbol's state.
 */
using System;
using System.Text;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// This class implements the MaxiCode
/// Supports all MaxiCode modes
/// </summary>
internal sealed class MicroPdf417Barcode : BarcodeBase
{

    /// <summary>
    /// Pattern that ResetShapes checks the content against before any encoding. Its text is read
    /// from ResourceStrings once, when the type is initialised.
    /// </summary>
    private static string dataPattern = ResourceStrings.GetString(-1988585055);

    /// <summary>
    /// Lookup table for EncodeMessage. Column 0 holds a codeword value, and columns 1 to 5 hold the
    /// byte that value stands for in code sets 1 to 5, so one row can map a value to up to five
    /// characters.
    /// </summary>
    private static readonly int[,] codewordSets;

    //module map: bit index of each module, -1 for always dark
    private int[,] moduleMap = new int[33, 30];

    //codewords
    private int[] codewords = new int[144];

    /// <summary>
    /// The MaxiCode mode (2 to 6), given to the constructor.
    /// </summary>
    private int mode;

    /// <summary>
    /// The mode is stored unchecked; EncodeData builds a message only for modes 2 to 6.
    /// </summary>
    public MicroPdf417Barcode(int mode)
    {
        this.mode = mode;
    }

    #region Maxicode Mode Constants

    //Standard symbol with Structured Carrier Message that has a 
    //numeric Postal Code data (up to 9 digits).
    private const int ModeNumericPostal = 2;

    //Standard symbol with Structured Carrier Message that has 
    //an alphanumeric Postal Code data (up to 6 characters).
    private const int ModeAlphanumericPostal = 3;

    //Standard symbol with a Standard Error Correction(Sec).
    private const int ModeStandard = 4;

    //Full ECC symbol.
    private const int ModeFullEcc = 5;

    //Reader Programming
    private const int ModeReaderProgramming = 6;
    #endregion

    /// <summary>
    /// When true, which is the default, EncodeData first turns each ~ddd escape into one character,
    /// so the GS separator can be typed as ~029.
    /// </summary>
    private bool decodeEscapes = true;
    public bool GetDecodeEscapes()
    {
        return decodeEscapes;
    }
    public void SetDecodeEscapes(bool value)
    {
        this.decodeEscapes = value;
    }

    private int columns;
    public int GetColumns()
    {
        return columns;
    }
    public void SetColumns(int value)
    {
        // Out-of-range values are not rejected: anything outside 1 to 8 becomes 1. EncodeData
        // later lowers columns to rows whenever columns is larger.
        if ((value < 1 || value > 8))
        {
            this.columns = 1;
        }
        else
        {
            this.columns = value;
        }
    }

    private int rows;
    public int GetRows()
    {
        return rows;
    }
    public void SetRows(int value)
    {
        // Uses the same clamping as SetColumns. A rows value above 1 turns on structured append in
        // EncodeData, which adds two codewords before the message.
        if ((value < 1 || value > 8))
        {
            this.rows = 1;
        }
        else
        {
            this.rows = value;
        }
    }

    /// <summary>
    /// Recomputed by EncodeData from rows on every encode, before EncodeMessage reads it to reserve
    /// the two structured-append codewords.
    /// </summary>
    private bool structuredAppend;

    /// <summary>
    /// Always returns true, because validation happens in ResetShapes, which throws
    /// BarcodeException for empty or non-matching content.
    /// </summary>
    public override bool IsDataValid()
    {
        return true;
    }

    internal override void ResetShapes()
    {
        // The checks run before base.ResetShapes and DrawModules, so bad content throws before any
        // drawing.
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!BarcodeBase.IsMatchPattern(GetContent(), dataPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetShapes();

        DrawModules();
    }


    /// <summary> Draw MaxiCode</summary>
    protected void DrawModules()
    {

        // EncodeData must run first, since it rebuilds all 144 codewords that the bit string below
        // is made from.
        this.EncodeData();

        double x;
        double y;

        int i;
        System.Text.StringBuilder bits = new System.Text.StringBuilder();
        // Each codeword gives 6 characters, most significant bit first, so the 144 codewords yield
        // an 864-character string of '0' and '1'.
        for (i = 0; i < 144; i++)
            bits.Append(ToBinary(this.codewords[i], 6));

        int row, col;

        x = 0.0;
        y = 0.0;

        // Rows are placed closer together than the module height, so the half-shifted rows
        // overlap. The step is 0.0401574803 - 0.01732283465 × sin 30° = 0.0401574803 -
        // 0.0086614173 ≈ 0.0314960630.
        double rowStep = 0.0401574803 - 0.01732283465 * Math.Sin(30 * Math.PI / 180);
        int index = 0;

        for (row = 0; row < 33; row++)
        {
            for (col = 0; col < 30; col++)
            {
                // moduleMap gives three kinds of value per cell. -1 means always filled, and n > 0
                // fills the cell when bit n of the string is '1' (1-based, hence bits[index - 1]).
                // 0 passes false.
                index = this.moduleMap[row, col];
                AddRectangleFilled(x, y, 0.0346456693, 0.0401574803, (index == -1 || (index > 0 && bits[index - 1] == '1')));
                // x grows by one module width per cell and is reset only after the row ends.
                x = x + 0.0346456693;
            }

            // After an even row, x restarts at half a module width (0.01732283465 is half of
            // 0.0346456693); after an odd row it restarts at 0. As a result rows 1, 3, 5 and so on
            // are shifted right by half a module.
            if ((row % 2) != 0)
                x = 0;
            else
                x = 0.01732283465;

            y = y + rowStep;
        }

    }

    //build the codewords, including the primary and secondary messages
    private void EncodeData()
    {
        // Clearing is needed because the array is reused across draws and not every position is
        // written in every case. For example, codewords 1 and 2 are set only with structured
        // append, and short messages leave positions untouched.
        Array.Clear(this.codewords, 0, this.codewords.Length);
        string data = this.GetContent();
        if (this.decodeEscapes == true)
        {
            data = this.ReplaceEscapes(this.GetContent());
        }

        // Structured append is inferred from rows: any value above 1 turns it on. columns is then
        // capped at rows, which changes the stored property; columns 5 with rows 3 leaves columns
        // 3.
        this.structuredAppend = (rows > 1);

        if (columns > rows)
        {
            columns = rows;
        }

        string message = null;

        // Modes 2 and 3 read a structured carrier message split by GS (U+001D) characters. A
        // missing separator, a short field or a non-numeric value throws inside the try, and the
        // catch reports it as CODE_NOT_VALID. The catch also covers exceptions from the postal
        // encoders.
        if (mode == ModeNumericPostal || mode == ModeAlphanumericPostal)
        {
            int thirdSeparator;
            int fourthSeparator;
            string postalCode = null;
            int country;
            int serviceClass;
            try
            {
                // With the header, the postal code runs from index 9 to the second GS and the
                // country is the 3 characters after that GS. The service class is the 3 characters
                // after the third GS. The message is the first 9 characters followed by everything
                // after the fourth GS.
                if (data.StartsWith(GetHeader()))
                {
                    int ctr1;
                    int ctr2;
                    ctr1 = data.IndexOf('\u001D');
                    ctr2 = data.IndexOf('\u001D', ctr1 + 1);
                    thirdSeparator = data.IndexOf('\u001D', ctr2 + 1);
                    fourthSeparator = data.IndexOf('\u001D', thirdSeparator + 1);

                    postalCode = data.Substring(9, ctr2 - 9);
                    country = int.Parse(data.Substring(ctr2 + 1, 3));
                    serviceClass = int.Parse((data.Substring(thirdSeparator + 1, 3)));

                    message = data.Substring(0, 9) + data.Substring(fourthSeparator + 1);
                }
                else
                {
                    // Without the header, every field is at a fixed offset from the first GS. For
                    // example, "12345<GS>123<GS>045<GS>hello" gives ctr 5, postal code "12345",
                    // country 123 from index 6, service class 45 from index 10 and message "hello"
                    // from index 14.
                    int ctr = data.IndexOf('\u001D');
                    postalCode = data.Substring(0, ctr);
                    country = int.Parse(data.Substring(ctr + 1, 3));
                    serviceClass = int.Parse((data.Substring(ctr + 5, 3)));

                    message = data.Substring(ctr + 9);
                }

                if (mode == ModeNumericPostal)
                {
                    EncodeNumericPostalCode(postalCode, country, serviceClass);
                }
                else
                {
                    EncodeAlphanumericPostalCode(postalCode, country, serviceClass);
                }

            }
            catch
            {
                //PMSG is wrong
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }

        // Modes 4 to 6 carry the mode itself in codeword 0 and the data as the message. With
        // structured append, codewords 1 and 2 hold 33 and the packed column/row value, and
        // EncodeMessage then starts writing after them.
        if (mode == ModeStandard || mode == ModeFullEcc || mode == ModeReaderProgramming)
        {
            codewords[0] = mode;//Mode
            message = data;//SMSG

            //Structured append
            if (structuredAppend == true)
            {
                codewords[1] = 33;
                codewords[2] = GetStructuredAppend();
            }

        }

        // Code page 28591 is ISO-8859-1, so each character becomes one byte that EncodeMessage
        // looks up in codewordSets.
        System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(28591);
        // The message must be placed before the check codewords are computed. Modes 4 to 6 put its
        // first codewords into positions 1 to 9, which the primary correction covers, and the rest
        // from 20 on, which the secondary correction covers.
        EncodeMessage(encoding.GetBytes(message));

        //do ECC
        AddPrimaryErrorCorrection();

        int k;
        // Mode 5 uses 56 secondary check codewords and 68 data codewords; the other modes use 40
        // and 84. Both pairs add up to 124, which fills positions 20 to 143.
        if (mode == ModeFullEcc)
        {
            //depends on what ECC format we use S or T
            k = 56;
        }
        else
        {
            k = 40;
        }
        AddSecondaryErrorCorrection(k);
    }

    //handle SCM (mode 2)
    private void EncodeNumericPostalCode(string postalCode, int countryCode, int serviceClass)
    {
        // Packs 10 bits of service class, 10 of country, 6 of postal-code length and 30 of postal
        // value, 56 bits in all, then appends the resource string; the loop needs at least 60
        // bits. They are written 6 at a time into codewords 9 down to 0, so the first 6 bits land
        // in codeword 9. ToBinary never truncates, so a country or class of 1024 or more, or a
        // postal value of 2^30 or more, lengthens its field and shifts every later bit.
        string bits = ToBinary(serviceClass, 10) + ToBinary(countryCode, 10) + ToBinary(postalCode.Length, 6) + ToBinary(int.Parse(postalCode), 30) + ResourceStrings.GetString(-1988583358);
        int n;
        for (n = 0; n < 10; n++)
        {
            codewords[9 - n] = FromBinary(bits.Substring(n * 6, 6));
        }
    }

    private void EncodeAlphanumericPostalCode(string postalCode, int countryCode, int serviceClass)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(ToBinary(serviceClass, 10));
        sb.Append(ToBinary(countryCode, 10));

        int n;
        // Only the first 6 characters are used: shorter codes are padded with spaces, and longer
        // ones are not cut but the loop stops at index 5. Each character becomes 6 bits. A to Z
        // map to 1 to 26 ('C' = 67 - 64 = 3), digits to their character code 48 to 57, and
        // anything else, including the padding spaces, to 32.
        string padded = postalCode.ToUpper().PadRight(6, ' ');

        for (n = 0; n < 6; n++)
        {
            if (BarcodeHelpers.IsUpperAlpha(padded[n]))
            {
                sb.Append(ToBinary((byte)(padded[n]) - 0x40, 6));
            }
            else if (BarcodeHelpers.IsDigit(padded[n]))
            {
                sb.Append(ToBinary(padded[n], 6));
            }
            else //padding
            {
                sb.Append(ToBinary(32, 6));
            }
        }

        // As in the numeric case, the 56 field bits plus this resource string must give at least
        // 60 bits, which fill codewords 9 down to 0.
        sb.Append(ResourceStrings.GetString(-1988583351));

        string bits = sb.ToString();

        int i;
        for (i = 0; i < 10; i++)
        {
            codewords[9 - i] = FromBinary(bits.Substring(i * 6, 6));
        }

    }

    private void AddPrimaryErrorCorrection()
    {
        // Codewords 0 to 9 are the primary data. Their 10 check codewords come back in
        // block[10..19] and are copied to codewords 10 to 19.
        int[] primary = new int[10 + 10];
        Array.Copy(codewords, primary, 10);

        int[] block = new int[primary.Length + 1];
        Array.Copy(primary, block, 10);//only the PMSG

        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitField(67);
        encoder.BuildGenerator(10, 1);

        //encode now
        encoder.ComputeRemainder(ref block, 10);//put result in last 10 bytes  
        Array.Copy(block, 10, codewords, 10, 10);
    }

    private void AddSecondaryErrorCorrection(int eccCount)
    {
        int i;
        // The data count is 124 secondary positions minus the check codewords. That gives 84 for
        // eccCount 40 and 68 otherwise, which is mode 5's 56.
        int dataCount = 68;
        if (eccCount == 40)
        {
            dataCount = 84;
        }

        int[] even = new int[dataCount / 2];
        int[] odd = new int[dataCount / 2];

        // Secondary codewords are split by position: 20, 22, 24 and so on go to even, and 21, 23,
        // 25 and so on go to odd. Each half is then protected separately with eccCount / 2 check
        // codewords.
        for (i = 0; i < dataCount; i++)
        {
            if (i % 2 == 0)
                even[i / 2] = codewords[i + 20];
            else
                odd[(i - 1) / 2] = codewords[i + 20];
        }

        int[] evenBlock = new int[even.Length + eccCount / 2 + 1];
        Array.Copy(even, evenBlock, even.Length);

        int[] oddBlock = new int[odd.Length + eccCount / 2 + 1];
        Array.Copy(odd, oddBlock, odd.Length);

        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitField(67);
        encoder.BuildGenerator(eccCount / 2, 1);

        //encode now
        encoder.ComputeRemainder(ref evenBlock, dataCount / 2);
        encoder.ComputeRemainder(ref oddBlock, dataCount / 2);

        //reposition codewords
        int v = 20;
        // Reads each block's first (dataCount + eccCount) / 2 entries, data then check words, and
        // interleaves them back into positions 20 to 143. That is 62 pairs for either mode, since
        // (84 + 40) / 2 = (68 + 56) / 2 = 62.
        for (i = 0; i < (dataCount + eccCount) / 2; i++)
        {
            codewords[v] = evenBlock[i];
            v++;
            codewords[v] = oddBlock[i];
            v++;
        }
    }

    /// <summary>
    /// Prefix that EncodeData looks for at the start of mode 2 and mode 3 data; its text comes from
    /// ResourceStrings.
    /// </summary>
    private string GetHeader()
    {
        return ResourceStrings.GetString(-1988583340);
    }

    private string ToBinary(int value)
    {
        return this.ToBinary(value, 0);
    }

    /// <summary>
    /// Writes value in base 2, left-padded with zeros to length. PadLeft never truncates, so a
    /// value needing more bits gives a longer string; ToBinary(5, 6) is "000101".
    /// </summary>
    private string ToBinary(int value, int length)
    {

        return Convert.ToString(value, 2).PadLeft(length, '0');
    }

    /// <summary>
    /// Parses a string of '0' and '1' in base 2, so FromBinary("000101") is 5.
    /// </summary>
    private int FromBinary(string bits)
    {
        return Convert.ToInt32(bits, 2);
    }

    private byte FromBinaryToByte(string bits)
    {
        return Convert.ToByte(bits, 2);
    }

    /// <summary> returns codeword mode or -1 if cant be encoded </summary>
    /// <param name="item">character</param>
    /// <returns>codeword mode</returns>
    private int GetCodewordSet(int item)
    {
        // Searches row by row, and within a row checks sets 1 to 5 in order. The first row holding
        // the byte therefore decides the set, and -1 means no set contains it.
        int n, m;
        for (m = codewordSets.GetLength(0), n = 0; n < m; n++)
        {
            if (codewordSets[n, 1] == item) { return 1; }
            if (codewordSets[n, 2] == item) { return 2; }
            if (codewordSets[n, 3] == item) { return 3; }
            if (codewordSets[n, 4] == item) { return 4; }
            if (codewordSets[n, 5] == item) { return 5; }
        }

        return -1;
    }

    /// <summary>Return codeword value from Codewordsets Index</summary>
    /// <param name="item">character</param>
    /// <param name="mode">codeword mode</param>
    /// <returns>codeword value otherwise -1</returns>
    private int GetCodewordValue(int item, int mode)
    {
        // Returns column 0 of the first row whose column for the given set equals item. Here mode
        // is a set number from 1 to 5, not the symbol mode.
        int n, m;
        for (m = codewordSets.GetLength(0), n = 0; n < m; n++)
        {
            if (codewordSets[n, mode] == item) { return codewordSets[n, 0]; }
        }

        return -1;
    }

    /// <summary>
    /// Turns the message bytes into a list of codewords, starting in set 1, then checks the count
    /// against the mode's capacity and copies the list into codewords. A run of 9 or more digits
    /// always becomes 31 plus five codewords, whatever the current set. Other bytes stay in the
    /// current set when they can; otherwise a latch, which changes the set, or a one-byte shift is
    /// emitted first.
    /// </summary>
    private void EncodeMessage(byte[] data)
    {
        int i;
        ArrayList list;
        int targetSet;
        bool shift;
        targetSet = -1;
        int item = 0;
        int m;
        int currentSet = 1;
        int[] result;

        int value = 0;

        list = new ArrayList();
        int digits = 0;
        shift = false;
        m = data.Length;
        // i is advanced inside each branch by 1, 2, 3 or 9, depending on how many bytes that step
        // consumed.
        for (i = 0; i < m; )
        {
            digits = CountDigits(data, i);
            // For example, "1234567890" starts with 10 digits, so 31 and the five codewords for
            // 123456789 are added. The remaining '0' is then handled as a shorter digit run.
            if (digits >= 9)
            {
                list.Add(31);
                EncodeNineDigits(ref list, data, i);
                i = i + 9;
            }
            else
            {
                item = data[i];
                // A digit run shorter than 9 is written directly when the encoder is already in
                // set 1; from any other set it targets set 1.
                if (digits > 0)
                {
                    if (currentSet == 1)
                    {
                        list.Add(GetCodewordValue(item, currentSet));
                        i = i + 1;
                        continue;
                    }
                    else
                    {
                        targetSet = 1;
                    }
                }
                else
                {
                    // A non-digit byte found in the current set costs one codeword. Otherwise
                    // targetSet becomes the first set that holds the byte.
                    value = GetCodewordValue(item, currentSet);
                    if (value > -1)
                    {
                        list.Add(value);
                        i = i + 1;
                        continue;
                    }
                    else
                    {
                        targetSet = GetCodewordSet(item);
                    }
                }

                value = GetCodewordValue(item, targetSet);
                if (currentSet == targetSet)
                {
                    list.Add(value);
                }
                else
                {
                    // From set 1, code 63 latches to set 2 only when the next byte is also in set
                    // 2 but not in set 1; otherwise 59 shifts one byte. Codes 60, 61 and 62 shift
                    // one byte into sets 3, 4 and 5. Sets 3 to 5 latch to set 1 with 58 or to set
                    // 2 with 63.
                    switch (currentSet)
                    {
                        case 1:
                            switch (targetSet)
                            {
                                case 2:
                                    if ((i + 1 < m && GetCodewordValue(data[i + 1], 2) > -1) && GetCodewordValue(data[i + 1], 1) == -1)
                                    {
                                        currentSet = targetSet;
                                        list.Add(63);
                                    }
                                    else
                                    {
                                        list.Add(59);
                                        shift = true;
                                    }
                                    break;
                                case 3:
                                    list.Add(60);
                                    shift = true;
                                    break;
                                case 4:
                                    list.Add(61);
                                    shift = true;
                                    break;
                                case 5:
                                    list.Add(62);
                                    shift = true;
                                    break;
                            }
                            break;
                        case 2:
                            switch (targetSet)
                            {
                                case 1:
                                    // From set 2 to set 1, the look-ahead picks a form by how many
                                    // following bytes are in set 1. If the next three are, 63
                                    // latches; if only the next two are, 57 is followed by three
                                    // set-1 codewords. If only the next one is, 56 is followed by
                                    // two; otherwise 59 shifts this byte alone. The 57 and 56
                                    // branches advance i themselves and skip the shared step.
                                    if ((i + 1 < m && GetCodewordValue(data[i + 1], 1) > -1) && (i + 2 < m && GetCodewordValue(data[i + 2], 1) > -1) && (i + 3 < m && GetCodewordValue(data[i + 3], 1) > -1))
                                    {
                                        currentSet = targetSet;
                                        list.Add(63);
                                    }
                                    else if ((i + 1 < m && GetCodewordValue(data[i + 1], 1) > -1) && (i + 2 < m && GetCodewordValue(data[i + 2], 1) > -1))
                                    {
                                        list.Add(57);
                                        list.Add(GetCodewordValue(item, targetSet));
                                        i = i + 1;
                                        item = data[i];
                                        list.Add(GetCodewordValue(item, targetSet));
                                        i = i + 1;
                                        item = data[i];
                                        list.Add(GetCodewordValue(item, targetSet));
                                        i = i + 1;
                                        continue;
                                    }
                                    else if ((i + 1 < m && GetCodewordValue(data[i + 1], 1) > -1))
                                    {
                                        list.Add(56);
                                        list.Add(GetCodewordValue(item, targetSet));
                                        i = i + 1;
                                        item = data[i];
                                        list.Add(GetCodewordValue(item, targetSet));
                                        i = i + 1;
                                        continue;
                                    }
                                    else
                                    {
                                        list.Add(59);
                                        shift = true;
                                    }

                                    break;
                                case 3:
                                    list.Add(60);
                                    shift = true;
                                    break;
                                case 4:
                                    list.Add(61);
                                    shift = true;
                                    break;
                                case 5:
                                    list.Add(62);
                                    shift = true;
                                    break;
                            }
                            break;
                        case 3:
                            switch (targetSet)
                            {
                                case 1:
                                    currentSet = targetSet;
                                    list.Add(58);
                                    break;
                                case 2:
                                    currentSet = targetSet;
                                    list.Add(63);
                                    break;
                                case 4:
                                    list.Add(61);
                                    shift = true;
                                    break;
                                case 5:
                                    list.Add(62);
                                    shift = true;
                                    break;
                            }
                            break;
                        case 4:
                            switch (targetSet)
                            {
                                case 1:
                                    currentSet = targetSet;
                                    list.Add(58);
                                    break;
                                case 2:
                                    currentSet = targetSet;
                                    list.Add(63);
                                    break;
                                case 3:
                                    list.Add(60);
                                    shift = true;
                                    break;
                                case 5:
                                    list.Add(62);
                                    shift = true;
                                    break;
                            }
                            break;
                        case 5:
                            switch (targetSet)
                            {
                                case 1:
                                    currentSet = targetSet;
                                    list.Add(58);
                                    break;
                                case 2:
                                    currentSet = targetSet;
                                    list.Add(63);
                                    break;
                                case 3:
                                    list.Add(60);
                                    shift = true;
                                    break;
                                case 4:
                                    list.Add(61);
                                    shift = true;
                                    break;
                            }
                            break;
                    }

                    // A shift writes the byte's value in the target set and leaves currentSet
                    // unchanged. After a latch, currentSet already equals targetSet, so both paths
                    // emit the same value, but only the latch persists to later bytes.
                    if (shift)
                    {
                        //single shift
                        list.Add(GetCodewordValue(item, targetSet));
                        shift = false;
                    }
                    else
                    {
                        //change set
                        list.Add(GetCodewordValue(item, currentSet));
                    }
                }

                i = i + 1;
            }
        }

        result = (int[])list.ToArray(typeof(int));
        int extra;
        // Structured append adds two codewords, which count against the capacity checked below.
        if (structuredAppend == true)
        {
            //2 extra bytes for structured append
            extra = 2;
        }
        else
        {
            extra = 0;
        }

        // The limits follow from the data space. Modes 2 and 3 have the 84 secondary positions,
        // modes 4 and 6 have 9 primary plus 84 = 93, and the else branch, mode 5, has 9 plus 68 =
        // 77. For example, 92 list codewords in mode 4 with structured append make 94 and throw
        // DATA_OVERFLOW.
        if (mode == ModeNumericPostal || mode == ModeAlphanumericPostal)
        {
            if ((result.Length + extra) > 84)
            {
                //String is too long for Maxicode
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
        }

        else if (mode == ModeStandard || mode == ModeReaderProgramming)
        {
            if ((result.Length + extra) > 93)
            {
                //String is too long for Maxicode
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
        }

        else
        {
            if ((result.Length + extra) > 77)
            {
                //String is too long for Maxicode
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
        }


        // The postal modes have already filled codewords 0 to 9, so the message starts at 20,
        // after the two structured-append codewords when they are present.
        if (mode == ModeNumericPostal || mode == ModeAlphanumericPostal)
        {
            //Structured Append 
            if (structuredAppend == true)
            {
                codewords[20] = 33;
                codewords[21] = GetStructuredAppend();
            }

            Array.Copy(result, 0, codewords, 20 + extra, result.Length);
        }

        if (mode == ModeStandard || mode == ModeReaderProgramming || mode == ModeFullEcc)
        {
            // The first 9 - extra codewords go into the primary message after the mode codeword,
            // and the rest continue from codeword 20. With extra 2, 7 codewords fit in the
            // primary part.
            if (result.Length < 9 - extra)
            {
                Array.Copy(result, 0, codewords, 1 + extra, result.Length);
            }
            else
            {
                Array.Copy(result, 0, codewords, 1 + extra, 9 - extra);
            }
            // Only the codewords beyond 9 - extra continue at position 20. For example, 12
            // codewords without structured append put result[9..11] into positions 20 to 22.
            if (result.Length > 9 - extra)
            {
                Array.Copy(result, 9 - extra, codewords, 20, result.Length - 9 + extra);
            }
        }
    }

    /// <summary> It counts how many continues numbers </summary>
    /// <param name="data"></param>
    /// <param name="position"></param>
    /// <returns>count</returns>
    private int CountDigits(byte[] data, int position)
    {
        // Counts bytes 48 to 57, '0' to '9', from position up to the first other byte or the end.
        // A position at or past the end gives 0.
        int f = data.Length;
        if (position >= f) { return 0; }
        int i;

        int count = 0;

        for (i = position; i < f; i++)
        {
            if ((data[i] < 48) || (data[i] > 57))
                break;
            count++;
        }

        return count;
    }

    //this methods puts 9 digits into 5 codewords
    private void EncodeNineDigits(ref ArrayList list, byte[] data, int position)
    {
        int i;
        string bits;
        int pv = default(int);
        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        // Relies on CountDigits having confirmed nine digits from position. They are read as one
        // number, at most 999,999,999 and so under 2^30, and split into five 6-bit codewords, most
        // significant first. For example, 123456789 gives 7, 22, 60, 52, 21.
        for (i = position; i < position + 9; i++)
        {
            digits.Append((data[i] - 48).ToString());
        }

        bits = ToBinary(int.Parse(digits.ToString()), 30);
        for (pv = 0; pv < 5; pv++)
        {
            list.Add(FromBinary(bits.Substring(pv * 6, 6)));
        }
    }

    //Replaces each ~ddd sequence with the character of that decimal code
    private string ReplaceEscapes(string text)
    {
        int i = 0;
        int j = text.Length;

        int CharNum = 0;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        while (i < j)
        {

            // Only a tilde followed by three digits is replaced, and exactly those four characters
            // are consumed. For example, "A~029B" becomes 'A', U+001D, 'B'. A lone ~ or one
            // followed by fewer than three digits is copied as is.
            if (text[i] == '~' && i + 1 < j && BarcodeHelpers.IsDigit(text[i + 1]) && i + 2 < j && BarcodeHelpers.IsDigit(text[i + 2])
                && i + 3 < j && BarcodeHelpers.IsDigit(text[i + 3]))
            {
                CharNum = int.Parse(text.Substring(i + 1, 3));
                sb.Append((char)CharNum);

                i = i + 4;
            }
            else
            {
                sb.Append(text[i]);
                i = i + 1;
            }
        }

        return sb.ToString();
    }

    private int GetStructuredAppend()
    {
        // Packs columns - 1 into the high 3 bits and rows - 1 into the low 3 bits. Columns 2 and
        // rows 3 give "001" + "010" = 10; the setters' 1-to-8 clamping keeps each part within 3
        // bits.
        return this.FromBinary(this.ToBinary(columns - 1, 3) + this.ToBinary(rows - 1, 3));
    }

}
