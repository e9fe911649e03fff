/*
 * Holds byte values for ASCII control codes plus the semicolon. It also holds a map from most of
 * those bytes to strings fetched through ResourceStrings2, and helpers that wrap a payload between
 * STX and ETX. Each AppendEncoded overload writes three parts in order into the caller's buffer:
 * start marker, payload, end marker. The flag picks whether the markers are the raw bytes 2 and 3
 * or the mapped strings. The byte values are plain static fields, so the dictionary keys and
 * marker bytes follow whatever values those fields hold when a method runs.
 */
using System.Collections.Generic;
using System.Text;

internal static class AsciiConstants
{
    internal static byte Semicolon = 59;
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

    /// <summary>
    /// Builds a new dictionary on every call, so each AppendEncoded call with the flag set builds
    /// it twice. Semicolon has no entry, and looking it up would throw KeyNotFoundException.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<byte, string> ControlNameMap() =>
        new Dictionary<byte, string>
        {
            {Nul, ResourceStrings2.GetString(1461128726)},
            {Soh, ResourceStrings2.GetString(1461128730)},
            {Stx, ResourceStrings2.GetString(1461128686)},
            {Etx, ResourceStrings2.GetString(1461128690)},
            {Eot, ResourceStrings2.GetString(1461128646)},
            {Enq, ResourceStrings2.GetString(1461128650)},
            {Ack, ResourceStrings2.GetString(1461128670)},
            {Bel, ResourceStrings2.GetString(1461128610)},
            {Bs, ResourceStrings2.GetString(1461128630)},
            {Lf, ResourceStrings2.GetString(1461128637)},
            {Vt, ResourceStrings2.GetString(1461128576)},
            {Ff, ResourceStrings2.GetString(1461128599)},
            {Cr, ResourceStrings2.GetString(1461128602)},
            {So, ResourceStrings2.GetString(1461128545)},
            {Si, ResourceStrings2.GetString(1461128564)},
            {Dle, ResourceStrings2.GetString(1461128571)},
            {Syn, ResourceStrings2.GetString(1461128527)},
            {Etb, ResourceStrings2.GetString(1461128531)},
            {Can, ResourceStrings2.GetString(1461128487)},
            {Em, ResourceStrings2.GetString(1461128491)},
            {Sub, ResourceStrings2.GetString(1461128510)},
            {Esc, ResourceStrings2.GetString(1461128450)},
            {Fs, ResourceStrings2.GetString(1461128470)},
            {Gs, ResourceStrings2.GetString(1461128477)},
            {Rs, ResourceStrings2.GetString(1461128416)},
            {Us, ResourceStrings2.GetString(1461128439)},
            {Del, ResourceStrings2.GetString(1461128442)}
        };

    /// <summary>
    /// With the flag false and data "AB", the builder gains the characters 0x02, 'A', 'B', 0x03.
    /// With the flag true, the mapped strings for Stx and Etx take the place of those two
    /// characters. The builder is changed in place.
    /// </summary>
    internal static void AppendEncoded(ref System.Text.StringBuilder encodedBuff, string data, bool isEANUCC)
    {
        if (isEANUCC)
            encodedBuff.Append(ControlNameMap()[Stx]);
        else
            encodedBuff.Append((char)Stx);
        encodedBuff.Append(data);
        if (isEANUCC)
            encodedBuff.Append(ControlNameMap()[Etx]);
        else
            encodedBuff.Append((char)Etx);
    }

    /// <summary>
    /// Same framing for a byte list. The payload, and both marker strings when the flag is set, are
    /// encoded as UTF-8 before being appended.
    /// </summary>
    internal static void AppendEncoded(ref System.Collections.Generic.List<byte> encodedBuff, string data, bool isEANUCC)
    {
        if (isEANUCC)
            encodedBuff.AddRange(System.Text.Encoding.UTF8.GetBytes(ControlNameMap()[Stx]));
        else
            encodedBuff.Add(Stx);
        encodedBuff.AddRange(System.Text.Encoding.UTF8.GetBytes(data));
        if (isEANUCC)
            encodedBuff.AddRange(System.Text.Encoding.UTF8.GetBytes(ControlNameMap()[Etx]));
        else
            encodedBuff.Add(Etx);
    }

    /// <summary>
    /// Payload bytes are appended unchanged, with no text encoding; only the marker strings pass
    /// through UTF-8.
    /// </summary>
    internal static void AppendEncoded(ref System.Collections.Generic.List<byte> encodedBuff, System.Collections.Generic.List<byte> data, bool isEANUCC)
    {
        if (isEANUCC)
            encodedBuff.AddRange(System.Text.Encoding.UTF8.GetBytes(ControlNameMap()[Stx]));
        else
            encodedBuff.Add(Stx);
        encodedBuff.AddRange(data);
        if (isEANUCC)
            encodedBuff.AddRange(System.Text.Encoding.UTF8.GetBytes(ControlNameMap()[Etx]));
        else
            encodedBuff.Add(Etx);
    }
}
