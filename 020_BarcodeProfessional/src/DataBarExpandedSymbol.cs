/*
 * Encodes a value as a single-row DataBar Expanded symbol, optionally with a composite component
 * on top. ResetBarCollection splits the value at '|', checks both parts and calls BuildBars.
 * BuildBars draws from the width string that BuildCodeString returns. BuildCodeString picks an
 * encoding method from the digits of rawInput, compresses fixed fields in Binary_compaction and
 * encodes the rest through GetFirstPart. It then cuts the bits into 12-bit blocks, turns each
 * block into widths, adds a check character and interleaves finder patterns. rawInput, type,
 * binary and patternTypes are shared between these steps, so rawInput must be set before
 * BuildCodeString runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal class DataBarExpandedSymbol : SymbolBase
{
    /// <summary>
    /// Bit string built by BuildCodeString: one bit from IsComposite, then the method prefix, the
    /// compacted fields and the general-purpose data; its length divided by 12 gives the data
    /// character count.
    /// </summary>
    private StringBuilder binary;
    /// <summary>
    /// The value after ExpandAiData; method selection and compaction read its characters by
    /// position.
    /// </summary>
    protected string rawInput;
    /// <summary>
    /// Encoding method, 1 to 14, set by retrieve_ident_string; it indexes idents_stackedTrun as
    /// type - 1 and steers Binary_compaction.
    /// </summary>
    private int type;
    private string[] idents_stackedTrun;
    /// <summary>
    /// groupOffsets through rightWidths are indexed by the group from GetTableIndex. The offset and
    /// divisor split a 12-bit value into a quotient and a remainder, and the module and width
    /// counts feed GetWidths for each part.
    /// </summary>
    protected int[] groupOffsets;
    protected int[] groupDivisors;
    protected int[] leftModules;
    protected int[] rightModules;
    protected int[] leftWidths;
    protected int[] rightWidths;
    /// <summary>
    /// Weight rows of eight, one weight per width of a character; ComputeChecksum picks the row
    /// through checksumIndices.
    /// </summary>
    protected int[,] checksumWeights;
    /// <summary>
    /// Finder patterns, looked up by the values of the chosen finder sequence.
    /// </summary>
    protected string[] fixedPatterns;
    /// <summary>
    /// Finder sequences, indexed by the result of GetGroupIndex.
    /// </summary>
    protected int[][] moduleSequences;
    protected int[][] checksumIndices;
    /// <summary>
    /// Number of data characters, not counting the check character.
    /// </summary>
    protected int rowTotal;
    /// <summary>
    /// One entry per finder in the chosen sequence: 1 when the sequence value is even, 2 when it is
    /// odd.
    /// </summary>
    protected int[] patternTypes;
    /// <summary>
    /// Block multiple used by GetFirstPart's padding; a negative value turns that adjustment off.
    /// </summary>
    protected int rowModulus;
    protected int[] selectedSequence;

    protected override int GetModuleCount()
    {
        return 4;
    }

    internal override void ResetBarCollection()
    {
        if (GetValueText() == null || GetValueText().Length == 0)
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);

        // Text after the first '|' is the composite data. A value with no '|' has no composite
        // data, and text after a second '|' is ignored.
        string[] dataParts = GetValueText().Split('|');
        // From here on, GetValueText returns only the linear part.
        base.SetValueText(dataParts[0]);
        CompositeData = dataParts.Length > 1 ? dataParts[1] : string.Empty;

        // With GS1 processing on, each part goes through ValidateEncodedData; otherwise only its
        // character set is checked.
        if (GetProcessGs1())
            Code128Barcode2.ValidateEncodedData(GetValueText());
        else
        {
            if (!Code128Barcode2.IsValidCharset(GetValueText()))
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }

        if (CompositeData.Length > 0)
        {
            if (GetProcessGs1())
                Code128Barcode2.ValidateEncodedData(CompositeData);
            else
            {
                if (!Code128Barcode2.IsValidCharset(CompositeData))
                    throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11001);
            }
        }
        else
            CompositeType = 0;

        SetBarCollection(new BarCollection());

        // BuildBars is virtual, so DataBarExpandedStackedBarcode replaces this single-row drawing.
        BuildBars();
    }

    protected override void BuildBars()
    {
        rawInput = Code128Barcode2.ExpandAiData(GetValueText());

        BarcodeSymbology compositeBC;
        int loop;
        StringBuilder check_me;
        string working_data = BuildCodeString();
        bool two_five_done = false;

        check_me = new StringBuilder();
        // Starts one module left of zero. Elements alternate space and bar, starting with a space.
        SetXPosition(-GetModuleWidth());

        // Each character of working_data is one element width in modules; for example, '3' spans
        // three modules.
        for (loop = 0; loop < working_data.Length; loop += 1)
        {
            if (GetBarSpacing() == 0d)
            {
                AddPattern(working_data.Substring(loop, 1), two_five_done ? ResourceStrings.GetString(-809524727) : ResourceStrings.GetString(-809527002));
            }
            else
            {
                // With bar spacing set, only bars become rectangles, each widened by the spacing;
                // spaces only move X.
                if (two_five_done)
                {
                    barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), 0d, ((byte)working_data[loop] - 48) * GetModuleWidth() + GetBarSpacing(), GetNarrowBar()));
                }
                SetXPosition(GetXPosition() + ((byte)working_data[loop] - 48) * GetModuleWidth());
            }

            // check_me keeps a copy with one character per module, filled with '1' for bars and
            // '0' for spaces; it feeds the separator drawn under a composite.
            if (two_five_done)
                check_me.Append(ResourceStrings.GetString(-809524735).PadRight((byte)working_data[loop] - 48, '1'));
            else
                check_me.Append(ResourceStrings.GetString(-809520134).PadRight((byte)working_data[loop] - 48, '0'));

            two_five_done = !two_five_done;
        }

        // When the value matches the pattern, the caption drops the 'È' characters and converts
        // FNC1 markers; otherwise the value is normalized.
        if (GetShowChecksum())
        {
            if (Regex.IsMatch(GetValueText(), ResourceStrings.GetString(-809527060)))
                SetCustomText(Code128Barcode2.ConvertFnc1Markers(GetValueText().Replace('È'.ToString(), string.Empty)));
            else
                SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));
        }

        //Add Composite part
        if (CompositeType > 0)
        {
            compositeBC = null;
            // CompositeEncoderA is tried first; any exception from it switches to
            // MicroPdf417Encoder3.
            if (CompositeType == 1)
            {
                try
                {
                    compositeBC = new CompositeEncoderA();
                    ((CompositeEncoderA)compositeBC).ColumnCount = GetEncodingId();
                    compositeBC.SetValueText(CompositeData);
                    compositeBC.SetModuleWidth(GetModuleWidth());
                    compositeBC.SetWideRatio(GetWideRatio());
                    compositeBC.ResetBarCollection();
                    if (compositeBC.GetProperties().Count > 0)
                    {
                        foreach (object key in compositeBC.GetProperties().Keys)
                        {
                            GetProperties().Add(key, compositeBC.GetProperties()[key]);
                        }
                    }
                }
                catch
                {
                    CompositeType = 2;
                }
            }

            if (CompositeType == 2)
            {
                compositeBC = new MicroPdf417Encoder3();
                ((MicroPdf417Encoder3)compositeBC).ColumnCount = GetEncodingId();
                compositeBC.SetValueText(CompositeData);
                compositeBC.SetModuleWidth(GetModuleWidth());
                compositeBC.SetWideRatio(GetWideRatio());
                compositeBC.ResetBarCollection();
                if (compositeBC.GetProperties().Count > 0)
                {
                    foreach (object key in compositeBC.GetProperties().Keys)
                    {
                        GetProperties().Add(key, compositeBC.GetProperties()[key]);
                    }
                }
            }

            // The linear rectangles are set aside and the composite is shifted right by one
            // module. The linear part then moves down by the composite height plus one module,
            // which leaves a one-module line for the separator.
            if (compositeBC.GetBarCollection().GetRectangles().Count > 0)
            {
                BarCollection linearPart = new BarCollection();

                ModuleRectangle oRow;

                linearPart.GetRectangles().AddRange(GetBarCollection().GetRectangles());
                GetBarCollection().GetRectangles().Clear();

                SymbolMetrics lastRow = compositeBC.GetBarCollection().GetSize();
                linearPart.GetSize();

                double xIncrement = GetModuleWidth();
                double yIncrement = lastRow.GetHeight();

                for (int i = 0; i < compositeBC.GetBarCollection().GetRectangles().Count; i++)
                {
                    oRow = compositeBC.GetBarCollection().GetRectangles()[i];
                    oRow.SetLeft(oRow.GetLeft() + xIncrement);
                    compositeBC.GetBarCollection().GetRectangles()[i] = oRow;
                }

                GetBarCollection().GetRectangles().AddRange(compositeBC.GetBarCollection().GetRectangles());

                for (int i = 0; i < linearPart.GetRectangles().Count; i++)
                {
                    oRow = linearPart.GetRectangles()[i];
                    oRow.SetTop(oRow.GetTop() + (yIncrement + GetModuleWidth()));
                    linearPart.GetRectangles()[i] = oRow;
                }

                GetBarCollection().GetRectangles().AddRange(linearPart.GetRectangles());

                // check_me position 0 sits at -1 module, so position 4, where the separator
                // starts, sits at 3 modules.
                double barHeightFinderPattern = 3d * GetModuleWidth();

                int dataCol = -1;
                int colDataPos = -1;
                // Light modules of the linear symbol become dark separator modules, except within
                // 16 positions from each finder start (19, 68, 117 and so on). There, light runs
                // are filled alternately, starting dark after a bar. two_five_done is reused as
                // the alternation flag.
                for (loop = 4; loop < check_me.Length - 4; loop += 1)
                {
                    if ((loop - 19) % (49) == 0)
                    {
                        dataCol++;
                        colDataPos = loop;
                    }

                    if (loop > 18 && loop - colDataPos <= 15)
                    {
                        if (check_me[loop] == '0' && check_me[loop - 1] == '1')
                            two_five_done = true;
                        if (check_me[loop] == '0' & two_five_done)
                            GetBarCollection().GetRectangles().Add(new ModuleRectangle(barHeightFinderPattern, yIncrement, GetModuleWidth(), GetModuleWidth(), true));
                        if (check_me[loop] == '0')
                            two_five_done = !two_five_done;
                    }
                    else if (check_me[loop] == '0')
                        GetBarCollection().GetRectangles().Add(new ModuleRectangle(barHeightFinderPattern, yIncrement, GetModuleWidth(), GetModuleWidth(), true));

                    barHeightFinderPattern += GetModuleWidth();
                }
            }
        }
    }

    protected string BuildCodeString()
    {
        // IsComposite decides the first bit of binary, ahead of the method prefix and the
        // compacted data.
        IsComposite = CompositeType > 0;

        binary.Append(IsComposite ? ResourceStrings.GetString(-809524735) : ResourceStrings.GetString(-809520134));

        binary.Append(retrieve_ident_string());

        binary.Append(Binary_compaction());

        int i, len, group, len2;
        StringBuilder result;
        int k;
        string[] symbolChars;
        int top;
        int[] symEncodeData;
        int sym_tot;
        string[] binary_elements;
        int checksum, checkValue;
        int j;
        bool loopBool;
        string data;
        int[] symEncodeTypeInt;
        int[] symEncodeDataByte;
        int index_finder;
        int checkOdd, checkEven;
        string checkElement;

        // Methods 1, 2, 5 and 6 carry two more bits after the prefix: the parity of the block
        // count and whether that count exceeds 14. The count includes these two bits and the check
        // character. For example, 70 bits give 72 / 12 + 1 = 7, which is odd and not over 14, so
        // '1' then '0' is inserted.
        if ((type == 1) || (type == 2) || (type == 5) || (type == 6))
        {
            // The + 1 skips the IsComposite bit at the front.
            index_finder = idents_stackedTrun[type - 1].Length + 1;
            int blocksCount = (binary.Length + 2) / 12 + 1;
            char parityChar = blocksCount % 2 == 0 ? '0' : '1';
            char sizeChar = blocksCount <= 14 ? '0' : '1';
            binary.Insert(index_finder, sizeChar);
            // Both inserts use the same index, so the parity bit ends up before the size bit.
            binary.Insert(index_finder, parityChar);
        }

        data = binary.ToString();

        len = (data.Length / 12);

        // More than 21 data characters throws 15000.
        if (len > 21)
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);

        rowTotal = len;

        symEncodeData = new int[len];
        symEncodeTypeInt = new int[len];
        symEncodeDataByte = new int[len];
        symbolChars = new string[len];

        for (i = 0; i < len; i += 1)
        {
            symEncodeData[i] = Binary_to_decimal(data.Substring(i * 12, 12));
            group = GetTableIndex(symEncodeData[i]);
            if (group == -1)
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
            // The quotient and remainder of (value - offset) / divisor for the value's group
            // become the two width sets; for example, 500 falls in group 1, which covers 348 to
            // 1387.
            symEncodeTypeInt[i] = (symEncodeData[i] - groupOffsets[group]) / groupDivisors[group];
            symEncodeDataByte[i] = (symEncodeData[i] - groupOffsets[group]) % groupDivisors[group];
            symbolChars[i] = BuildGroupPattern(i, group, symEncodeTypeInt[i], symEncodeDataByte[i]);
        }

        // The finder sequence follows from the character count including the check character: 7
        // data characters give 8, which selects sequence 2.
        sym_tot = GetGroupIndex(len + 1);
        if (sym_tot == -1)
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        selectedSequence = moduleSequences[sym_tot];
        top = selectedSequence.Length;
        binary_elements = new string[top];
        patternTypes = new int[top];

        for (len2 = 0; len2 < top; len2 += 1)
        {
            binary_elements[len2] = fixedPatterns[selectedSequence[len2]];
            // Even sequence values give type 1 finders and odd ones give type 2.
            patternTypes[len2] = (selectedSequence[len2] % 2 == 0) ? 1 : 2;
        }

        checksum = ComputeChecksum(symbolChars, sym_tot);
        // The check value is 211 times (characters - 4) plus the checksum: 7 data characters and
        // checksum 100 give 211 * 4 + 100 = 944, which is in group 1.
        checkValue = 211 * (len + 1 - 4) + checksum;
        group = GetTableIndex(checkValue);
        checkOdd = (checkValue - groupOffsets[group]) / groupDivisors[group];
        checkEven = (checkValue - groupOffsets[group]) % groupDivisors[group];
        checkElement = BuildGroupPattern(0, group, checkOdd, checkEven);

        // The output order is: guard, check character, finder 0, data character 0 reversed, data
        // character 1, finder 1, data character 2 reversed, data character 3, and so on, then a
        // closing guard.
        result = new StringBuilder(ResourceStrings.GetString(-809533308));
        result.Append(checkElement);

        j = 0;

        k = 0;
        loopBool = true;
        top = binary_elements.Length + symbolChars.Length;
        for (int n_loop = 0; n_loop < top; n_loop += 1)
        {
            if (loopBool)
            {
                result.Append(binary_elements[j]);
                loopBool = false;
                j++;
            }
            else
            {
                if (k % 2 == 0)
                    result.Append(BarcodeHelpers.Reverse(symbolChars[k]));
                else
                    result.Append(symbolChars[k]);
                if (k % 2 != 0)
                    loopBool = true;
                k++;
            }
        }

        result.Append(ResourceStrings.GetString(-809533308));

        return result.ToString();
    }

    /// <summary>
    /// Maps a character count that includes the check character to a sequence index, as (count - 3)
    /// / 2. So 4 gives 0, 7 or 8 gives 2, and 21 or 22 gives 9; counts below 4 or above 22 give -1.
    /// </summary>
    protected int GetGroupIndex(int data_len)
    {
        int func2_ret = data_len;

        if (func2_ret == 4)
            return 0;

        if (func2_ret >= 5 && func2_ret <= 6)
            return 1;

        if (func2_ret >= 7 && func2_ret <= 8)
            return 2;

        if (func2_ret >= 9 && func2_ret <= 10)
            return 3;

        if (func2_ret >= 11 && func2_ret <= 12)
            return 4;

        if (func2_ret >= 13 && func2_ret <= 14)
            return 5;

        if (func2_ret >= 15 && func2_ret <= 16)
            return 6;

        if (func2_ret >= 17 && func2_ret <= 18)
            return 7;

        if (func2_ret >= 19 && func2_ret <= 20)
            return 8;

        if (func2_ret >= 21 && func2_ret <= 22)
            return 9;

        return -1;
    }

    /// <summary>
    /// Maps a value to its group by range. The span 0 to 4194 covers every 12-bit block and every
    /// check value, which tops out at 211 * 18 + 210 = 4008.
    /// </summary>
    protected int GetTableIndex(int data_len)
    {
        if (data_len >= 0 && data_len <= 347)
            return 0;

        if (data_len >= 348 && data_len <= 1387)
            return 1;

        if (data_len >= 1388 && data_len <= 2947)
            return 2;

        if (data_len >= 2948 && data_len <= 3987)
            return 3;

        if (data_len >= 3988 && data_len <= 4194)
            return 4;

        return -1;
    }

    /// <summary>
    /// GetWidths gives widths for the quotient and for the remainder, and they are interleaved with
    /// the quotient width first; ComputeChecksum reads eight digits from each result.
    /// </summary>
    protected override string BuildGroupPattern(int offset, int type, int symEncodeTypeInt, int symEncodeDataByte)
    {
        int[] a_value = GetWidths(symEncodeTypeInt, leftModules[type], leftWidths[type], 0);
        int[] b_value = GetWidths(symEncodeDataByte, rightModules[type], rightWidths[type], 1);

        var strBuilder = new StringBuilder();
        for (int loop = 0; loop < a_value.Length; loop++)
        {
            strBuilder.Append(a_value[loop].ToString());
            strBuilder.Append(b_value[loop].ToString());
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Sums each width times the weight from row checksumIndices[sequence][i], eight widths per
    /// character, and keeps the result modulo 211, so it is between 0 and 210.
    /// </summary>
    protected int ComputeChecksum(string[] array_data_in, int sequence)
    {
        int check_sum = 0;
        int a_loop, b_loop;
        int index = 0;
        for (a_loop = 0; a_loop < array_data_in.Length; a_loop += 1)
        {
            index = checksumIndices[sequence][a_loop];
            for (b_loop = 0; b_loop < 8; b_loop += 1)
            {
                check_sum += GetDigitValue(array_data_in[a_loop][b_loop]) * checksumWeights[index, b_loop];
            }
        }
        return check_sum % 211;
    }

    /// <summary>
    /// Encodes the remaining data using three states. State 1 packs digit pairs into 7 bits, state
    /// 2 writes through RSSE_Convert_From_N, and state 3 writes through RSSE_Convert_From_A, with
    /// latch strings between states. offset is the number of bits placed before this output, so the
    /// padding makes the total fill whole 12-bit blocks.
    /// </summary>
    private string GetFirstPart(int offset, string idents)
    {
        StringBuilder Temp = new StringBuilder();

        //Create the string
        int idnt_loop = 1;
        int index = 0;
        int Barcode_Len = idents.Length;

        bool variable_6 = false;

        // Input of one character or fewer skips the encoding loop, so only padding follows.
        if (Barcode_Len > 1)
        {
            while (index < Barcode_Len)
            {
                if (idnt_loop == 1)
                {
                    // Two characters that are each a digit or 200 become one 7-bit value, as long
                    // as they are not both 200.
                    if ((index + 1 < Barcode_Len) && (Check_RSSE_Char(idents[index])) && (Check_RSSE_Char(idents[index + 1])))
                    {
                        Temp.Append(RSSE_Convert_CK_6_TO_12(idents[index], idents[index + 1]));
                        index += 2;
                    }
                    else
                    {
                        // Otherwise the state latches to 2. A single digit left at the end is held
                        // in variable_6 and written once the free space is known.
                        if (Barcode_Len - index >= 2)
                        {
                            Temp.Append(ResourceStrings.GetString(-809531602));
                            idnt_loop = 2;
                        }
                        else
                        {
                            if (Barcode_Len - index == 1)
                            {
                                if (BarcodeHelpers.IsDigit(idents[index]) == false)
                                {
                                    Temp.Append(ResourceStrings.GetString(-809531602));
                                    idnt_loop = 2;
                                }
                                else
                                {
                                    variable_6 = true;
                                    index += 1;
                                }
                            }
                        }
                    }
                }
                else if (idnt_loop == 2)
                {
                    // A character outside the Check_RSSE_N set latches on to state 3.
                    if (!Check_RSSE_N(idents[index]))
                    {
                        Temp.Append(ResourceStrings.GetString(-809531589));
                        idnt_loop = 3;
                    }
                    else
                    {
                        // Character 200 is written and returns to state 1 without a latch string.
                        if (idents[index] == 200)
                        {
                            Temp.Append(RSSE_Convert_From_N(idents[index]));
                            index += 1;
                            idnt_loop = 1;
                        }
                        else
                        {
                            // Returns to state 1 in two cases. The first is when four or more
                            // characters remain and every one is a digit or 200. The second is
                            // when the next six are, and none of the pairs at offsets 0-1, 2-3 or
                            // 4-5 is two 200s.
                            bool bool_isFNC1operFNC1suffixFC = true;
                            if (Barcode_Len - index >= 4)
                            {
                                for (int inta = index; inta < Barcode_Len; inta++)
                                {
                                    if (Check_RSSE_Char(idents[inta]) == false)
                                    {
                                        bool_isFNC1operFNC1suffixFC = false;
                                        break;
                                    }
                                }
                            }
                            else
                                bool_isFNC1operFNC1suffixFC = false;

                            if (bool_isFNC1operFNC1suffixFC)
                            {
                                Temp.Append(ResourceStrings.GetString(-809522299));
                                idnt_loop = 1;
                            }
                            else
                            {
                                if (Barcode_Len - index >= 6)
                                {
                                    bool someIs200 = (idents[index] == 200 && idents[index + 1] == 200) || (idents[index + 2] == 200 && idents[index + 3] == 200) || (idents[index + 4] == 200 && idents[index + 5] == 200);
                                    if (Check_RSSE_Char(idents[index]) && Check_RSSE_Char(idents[index + 1]) && Check_RSSE_Char(idents[index + 2]) && Check_RSSE_Char(idents[index + 3]) && Check_RSSE_Char(idents[index + 4]) && Check_RSSE_Char(idents[index + 5]) && !someIs200)
                                    {
                                        Temp.Append(ResourceStrings.GetString(-809522299));
                                        idnt_loop = 1;
                                    }
                                    else
                                    {
                                        Temp.Append(RSSE_Convert_From_N(idents[index]));
                                        index += 1;
                                    }
                                }
                                else
                                {
                                    Temp.Append(RSSE_Convert_From_N(idents[index]));
                                    index += 1;
                                }
                            }
                        }
                    }
                }
                else if (idnt_loop == 3)
                {
                    // Character 200 ends state 3 the same way it ends state 2.
                    if (idents[index] == 200)
                    {
                        Temp.Append(RSSE_Convert_From_A(idents[index]));
                        index += 1;
                        idnt_loop = 1;
                    }
                    else
                    {
                        if (Barcode_Len - index >= 5)
                        {
                            // Five Check_RSSE_N characters with at least ten more counted from the
                            // fifth move to state 2. The exception is when positions index+4 to
                            // index+14 hold a character that Check_RSSE_AIM accepts and
                            // Check_RSSE_N does not.
                            if (Check_RSSE_N(idents[index]) && Check_RSSE_N(idents[index + 1]) && Check_RSSE_N(idents[index + 2]) && Check_RSSE_N(idents[index + 3]) && Check_RSSE_N(idents[index + 4]) && (Barcode_Len - (index + 4)) >= 10)
                            {
                                bool bool_lrgeTwo_Val = false;
                                for (int inta = index + 4; inta <= index + 14 && inta < Barcode_Len; inta++)
                                {
                                    if ((!Check_RSSE_N(idents[inta])) && (Check_RSSE_AIM(idents[inta])))
                                    {
                                        bool_lrgeTwo_Val = true;
                                        break;
                                    }
                                }
                                if (!bool_lrgeTwo_Val)
                                {
                                    Temp.Append(ResourceStrings.GetString(-809531589));
                                    idnt_loop = 2;
                                }
                                else
                                {
                                    Temp.Append(RSSE_Convert_From_A(idents[index]));
                                    index += 1;
                                }
                            }
                            else
                            {
                                Temp.Append(RSSE_Convert_From_A(idents[index]));
                                index += 1;
                            }
                        }
                        else if (Barcode_Len - index >= 4)
                        {
                            bool bool_lrgeTwo_Val;
                            bool pairIs200 = (idents[index] == 200 && idents[index + 1] == 200) || (idents[index + 2] == 200 && idents[index + 3] == 200);
                            if (Check_RSSE_Char(idents[index]) && Check_RSSE_Char(idents[index + 1]) && Check_RSSE_Char(idents[index + 2]) && Check_RSSE_Char(idents[index + 3]) && !pairIs200 && Barcode_Len - (index + 4) >= 10)
                            {
                                bool_lrgeTwo_Val = false;
                                for (int inta = index + 4; inta <= index + 14; inta++)
                                {
                                    if ((!Check_RSSE_N(idents[inta])) && (Check_RSSE_AIM(idents[inta])))
                                    {
                                        bool_lrgeTwo_Val = true;
                                        break;
                                    }
                                }

                                if (!bool_lrgeTwo_Val)
                                {
                                    Temp.Append(ResourceStrings.GetString(-809522299));
                                    idnt_loop = 1;
                                }
                                else
                                {
                                    Temp.Append(RSSE_Convert_From_A(idents[index]));
                                    index += 1;
                                }
                            }
                            else
                            {
                                Temp.Append(RSSE_Convert_From_A(idents[index]));
                                index += 1;
                            }
                        }
                        else
                        {
                            Temp.Append(RSSE_Convert_From_A(idents[index]));
                            index += 1;
                        }
                    }
                }
            }
        }

        int used_bits,
            rem_space,
            pad_chars,
            blocks;

        // Used bits are rounded up to a 12-bit boundary, and one block is added for the check
        // character. With rowModulus set, a count that is one over a multiple gains a block, and
        // at least 4 blocks are used. For example, 40 bits round to 48 for 5 blocks; 5 % 4 = 1
        // makes 6, leaving 12 * 5 - 40 = 20 bits to pad.
        used_bits = Temp.Length + offset;
        rem_space = 12 - used_bits % 12;

        if (rem_space == 12)
            rem_space = 0;

        blocks = (used_bits + rem_space) / 12 + 1;

        if (rowModulus > -1 && blocks % rowModulus == 1)
            blocks += 1;
        if (blocks < 4)
            blocks = 4;

        rem_space = 12 * (blocks - 1) - used_bits;

        // The held digit becomes 4 bits of digit + 1 when 4 to 6 bits are free ('5' gives 0110);
        // otherwise it becomes a 7-bit pair with 200. The block count is then worked out again.
        if (variable_6)
        {
            if (rem_space >= 4 && rem_space <= 6)
            {
                Temp.Append(Convert_int_to_12bit_Binary(1 + GetDigitValue(idents[Barcode_Len - 1]), 4));
            }
            else
            {
                Temp.Append(RSSE_Convert_CK_6_TO_12(idents[Barcode_Len - 1], 'È'));
            }

            used_bits = Temp.Length + offset;
            rem_space = 12 - used_bits % 12;

            if (rem_space == 12)
                rem_space = 0;

            blocks = (used_bits + rem_space) / 12 + 1;

            if (rowModulus > -1 && blocks % rowModulus == 1)
                blocks += 1;
            if (blocks < 4)
                blocks = 4;

            rem_space = 12 * (blocks - 1) - used_bits;
        }

        pad_chars = rem_space;
        // Ending in state 1, the first padding string counts as four bits when at least 4 bits are
        // free. When fewer are free, another string is left-padded with '0' to exactly that width.
        if (idnt_loop == 1 && pad_chars > 0)
        {
            if (pad_chars >= 4)
            {
                Temp.Append(ResourceStrings.GetString(-809531602));
                pad_chars -= 4;
            }
            else
            {
                Temp.Append(ResourceStrings.GetString(-809520134).PadLeft(pad_chars, '0'));
                pad_chars = 0;
            }
        }
        // Remaining bits cycle through the first five characters of the latch string used between
        // states 2 and 3; 7 bits take characters 0, 1, 2, 3, 4, 0, 1.
        if (pad_chars > 0)
        {
            string pad = ResourceStrings.GetString(-809531589);
            int temp = 0;
            for (int loop = 0; loop < pad_chars; loop += 1)
            {
                Temp.Append(pad[temp]);
                temp += 1;
                if (temp > 4)
                    temp = 0;
            }
        }

        return Temp.ToString();
    }

    /// <summary>
    /// Chooses the encoding method from characters at fixed positions and returns its prefix; a
    /// later matching test overrides an earlier one.
    /// </summary>
    private string retrieve_ident_string()
    {
        // At least 16 characters starting with '0','1' select method 1; anything else selects
        // method 2.
        if (rawInput.Length >= 16 && rawInput[0] == '0' && rawInput[1] == '1')
            type = 1;
        else
            type = 2;

        if (rawInput.Length >= 20)
        {
            // The other methods need method 1, a '9' at position 2, a '3' at 16 and at least 20
            // characters.
            if (type == 1 && rawInput[2] == '9' && rawInput[16] == '3')
            {
                if (rawInput.Length >= 26)
                {
                    // The next tests apply when positions 17 and 18 are '1','0' and position 20 is
                    // '0'. With 26 characters, a '3' at 19 and a six-digit value up to 032767, the
                    // method is 3. With 34 characters and '1' then 1, 3, 5 or 7 at 26-27, the
                    // method is 7, 9, 11 or 13.
                    if (rawInput[17] == '1' && rawInput[18] == '0' && rawInput[20] == '0')
                    {
                        float fixs = float.Parse(rawInput.Substring(20, 6));
                        if (rawInput[19] == '3')
                        {
                            if (rawInput.Length == 26 && fixs / 1000 <= 32.767)
                                type = 3;
                        }

                        if (rawInput.Length == 34)
                        {
                            if (rawInput[26] == '1' && rawInput[27] == '1')
                                type = 7;

                            if (rawInput[26] == '1' && rawInput[27] == '3')
                                type = 9;

                            if (rawInput[26] == '1' && rawInput[27] == '5')
                                type = 11;

                            if (rawInput[26] == '1' && rawInput[27] == '7')
                                type = 13;
                        }
                    }
                }

                if (rawInput.Length >= 26)
                {
                    // The next tests apply when positions 17 and 18 are '2','0'. With 26
                    // characters, a '3' at 19 and a value up to 022767, or a '2' at 19 and a value
                    // up to 9999, the method is 4. With 34 characters, the same test at 26-27
                    // gives 8, 10, 12 or 14.
                    if (rawInput[17] == '2' && rawInput[18] == '0' && rawInput[20] == '0')
                    {
                        float fixs = float.Parse(rawInput.Substring(20, 6));

                        if (rawInput[19] == '2' || rawInput[19] == '3')
                        {
                            if (rawInput.Length == 26)
                            {
                                if (rawInput[19] == '3')
                                {
                                    if (fixs / 1000 <= 22.767)
                                        type = 4;
                                }
                                else if (fixs / 100 <= 99.99)
                                    type = 4;
                            }
                        }

                        if (rawInput.Length == 34)
                        {
                            if (rawInput[26] == '1' && rawInput[27] == '1')
                                type = 8;

                            if (rawInput[26] == '1' && rawInput[27] == '3')
                                type = 10;

                            if (rawInput[26] == '1' && rawInput[27] == '5')
                                type = 12;

                            if (rawInput[26] == '1' && rawInput[27] == '7')
                                type = 14;
                        }
                    }
                }

                // A '9' at 17, a '2' or '3' at 18, a digit from 0 to 3 at 19 and at most 35
                // characters give method 5 or 6.
                if (rawInput[17] == '9')
                {
                    if (rawInput[18] == '2' && rawInput[19] >= '0' && rawInput[19] <= '3' && rawInput.Length <= 35)
                        type = 5;

                    if (rawInput[18] == '3' && rawInput[19] >= '0' && rawInput[19] <= '3' && rawInput.Length <= 35)
                        type = 6;
                }
            }
        }

        // Methods 1 to 14 use entries 0 to 13.
        return idents_stackedTrun[type - 1];
    }

    /// <summary>
    /// Compresses the fixed numeric fields of the chosen method into bits, then passes any
    /// remaining data to GetFirstPart.
    /// </summary>
    private string Binary_compaction()
    {
        StringBuilder String_1 = new StringBuilder();

        if (type == 1)
        {
            // Method 1 writes the digit at 2 in 4 bits, then positions 3 to 14 as four 3-digit
            // groups of 10 bits each; the digit at 15 is not written.
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(2, 1)), 4));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(3, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(6, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(9, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(12, 3)), 10));
        }

        else if (type == 3 || type == 4 || type == 5 || type == 6)
        {
            // The '9' at position 2, which the selection requires, is not written.
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(3, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(6, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(9, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(12, 3)), 10));

            if (type == 4 && rawInput[19] == '3')
            {
                // Values with '2' at 19 stay at most 9999, and those with '3' become 10000 to
                // 32767, so one 15-bit field holds either kind.
                String_1.Append(Convert_int_to_12bit_Binary(10000 + int.Parse(rawInput.Substring(20, 6)), 15));
            }
            else if (type == 3 || type == 4)
            {
                String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(20, 6)), 15));
            }
            else if (type == 5)
            {
                String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(19, 1)), 2));
            }
            else if (type == 6)
            {
                String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(19, 1)), 2));
                String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(20, 3)), 10));
            }
        }

        else if (type >= 7 && type <= 14)
        {
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(3, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(6, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(9, 3)), 10));
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(12, 3)), 10));
            // 20 bits hold the digit at 19 followed by positions 21 to 25, skipping the required
            // '0' at 20; a '3' with value 001234 gives 301234.
            String_1.Append(Convert_int_to_12bit_Binary(int.Parse(rawInput.Substring(19, 1) + rawInput.Substring(21, 5)), 20));

            int len;
            if (rawInput.Length == 34)
            {
                // Six digits at 28 to 33 pack into 16 bits as first pair * 384 + (second pair - 1)
                // * 32 + third pair; 10, 02 and 05 give 3840 + 32 + 5 = 3877.
                len = int.Parse(rawInput.Substring(28, 2)) * 384 + (int.Parse(rawInput.Substring(30, 2)) - 1) * 32 + int.Parse(rawInput.Substring(32, 2));
            }
            else
            {
                len = 38400;
            }
            String_1.Append(Convert_int_to_12bit_Binary(len, 16));
        }

        int last_two;

        // These are the start positions of the data left for GetFirstPart: 16 for method 1, 0 for
        // method 2, 20 for method 5 and 23 for method 6; other methods pass nothing on.
        if (type == 1)
        {
            last_two = 16;
        }
        else if (type == 2)
        {
            last_two = 0;
        }
        else if (type == 5)
        {
            last_two = 20;
        }
        else if (type == 6)
        {
            last_two = 23;
        }
        else
            last_two = -1;

        if (last_two > -1)
        {
            // The offset counts the bits already in binary and in String_1, plus the two bits that
            // BuildCodeString inserts later for these methods.
            String_1.Append(GetFirstPart(binary.Length + String_1.Length + 2, rawInput.Substring(last_two)));
        }

        return String_1.ToString();
    }

    private string Convert_int_to_12bit_Binary(int number)
    {
        return Convert_int_to_12bit_Binary(number, 0);
    }

    /// <summary>
    /// Pads to the given width with leading zeros and never truncates: 5 at width 4 gives 0101, and
    /// the one-argument form adds no padding.
    /// </summary>
    private string Convert_int_to_12bit_Binary(int number, int width)
    {
        return Convert.ToString(number, 2).PadLeft(width, '0');
    }

    private int Binary_to_decimal(string bits)
    {
        return Convert.ToInt32(bits, 2);
    }

    private byte Binary_to_byte(string bits)
    {
        return Convert.ToByte(bits, 2);
    }

    /// <summary>
    /// Accepts characters that can be packed in pairs: digits and 200.
    /// </summary>
    private bool Check_RSSE_Char(char ch1)
    {
        if (BarcodeHelpers.IsDigit(ch1))
            return true;

        return ch1 == 200;
    }

    /// <summary>
    /// Accepts characters that state 2 can write.
    /// </summary>
    private bool Check_RSSE_N(char ch1)
    {
        if (BarcodeHelpers.IsDigit(ch1) || BarcodeHelpers.IsUpperLetter(ch1) || ch1 == 200)
            return true;

        switch (ch1)
        {
            case '*':
            case ',':
            case '-':
            case '.':
            case '/':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Accepts characters that state 3 can write; GetFirstPart uses it with Check_RSSE_N to find
    /// characters only state 3 can write.
    /// </summary>
    private static bool Check_RSSE_AIM(char ch1)
    {
        if (BarcodeHelpers.IsDigit(ch1) || BarcodeHelpers.IsUpperLetter(ch1) || BarcodeHelpers.IsLowerLetter(ch1))
            return true;

        switch (ch1)
        {
            case (char)200:
            case '!':
            case '"':
            case '%':
            case '&':
            case '\'':
            case '(':
            case ')':
            case '*':
            case '+':
            case ',':
            case '-':
            case '.':
            case '/':
            case ':':
            case ';':
            case '<':
            case '=':
            case '>':
            case '?':
            case '_':
            case ' ':
                return true;
            default:
                return false;
        }
    }

    private string RSSE_Convert_CK_6_TO_12(char ch1, char next)
    {
        int f1;
        int f2;

        // Character 200 counts as 10, and the pair becomes f1 * 11 + f2 + 8 in 7 bits; '4','7'
        // give 59 (0111011).
        f1 = ch1 == 200 ? 10 : GetDigitValue(ch1);
        f2 = next == 200 ? 10 : GetDigitValue(next);

        if (f1 == 10 && f2 == 10)
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);

        return Convert_int_to_12bit_Binary(f1 * 11 + f2 + 8, 7);
    }

    private string RSSE_Convert_From_N(char ch1)
    {
        // Digits map to 5 to 14 in 5 bits ('0' is 48 - 43 = 5), and upper-case letters map to 32
        // to 57 in 6 bits ('A' is 65 - 33).
        if (BarcodeHelpers.IsDigit(ch1))
            return Convert_int_to_12bit_Binary((byte)ch1 - 43, 5);

        if (BarcodeHelpers.IsUpperLetter(ch1))
            return Convert_int_to_12bit_Binary((byte)ch1 - 33, 6);

        if (ch1 == 200)
            return ResourceStrings.GetString(-809531641);

        if (ch1 == '*')
            return ResourceStrings.GetString(-809531629);

        if (ch1 == ',')
            return ResourceStrings.GetString(-809531618);

        if (ch1 == '-')
            return ResourceStrings.GetString(-809531415);

        if (ch1 == '.')
            return ResourceStrings.GetString(-809531404);

        return ResourceStrings.GetString(-809531449);
    }

    private string RSSE_Convert_From_A(char ch1)
    {
        // Digits are handled as in state 2. Upper-case letters map to 64 to 89 and lower-case
        // letters to 90 to 115, both in 7 bits ('a' is 97 - 7 = 90).
        if (BarcodeHelpers.IsDigit(ch1))
            return Convert_int_to_12bit_Binary((byte)ch1 - 43, 5);

        if (BarcodeHelpers.IsUpperLetter(ch1))
            return Convert_int_to_12bit_Binary((byte)ch1 - 1, 7);

        if (BarcodeHelpers.IsLowerLetter(ch1))
            return Convert_int_to_12bit_Binary((byte)ch1 - 7, 7);

        switch (ch1)
        {
            case (char)200:
                return ResourceStrings.GetString(-809531641);

            case '!':
                return ResourceStrings.GetString(-809527048);

            case '"':
                return ResourceStrings.GetString(-809527095);

            case '%':
                return ResourceStrings.GetString(-809527078);

            case '&':
                return ResourceStrings.GetString(-809527125);

            case '\'':
                return ResourceStrings.GetString(-809527116);

            case '(':
                return ResourceStrings.GetString(-809527163);

            case ')':
                return ResourceStrings.GetString(-809527146);

            case '*':
                return ResourceStrings.GetString(-809525401);

            case '+':
                return ResourceStrings.GetString(-809525392);

            case ',':
                return ResourceStrings.GetString(-809525439);

            case '-':
                return ResourceStrings.GetString(-809525422);

            case '.':
                return ResourceStrings.GetString(-809525469);

            case '/':
                return ResourceStrings.GetString(-809525460);

            case ':':
                return ResourceStrings.GetString(-809525443);

            case ';':
                return ResourceStrings.GetString(-809525490);

            case '<':
                return ResourceStrings.GetString(-809525473);

            case '=':
                return ResourceStrings.GetString(-809525272);

            case '>':
                return ResourceStrings.GetString(-809525255);

            case '?':
                return ResourceStrings.GetString(-809525302);

            case '_':
                return ResourceStrings.GetString(-809525285);

            // Space and any character not listed take this string.
            default:
                return ResourceStrings.GetString(-809525340);
        }
    }
}
