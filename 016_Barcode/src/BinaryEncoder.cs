// The GS1 Composite (CC-A, CC-B, CC-C) codeword encoder that the composite components call: part
// 001's DataEncoder, ported under the names this part's callers use (Encode, and the result's
// Bits, Rows and Ecc for its bits, rows and error correction level).
using System;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Turns supplementary text into a string of '0'/'1' characters for the 2D part, then pads it to
/// the capacity chosen by GetLayout. The static currentData field is per thread, so concurrent
/// calls do not share it.
/// </summary>
internal sealed class BinaryEncoder
{
    /// <summary>
    /// Builds the data-region bit string of a composite symbol in three stages. Encode first writes
    /// a header whose layout depends on the data's leading characters, moving whatever the header
    /// does not absorb into a second buffer. It then runs that buffer through a numeric,
    /// alphanumeric and ISO 646 mode machine, and finally pads the bits to the capacity GetLayout
    /// picks. The shared bit StringBuilder is the only output; the Encode, EncodeAlpha, EncodeIso,
    /// EncodeNumericPair and ToBinary helpers each return '0'/'1' text for it to append. Character
    /// 200 ('È') stands for FNC1 throughout. For cw 3, GetLayout also returns columns, rows and
    /// ECC, which Encode feeds into its next call and returns.
    /// </summary>
    [ThreadStatic]
    private static string currentData = null;

    /// <summary>
    /// cw selects the capacity scheme (1 and 2 use fixed ladders per size, 3 computes the grid) and
    /// size is the column count handed to GetLayout. Throws ArgumentOutOfRangeException in several
    /// cases: the bits exceed every capacity, the cw 3 grid needs more than 90 rows or 64 ECC, or
    /// the header prefix holds a character other than a digit, a capital or one of five punctuation
    /// marks.
    /// </summary>
    internal static CodewordResult Encode(string data, short cw, short size)
    {
        int m;
        StringBuilder bit;
        int z;
        // Number of input characters the header has consumed; it becomes the offset handed to
        // AppendSuffix for the remainder.
        int p = 0;
        // Index of the first FNC1 at or after index 2, or -1 when there is none.
        int q = -1;
        short mode = 1;
        // Text left for the mode loop below, after the header has taken what it can.
        StringBuilder var = new StringBuilder();
        // Header method: 1 keeps all data for the mode loop, 2 packs a fixed six-digit field, 3
        // packs a digits-then-letter prefix.
        int bpc = 1;
        int ccVersion = 0;
        // For cw 3 these start at 0 and are filled from the first GetLayout call, so later calls
        // and the result reuse the same grid.
        short dpi = 0;
        short pcolumns = 0;
        // Set when the FNC1 ending the prefix is followed by one of two lookahead strings; those
        // strings' characters (2 or 4) are then skipped in the remaining data.
        bool pendingFNC1Switch4 = false;
        bool pendingFNC1Switch5 = false;

        currentData = data;
        bit = new StringBuilder();

        // The length test binds only to the first two prefixes, since method 2 reads characters 2
        // to 7; shorter input with those prefixes falls through to the third-prefix test.
        if ((currentData.StartsWith(ResourceStrings.GetString(-1988573241)) || currentData.StartsWith(ResourceStrings.GetString(-1988573236))) && currentData.Length >= 8)
        {
            bpc = 2;
        }
        else
        {
            if (currentData.StartsWith(ResourceStrings.GetString(-1988573227)))
            {
                bpc = 3;
            }
        }
        if (bpc == 1)
        {
            // Method 1 writes a single 0 header bit and passes the whole input unchanged to the
            // mode loop.
            bit.Append('0');
            var.Append(currentData);
        }
        else
        {
            if (bpc == 2)
            {
                bit.Append(ResourceStrings.GetString(-1988561325));

                if (currentData.StartsWith(ResourceStrings.GetString(-1988573241)) || currentData.StartsWith(ResourceStrings.GetString(-1988573236)))
                {
                    // The six characters are read as three two-digit numbers a, b, c and packed as
                    // a*384 + (b-1)*32 + c; for "123456" that is 4608 + 1056 + 56 = 5720, written
                    // in 16 bits.
                    string datestr = currentData.Substring(2, 6);
                    int num = int.Parse(datestr.Substring(0, 2)) * 384
                        + (int.Parse(datestr.Substring(2, 2)) - 1) * 32
                        + int.Parse(datestr.Substring(4, 2));

                    bit.Append(ToBinary(num, 16));
                    // The second input character picks between two header strings.
                    bit.Append(currentData[1] == '1' ? ResourceStrings.GetString(-1988559624) : ResourceStrings.GetString(-1988564128));

                    // indicator + 6 digit date = 8
                    p = 8;

                    // If the two characters after the fixed eight match the header string, they
                    // are skipped; otherwise an FNC1 is put in front of the remaining data.
                    if (currentData.Length - p >= 2 && currentData.Substring(p, 2) == ResourceStrings.GetString(-1988561325))
                    {
                        p += 2;
                    }
                    else
                    {
                        var.Append('È');
                    }
                }
                else
                {
                    bit.Append(ResourceStrings.GetString(-1988573241));
                    p = 2;
                }

                // Hands over the input from offset p onward, after what the header consumed.
                StringBuilderHelper.AppendSuffix(var, currentData, p);
            }
            else
            {
                if (bpc == 3)
                {
                    // The prefix runs from index 2 up to the first FNC1, or to the end of the
                    // input when there is none.
                    q = currentData.IndexOf('È', 2);
                    string prefix = q == -1 ? currentData.Substring(2) : currentData.Substring(2, q - 2);
                    int plen = prefix.Length;
                    if (plen > 0)
                    {
                        // Only the first four prefix characters are scanned. The first must be 1-9
                        // and later ones 0-9, until a capital ends the scan with found set. For
                        // "12A" pfxidx is 3, while "0A" and "1234" leave found false.
                        string temp = plen >= 4 ? prefix.Substring(0, 4) : prefix;
                        bool found = false;
                        int pfxidx = 0;
                        for (m = 0; m < temp.Length; m++)
                        {
                            if (IsUpper(temp[m]))
                            {
                                //found of some alpha character
                                found = true;
                                pfxidx++;
                                break;
                            }
                            else
                            {
                                if ((m == 0 && IsNonZeroDigit(temp[m])) || (m > 0 && IsDigit(temp[m])))
                                {
                                    //moving prefix index forward...
                                    pfxidx++;
                                }
                                else
                                {
                                    found = false;
                                    break;
                                }
                            }
                        }

                        // The digits-and-letter pattern matched; the prefix is compressed into the
                        // header and p advances past the two leading characters.
                        if (found)
                        {
                            bit.Append(ResourceStrings.GetString(-1988573241));
                            p += 2;

                            //Analyzing the rest of the alphanumeric string...
                            string rest = prefix.Substring(pfxidx);
                            // The counts over the rest of the prefix pick its encoding. Any
                            // punctuation picks version 1 (alpha codes). More capitals than digits
                            // picks 2 (5- or 6-bit codes). Anything else picks 3, which leaves the
                            // rest to the mode loop.
                            int numArct = 0;
                            int alphaArct = 0;
                            int puncArct = 0;
                            // Every character after the letter must be a capital, a digit or one
                            // of IsPunctuation's five marks, or the call throws.
                            for (m = 0; m < plen - pfxidx; m++)
                            {
                                if (IsUpper(rest[m]))
                                {
                                    alphaArct++;
                                }
                                else if (IsDigit(rest[m]))
                                {
                                    numArct++;
                                }
                                else if (IsPunctuation(rest[m]))
                                {
                                    puncArct++;
                                }
                                else
                                {
                                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988573214));
                                }
                            }

                            //Switching...
                            if (puncArct > 0)
                            {
                                bit.Append('0');
                                ccVersion = 1;
                            }
                            else if (alphaArct > numArct)
                            {
                                bit.Append(ResourceStrings.GetString(-1988573241));
                                ccVersion = 2;
                            }
                            else
                            {
                                bit.Append(ResourceStrings.GetString(-1988561325));
                                ccVersion = 3;
                            }

                            //including FNC1...
                            if (q > -1 && (currentData.Substring(q + 1).StartsWith(ResourceStrings.GetString(-1988573194)) || currentData.Substring(q + 1).StartsWith(ResourceStrings.GetString(-1988573185))))
                            {
                                // Looks past the FNC1 ending the prefix for one of two strings and
                                // records which one, so its characters are skipped later.
                                if (currentData.Substring(q + 1).StartsWith(ResourceStrings.GetString(-1988573194)))
                                {
                                    bit.Append(ResourceStrings.GetString(-1988561325));
                                    pendingFNC1Switch4 = true;
                                }
                                else
                                {
                                    bit.Append(ResourceStrings.GetString(-1988573241));
                                    pendingFNC1Switch5 = true;
                                }
                            }
                            else
                            {
                                // A single 0 bit marks that no lookahead string follows the FNC1.
                                bit.Append('0');
                            }


                            // p now covers the two leading characters and the digits-plus-letter
                            // part of the prefix.
                            p += pfxidx;

                            // The digits before the letter as a number, 0 when the letter comes
                            // first. For prefix "12A", num is 12 and the letter is 'A'.
                            int num = pfxidx <= 1 ? 0 : int.Parse(prefix.Substring(0, pfxidx - 1));
                            string ai4table = ResourceStrings.GetString(-1988573302);
                            // Short form: num below 31 and the letter found in the table give 5
                            // bits of num plus the letter's 4-bit table index. Otherwise a marker,
                            // 10 bits of num and the letter's 5-bit offset from 'A' are written.
                            if (num < 31 && ai4table.IndexOf(prefix[pfxidx - 1]) > -1)
                            {
                                bit.Append(ToBinary(num, 5));
                                bit.Append(ToBinary(ai4table.IndexOf(prefix[pfxidx - 1]), 4));
                            }
                            else
                            {
                                bit.Append(ResourceStrings.GetString(-1988573283));
                                bit.Append(ToBinary(num, 10));
                                bit.Append(ToBinary(prefix[pfxidx - 1] - 65, 5));
                            }

                            // Versions 1 and 2 encode the rest of the prefix directly into bits
                            // and count each character into p; version 3 moves it into var
                            // instead.
                            switch (ccVersion)
                            {
                                case 1:
                                    for (m = 0; m < rest.Length; m++)
                                    {
                                        bit.Append(EncodeAlpha(rest[m]));
                                        p++;
                                    }
                                    if (q > -1)
                                    {
                                        //including FNC1...
                                        bit.Append(EncodeAlpha('È'));
                                        p++;
                                    }
                                    // With an FNC1, p has reached q + 1. The 2 or 4 extra
                                    // characters skip the recorded lookahead string, so the mode
                                    // loop starts after it.
                                    StringBuilderHelper.AppendSuffix(var, currentData, p + (pendingFNC1Switch4 ? 2 : (pendingFNC1Switch5 ? 4 : 0)));
                                    break;

                                case 2:
                                    for (m = 0; m < rest.Length; m++)
                                    {
                                        if (IsUpper(rest[m]))
                                        {
                                            // Capitals take 5 bits as their offset from 'A' ('A'
                                            // gives 0); digits and other characters take 6 bits as
                                            // their code plus 4 ('0' gives 52).
                                            bit.Append(ToBinary(((byte)rest[m]) - 65, 5));
                                        }
                                        else
                                        {
                                            bit.Append(ToBinary(((byte)rest[m]) + 4, 6));
                                        }
                                        p++;
                                    }
                                    if (q > -1)
                                    {
                                        //including FNC1...
                                        bit.Append(ResourceStrings.GetString(-1988573283));
                                        p++;
                                    }
                                    StringBuilderHelper.AppendSuffix(var, currentData, p + (pendingFNC1Switch4 ? 2 : (pendingFNC1Switch5 ? 4 : 0)));
                                    break;

                                default:
                                    //ccVersion=3
                                    var.Append(rest);
                                    // The FNC1 ending the prefix is kept in var so the mode loop
                                    // encodes it.
                                    if (q > -1)
                                    {
                                        //including FNC1...
                                        var.Append('È');
                                    }
                                    if (pendingFNC1Switch4)
                                    {
                                        // 2 + pfxidx + rest.Length + 1 is the index just after the
                                        // FNC1; the extra 2 or 4 skip the lookahead string.
                                        StringBuilderHelper.AppendSuffix(var, currentData, 2 + pfxidx + rest.Length + 1 + 2);
                                    }
                                    if (pendingFNC1Switch5)
                                    {
                                        StringBuilderHelper.AppendSuffix(var, currentData, 2 + pfxidx + rest.Length + 1 + 4);
                                    }
                                    if (q > -1 && !pendingFNC1Switch4 && !pendingFNC1Switch5)
                                    {
                                        // With no lookahead string, everything after the FNC1
                                        // follows in var.
                                        StringBuilderHelper.AppendSuffix(var, currentData, q + 1);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // No digits-and-letter prefix: a 0 bit, and the whole input goes to
                            // the mode loop, as with method 1.
                            bit.Append('0');
                            var.Append(currentData);
                        }
                    }
                    else
                    {
                        bit.Append('0');
                        var.Append(currentData);
                    }
                }
            }
        }


        // The three mode blocks are separate ifs, not an else chain. A block that only switches
        // mode falls into the next block in the same pass with the same m, and only blocks that
        // encode a character advance m.
        string dataStr = var.ToString();
        int ndat = dataStr.Length;
        if (ndat > 0)
        {
            for (m = 0; m < ndat;)
            {
                //NUMERIC MODE
                if (mode == 1)
                {
                    // Numeric mode leaves as soon as the next two characters are not a digit/FNC1
                    // pair; a digit paired with FNC1 still counts as numeric.
                    if (ndat - m >= 2 && !IsNumericPair(dataStr.Substring(m, 2)))
                    {
                        //switch to ALPHA
                        bit.Append(ResourceStrings.GetString(-1988573271));
                        mode = 2;
                    }
                    else
                    {
                        // A lone final digit cannot form a pair, so the fill depends on how many
                        // bits remain before the capacity that the current length selects.
                        if (ndat - m == 1)
                        {
                            //single char left to encode...
                            if (IsDigit(dataStr[m]))
                            {
                                //adding trailing 0...
                                CodewordLayout dims = GetLayout(cw, size, bit.Length, dpi, pcolumns);
                                // For cw 3 the grid is carried forward so the final GetLayout call
                                // starts from it.
                                if (cw == 3)
                                {
                                    size = dims.Columns;
                                    dpi = dims.Rows;
                                    pcolumns = dims.Ecc;
                                }
                                z = dims.Capacity;
                                if (z == -1)
                                {
                                    throw new ArgumentOutOfRangeException();
                                }
                                int padlen = z - bit.Length;
                                // With 4 to 6 spare bits, the digit is written as its value + 1 in
                                // 4 bits, right-padded with zeros: '7' with 6 spare gives 100000.
                                // Otherwise it is paired with FNC1, which gives 11*7 + 10 + 8 =
                                // 95.
                                if (padlen >= 4 && padlen <= 6)
                                {
                                    string padStr = ToBinary(dataStr[m] - 48 + 1, 4);
                                    bit.Append(padStr.PadRight(padlen, '0'));
                                    m++;
                                }
                                else
                                {
                                    //encode last digit paired with FNC1...
                                    bit.Append(EncodeNumericPair(dataStr[m], 'È'));
                                    m++;
                                }
                            }
                            else
                            {
                                //switch to ALPHA
                                bit.Append(ResourceStrings.GetString(-1988573271));
                                mode = 2;
                            }
                        }
                        else
                        {
                            //encode next pair using NUMERIC...
                            bit.Append(EncodeNumericPair(dataStr[m], dataStr[m + 1]));
                            m += 2;
                        }
                    }
                }

                //ALPHA MODE
                if (mode == 2)
                {
                    // An FNC1 in alpha mode is written with the alpha code and returns the loop to
                    // numeric mode.
                    if (dataStr[m] == 200)
                    {
                        //Encoding FNC1...
                        bit.Append(EncodeAlpha(dataStr[m]));
                        m++;

                        //swith to NUMERIC
                        mode = 1;
                    }
                    else
                    {
                        // A lowercase letter, space or other character IsIsoOnly lists has no
                        // alpha code, so the loop latches to ISO mode without consuming anything.
                        if (IsIsoOnly(dataStr[m]))
                        {
                            bit.Append(ResourceStrings.GetString(-1988573260));
                            mode = 3;
                        }
                        else
                        {
                            // Numeric is worth returning to when the next six characters form
                            // three numeric pairs, or when the whole remainder (at least four,
                            // even length) is numeric pairs.
                            if (ndat - m >= 6 && IsNumericPair(dataStr.Substring(m, 2)) && IsNumericPair(dataStr.Substring(m + 2, 2)) && IsNumericPair(dataStr.Substring(m + 4, 2)))
                            {
                                bit.Append(ResourceStrings.GetString(-1988563164));
                                mode = 1;
                            }
                            else if (ndat - m >= 4 && IsAllNumericPairs(dataStr.Substring(m)))
                            {
                                bit.Append(ResourceStrings.GetString(-1988563164));
                                mode = 1;
                            }
                            else
                            {
                                bit.Append(EncodeAlpha(dataStr[m]));
                                m++;
                            }
                        }
                    }
                }

                //ISO/IEC 646 MODE
                if (mode == 3)
                {
                    // In ISO mode an FNC1 likewise uses its code and returns to numeric.
                    if (dataStr[m] == 200)
                    {
                        //Encoding FNC1...
                        bit.Append(EncodeIso(dataStr[m]));
                        m++;

                        //swith to NUMERIC
                        mode = 1;
                    }
                    else
                    {
                        // The loop looks ahead at up to ten characters from m, fewer near the end.
                        // For m = 3 with ndat = 20 it checks indices 3 to 12; any ISO-only
                        // character among them keeps the loop in ISO mode.
                        bool condition1 = true;
                        z = ndat - m;
                        if (z >= 10)
                        {
                            z = m + 10;
                        }
                        else
                        {
                            z = ndat;
                        }

                        for (int k = m; k < z; k++)
                        {
                            if (IsIsoOnly(dataStr[k]))
                            {
                                condition1 = false;
                                break;
                            }
                        }

                        if (condition1)
                        {
                            if ((m + 4 <= ndat) && IsNumericPair(dataStr.Substring(m, 4)))
                            {
                                // The numeric latch is not written when the preceding character
                                // was FNC1.
                                if (m == 0 || dataStr[m - 1] != 200)
                                {
                                    bit.Append(ResourceStrings.GetString(-1988563164));
                                }
                                mode = 1;
                            }
                            else
                            {
                                // With five or more characters left and none ISO-only, the loop
                                // latches down to alpha mode; near the end it stays in ISO and
                                // encodes one character.
                                if (m + 5 <= ndat)
                                {
                                    bit.Append(ResourceStrings.GetString(-1988573260));
                                    mode = 2;
                                }
                                else
                                {
                                    bit.Append(EncodeIso(dataStr[m]));
                                    m++;
                                }
                            }
                        }
                        else
                        {
                            bit.Append(EncodeIso(dataStr[m]));
                            m++;
                        }
                    }
                }
            }
        }

        // The final capacity is recomputed after all data bits are written; -1 means nothing fits.
        CodewordLayout dims2 = GetLayout(cw, size, bit.Length, dpi, pcolumns);
        // Updates the cw 3 grid again, because the bit count has grown since any earlier call.
        if (cw == 3)
        {
            size = dims2.Columns;
            dpi = dims2.Rows;
            pcolumns = dims2.Ecc;
        }
        int maxcodewords = dims2.Capacity;
        if (maxcodewords == -1)
        {
            throw new ArgumentOutOfRangeException();
        }

        // Number of padding bits needed to reach the capacity; may be zero.
        int remaining = maxcodewords - bit.Length;

        for (int cnt = 0; cnt < remaining;)
        {
            //pad the last codewords...
            if (mode == 1)
            {
                // Still in numeric mode, at most four spare bits get a fixed string padded with
                // zeros; otherwise a latch to alpha is written and counted as four bits.
                if (remaining <= 4)
                {
                    bit.Append(ResourceStrings.GetString(-1988559624).PadRight(remaining, '0'));
                    break;
                }

                //switch to ALPHA...
                bit.Append(ResourceStrings.GetString(-1988573271));
                cnt += 4;
                mode = 2;
            }
            else
            {
                // In alpha or ISO mode the same pad string repeats while five bits remain; the
                // last partial chunk appends only its first remaining - cnt characters.
                if (remaining - cnt >= 5)
                {
                    bit.Append(ResourceStrings.GetString(-1988573260));
                    cnt += 5;
                }
                else
                {
                    bit.Append(ResourceStrings.GetString(-1988573260), 0, remaining - cnt);
                    break;
                }
            }
        }


        CodewordResult ret = new CodewordResult();
        // Columns, Rows and Ecc are filled only for cw 3; for cw 1 and 2 they keep their default
        // 0.
        if (cw == 3)
        {
            ret.Columns = size;
            ret.Rows = dpi;
            ret.Ecc = pcolumns;
        }
        ret.Bits = bit.ToString();
        return ret;
    }

    /// <summary>
    /// Returns the capacity in bits for a payload of bitlen bits, or -1 when nothing is large
    /// enough. For cw 3 it also returns the columns, rows and ECC it derived; rows is only
    /// overwritten there.
    /// </summary>
    private static CodewordLayout GetLayout(short cw, short size, int bitlen, short rows, short pcolumns)
    {
        CodewordLayout ret = new CodewordLayout();
        int z = -1;
        // Each ladder is a chain of separate ifs from largest to smallest, so z ends as the
        // smallest listed capacity not below bitlen. For size 2 and bitlen 100, z passes 167, 138,
        // 118 and stops at 108.
        if (cw == 1)
        {
            if (size == 2)
            {
                if (bitlen > 167)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 167)
                {
                    z = 167;
                }
                if (bitlen <= 138)
                {
                    z = 138;
                }
                if (bitlen <= 118)
                {
                    z = 118;
                }
                if (bitlen <= 108)
                {
                    z = 108;
                }
                if (bitlen <= 88)
                {
                    z = 88;
                }
                if (bitlen <= 78)
                {
                    z = 78;
                }
                if (bitlen <= 59)
                {
                    z = 59;
                }
            }
            else if (size == 3)
            {
                if (bitlen > 167)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 167)
                {
                    z = 167;
                }
                if (bitlen <= 138)
                {
                    z = 138;
                }
                if (bitlen <= 118)
                {
                    z = 118;
                }
                if (bitlen <= 98)
                {
                    z = 98;
                }
                if (bitlen <= 78)
                {
                    z = 78;
                }
            }
            else //size=4
            {
                // Any size other than 2 or 3 takes this ladder.
                if (bitlen > 197)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 197)
                {
                    z = 197;
                }
                if (bitlen <= 167)
                {
                    z = 167;
                }
                if (bitlen <= 138)
                {
                    z = 138;
                }
                if (bitlen <= 108)
                {
                    z = 108;
                }
                if (bitlen <= 78)
                {
                    z = 78;
                }
            }
        }
        else if (cw == 2)
        {
            // For cw 2 a size other than 2, 3 or 4 matches no ladder and leaves z at -1, as does
            // any cw outside 1 to 3.
            if (size == 2)
            {
                if (bitlen > 336)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 336)
                {
                    z = 336;
                }
                if (bitlen <= 296)
                {
                    z = 296;
                }
                if (bitlen <= 256)
                {
                    z = 256;
                }
                if (bitlen <= 208)
                {
                    z = 208;
                }
                if (bitlen <= 160)
                {
                    z = 160;
                }
                if (bitlen <= 104)
                {
                    z = 104;
                }
                if (bitlen <= 56)
                {
                    z = 56;
                }
            }
            else if (size == 3)
            {
                if (bitlen > 768)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 768)
                {
                    z = 768;
                }
                if (bitlen <= 648)
                {
                    z = 648;
                }
                if (bitlen <= 536)
                {
                    z = 536;
                }
                if (bitlen <= 416)
                {
                    z = 416;
                }
                if (bitlen <= 304)
                {
                    z = 304;
                }
                if (bitlen <= 208)
                {
                    z = 208;
                }
                if (bitlen <= 152)
                {
                    z = 152;
                }
                if (bitlen <= 112)
                {
                    z = 112;
                }
                if (bitlen <= 72)
                {
                    z = 72;
                }
                if (bitlen <= 32)
                {
                    z = 32;
                }
            }
            else if (size == 4)
            {
                if (bitlen > 1184)
                {
                    z = -1;
                }                // Not enough room
                if (bitlen <= 1184)
                {
                    z = 1184;
                }
                if (bitlen <= 1016)
                {
                    z = 1016;
                }
                if (bitlen <= 840)
                {
                    z = 840;
                }
                if (bitlen <= 672)
                {
                    z = 672;
                }
                if (bitlen <= 496)
                {
                    z = 496;
                }
                if (bitlen <= 352)
                {
                    z = 352;
                }
                if (bitlen <= 264)
                {
                    z = 264;
                }
                if (bitlen <= 208)
                {
                    z = 208;
                }
                if (bitlen <= 152)
                {
                    z = 152;
                }
                if (bitlen <= 96)
                {
                    z = 96;
                }
                if (bitlen <= 56)
                {
                    z = 56;
                }
            }
        }
        else if (cw == 3)
        {
            //Auto
            int[] table = { 48, 176, 352, 927, 0 };

            // Bits are rounded up to bytes, and each full group of six bytes counts as five units,
            // plus one unit per leftover byte. For bitlen 100: 13 bytes, so leftover is 2*5 + 1 =
            // 11.
            int codewords = (bitlen + 7) / 8;
            int leftover = (codewords / 6) * 5 + codewords % 6;
            int w = 0;
            int k;
            // k doubles from 8 to 64 and stops at the first value whose table limit holds leftover
            // + k. For 11 units, 11 + 8 = 19 fits under 48, so k is 8. A k past 64 throws.
            for (k = 8; k <= 64; k *= 2)
            {
                if ((leftover + k) <= table[w])
                {
                    break;
                }
                w++;
            }
            if (k > 64)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The increment makes the first pass test the incoming size. Rows are the ceiling of
            // (3 + leftover + k) / size, at least 3, and size shrinks while size + 4 exceeds four
            // times the rows. For size 4 that gives (22 + 3) / 4 = 6 rows, and 8 <= 24 ends the
            // loop.
            size++;
            do
            {
                size--;
                rows = (short)Math.Max(3, (3 + leftover + k + size - 1) / size);
                if (rows > 90)
                {
                    throw new ArgumentOutOfRangeException();
                }
            } while (size + 4 > rows * 4);

            // With only three rows, the columns widen to hold all units, at least 4.
            if (rows == 3)
            {
                size = (short)Math.Max(4, (3 + leftover + k + 2) / 3);
            }

            // Units left after the grid's 3 overhead units and k are turned back into bits, every
            // five units counting as six bytes. The 4x6 example gives 24 - 3 - 8 = 13 units, so 6
            // + 3 = 9 bytes and 72 bits.
            leftover = size * rows - 1 - 2 - k;
            codewords = (leftover / 5) * 6 + leftover % 5;
            z = codewords * 8;

            ret.Columns = size;
            ret.Rows = rows;
            ret.Ecc = (short)k;
        }

        ret.Capacity = z;
        return ret;
    }

    private static string ToBinary(int b, int e)
    {
        // PadLeft never truncates, so a value wider than e bits comes back longer. A negative b
        // gives the 32-bit two's-complement form.
        return Convert.ToString(b, 2).PadLeft(e, '0');
    }

    private static bool IsUpper(char b)
    {
        if (b >= 'A' && b <= 'Z')
        {
            return true;
        }
        return false;
    }

    private static bool IsNonZeroDigit(char b)
    {
        if (b >= '1' && b <= '9')
        {
            return true;
        }
        return false;
    }

    private static bool IsDigit(char b)
    {
        if (b >= '0' && b <= '9')
        {
            return true;
        }
        return false;
    }

    private static bool IsPunctuation(char b)
    {
        return (b == '*' || b == ',' || b == '-' || b == '.' || b == '/');
    }

    /// <summary>
    /// Digits take 5 bits ('0' gives 5), capitals 6 bits ('A' gives 32), and FNC1 and the five
    /// marks fixed strings. Any other character returns an empty string, which adds no bits.
    /// </summary>
    private static string EncodeAlpha(char b)
    {
        if (IsDigit(b))
        {
            return ToBinary(b - 43, 5);
        }

        if (IsUpper(b))
        {
            return ToBinary(b - 33, 6);
        }

        //Punc or FNC1
        switch (b)
        {
            case (char)200/*FNC1*/:
                return ResourceStrings.GetString(-1988573376);

            case '*':
                return ResourceStrings.GetString(-1988573364);

            case ',':
                return ResourceStrings.GetString(-1988573351);

            case '-':
                return ResourceStrings.GetString(-1988573334);

            case '.':
                return ResourceStrings.GetString(-1988573321);

            case '/':
                return ResourceStrings.GetString(-1988573440);

            default:
                return string.Empty;

        }
    }

    /// <summary>
    /// Reads only the first two characters. True for two digits or a digit next to FNC1 on either
    /// side; two FNC1s do not count.
    /// </summary>
    private static bool IsNumericPair(string b)
    {
        if ((IsDigit(b[0]) && IsDigit(b[1])) || (b[0] == 200 && IsDigit(b[1])) || (IsDigit(b[0]) && b[1] == 200))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each side is 0-9, or 10 for FNC1, packed as 11*c1 + c2 + 8 in 7 bits; "12" gives 21, written
    /// as 0010101.
    /// </summary>
    private static string EncodeNumericPair(char b, char e)
    {
        int c1 = (b == 200/*FNC1*/ ? 10 : (b - 48)); // is FNC1?
        int c2 = (e == 200/*FNC1*/ ? 10 : (e - 48)); // is FNC1?
        int n = 11 * c1 + c2 + 8;
        return ToBinary(n, 7);
    }

    /// <summary>
    /// Lowercase letters, space and the listed marks; the mode loop treats these as needing ISO
    /// mode.
    /// </summary>
    private static bool IsIsoOnly(char b)
    {
        if (b >= 'a' && b <= 'z')
        {
            return true;
        }

        if (b == '!' || b == '"' || b == '%' || b == '&' || b == '\'' || b == '(' || b == ')' || b == '+' || b == ':' || b == ';' || b == '<' || b == '=' || b == '>' || b == '?' || b == '_' || b == ' ')
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Digits share the 5-bit alpha codes, capitals give 7 bits as code - 1 ('A' gives 64),
    /// lowercase 7 bits as code - 7 ('a' gives 90), and FNC1 the same fixed string as in alpha
    /// mode.
    /// </summary>
    private static string EncodeIso(char b)
    {
        if (IsDigit(b))
        {
            return ToBinary(b - 43, 5);
        }

        if (IsUpper(b))
        {
            return ToBinary(b - 1, 7);
        }

        //Punc or FNC1
        if (b == (char)200/*FNC1*/)
        {
            return ResourceStrings.GetString(-1988573376);
        }

        if (b >= 'a' && b <= 'z')
        {
            return ToBinary(b - 7, 7);
        }

        switch (b)
        {
            // The remaining marks and space take 8-bit values 232 to 252 in the order listed;
            // other characters give an empty string.
            case '!':
                return ToBinary(232, 8);

            case '"':
                return ToBinary(233, 8);

            case '%':
                return ToBinary(234, 8);

            case '&':
                return ToBinary(235, 8);

            case '\'':
                return ToBinary(236, 8);

            case '(':
                return ToBinary(237, 8);

            case ')':
                return ToBinary(238, 8);

            case '*':
                return ToBinary(239, 8);

            case '+':
                return ToBinary(240, 8);

            case ',':
                return ToBinary(241, 8);

            case '-':
                return ToBinary(242, 8);

            case '.':
                return ToBinary(243, 8);

            case '/':
                return ToBinary(244, 8);

            case ':':
                return ToBinary(245, 8);

            case ';':
                return ToBinary(246, 8);

            case '<':
                return ToBinary(247, 8);

            case '=':
                return ToBinary(248, 8);

            case '>':
                return ToBinary(249, 8);

            case '?':
                return ToBinary(250, 8);

            case '_':
                return ToBinary(251, 8);

            case ' ':
                return ToBinary(252, 8);

            default:
                return string.Empty;
        }
    }

    private static bool IsAllNumericPairs(string b)
    {
        bool ret = true;
        // An odd length fails at once; an empty string returns true.
        if (b.Length % 2 != 0) return false;
        for (int i = 0; i < b.Length; i += 2)
        {
            if (!IsNumericPair(b.Substring(i, 2)))
            {
                ret = false;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Capacity is in bits, with -1 when nothing fits; Columns, Rows and Ecc are set only by the cw
    /// 3 branch.
    /// </summary>
    private struct CodewordLayout
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int Capacity;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal short Columns;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal short Rows;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal short Ecc;
    }

    /// <summary>
    /// Bits holds the padded '0'/'1' string; the grid fields stay 0 unless cw was 3.
    /// </summary>
    internal struct CodewordResult
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string Bits;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int Columns;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int Rows;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int Ecc;
    }
}
