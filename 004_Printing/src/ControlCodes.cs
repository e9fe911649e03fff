/*
 * Frames field data between STX and ETX markers for a printer command stream, writing each marker
 * either as the raw control byte or as a readable name. The byte values are kept in static fields,
 * and GetControlNames maps those values to their names. Each of the three AppendFramed overloads
 * writes a start marker, then the field data, then an end marker. The first writes into a
 * StringBuilder. The second UTF-8 encodes a string into a byte list, and the third copies bytes
 * that are already encoded into a byte list.
 */
using System.Text;
using System.Collections.Generic;

internal static class ControlCodes
{
    //control characters
    internal static byte Semicolon = 59;
    /// <summary>
    /// These are static and writable rather than const. GetControlNames uses their values as
    /// dictionary keys, so the values must stay distinct or building the dictionary throws
    /// ArgumentException.
    /// </summary>
    internal static byte Nul = 0;
    internal static byte Soh = 1;
    internal static byte Stx = 2;
    internal static byte Etx = 3;
    internal static byte Eot = 4;
    internal static byte Enq = 5;
    internal static byte Ack = 6;
    internal static byte Bel = 7;
    internal static byte Bs = 8;
    internal static byte Lf = 10;
    internal static byte Vt = 11;
    internal static byte Ff = 12;
    internal static byte Cr = 13;
    internal static byte So = 14;
    internal static byte Si = 15;
    internal static byte Dle = 16;
    internal static byte Syn = 22;
    internal static byte Etb = 23;
    internal static byte Can = 24;
    internal static byte Em = 25;
    internal static byte Sub = 26;
    internal static byte Esc = 27;
    internal static byte Fs = 28;
    internal static byte Gs = 29;
    internal static byte Rs = 30;
    internal static byte Us = 31;
    internal static byte Del = 127;

        internal static Dictionary<byte, string> GetControlNames()
        {
            // A new dictionary of 27 entries is built on every call, so each AppendFramed call
            // with replaceCtrlChars set builds two of them, one for STX and one for ETX.
            return new Dictionary<byte, string>
            {
                {Nul, StringResolver.GetString(207417573)},
                {Soh, StringResolver.GetString(207417585)},
                {Stx, "<STX>"},
                {Etx, "<ETX>"},
                {Eot, StringResolver.GetString(207417557)},
                {Enq, StringResolver.GetString(207417505)},
                {Ack, StringResolver.GetString(207417517)},
                {Bel, StringResolver.GetString(207417529)},
                {Bs, StringResolver.GetString(207417477)},
                {Lf, StringResolver.GetString(207417488)},
                {Vt, StringResolver.GetString(207417503)},
                {Ff, StringResolver.GetString(207417450)},
                {Cr, StringResolver.GetString(207417457)},
                {So, StringResolver.GetString(207417468)},
                {Si, StringResolver.GetString(207417419)},
                {Dle, StringResolver.GetString(207417430)},
                {Syn, StringResolver.GetString(207417378)},
                {Etb, StringResolver.GetString(207417390)},
                {Can, StringResolver.GetString(207417402)},
                {Em, StringResolver.GetString(207417350)},
                {Sub, StringResolver.GetString(207417357)},
                {Esc, StringResolver.GetString(207417369)},
                {Fs, StringResolver.GetString(207417829)},
                {Gs, StringResolver.GetString(207417840)},
                {Rs, StringResolver.GetString(207417855)},
                {Us, StringResolver.GetString(207417802)},
                {Del, StringResolver.GetString(207417809)},
            };
        }

    /*
    * Modifies source StringBuilder
    * Wraps field data in STX/ETX, written as control characters or as their names
    */
    internal static void AppendFramed(ref StringBuilder source, string fieldData, bool replaceCtrlChars)
    {
        // With fieldData "ABC" and replaceCtrlChars false, the builder gains the chars 0x02 'A'
        // 'B' 'C' 0x03. With it true, the builder gains "<STX>ABC<ETX>" instead.
        if (replaceCtrlChars)
            source.Append(GetControlNames()[Stx]);
        else
            source.Append((char)Stx);

        // StringBuilder.Append with a null string adds nothing, so null fieldData yields just the
        // two markers.
        source.Append(fieldData);

        if (replaceCtrlChars)
            source.Append(GetControlNames()[Etx]);
        else source.Append((char)Etx);
    }


    /*
    * Modifies source ByteArray
    * Wraps field data in STX/ETX, written as control bytes or as their names
    */
    internal static void AppendFramed(ref List<byte> source, string fieldData, bool replaceCtrlChars)
    {
        // In replaced mode, the marker name is UTF-8 encoded so that it matches the encoding of
        // the field bytes that follow.
        if (replaceCtrlChars)
            source.AddRange(Encoding.UTF8.GetBytes(GetControlNames()[Stx]));
        else
            source.Add(Stx);

        // The text is always UTF-8 here, whatever encoding the caller uses elsewhere, so "é"
        // becomes the two bytes C3 A9. A null fieldData makes GetBytes throw
        // ArgumentNullException.
        source.AddRange(Encoding.UTF8.GetBytes(fieldData));

        if (replaceCtrlChars)
            source.AddRange(Encoding.UTF8.GetBytes(GetControlNames()[Etx]));
        else
            source.Add(Etx);
    }

    /*
    * Modifies source ByteArray
    * Wraps field data in STX/ETX, written as control bytes or as their names
    */
    internal static void AppendFramed(ref List<byte> source, List<byte> fieldData, bool replaceCtrlChars)
    {
        if (replaceCtrlChars)
            source.AddRange(Encoding.UTF8.GetBytes(GetControlNames()[Stx]));
        else
            source.Add(Stx);

        // The bytes are copied as given without re-encoding, so a caller that has already encoded
        // in another code page keeps those bytes unchanged.
        source.AddRange(fieldData);

        if (replaceCtrlChars)
            source.AddRange(Encoding.UTF8.GetBytes(GetControlNames()[Etx]));
        else
            source.Add(Etx);
    }
}
