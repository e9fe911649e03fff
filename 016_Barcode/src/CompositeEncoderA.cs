/*
 * Turns text into a composite symbol: the text is expanded and bit-encoded, the bits are packed
 * into base-928 data codewords, error correction is appended, and BuildLayout draws the rows.
 * EncodeCodewords picks the row of _DefEncs that sets ColumnCount and RowCount and saves its index
 * in _TableIndex. BuildLayout uses that index to pick its starting clusters from _BitPatterns, so
 * it calls EncodeCodewords before drawing anything.
 */
using System;
using System.Collections;
namespace Neodynamic.SDK.Barcode;

internal sealed class CompositeEncoderA : MicroPdf417Base
{
    int[][] _DATAWORDS;
    int[][] _DefEncs;
    int[][] _BitPatterns;
    static int[][] _MultTable;
    internal short Mode;

    private int _TableIndex;

    static CompositeEncoderA()
    {
        // Row i holds 2^i as seven base-928 digits, most significant first. Row 0 is
        // 0,0,0,0,0,0,1, and each later row doubles the one before with carries, so row 10 ends in
        // 1, 96 (1024 = 928 + 96).
        _MultTable = new int[69][];
        for (int i = 0; i < _MultTable.Length; i++)
            _MultTable[i] = new int[7];

        int k;
        int blockNo;
        int[] DATA_TMP = new int[7];
        DATA_TMP[6] = 1;

        for (int i = 0; i < 7; i++)
        {
            _MultTable[0][i] = DATA_TMP[i];
        }


        for (blockNo = 1; blockNo < 69; blockNo++)
        {
            k = 0;
            for (int i = 6; i >= 1; i--)
            {
                k = 2 * DATA_TMP[i] + k / 928;
                _MultTable[blockNo][i] = DATA_TMP[i] = k % 928;
            }
            _MultTable[blockNo][0] = DATA_TMP[0] = 2 * DATA_TMP[0] + k / 928;

        }
    }

    private static int[] Do_PDF417_Ec(int[] data, int meslen)
    {
        int data_cntr;
        int blockNo;
        int[] sum;

        int[] DATA = new int[20];



        // Each block of up to 69 bits becomes one base-928 number: for every set bit, the matching
        // power of two from _MultTable is added, with bits counted back from the end of the block.
        // A full block gives 7 digits and a 59-bit tail gives 6. Each block starts 7 slots after
        // the one before, so 197 bits fill slots 0 to 19.
        for (blockNo = data_cntr = 0; (blockNo < meslen); blockNo += 69)
        {
            int i;
            int limit;
            int cnt;

            limit = ((meslen - blockNo) < 69) ? (meslen - blockNo) : 69;
            cnt = limit / 10 + 1;

            for (i = 0; i < limit; i++)
                if (DATAMatrix(data, blockNo + limit - i - 1) == 1)
                    for (int j = 0; j < cnt; j++)
                        DATA[data_cntr + j] += _MultTable[i][j + 7 - cnt];

            // Carries run from the least significant digit upward, so each digit ends below 928.
            for (i = cnt - 1; i > 0; i--)
            {
                DATA[data_cntr + i - 1] += DATA[data_cntr + i] / 928;
                DATA[data_cntr + i] %= 928;
            }


            data_cntr += 7;
        }

        sum = DATA;

        return sum;
    }

    private static int DATAMatrix(int[] data, int bitPos)
    {
        int[] DATA = data;

    	// Bits are read most significant first within 16-bit words; for example, bit 17 is in word
    	// 1 under mask 0x8000 >> 1.
    	int wordPos = bitPos/16;
    	bitPos = bitPos % 16;
        if ((DATA[wordPos] & 0x8000 >> bitPos % 16) != 0)
            return 1;
    	return 0;
    }



    private static int[] Get_DataWords(string data)
    {
        int dataLength;
        int[] dataWords;

        dataLength = data.Length;

        // Padding to 208 bits gives exactly thirteen 16-bit words. The unpadded length is passed
        // on, so the trailing padding is not read.
        string codeWords = data.PadRight(208, '0');

        int[] pdfData = new int[13];
        for (int i = 0; i < 13; i++)
        {
            pdfData[i] = Convert.ToInt32(codeWords.Substring(i * 16, 16), 2);
        }

        int[] Res591 = Do_PDF417_Ec(pdfData, dataLength);

        int dictCount = 0;
        // Only the listed bit lengths are recognised. Each count is 7 per full 69-bit block plus
        // limit/10+1 for the tail, so 88 bits give 7 + 2 = 9. Any other length yields no data
        // codewords.
        if (dataLength == 59)
            dictCount = 6;
        else
            if (dataLength == 78)
                dictCount = 8;
            else
                if (dataLength == 88)
                    dictCount = 9;
                else
                    if (dataLength == 98)
                        dictCount = 10;
                    else
                        if (dataLength == 108)
                            dictCount = 11;
                        else
                            if (dataLength == 118)
                                dictCount = 12;
                            else
                                if (dataLength == 138)
                                    dictCount = 14;
                                else
                                    if (dataLength == 167)
                                        dictCount = 17;
                                    else
                                        if (dataLength == 197)
                                            dictCount = 20;

        dataWords = new int[dictCount];
        Array.Copy(Res591, dataWords, dictCount);

        return dataWords;
    }


    protected override bool EncodeCodewords()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            Codewords = new ArrayList();

            string PDF417E;
            PDF417E = BinaryEncoder.Encode(AddOnValidator.ExpandAiString(GetText()), 1, Mode).Bits;
            Codewords.AddRange(Get_DataWords(PDF417E));

            int Length = Codewords.Count;
            int index = -1;

            // The first row whose column 0 equals Mode and whose column 4 can hold the data is
            // chosen. Column 0 then becomes ColumnCount. If no row fits, a plain exception is
            // thrown.
            for (int i = 0; i < 17; i++)
            {
                if (_DefEncs[i][0] == Mode && _DefEncs[i][4] >= Length)
                {
                    index = i;
                    break;
                }
            }


            if (index == -1)
                throw new Exception();


            ColumnCount = _DefEncs[index][0];
            RowCount = _DefEncs[index][1];
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359855), ColumnCount);
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359867), RowCount);

            int ECOffset = _DefEncs[index][3];
            int[] _dataWords = (int[])Codewords.ToArray(typeof(int));
            // Error correction is computed from a copy of the data codewords alone and appended
            // after them, using the offset and count from the chosen row.
            Codewords.AddRange(ComputeErrorCorrection(_dataWords, _DATAWORDS, ECOffset, _DefEncs[index][5]));


            _TableIndex = index;


            return true;
        }
        return false;
    }



    protected override void BuildLayout()
    {
        #region part 'A'

        CurrentPosition = 0d;

        SetBarHeight(GetBarWidth() * GetBarRatio());


        if (!EncodeCodewords())
            return; //do not draw

        int cl1, cl2, cl3, cl4;
        int _TableUp = _TableIndex;

        // cl1, cl2 and cl3 select the row-address patterns at the start, middle and end of each
        // row, and cl4 selects the cluster of the codeword table.
        cl1 = _BitPatterns[0][_TableUp];
        cl2 = _BitPatterns[1][_TableUp];
        cl3 = _BitPatterns[2][_TableUp];
        cl4 = _BitPatterns[3][_TableUp] / 3;

        int AllDataCounter = 0;

        int chWidth = 0;

        for (int i = 1; i <= RowCount; i++)
        {
            SetCursorX(0d);
            
            //Start of a Row of barcode
            chWidth = MicroPdf417Base.RowStartCodewords[cl1];

            // Three-column symbols have no starting row-address pattern, and their inner one comes
            // after the first column; four-column symbols draw the inner one after the second.
            if (ColumnCount != 3)
            {
                AddPattern(chWidth.ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);
            }

            

            for (int j = 0; j < ColumnCount; j++)
            {
                // Codewords are used in order across the rows, so the list must hold at least
                // ColumnCount*RowCount entries.
                AddPattern(Pdf417Barcode.CodewordTable[cl4][(int)Codewords[AllDataCounter]].ToString(), ResourceStrings.bqj(-1709359645), GetBarHeight(), CurrentPosition);
                AllDataCounter++;

                if ((ColumnCount == 3 && j == 0) ||
                    (ColumnCount == 4 && j == 1))
                {
                    AddPattern(MicroPdf417Base.RowIndicatorCodewords[cl2].ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);
                }
            }

            //End of a row of barcode
            chWidth = MicroPdf417Base.RowStartCodewords[cl3];
            AddPattern(chWidth.ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);
            AddPattern(ResourceStrings.bqj(-1709359662), ResourceStrings.bqj(-1709359654), GetBarHeight(), CurrentPosition);

            CurrentPosition += GetBarHeight();

            cl1++;
            cl2++;
            cl3++;
            cl4++;

            // Row addresses cycle through 1 to 52 and clusters through 0, 1, 2; for example, cl4
            // starting at 2 gives 2, 0, 1 over three rows.
            if (cl1 == 53)
                cl1 = 1;
            if (cl2 == 53)
                cl2 = 1;
            if (cl3 == 53)
                cl3 = 1;
            if (cl4 == 3)
                cl4 = 0;


        }

        #endregion

    }
}
