/*
 * Encodes a fixed-length text of 22 characters, or 26 when extended, as a sequence of bar-pair
 * letters. BuildSymbol checks the uppercased text and splits it into six groups. It turns the
 * first five into numbers using per-group alphabets and radices. The sixth group becomes a number
 * through a format classification plus cumulative offsets. All six are packed into one 12-byte
 * big-endian integer using Multiply and Add, and Divide then splits it into base-30 and base-32
 * digits. ReedSolomonEncoder adds parity, and each codeword is mapped through a pattern table,
 * interleaved, split into three bit pairs and passed to AddCodeChar.
 */
using System;
using System.Text;
using Neodynamic.WPF;

internal sealed class GS1DataBar14Encoder : BarcodeSymbology
{
    /// <summary>
    /// For each group, a character's position in its alphabet string is its digit value;
    /// group3Chars and group4Chars read the same cached entry, as do group3Pattern and
    /// group4Pattern.
    /// </summary>
    private string group0Chars = StringTable.GetCachedString(-809507170);
    private string prefixPattern = StringTable.GetCachedString(-809507478);
    private string group1Chars = StringTable.GetCachedString(-809507461);
    private string group2Chars = StringTable.GetCachedString(-809507520);
    private string checkOptionPattern = StringTable.GetCachedString(-809507494);
    private string group3Chars = StringTable.GetCachedString(-809507544);
    private string group3Pattern = StringTable.GetCachedString(-809524719);
    private string group4Chars = StringTable.GetCachedString(-809507544);
    private string group4Pattern = StringTable.GetCachedString(-809524719);

    /// <summary>
    /// Selects the 26-character layout with a six-character group 3, a 10^6 packing radix and 19
    /// data digits, instead of 22 characters, 100 and 16.
    /// </summary>
    private bool extended;
    /// <summary>
    /// Thirty-two base-2 strings, parsed with Convert.ToInt32(..., 2); they are used for codewords
    /// after the leading positions.
    /// </summary>
    private string[] trailingCodewordPatterns = new string[] 
    { StringTable.GetCachedString(-809507521),StringTable.GetCachedString(-809507574),StringTable.GetCachedString(-809507563),StringTable.GetCachedString(-809507360),StringTable.GetCachedString(-809507341),
    StringTable.GetCachedString(-809507330),StringTable.GetCachedString(-809507383),StringTable.GetCachedString(-809507372),StringTable.GetCachedString(-809507417),StringTable.GetCachedString(-809507406), 
    StringTable.GetCachedString(-809507395),StringTable.GetCachedString(-809507448),StringTable.GetCachedString(-809507429),StringTable.GetCachedString(-809507738),StringTable.GetCachedString(-809507727), 
    StringTable.GetCachedString(-809507716),StringTable.GetCachedString(-809507761),StringTable.GetCachedString(-809507750),StringTable.GetCachedString(-809507803),StringTable.GetCachedString(-809507792), 
    StringTable.GetCachedString(-809507837),StringTable.GetCachedString(-809507826),StringTable.GetCachedString(-809507815),StringTable.GetCachedString(-809507612),StringTable.GetCachedString(-809507593), 
    StringTable.GetCachedString(-809507646),StringTable.GetCachedString(-809507635),StringTable.GetCachedString(-809507624),StringTable.GetCachedString(-809507669),StringTable.GetCachedString(-809531618),StringTable.GetCachedString(-809531404),StringTable.GetCachedString(-809531449)};

    /// <summary>
    /// Thirty base-2 strings for the first nine (standard) or eleven (extended) codewords.
    /// </summary>
    private string[] leadingCodewordPatterns = new string[] 
    { StringTable.GetCachedString(-809507658),StringTable.GetCachedString(-809507711),StringTable.GetCachedString(-809507700),StringTable.GetCachedString(-809530048),StringTable.GetCachedString(-809507681),StringTable.GetCachedString(-809501846), 
    StringTable.GetCachedString(-809501835),StringTable.GetCachedString(-809501888),StringTable.GetCachedString(-809501869),StringTable.GetCachedString(-809501858), StringTable.GetCachedString(-809501911),StringTable.GetCachedString(-809501900), 
    StringTable.GetCachedString(-809501945),StringTable.GetCachedString(-809501934),StringTable.GetCachedString(-809501923), StringTable.GetCachedString(-809501720),StringTable.GetCachedString(-809501701), 
    StringTable.GetCachedString(-809501754),StringTable.GetCachedString(-809501743),StringTable.GetCachedString(-809501732), StringTable.GetCachedString(-809501777),StringTable.GetCachedString(-809501766),StringTable.GetCachedString(-809501819) , 
    StringTable.GetCachedString(-809501808),StringTable.GetCachedString(-809502109),StringTable.GetCachedString(-809502098),StringTable.GetCachedString(-809502087), StringTable.GetCachedString(-809502140),StringTable.GetCachedString(-809531629),StringTable.GetCachedString(-809531415)};


    public GS1DataBar14Encoder()
    { }

    private static string validTextPattern = StringTable.GetCachedString(-809502121);

    public bool IsExtended3(){
        return extended;
    }

    public void SetExtended(bool value){
        extended = value;
    }

    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeText);

        // Only this check and BuildSymbol see an uppercased copy; the stored text keeps its
        // original case and is what the caption shows.
        if (!MatchesPattern(GetText().ToUpper(), validTextPattern))
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue);

        if (IsExtended3())
        {
            // The length check depends on the extended flag, so SetExtended must be called before
            // the text is laid out here.
            if (GetText().Length != 26)
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue);
        }
        else
        {
            if (GetText().Length != 22)
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue);
        }

        base.ResetElements();
        BuildSymbol();
    }

    protected void BuildSymbol()
    {
        string[] txtData = new string[6];

        // All slicing below uses fixed offsets, which relies on the length check in ResetElements.
        string uData = GetText().ToUpper();

        //get strings
        txtData[0] = uData.Substring(0, 1);
        // Position 0 is group 0, a single character checked against its own pattern.
        if (!MatchesPattern(txtData[0], prefixPattern))
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502165));

        // Position 1 must equal one fixed cached string, and it is not turned into a number.
        txtData[1] = uData.Substring(1, 1);
        if (txtData[1] != StringTable.GetCachedString(-809524735))
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502182));

        // Position 2 is group 2, a single character.
        txtData[2] = uData.Substring(2, 1);
        if (!MatchesPattern(txtData[2], checkOptionPattern))
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809501960));

        if (extended)//extended
        {
            // Extended layout: group 3 is characters 3–8, group 4 is 9–16, and group 6 is 17–25.
            // The standard layout below uses 3–4, 5–12 and 13–21.
            txtData[3] = uData.Substring(3, 6);
            if (!MatchesPattern(txtData[3], group3Pattern))
                    throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502047));

            txtData[4] = uData.Substring(9, 8);
            if (!MatchesPattern(txtData[4], group4Pattern))
                    throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502064));

            txtData[5] = uData.Substring(17, 9);
        }
        else
        {
            txtData[3] = uData.Substring(3, 2);
            if (!MatchesPattern(txtData[3], group3Pattern))
                    throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502339));

            txtData[4] = uData.Substring(5, 8);
            if (!MatchesPattern(txtData[4], group4Pattern))
                    throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502064));

            txtData[5] = uData.Substring(13, 9);
        }
        //end get strings
     

        //get numbers
        string[] lst = { group0Chars, group1Chars, group2Chars, group3Chars, group4Chars };
        // Each group is read as a positional number: value = value·radix + index. For group 3 in
        // the standard layout, indexes 4 and 2 give 4·10 + 2 = 42; group 1 is read with radix 4.
        int[] cnt = { 5, 4, 15, 10, 10 };
        ulong[] num = new ulong[6];
        for (int i = 0; i <= 4; i++)
        {
            int tmp_num = 0;
            for (int x = 0; x < txtData[i].Length; x++)
            {                   
                tmp_num *= cnt[i];
                tmp_num += lst[i].IndexOf(txtData[i][x]);
            }
            num[i] = (ulong) tmp_num;
        }
        //end get numbers


        //get last number(s) - 6nd group
        if (txtData[5] == StringTable.GetCachedString(-809502420))
            num[5] = 0;
        else
        {
            //F -> 26, N -> 10, L -> 20
            string[] lstA = { 
                                StringTable.GetCachedString(-809502404),
                                StringTable.GetCachedString(-809507544),
                                StringTable.GetCachedString(-809502237)
                            };

            // These offsets are cumulative: a value in format k gets sum[0] + … + sum[k] added, so
            // the formats fall into separate ranges. For example, format 1 adds 5408000000 and
            // format 2 adds 10816000000.
            ulong[] sum = new ulong[6] 
            {0,
                5408000000,
                5408000000,
                54080000000,
                140608000000,
                208000000
             };

            // Each entry is one nine-letter classification, and its position in this array is the
            // format index used with the offsets.
            string[] lstB = {
                            StringTable.GetCachedString(-809502216), StringTable.GetCachedString(-809502264), StringTable.GetCachedString(-809502248),
                            StringTable.GetCachedString(-809502296), StringTable.GetCachedString(-809502280), StringTable.GetCachedString(-809502328)
                };


            //check leading string
            string chars = string.Empty;

            //check first char
            if (lstA[0].IndexOf(txtData[5][0]) >= 0)
                chars += StringTable.GetCachedString(-809520549);
            else
                chars += StringTable.GetCachedString(-809520469);


            //check second char                   
            if (lstA[0].IndexOf(txtData[5][1]) >= 0)
                chars += StringTable.GetCachedString(-809520549);
            else if (lstA[1].IndexOf(txtData[5][1]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check third char                          
            if (lstA[0].IndexOf(txtData[5][2]) >= 0)
                chars += StringTable.GetCachedString(-809520549);
            else if (lstA[1].IndexOf(txtData[5][2]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check fourth char                           
            if (lstA[2].IndexOf(txtData[5][3]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (lstA[0].IndexOf(txtData[5][3]) >= 0)
                chars += StringTable.GetCachedString(-809520549);
            else if (lstA[1].IndexOf(txtData[5][3]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check fifth char                 
            if (lstA[2].IndexOf(txtData[5][4]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (lstA[1].IndexOf(txtData[5][4]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check sixth char                   
            if (lstA[2].IndexOf(txtData[5][5]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (lstA[1].IndexOf(txtData[5][5]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check seventh char                  
            if (lstA[2].IndexOf(txtData[5][6]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (lstA[1].IndexOf(txtData[5][6]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check eighth char               
            if (lstA[2].IndexOf(txtData[5][7]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (lstA[1].IndexOf(txtData[5][7]) >= 0)
                chars += StringTable.GetCachedString(-809520613);
            else if (txtData[5][8] == ' ')
                chars += StringTable.GetCachedString(-809520445);
            else
                chars += StringTable.GetCachedString(-809520469);

            //check ninth char                 
            if (lstA[2].IndexOf(txtData[5][8]) >= 0)
                chars += StringTable.GetCachedString(-809520629);
            else if (txtData[5][8] == ' ')
                chars += StringTable.GetCachedString(-809520445);
            else
                chars += StringTable.GetCachedString(-809520469);


            //get index off chars
            int intIndex = -1;
            // Compares the classification built above, in which each position took the class of
            // the first alphabet containing it in that position's order of checks, with each
            // format; the first equal entry wins.
            for (int i=0; i < lstB.Length; i++)
            {
                if (chars == lstB[i])
                {
                    intIndex = i;
                    break;
                } 
            }

            // A letter at position 3 may belong to a format that needs a full letter there even
            // when it is also in the limited set.
            if (intIndex == -1 && lstA[0].IndexOf(txtData[5][3]) >= 0)
            {
                // The retry leaves the other positions' classes unchanged; Array.IndexOf returns
                // -1 again if there is still no match, so the throw below still applies.
                chars = chars.Substring(0, 3) + StringTable.GetCachedString(-809520549) + chars.Substring(4);
                intIndex = Array.IndexOf(lstB, chars);
            }

            if (intIndex == -1)
                throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue, StringTable.GetCachedString(-809502312));

            //convert to binary
            ulong tmp_num = 1;
            // Starting from 1 makes every value from this branch at least 1, never the 0 assigned
            // when the group equals the fixed string.
            ulong tmp_numb = 0;
            // Spaces add nothing. An F position uses radix 26 over lstA[0], L uses radix 20 over
            // lstA[2], and N uses radix 10 over lstA[1]. For example, an F with index 3 followed
            // by an N with index 7 gives 3·10 + 7 = 37.
            for (int i = 0; i <= 8; i++)
            {
                char chr = txtData[5][i];

                if (chr != ' ')
                {
                    if (chars[i] == 'F')
                    {
                        tmp_numb *= 26;
                        tmp_numb += (ulong)lstA[0].IndexOf(chr);
                    }
                    else if (chars[i] == 'L')
                    {
                        tmp_numb *= 20;
                        tmp_numb += (ulong)lstA[2].IndexOf(chr);
                    }
                    else if (chars[i] == 'N')
                    {
                        tmp_numb *= 10;
                        tmp_numb += (ulong)lstA[1].IndexOf(chr);
                    }
                }
            }
            // The value within the format plus the leading 1; the loop below adds the format's
            // offset.
            num[5] = tmp_num + tmp_numb;

            //add sums
            for (int i = 0; i <= intIndex; i++)
            {
                num[5] += sum[i];
            }
        }
        //end get last number(s) - 6nd group
        

        //create data and encode to binary
        ulong currentValue = num[5];
        // Bytes 11 down to 4 take num[5] in big-endian order, and bytes 0–3 stay zero. For
        // example, num[5] = 0x0102 sets binary[10] = 0x01 and binary[11] = 0x02.
        int intEncodedDataBitsLen = 0;
        int arrayLen = 12;// 12 bytes
        byte[] binary = new byte[12];
        for (intEncodedDataBitsLen = 0; intEncodedDataBitsLen < 8; intEncodedDataBitsLen++)
        {
            binary[arrayLen - intEncodedDataBitsLen - 1] = (byte)(currentValue >> (intEncodedDataBitsLen * 8));
        }

        // The packing computes ((((num5·10^8 + num4)·R + num3)·15 + num2)·5 + num0)·4 + num1,
        // where R is 10^6 when extended and 100 otherwise. Each Multiply and Add works on the
        // whole 12-byte number.
        Multiply(ref binary, 100000000);

        currentValue = num[4];
        Add(ref binary, currentValue);
        
        if (extended)//extended
        {
            Multiply(ref binary, 1000000);
        }
        else//standard
        {
            Multiply(ref binary, 100);
        }


        currentValue = num[3];           
        Add(ref binary, currentValue);

        Multiply(ref binary, 15);

        currentValue = num[2];           
        Add(ref binary, currentValue);
          
        Multiply(ref binary, 5);

        currentValue = num[0];            
        Add(ref binary, currentValue);

        Multiply(ref binary, 4);

        currentValue = num[1];            
        Add(ref binary, currentValue);

        // The packed number is split into 16 digits (19 when extended). The positions from
        // intFreePos upward use base 32 and the lower positions use base 30.
        int parity = (extended) ? 19 : 16;
        int intFreePos = (extended) ? 11 : 9;

        int[] remainders = new int[parity];

        //calculate parity
        uint remainder = 0;
        // Digits are taken least significant first and stored from the last index backwards. In
        // the standard layout, indexes 15–9 receive base-32 digits and 8–0 receive base-30 digits.
        for (intEncodedDataBitsLen = (parity - 1); intEncodedDataBitsLen>= 0; intEncodedDataBitsLen-- )
        {
            if (intEncodedDataBitsLen >= intFreePos)
            {
                Divide(ref binary, 32, ref remainder);
            }
            else
            {
                Divide(ref binary, 30, ref remainder);
            }
            remainders[intEncodedDataBitsLen] = (int) remainder;
        }

        //generate parity
        ReedSolomonEncoder mw = new ReedSolomonEncoder();

        // The tables are set up with 37, and the generator gets 6 parity symbols (7 when
        // extended); both must be prepared before Encode.
        mw.InitTables(37);
        int par = (extended) ? 7 : 6;
        mw.BuildGenerator(par, 1);
      
        // Sized for the data digits plus par parity entries and one spare, with the data digits
        // copied to the front before encoding.
        int[] encs = new int[remainders.Length + par + 1];
        Array.Copy(remainders, encs, remainders.Length);
        mw.Encode(ref encs, remainders.Length);

        // After encoding, codeword indexes 0–8 (0–10 when extended) use the 30-entry leading
        // table, and the rest use the 32-entry trailing table.
        int codeWords = (extended) ? 26 : 22;
        intFreePos = (extended) ? 10 : 8;

        //convert to binary
        int[] cwbits = new int[codeWords];
        for (int i = 0; i < cwbits.Length; i++)
        {
            if (i <= intFreePos)
            {
                cwbits[i] = Convert.ToInt32(leadingCodewordPatterns[encs[i]], 2);                    
            }
            else
            {
                cwbits[i] = Convert.ToInt32(trailingCodewordPatterns[encs[i]], 2);  
            }
        }
		

        //Interleave to bitstream
        int[] NR_NW_ITF14_E = new int[] 
                              {2,5,7,8,13,14,15,16,21,22,23,0,1,3,4,6,9,10,11,12,17,18,19,20,24,25};

        int[] NR_NW_ITF14_S = new int[] 
                              {3,5,7,11,13,14,16,17,19,0,1,2,4,6,8,9,10,12,15,18,20,21};


        // Interleaving writes codeword i into slot perm[i]. In the standard layout, codeword 0
        // goes to slot 3 and codeword 9 goes to slot 0.
        int[] mybits = new int[codeWords];
        for (int i = 0; i < codeWords; i++)
        {
            if (extended)
            {
                mybits[NR_NW_ITF14_E[i]] = cwbits[i];
            }
            else
            {
                mybits[NR_NW_ITF14_S[i]] = cwbits[i];
            }
        }

        //fill char array
        StringBuilder sb = new StringBuilder();
        string binval = null;
        // Holds the three bit pairs of one 6-bit codeword; even positions pair bits (0,3), (1,4),
        // (2,5), and odd positions swap the order within each pair.
        bool[] iii = new bool[6];
        for (int i = 0; i < codeWords; i++)
        {
            //6 bit pattern
            binval = Convert.ToString(mybits[i], 2).PadLeft(6, '0');

            //seperate into 3 bars
            if (i % 2 == 0)
            {
                // For example, "101100" at an even position gives the pairs (1,1), (0,0), (1,0),
                // that is "FTA"; at an odd position the same bits give "FTD".
                iii[0] = binval[0] == '1';
                iii[1] = binval[3] == '1';

                iii[2] = binval[1] == '1';
                iii[3] = binval[4] == '1';

                iii[4] = binval[2] == '1';
                iii[5] = binval[5] == '1';
            }
            else
            {
                iii[0] = binval[3] == '1';
                iii[1] = binval[0] == '1';

                iii[2] = binval[4] == '1';
                iii[3] = binval[1] == '1';

                iii[4] = binval[5] == '1';
                iii[5] = binval[2] == '1';
            }
            // Each pair becomes one letter: F if both bits are set, A if only the first is set, D
            // if only the second is set, and T if neither is set.
            if (iii[0] && iii[1])
                sb.Append('F');
            else if (iii[0] && !iii[1])
                sb.Append('A');
            else if (!iii[0] && iii[1])
                sb.Append('D');
            else if (!iii[0] && !iii[1])
                sb.Append('T');


            if (iii[2] && iii[3])
                sb.Append('F');
            else if (iii[2] && !iii[3])
                sb.Append('A');
            else if (!iii[2] && iii[3])
                sb.Append('D');
            else if (!iii[2] && !iii[3])
                sb.Append('T');


            if (iii[4] && iii[5])
                sb.Append('F');
            else if (iii[4] && !iii[5])
                sb.Append('A');
            else if (!iii[4] && iii[5])
                sb.Append('D');
            else if (!iii[4] && !iii[5])
                sb.Append('T');
        }

        // Three letters per codeword, so the symbol gets 66 letters, or 78 when extended.
        for (int i = 0; i < sb.Length; i++)
        {
            AddCodeChar(sb[i]);
        }

        if (GetRightAligned())          
                SetCaption(GetText());    
       
    }

    /// <summary>
    /// Multiplies a big-endian byte array in place by `by`, one 32-bit word at a time from the
    /// least significant end, carrying the bits above 32 into the next word. The loop stops at i =
    /// 3, so a 12-byte array is handled as three words, and any carry left after the top word is
    /// dropped. It returns false for null arrays or lengths that are not a multiple of 4.
    /// </summary>
    private bool Multiply(ref byte[] data, ulong by)
    {
        if (data == null)
            return false;

        ulong carryBits, sum;

        int i;
        int length = data.Length;

        //test length
        if (length < 4)
            return false;

        //test length for multble of 4
        if (length % 4 != 0)
            return false;

        //initialise carryBits
        carryBits = 0;

        //start loop at end
        for (i = (length - 1); i > 0 ; i = i - 4)
        {

            //add 4 next bytes

            sum = (ulong) data[i];

            //+ byte2
            sum |= (ulong) data[i - 1] << 8;

            //+ byte3
            sum |= (ulong) data[i - 2] << 16;

            //+ byte4
            sum |= (ulong) data[i - 3] << 24;

            //* multiplyBy
            sum = sum * by;

            //+ carryOver
            sum += carryBits;

            //write back bytes

            //low byte
            data[i] = (byte)(0xFF & sum);

            //mid bytes
            data[i - 1] = (byte)(0xFF & (sum >> 8));
            // Only the low 32 bits of the word's product are written back; the higher bits become
            // carryBits for the next, more significant word.
            data[i - 2] = (byte)(0xFF & (sum >> 16));

            //high byte
            data[i - 3] = (byte)(0xFF & (sum >> 24));

            //carryOver
            carryBits = sum >> 32;
        }
        //return OK

        return true;
    }

    /// <summary>
    /// Divides a big-endian byte array in place by divisor, working from the most significant
    /// 32-bit word down and carrying each remainder into the high bits of the next word. The final
    /// remainder is returned through remainder. For example, a 12-byte value of 65 divided by 30
    /// becomes 2 with a remainder of 5.
    /// </summary>
    private bool Divide(ref byte[] data, uint divisor, ref uint remainder)
    {
        if (data == null)
            return false;

        ulong value, rest;

        int w;
        int length = data.Length;

        //test length
        if (length < 4)
            return false;

        //test length for multble of 4
        if (length % 4 != 0)
            return false;

        //divisor is null
        if (divisor == 0)
            return false;

        // Because rest is always smaller than divisor, rest << 32 plus one word divided by divisor
        // gives a quotient that fits back into 32 bits.
        rest = 0;

        //entry - outer loop through all the bytes in the array
        for (w = 0; w < length; w = w + 4)
        {
            //shift rest to high bits
            value = rest << 32;

            //| byte3
            value |= (ulong) data[w] << 24;

            //| byte2
            value |= (ulong) data[w + 1] << 16;

            //| byte1
            value |= (ulong) data[w + 2] << 8;

            //| byte0
            value |= data[w + 3];

            //reminder returned at end of loop
            rest = value % divisor;


            //divide by
            value = value / divisor;

            //write value back to data
            data[w] = (byte)(value >> 24);
            data[w + 1] = (byte)(value >> 16);
            data[w + 2] = (byte)(value >> 8);
            data[w + 3] = (byte)(value);
        }

        // Only the remainder of the least significant word reaches the caller.
        remainder = (uint) rest;
        //return OK
        return true;
    }

    /// <summary>
    /// Adds `by` to the least significant 32-bit word. If that word overflows, 1 is carried into
    /// the bytes in front of it, byte by byte. It returns true unless a carry remains when the loop
    /// stops before byte 0.
    /// </summary>
    private bool Add(ref byte[] data, ulong by)
    {
        if (data == null)
            return false;

        ulong sum;

        bool isCarryBitSet;
        int w;

        int length = data.Length;

        //test length
        if (length < 4)
            return false;

        //test length for multble of 4
        if (length % 4 != 0)
            return false;

        //+ lsb <- msb
        //mid
        sum = (ulong)data[length - 1];
        sum |= (ulong)data[length - 2] << 8;
        //high
        sum |= (ulong)data[length - 3] << 16;
        //high byte
        sum |= (ulong)data[length - 4] << 24;

        //+ 
        sum += (ulong)by;

        //store sum back in buffer

        //low byte
        data[length - 1] = (byte)(sum);

        //mid byte
        data[length - 2] = (byte)(sum >> 8);
        data[length - 3] = (byte)(sum >> 16);

        //high byte
        data[length - 4] = (byte)(sum >> 24);

        //overflow ?
        isCarryBitSet = sum > 4294967295; //&H00000000FFFFFFFF

        //finish summing
        for (w = length - 5; isCarryBitSet && w > 0; w--)
        {
            // Each step adds a single carry of 1 to the next more significant byte and stops as
            // soon as that byte does not wrap past 255.
            sum = 1 + (ulong)data[w];
            data[w] = (byte)(sum);
            isCarryBitSet = sum > 255;
        }


        // A false result means the carry ran past byte 1 without being absorbed.
        return !isCarryBitSet;
    }
}
