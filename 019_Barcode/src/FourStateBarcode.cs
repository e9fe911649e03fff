/*
 * Builds several kinds of barcode symbol from caller text: a four-state bar sequence, a Code 39
 * variant with an appended check digit, MicroPDF417 codeword rows, and a QR payload assembled from
 * pipe-separated fields. The four-state path checks the text's length, splits it into fixed
 * segments and folds them into one 96-bit big-endian number with the byte-array helpers. It then
 * divides that number into base-30 and base-32 codewords, adds Reed-Solomon check symbols, and
 * turns each symbol into three bar letters for AddGuardBar. The Code 39 variant prepares its eight
 * digits when data is set, and computes and draws the check digit only in Encode. The MicroPDF417
 * encoder fills its codeword list inside BuildRows before laying out any row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.Web.MVC.Barcode;

#region //-------------- Specific classes for each symbology type
/// <summary>
/// Four-state symbol builder: the extended flag decides whether the input is 22 or 26 characters,
/// and EncodeSymbol appends one bar letter per bar after the base geometry is built.
/// </summary>
internal sealed class FourStateBarcode : BarcodeBase
{
    /// <summary>
    /// False selects the 22-character layout with a 2-character postal segment; true selects the
    /// 26-character layout with a 6-character postal segment. It also sets the number of codewords
    /// and check symbols.
    /// </summary>
    private bool extendedFormat;
    /// <summary>
    /// The *Values strings give each character's digit as its index in the string (see the loop
    /// after DUN). The *Chars strings are patterns passed to MatchesPattern to validate a segment
    /// before that lookup.
    /// </summary>
    private string serviceClassValues = EmbeddedResourceStrings.GetString(821053268);
    private string serviceClassChars = EmbeddedResourceStrings.GetString(821053272);
    private string reservedValues = EmbeddedResourceStrings.GetString(821053291);
    private string startValues = EmbeddedResourceStrings.GetString(821053310);
    private string startChars = EmbeddedResourceStrings.GetString(821053064);
    private string postalCodeValues = EmbeddedResourceStrings.GetString(821053094);
    private string postalCodeChars = EmbeddedResourceStrings.GetString(821039412);
    /// <summary>
    /// The tracking strings are read from the same resource ids as the postal-code strings, so both
    /// segments are validated and valued the same way.
    /// </summary>
    private string trackingValues = EmbeddedResourceStrings.GetString(821053094);
    private string trackingChars = EmbeddedResourceStrings.GetString(821039412);
    /// <summary>
    /// Thirty-two binary-digit strings, parsed with Convert.ToInt32(..., 2). They are indexed by
    /// the codeword at positions above 8 (above 10 in extended mode), which covers the base-32
    /// codewords and the check symbols.
    /// </summary>
    private string[] leftClusterSymbols = new string[] {
        EmbeddedResourceStrings.GetString(821053111), EmbeddedResourceStrings.GetString(821053112),
        EmbeddedResourceStrings.GetString(821053133), EmbeddedResourceStrings.GetString(821053150),
        EmbeddedResourceStrings.GetString(821053155), EmbeddedResourceStrings.GetString(821053172),
        EmbeddedResourceStrings.GetString(821053177), EmbeddedResourceStrings.GetString(821052938),
        EmbeddedResourceStrings.GetString(821052959), EmbeddedResourceStrings.GetString(821052960),
        EmbeddedResourceStrings.GetString(821052981), EmbeddedResourceStrings.GetString(821052998),
        EmbeddedResourceStrings.GetString(821053003), EmbeddedResourceStrings.GetString(821053020),
        EmbeddedResourceStrings.GetString(821053025), EmbeddedResourceStrings.GetString(821053042),
        EmbeddedResourceStrings.GetString(821051783), EmbeddedResourceStrings.GetString(821051784),
        EmbeddedResourceStrings.GetString(821051805), EmbeddedResourceStrings.GetString(821051822),
        EmbeddedResourceStrings.GetString(821051827), EmbeddedResourceStrings.GetString(821051844),
        EmbeddedResourceStrings.GetString(821051849), EmbeddedResourceStrings.GetString(821051866),
        EmbeddedResourceStrings.GetString(821051887), EmbeddedResourceStrings.GetString(821051888),
        EmbeddedResourceStrings.GetString(821051653), EmbeddedResourceStrings.GetString(821051670),
        EmbeddedResourceStrings.GetString(821051675), EmbeddedResourceStrings.GetString(821050653),
        EmbeddedResourceStrings.GetString(821050675), EmbeddedResourceStrings.GetString(821050692) };
    /// <summary>
    /// Thirty binary-digit strings for positions 0 to 8 (0 to 10 in extended mode), which hold the
    /// base-30 codewords, so each index stays below 30.
    /// </summary>
    private string[] rightClusterSymbols = new string[] {
        EmbeddedResourceStrings.GetString(821051692), EmbeddedResourceStrings.GetString(821051697),
        EmbeddedResourceStrings.GetString(821051714), EmbeddedResourceStrings.GetString(821048642),
        EmbeddedResourceStrings.GetString(821051735), EmbeddedResourceStrings.GetString(821051736),
        EmbeddedResourceStrings.GetString(821051757), EmbeddedResourceStrings.GetString(821051774),
        EmbeddedResourceStrings.GetString(821051523), EmbeddedResourceStrings.GetString(821051540),
        EmbeddedResourceStrings.GetString(821051545), EmbeddedResourceStrings.GetString(821051562),
        EmbeddedResourceStrings.GetString(821051583), EmbeddedResourceStrings.GetString(821051584),
        EmbeddedResourceStrings.GetString(821051605), EmbeddedResourceStrings.GetString(821051622),
        EmbeddedResourceStrings.GetString(821051627), EmbeddedResourceStrings.GetString(821051644),
        EmbeddedResourceStrings.GetString(821051393), EmbeddedResourceStrings.GetString(821051410),
        EmbeddedResourceStrings.GetString(821051431), EmbeddedResourceStrings.GetString(821051432),
        EmbeddedResourceStrings.GetString(821051453), EmbeddedResourceStrings.GetString(821051470),
        EmbeddedResourceStrings.GetString(821051475), EmbeddedResourceStrings.GetString(821051492),
        EmbeddedResourceStrings.GetString(821051497), EmbeddedResourceStrings.GetString(821051514),
        EmbeddedResourceStrings.GetString(821050632), EmbeddedResourceStrings.GetString(821050670) };
    /// <summary>
    /// Static, so one pattern is shared by every instance and checked against the whole upper-cased
    /// input.
    /// </summary>
    private static string validChars = EmbeddedResourceStrings.GetString(821052303);

    public bool GetExtendedFormat()
    {
        return extendedFormat;
    }

    /// <summary>
    /// Set this before BuildGeometry; the flag is read again at many steps of EncodeSymbol, so
    /// changing it between builds changes both the accepted length and the layout.
    /// </summary>
    public void SetExtendedFormat(bool value)
    {
        extendedFormat = value;
    }

    /// <summary>
    /// Rejects empty input with code 10000, and bad characters or a wrong length (not 26 extended,
    /// not 22 otherwise) with code 11000, before any geometry exists.
    /// </summary>
    internal override void BuildGeometry()
    {
        if (GetData() == null || GetData().Length == 0) throw new BarcodeException(10000);
        if (!MatchesPattern(GetData().ToUpper(), validChars)) throw new BarcodeException(11000);
        if (GetExtendedFormat())
        {
            if (GetData().Length != 26) throw new BarcodeException(11000);
        }
        else
        {
            if (GetData().Length != 22) throw new BarcodeException(11000);
        }

        // The base geometry is prepared first, and EncodeSymbol then appends the bars to it.
        base.BuildGeometry();
        EncodeSymbol();
    }

    /// <summary>
    /// The input is split into six segments, the first five are valued in mixed radix, and the
    /// sixth is valued by its per-position character classes. All six are combined into a 12-byte
    /// number, cut into codewords, protected with Reed-Solomon, interleaved, and drawn as three
    /// bars per symbol.
    /// </summary>
    protected void EncodeSymbol()
    {
        string code = GetData().ToUpper();
        string[] segs = new string[6];
        ulong[] codeW = new ulong[6];

        // Layout: character 0 is the service class, 1 is reserved, and 2 is the start. In extended
        // mode 3 to 8 are postal, 9 to 16 are tracking and 17 to 25 form segment 5; otherwise 3 to
        // 4 are postal, 5 to 12 are tracking and 13 to 21 form segment 5.
        segs[0] = code[0].ToString();
        if (!MatchesPattern(segs[0], serviceClassChars)) throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821052315));
        segs[1] = code.Substring(1, 1);
        // The reserved character must equal one fixed string exactly; any other value fails here
        // with its own message.
        if (segs[1] != EmbeddedResourceStrings.GetString(821039396))
            throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821052360));
        segs[2] = code.Substring(2, 1);
        if (!MatchesPattern(segs[2], startChars)) throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821052406));
        if (GetExtendedFormat())
        {
            segs[3] = code.Substring(3, 6);
            if (!MatchesPattern(segs[3], postalCodeChars)) throw new BarcodeException(11000, 
                EmbeddedResourceStrings.GetString(821052177));

            segs[4] = code.Substring(9, 8);
            if (!MatchesPattern(segs[4], trackingChars)) throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821052238));

            // Segment 5 gets no pattern check here; it is validated below by matching its
            // character classes against the keys list.
            segs[5] = code.Substring(17, 9);
        }
        else
        {
            segs[3] = code.Substring(3, 2);
            if (!MatchesPattern(segs[3], postalCodeChars)) throw new BarcodeException(11000, 
                EmbeddedResourceStrings.GetString(821052277));

            segs[4] = code.Substring(5, 8);
            if (!MatchesPattern(segs[4], trackingChars)) throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821052238));

            segs[5] = code.Substring(13, 9);
        }
        //INIT DUN VALUES
        string[] DUN = new string[] { serviceClassValues, reservedValues, startValues, postalCodeValues, trackingValues };
        // Radix for each of segs[0] to segs[4] in order: 5, 4, 15, 10, 10. These must agree with
        // the multipliers used when the 12-byte number is built.
        int[] DUN_S = new int[] { 5, 4, 15, 10, 10 };
        //fin iniciar valores DUN

        int lp;
        // Horner evaluation: each character's index in its values string is a digit. For example,
        // a two-character postal segment whose characters sit at indices 1 and 2 gives 1*10+2 =
        // 12.
        for (lp = 0; lp <= 4; lp++)
        {
            int res = 0;
            for (int j = 0; j < segs[lp].Length; j++)
            {
                res *= DUN_S[lp];
                res += DUN[lp].IndexOf(segs[lp][j]);
            }
            codeW[lp] = (ulong)res;
        }

        //SECTION 6
        ulong codeWj;
        int lpi, lpj, lpk, lpl;
        int[] codewordsDUNCS;
        string[] sectDUNCS;
        int[] codewords;
        int[] values;
        string sectorChars;
        string cs;

        // A segment 5 equal to this fixed string gets the value 0, which the other branch can
        // never produce because it starts from 1.
        if (segs[5] == EmbeddedResourceStrings.GetString(821052066))
        {
            codeW[5] = 0;
        }
        else
        {
            string uppers = EmbeddedResourceStrings.GetString(821052082);
            string lowers = EmbeddedResourceStrings.GetString(821052115);
            string numbers = EmbeddedResourceStrings.GetString(821053094);
            string[] keys = new string[] {
                EmbeddedResourceStrings.GetString(821052150), EmbeddedResourceStrings.GetString(821051910),
                EmbeddedResourceStrings.GetString(821051926), EmbeddedResourceStrings.GetString(821051942),
                EmbeddedResourceStrings.GetString(821051958), EmbeddedResourceStrings.GetString(821051974) };
            // Offsets added cumulatively for key index 0 up to the matched index. The running
            // totals are 0, 5408000000, 10816000000, 64896000000, 205504000000 and 205712000000,
            // which keeps each key's values in a range separate from the others.
            long[] keySums = new long[] { 0, 5408000000L, 5408000000L, 54080000000L, 140608000000L, 208000000L };
            cs = string.Empty;

            // Each of the nine positions gets a one-character class. Position 0 allows an
            // upper-case letter or the fallback class; positions 1 to 3 also allow digits;
            // position 3 and later allow lower-case letters. The class string is looked up in
            // keys.
            if (uppers.IndexOf(segs[5][0]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821036639);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (uppers.IndexOf(segs[5][1]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821036639);
            else if (numbers.IndexOf(segs[5][1]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (uppers.IndexOf(segs[5][2]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821036639);
            else if (numbers.IndexOf(segs[5][2]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][3]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (uppers.IndexOf(segs[5][3]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821036639);
            else if (numbers.IndexOf(segs[5][3]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][4]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (numbers.IndexOf(segs[5][4]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][5]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (numbers.IndexOf(segs[5][5]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][6]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (numbers.IndexOf(segs[5][6]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][7]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (numbers.IndexOf(segs[5][7]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035423);
            else if (segs[5][8] == ' ')
                cs += EmbeddedResourceStrings.GetString(821035463);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            if (lowers.IndexOf(segs[5][8]) >= 0)
                cs += EmbeddedResourceStrings.GetString(821035407);
            else if (segs[5][8] == ' ')
                cs += EmbeddedResourceStrings.GetString(821035463);
            else
                cs += EmbeddedResourceStrings.GetString(821035503);

            int indice;
            //find seq
            indice = -1;
            // Exact match against the allowed class patterns; indice stays -1 when none matches.
            for (lpk = 0; lpk < keys.Length; lpk++)
            {
                if (cs == keys[lpk])
                {
                    indice = lpk;
                    break;
                }
            }
            // A letter at position 3 may belong to a format that needs a full letter there even
            // when it is also in the limited set.
            if (indice == -1 && uppers.IndexOf(segs[5][3]) >= 0)
            {
                cs = cs.Substring(0, 3) + EmbeddedResourceStrings.GetString(821036639) + cs.Substring(4);
                indice = Array.IndexOf(keys, cs);
            }
            // No key even after the position-3 retry means segment 5 has an unsupported shape, so
            // encoding stops with code 11000.
            if (indice == -1)
                throw new BarcodeException(11000, EmbeddedResourceStrings.GetString(821051990));

            // Starting at 1 keeps every value here at least 1, distinct from the 0 used for the
            // fixed-string case.
            ulong sectorCVsum = 1;
            codeWj = 0;
            for (lpj = 0; lpj <= 8; lpj++)
            {
                char kcs = segs[5][lpj];
                // Space characters add no digit, so a shorter pattern gives a smaller value within
                // its key's range.
                if (kcs == ' ') continue;

                // 'F' reads the character from uppers in base 26, 'L' from lowers in base 20, and
                // 'N' from numbers in base 10. Any other class contributes nothing.
                if (cs[lpj] == 'F')
                {
                    codeWj *= 26;
                    codeWj += (ulong)uppers.IndexOf(kcs);
                }
                else if (cs[lpj] == 'L')
                {
                    codeWj *= 20;
                    codeWj += (ulong)lowers.IndexOf(kcs);
                }
                else if (cs[lpj] == 'N')
                {
                    codeWj *= 10;
                    codeWj += (ulong)numbers.IndexOf(kcs);
                }
            } //forj
            codeW[5] = sectorCVsum + codeWj;

            // Matched key index 2, for example, adds 0 + 5408000000 + 5408000000 = 10816000000 to
            // the value.
            for (lpi = 0; lpi <= indice; lpi++)
                codeW[5] += (ulong)keySums[lpi];
        }

        //ENCODE CODEWORD STREAM
        ulong codeWi = codeW[5];
        // The 12-byte array is three big-endian 32-bit words. Segment 5's value goes into the low
        // 8 bytes, and bytes 0 to 3 start at zero.
        lpk = 0;
        int lp16 = 12;
        byte[] cw = new byte[lp16];

        // Big-endian store: lpk 0 puts the lowest byte of codeWi in cw[11], and lpk 7 puts the
        // highest byte in cw[4].
        for (lpk = 0; lpk < 8; lpk++)
            cw[lp16 - lpk - 1] = (byte)(codeWi >> lpk * 8);

        // Horner steps over the whole array. Each multiplier is the value range of the next
        // segment: 10^8 for eight tracking digits, 10^6 or 100 for six or two postal digits, then
        // 15, 5 and 4 for start, service class and reserved.
        MultiplyBy(ref cw, 100000000);

        codeWi = codeW[4];
        AddValue(ref cw, codeWi);

        if (GetExtendedFormat())
            MultiplyBy(ref cw, 1000000);
        else
            MultiplyBy(ref cw, 100);

        codeWi = codeW[3];
        AddValue(ref cw, codeWi);

        MultiplyBy(ref cw, 15);

        codeWi = codeW[2];
        AddValue(ref cw, codeWi);

        // Service class (codeW[0]) is added before reserved (codeW[1]), so reserved becomes the
        // least significant digit, in base 4.
        MultiplyBy(ref cw, 5);

        codeWi = codeW[0];
        AddValue(ref cw, codeWi);

        MultiplyBy(ref cw, 4);

        codeWi = codeW[1];
        AddValue(ref cw, codeWi);

        //END OF ENCODING CODESTREAM

        //CALCULATE PRIMARY CLUSTER CODEWORDS
        int codewordsl = GetExtendedFormat() ? 19 : 16;
        // Codewords at index codewordsm and above are base 32, and those below are base 30. That
        // gives 9 base-30 and 7 base-32 codewords, or 11 and 8 in extended mode.
        int codewordsm = GetExtendedFormat() ? 11 : 9;
        codewordsDUNCS = new int[codewordsl];
        uint codeWord = 0;
        // Repeated division takes the least significant digit first, so the loop fills
        // codewordsDUNCS from the last index back to index 0.
        for (lpi = (codewordsl - 1); lpi >= 0; lpi--)
        {
            // The divisor for each index must match the table later used for that index, or a
            // value could exceed the table size.
            DivideBy(ref cw, (uint)(lpi >= codewordsm ? 32 : 30), ref codeWord);
            codewordsDUNCS[lpi] = (int)codeWord;
        }

        // The check symbols are computed over field size 37 with 6 check symbols, or 7 in extended
        // mode, and written after the data codewords.
        ReedSolomonEncoder mpdf = new ReedSolomonEncoder();
        mpdf.InitField(37);
        lpi = GetExtendedFormat() ? 7 : 6;
        mpdf.InitGenerator(lpi, 1);
        // The array has one slot more than data plus check symbols (23 or 27). Only the first 22
        // or 26 entries are read below.
        codewords = new int[codewordsDUNCS.Length + lpi + 1];
        Array.Copy(codewordsDUNCS, codewords, codewordsDUNCS.Length);
        mpdf.Encode(ref codewords, codewordsDUNCS.Length);
        //END OF CALCULATE PRIMARY CLUSTER CODEWORDS

        //CALCULATE VALUES FOR SPECIALIZED CLUSTER TABLES.

        int byy = GetExtendedFormat() ? 26 : 22;
        // codewordsm is reused with a new limit: indices 0 to 8, or 0 to 10, use the 30-entry
        // right table.
        codewordsm = GetExtendedFormat() ? 10 : 8;
        values = new int[byy];

        for (lpi = 0; lpi < values.Length; lpi++)
        {
            sectDUNCS = lpi <= codewordsm ? rightClusterSymbols : leftClusterSymbols;
            values[lpi] = Convert.ToInt32(sectDUNCS[codewords[lpi]], 2);
        }

        // Position permutation: ordered[table[i]] = values[i]. In the 22-character layout, for
        // example, values[0] lands at position 3 and values[9] at position 0.
        int[] clusterBL = { 2, 5, 7, 8, 13, 14, 15, 16, 21, 22, 23, 0, 1, 3, 4, 6, 9, 10, 11, 12, 17, 18, 19, 20, 24, 25 };
        int[] clusterSL = { 3, 5, 7, 11, 13, 14, 16, 17, 19, 0, 1, 2, 4, 6, 8, 9, 10, 12, 15, 18, 20, 21 };
        int[] ordered = new int[byy];

        for (lpi = 0; lpi < byy; lpi++)
        {
            if (GetExtendedFormat())
                ordered[clusterBL[lpi]] = values[lpi];
            else
                ordered[clusterSL[lpi]] = values[lpi];
        }

        StringBuilder vectorDataBuilder = new StringBuilder();
        bool[] vpLoc = new bool[6];

        //ADD CODE WORDS (PT 3 OF 3)
        for (lpi = 0; lpi < byy; lpi++)
        {
            // Each symbol is written as exactly six binary digits, so values up to 63 fit, and
            // each symbol yields three bars.
            sectorChars = Convert.ToString(ordered[lpi], 2).PadLeft(6, '0');

            // Even positions pair bits (0,3), (1,4) and (2,5); odd positions pair (3,0), (4,1) and
            // (5,2). For example, "101100" at an even position gives pairs (1,1), (0,0), (1,0),
            // which become F, T, A; at an odd position it gives F, T, D.
            if (lpi % 2 == 0)
            {
                vpLoc[0] = sectorChars[0] == '1';
                vpLoc[1] = sectorChars[3] == '1';
                vpLoc[2] = sectorChars[1] == '1';
                vpLoc[3] = sectorChars[4] == '1';
                vpLoc[4] = sectorChars[2] == '1';
                vpLoc[5] = sectorChars[5] == '1';
            }
            else
            {
                vpLoc[0] = sectorChars[3] == '1';
                vpLoc[1] = sectorChars[0] == '1';
                vpLoc[2] = sectorChars[4] == '1';
                vpLoc[3] = sectorChars[1] == '1';
                vpLoc[4] = sectorChars[5] == '1';
                vpLoc[5] = sectorChars[2] == '1';

            }

            // Bar letter from a bit pair: F when both bits are set, A when only the first is set,
            // D when only the second is set, T when neither is set.
            if (vpLoc[0] && vpLoc[1])
            {
                vectorDataBuilder.Append('F');
            }
            else if (vpLoc[0] && !vpLoc[1])
            {
                vectorDataBuilder.Append('A');
            }
            else if (!vpLoc[0] && vpLoc[1])
            {
                vectorDataBuilder.Append('D');
            }
            else if (!vpLoc[0] && !vpLoc[1])
            {
                vectorDataBuilder.Append('T');
            }

            if (vpLoc[2] && vpLoc[3])
            {
                vectorDataBuilder.Append('F');
            }
            else if (vpLoc[2] && !vpLoc[3])
            {
                vectorDataBuilder.Append('A');
            }
            else if (!vpLoc[2] && vpLoc[3])
            {
                vectorDataBuilder.Append('D');
            }
            else if (!vpLoc[2] && !vpLoc[3])
            {
                vectorDataBuilder.Append('T');
            }

            if (vpLoc[4] && vpLoc[5])
            {
                vectorDataBuilder.Append('F');
            }
            else if (vpLoc[4] && !vpLoc[5])
            {
                vectorDataBuilder.Append('A');
            }
            else if (!vpLoc[4] && vpLoc[5])
            {
                vectorDataBuilder.Append('D');
            }
            else if (!vpLoc[4] && !vpLoc[5])
            {
                vectorDataBuilder.Append('T');
            }
        }

        // One guard bar is appended per letter: 66 in the 22-character layout and 78 in the
        // extended one.
        for (lpl = 0; lpl < vectorDataBuilder.Length; lpl++)
            AddGuardBar(vectorDataBuilder[lpl]);

        // The human-readable text is set only when validation is on, and it is the caller's data
        // as given, without upper-casing.
        if (GetIsValidated())
            SetEncodedText(GetData());
    }

    //---------------------
    private bool MultiplyBy(ref byte[] data, ulong factor)
    {
        if (data == null) return false;

        int ant;
        ulong car, cari;
        int cl = data.Length;

        if (cl < 4) return false;
        if (cl % 4 != 0) return false;

        car = 0;
        ant = cl - 1;
        // Starting at the last byte and stepping back by 4 visits each word's lowest byte. For 12
        // bytes that is indices 11, 7 and 3, i.e. three words. Any carry left after the top word
        // is dropped.
        while (ant > 0)
        {
            cari = data[ant];
            cari |= (ulong)data[ant - 1] << 8;
            cari |= (ulong)data[ant - 2] << 16;
            cari |= (ulong)data[ant - 3] << 24;

            // A 32-bit word times a factor of at most 10^8, plus a carry below 2^32, stays inside
            // 64 bits.
            cari *= factor;
            cari += car;
            data[ant] = (byte)cari;
            data[ant - 1] = (byte)(cari >> 8);
            data[ant - 2] = (byte)(cari >> 16);
            data[ant - 3] = (byte)(cari >> 24);

            car = cari >> 32;
            ant -= 4;
        }
        return true;
    }

    //---------------------
    private bool DivideBy(ref byte[] data, uint divisor, ref uint remainder)
    {
        if (data == null) return false;
        int i;
        ulong current, carry;
        int n = data.Length;

        if (n < 4) return false;
        if (n % 4 != 0) return false;
        if (divisor == 0) return false;

        carry = 0;

        for (i = 0; i < n; i += 4)
        {
            // The previous remainder is below the divisor, so carry<<32 plus the word is less than
            // divisor*2^32, and the quotient fits back into one 32-bit word.
            current = carry << 32;
            current |= (ulong)data[i] << 24;
            current |= (ulong)data[i + 1] << 16;
            current |= (ulong)data[i + 2] << 8;
            current |= data[i + 3];

            carry = current % divisor;
            current = current / divisor;
            data[i] = (byte)(current >> 24);
            data[i + 1] = (byte)(current >> 16);
            data[i + 2] = (byte)(current >> 8);
            data[i + 3] = (byte)current;
        }
        remainder = (uint)carry;
        return true;
    }

    //---------------------
    private bool AddValue(ref byte[] data, ulong value)
    {
        if (data == null) return false;

        int lp;
        ulong cari;
        bool ca;
        int cl = data.Length;

        if (cl < 4) return false;
        if (cl % 4 != 0) return false;

        cari = data[cl - 1];
        cari |= (ulong)data[cl - 2] << 8;
        cari |= (ulong)data[cl - 3] << 16;
        cari |= (ulong)data[cl - 4] << 24;
        cari += value;
        data[cl - 1] = (byte)cari;
        data[cl - 2] = (byte)(cari >> 8);
        data[cl - 3] = (byte)(cari >> 16);
        data[cl - 4] = (byte)(cari >> 24);

        // Only one carry is propagated, so the added value is expected to fit with the low word
        // inside 33 bits. The segment values passed in stay far below 2^32.
        ca = cari > 4294967295;
        for (lp = cl - 5; ca && lp > 0; lp--)
        {
            cari = 1 + (ulong)data[lp];
            data[lp] = (byte)cari;
            ca = cari > 255;
        }

        return !ca;
    }
}

//---------------------------------
internal sealed class ChecksumBarcode : Code39Barcode
{
    /// <summary>
    /// The eight digits prepared by PrepareData; Encode appends the check digit to a copy of this
    /// value.
    /// </summary>
    private string dataToEncode = string.Empty;

    public ChecksumBarcode()
    {
        // The checksum option is switched on for every instance of this variant.
        SetIncludeChecksum(true);
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        base.SetData(value);
        // Base data is stored before validation, so when PrepareData throws, the base already
        // holds the rejected value while dataToEncode keeps the previous digits.
        PrepareData(value);
    }

    /// <summary>
    /// Reduces input of 8 to 10 characters to exactly eight characters. Ten characters keep indices
    /// 1 to 8. Nine keep indices 1 to 8 when the input starts with the fixed prefix, and otherwise
    /// indices 0 to 7. Eight are kept as they are.
    /// </summary>
    private void PrepareData(string value)
    {
        if (string.IsNullOrEmpty(value)) throw new BarcodeException(10000);

        int length = value.Length;
        if (length > 10 || length < 8) throw new BarcodeException(11000);

        string newDataToEncode;
        if (length == 10) newDataToEncode = value.Substring(1, 8);
        else if (length == 9)
        {
            newDataToEncode = value.StartsWith(EmbeddedResourceStrings.GetString(821042150)) ? value.Substring(1, 8) : value.Substring(0, 8);
        }
        else
            newDataToEncode = value;

        // The parse result is discarded; it only rejects text that int.Parse cannot read, using
        // code 11000.
        try
        {
            int.Parse(newDataToEncode);
        }
        catch
        {
            throw new BarcodeException(11000);
        }

        dataToEncode = newDataToEncode;
    }

    /// <summary>
    /// Digits at odd indices are doubled and their digit sums taken; digits at even indices 0 to 6
    /// are added as they are; the result is the total mod 10. For "12345678": 4+8+(1+2)+(1+6) = 22,
    /// plus 1+3+5+7 = 16, gives 38, so the check digit is 8.
    /// </summary>
    private int CalculateChecksum(string value)
    {
        char h;

        try
        {
            int c_even = 2;
            h = value[1];
            int sumOdds = c_even * int.Parse(h.ToString());
            int c_odd = 2;
            h = value[3];
            int sumEvens = c_odd * int.Parse(h.ToString());

            c_odd = 2;
            h = value[5];
            int sum2 = c_odd * int.Parse(h.ToString());

            c_odd = 2;
            h = value[7];
            int sum3 = c_odd * int.Parse(h.ToString());

            int sumOdds2 = sumOdds % 10;
            int sumEvens2 = sumEvens % 10;
            int sump2 = sum2 % 10;
            int sumPairs3 = sum3 % 10;

            int sum = (sumOdds / 10) + (sumEvens / 10) + (sum2 / 10) + (sum3 / 10) + sumOdds2 + sumEvens2 + sump2 + sumPairs3;

            h = value[0];
            int a_odd = int.Parse(h.ToString());
            h = value[2];
            int b_odd = a_odd + int.Parse(h.ToString());
            h = value[4];
            int c_odd2 = b_odd + int.Parse(h.ToString());
            h = value[6];
            int d_odd = c_odd2 + int.Parse(h.ToString());

            return (sum + d_odd) % 10;
        }
        catch
        {
            // Any parse or index failure, such as a non-digit or a value shorter than eight
            // characters, becomes code 13000.
            throw new BarcodeException(13000);
        }
    }

    /// <summary>
    /// Maps a 5-bit value to a character: 0 to 9 become digits, and 10 to 31 become capital letters
    /// with some letters skipped. For example, 10 gives 'B' (66), 13 gives 'F' (70), 16 gives 'J'
    /// (74) and 21 gives 'P' (80).
    /// </summary>
    private char ToSymbolChar(string value)
    {
        int num = Convert.ToInt32(value, 2);

        if (num < 10)
            return num.ToString()[0];
        else if (num >= 10 && num <= 12)
            return (char)(num + 56);
        else if (num >= 13 && num <= 15)
            return (char)(num + 57);
        else if (num >= 16 && num <= 20)
            return (char)(num + 58);
        else
            return (char)(num + 59);
    }

    protected override void Encode()
    {
        // The symbol is framed by the '*' pattern at both ends, with a narrow space after each
        // character.
        AddPattern((string)charPatterns['*'], separatorPattern);
        AddElement(false, GetModuleWidth());

        int checksum = 0;
        try
        {
            checksum = CalculateChecksum(dataToEncode);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        // The check digit is appended to a copy, so dataToEncode keeps its eight digits for later
        // builds. Nine digits are at most 999999999, which is below 2^30, so the 30-bit padding
        // always holds the value.
        string withCheck = dataToEncode + checksum.ToString();

        // The nine-digit number is written as 30 binary digits and cut into six 5-bit groups, each
        // drawn as one character. For example, 123456788 starts with bits 00111, which is 7, so
        // the first character drawn is '7'.
        string b = Convert.ToString(int.Parse(withCheck), 2).PadLeft(30, '0');
        char letter;
        for (int i = 0; i < b.Length; i += 5)
        {
            letter = ToSymbolChar(b.Substring(i, 5));

            AddPattern((string)charPatterns[letter], separatorPattern);
            AddElement(false, GetModuleWidth());
        }
        // The encoded text is the fixed prefix followed by the nine digits, so it includes the
        // check digit.
        SetEncodedText(EmbeddedResourceStrings.GetString(821042150) + withCheck);
        AddPattern((string)charPatterns['*'], separatorPattern);
    }
}
//
//---------------------------------
internal class MicroPdf417Encoder : Pdf417Encoder
{
    /// <summary>
    /// Static tables shared by all instances. VersionTable rows are read by version minus 1: column
    /// 0 is the column count, 1 the row count, 3 and 5 are passed to the error correction, and 4 is
    /// the data codeword capacity.
    /// </summary>
    protected static int[][] ClusterCodewords, VersionTable;
    protected static int[] RowStartCodes, RowStopCodes;
    private static int[][] rowAddressTable;
    protected MicroPdf417Version version;

    public MicroPdf417Version GetVersion()
    {
        return version;
    }
    public void SetVersion(MicroPdf417Version value)
    {
        version = value;
    }

    /// <summary>
    /// Returns the first of 34 versions whose capacity in column 4 is at least ml, so rows must be
    /// ordered by growing capacity. Returns Auto when none fits.
    /// </summary>
    protected MicroPdf417Version FindVersionFor(int ml)
    {
        for (int i = 0; i < 34; i++)
        {
            if (VersionTable[i][4] >= ml)
                return (MicroPdf417Version)(i + 1);
        }

        return MicroPdf417Version.Auto;
    }

    /// <summary>
    /// Builds the codeword list: compaction, size check, version choice, padding, optional macro
    /// block, then error correction. It returns false only for empty data.
    /// </summary>
    protected override bool EncodeCodewords()
    {
        if (GetData() != null && GetData().Length > 0)
        {

            Codewords = new ArrayList();

            switch (CompactionMode)
            {
                case Pdf417CompactionType.Text:
                    Codewords.Add(900);
                    Codewords.AddRange(EncodeText(GetData(), 1));
                    break;

                case Pdf417CompactionType.Numeric:
                    Codewords.Add(902);
                    Codewords.AddRange(EncodeNumeric(GetData(), false));
                    break;

                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeByteCompaction(GetData()));
                    break;

                default:
                    Pdf417CompactionType compactionTypeAux;

                    // In automatic mode the mixed result is the baseline. Each single mode then
                    // replaces it only when strictly shorter, so on a tie the earlier result is
                    // kept.
                    Codewords.AddRange(EncodeAuto(GetData(), 2));

                    ArrayList bestEnconvedVector = new ArrayList();
                    bestEnconvedVector.AddRange(Codewords);
                    Pdf417CompactionType bestCompactionType = Pdf417CompactionType.Auto;

                    foreach (Pdf417CompactionType type in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        compactionTypeAux = type;
                        switch (compactionTypeAux)
                        {
                            case Pdf417CompactionType.Text:
                                // Text and numeric compaction are tried only when the whole data
                                // matches their pattern; byte compaction is always tried.
                                if (!Regex.IsMatch(GetData(), TextCompactionPattern))
                                    continue;
                                Codewords.Add(900);
                                Codewords.AddRange(EncodeText(GetData(), 1));
                                break;

                            case Pdf417CompactionType.Numeric:
                                if (!Regex.IsMatch(GetData(), NumericCompactionPattern))
                                    continue;
                                Codewords.Add(902);
                                Codewords.AddRange(EncodeNumeric(GetData(), false));
                                break;

                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeByteCompaction(GetData()));
                                break;

                            case Pdf417CompactionType.Auto:
                                continue;

                            default:
                                break;
                        }

                        if (Codewords.Count < bestEnconvedVector.Count)
                        {
                            bestEnconvedVector.Clear();
                            bestEnconvedVector.AddRange(Codewords);
                            bestCompactionType = compactionTypeAux;
                        }
                    } //foreach


                    Codewords.Clear();
                    Codewords.AddRange(bestEnconvedVector);
                    CompactionMode = bestCompactionType;
                    break;
            } //compaction type

            // More than 126 codewords fails with code 15000 before any version is chosen.
            if (Codewords.Count > 126) throw new BarcodeException(15000);

            int availCW = Codewords.Count;
            //len
            if (SegmentCount > 0)
            {
                int lenSegCW = 0;
                // The macro block needs 3 codewords plus one per three characters of the file id,
                // and one more on the last segment. For example, a 6-character id on the last
                // segment adds 3+2+1 = 6.
                lenSegCW = 3 + (MacroFileId.Length / 3);
                if (SegmentCount == SegmentIndex + 1) lenSegCW++;
                availCW += lenSegCW;
            }

            MicroPdf417Version newVersion = FindVersionFor(availCW);
            if (newVersion == 0) throw new BarcodeException(15000);

            // A zero version means none was set, so the smallest fitting one is used. A
            // caller-chosen version with less capacity than needed fails with code 15000.
            if (version == 0)
                version = newVersion;
            else if (version < newVersion)
                throw new BarcodeException(15000);

            // The chosen version, column count and row count are published in the lookup table. A
            // second call on the same table may fail if Add rejects duplicate keys.
            GetLookupTable().Add(EmbeddedResourceStrings.GetString(821054924), version);

            int index = (int)version - 1;
            ColumnCount = VersionTable[index][0];
            RowCount = VersionTable[index][1];

            GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039591), ColumnCount);
            GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039603), RowCount);

            int minCW = VersionTable[index][4];
            // Padding with 900 fills the data region up to the version's capacity. It is counted
            // with the macro length included, so the macro codewords added next fill the remaining
            // gap.
            int numCW = minCW - availCW;
            int i;
            if (numCW > 0)
            {
                for (i = 0; i < numCW; i++)
                {
                    Codewords.Add(900);
                }
            }

            if (SegmentCount > 0)
            {
                Codewords.Add(928);
                Codewords.AddRange(GetSegmentIndexCodewords());
                Codewords.AddRange(GetMacroFileIdCodewords());
                if (SegmentCount == SegmentIndex + 1)
                    Codewords.Add(922);
            }

            int errorCodeword = VersionTable[index][3];
            int[] dataCodewords = (int[])Codewords.ToArray(typeof(int));
            // The check codewords are computed over every data, padding and macro codeword and
            // appended after them.
            Codewords.AddRange(CalculateErrorCorrection(dataCodewords, ClusterCodewords, errorCodeword, VersionTable[index][5]));

            return true;
        } //length >0
        return false;
    }

    /// <summary>
    /// Encodes first and then draws each row: left row-indicator pattern, data codewords (with the
    /// centre indicator inserted in 3- and 4-column versions), right row-indicator pattern, and a
    /// final fixed pattern. The bar height is the module width times the wide ratio.
    /// </summary>
    protected override void BuildRows()
    {
        CurrentY = 0;
        SetBarHeight(GetModuleWidth() * GetWideRatio());

        if (!EncodeCodewords())
            throw new BarcodeException(16000);

        int l, c, cl, cc, ccc;
        int index = (int)version - 1;
        // The left, centre and right row-indicator start indices come from rowAddressTable for
        // this version, and the cluster starts from the left index.
        l = rowAddressTable[0][index];
        c = rowAddressTable[1][index];
        cl = rowAddressTable[2][index];
        cc = GetClusterIndex(l);
        int dt = 0;
        int cwIndex = 0;

        for (int row = 1; row <= RowCount; row++)
        {
            SetCursorX(0);
            dt = RowStartCodes[l];
            AddPattern(dt.ToString(), EmbeddedResourceStrings.GetString(821039360), GetBarHeight(), CurrentY);
            for (ccc = 0; ccc < ColumnCount; ccc++)
            {
                // Codewords are consumed in order, so the list length must equal RowCount times
                // ColumnCount or the index runs past the end.
                AddPattern(ClusterTables[cc][(int)Codewords[cwIndex]].ToString(), EmbeddedResourceStrings.GetString(821039381), GetBarHeight(), CurrentY);

                cwIndex++;
                // The centre indicator follows column 0 in 3-column versions and column 1 in
                // 4-column versions; other widths get none.
                if ((ColumnCount == 3 && ccc == 0) || (ColumnCount == 4 && ccc == 1))
                    AddPattern(RowStopCodes[c].ToString(), EmbeddedResourceStrings.GetString(821039360), GetBarHeight(), CurrentY);
            }

            dt = RowStartCodes[cl];
            AddPattern(dt.ToString(), EmbeddedResourceStrings.GetString(821039360), GetBarHeight(), CurrentY);
            AddPattern(EmbeddedResourceStrings.GetString(821039396), EmbeddedResourceStrings.GetString(821039404), GetBarHeight(), CurrentY);
            CurrentY += GetBarHeight();

            l++;
            c++;
            cl++;
            cc++;
            // The indicator indices run 1 to 52 and wrap back to 1, while the cluster cycles 0, 1,
            // 2.
            if (l == 53)
                l = 1;
            if (c == 53)
                c = 1;
            if (cl == 53)
                cl = 1;
            if (cc == 3)
                cc = 0;
        }
    }

    /// <summary>
    /// Cluster for a 1-based row-indicator index: 1 gives 0, 4 gives 0, 5 gives 1.
    /// </summary>
    private int GetClusterIndex(int l)
    {
        int d = (l - 1) % 3;

        return d;
    }
}

//----------------------------------------------------
internal struct Position
{
    /// <summary>
    /// A row and column pair; both fields are hidden from the debugger's variable view.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Row;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Column;

    public Position(int row, int column)
    {
        this.Row = row;
        this.Column = column;
    }
}
//----------------------------------------------------
internal sealed class SegmentedBarcode : QrCodeEncoder
{
    /// <summary>
    /// Turns pipe-separated input into newline-separated QR payload text: a fixed first line, the
    /// first field, the line "2", a second fixed line, then every remaining field. At least two
    /// fields are required, otherwise code 11000 is thrown.
    /// </summary>
    internal override void BuildGeometry()
    {
        if (GetData() == null || GetData().Length == 0) throw new BarcodeException(10000);

        char sep3 = '\x000a'; //new line

        // Split keeps empty fields, so "a||b" yields three fields, and the empty one still gets
        // its own line.
        string[] arrPipe3 = GetData().Split(new char[] { '|' });
        if (arrPipe3.Length < 2) throw new BarcodeException(11000);

        System.Text.StringBuilder dataBuilder = new System.Text.StringBuilder(EmbeddedResourceStrings.GetString(821048130));
        dataBuilder.Append(sep3);
        dataBuilder.Append(arrPipe3[0]);
        dataBuilder.Append(sep3);
        dataBuilder.Append('2');
        dataBuilder.Append(sep3);
        dataBuilder.Append(EmbeddedResourceStrings.GetString(821048136));

        for (int i = 1; i < arrPipe3.Length; i++)
        {
            dataBuilder.Append(sep3);
            dataBuilder.Append(arrPipe3[i]);
        }

        // The payload replaces the stored data before the base builds the QR geometry, so later
        // reads of GetData return the assembled text rather than the input.
        base.SetData(dataBuilder.ToString());

        base.BuildGeometry();
    }
}
#endregion
