/*
 * Defines byte values for ASCII control characters and the semicolon, maps most of them to short
 * printable tokens, and wraps text or bytes between a start and an end marker. GetControlNames is
 * the only lookup. The AppendDelimited overloads and the PrintTextNames builders read its
 * StartOfText and EndOfText entries. Each delimited write picks either the printable token or the
 * raw control byte, so the same text can be emitted in escaped or binary form.
 */
using System.Collections.Generic;
using System.Text;

internal static class ControlCodes
{
    /// <summary>
    /// Semicolon has no entry in GetControlNames, so indexing that dictionary with it throws
    /// KeyNotFoundException.
    /// </summary>
    internal static byte Semicolon = 0x3B;
    internal static byte NullCode = 0x00;

    internal static byte StartOfHeading = 0x01;
    internal static byte StartOfText = 0x02;
    internal static byte EndOfText = 0x03;
    internal static byte EndOfTransmission = 0x04;
    internal static byte Enquiry = 0x05;
    internal static byte Acknowledge = 0x06;
    internal static byte Bell = 0x07;
    internal static byte Backspace = 0x08;
    internal static byte LineFeed = 0x0A;
    internal static byte VerticalTab = 0x0B;
    internal static byte FormFeed = 0x0C;
    internal static byte CarriageReturn = 0x0D;
    internal static byte ShiftOut = 0x0E;
    internal static byte ShiftIn = 0x0F;
    internal static byte DataLinkEscape = 0x10;
    internal static byte SynchronousIdle = 0x16;
    internal static byte EndOfTransmissionBlock = 0x17;
    internal static byte Cancel = 0x18;
    internal static byte EndOfMedium = 0x19;
    internal static byte Substitute = 0x1A;
    internal static byte Escape = 0x1B;
    internal static byte FileSeparator = 0x1C;
    internal static byte GroupSeparator = 0x1D;
    internal static byte RecordSeparator = 0x1E;
    internal static byte UnitSeparator = 0x1F;
    internal static byte Delete = 0x7F;

    /// <summary>
    /// Builds a new dictionary on every call, so callers never share one instance. The keys must
    /// stay distinct: these fields are assignable, and if two held the same byte the collection
    /// initializer would throw ArgumentException. Bytes with no entry, such as 0x09 or 0x11, throw
    /// KeyNotFoundException when looked up.
    /// </summary>
    internal static Dictionary<byte, string> GetControlNames()
    {
        var commandsDictionary = new Dictionary<byte, string>()
        {
            { NullCode, "{{0" },
            { StartOfHeading, "@" },
            { StartOfText, "{" },
            { EndOfText, "}" },
            { EndOfTransmission, "{{T" },
            { Enquiry, "[[T" },
            { Acknowledge, "{{B" },
            { Bell, "{{D" },
            { Backspace, "{{P" },
            { LineFeed, "{{Q" },
            { VerticalTab, "{{A" },
            { FormFeed, "{{M" },
            { CarriageReturn, "{{R" },
            { ShiftOut, "{{O" },
            { ShiftIn, "{{I" },
            { DataLinkEscape, "{{j" },
            { SynchronousIdle, "{{K" },
            { EndOfTransmissionBlock, "{{C" },
            { Cancel, "{{f" },
            { EndOfMedium, "{{W" },
            { Substitute, "{{Y" },
            { Escape, "{{V" },
            { FileSeparator, "{{v" },
            { GroupSeparator, "{{X" },
            { RecordSeparator, "{{@" },
            { UnitSeparator, "{{N" },
            { Delete, "{{r"}
        };

        return commandsDictionary;
    }

    internal static void AppendDelimited(ref System.Text.StringBuilder stringBuilder, string text, bool required)
    {
        // When required is set, the markers are the printable tokens, so AppendDelimited(sb,
        // "abc", true) appends {abc}. Otherwise the raw characters 0x02 and 0x03 surround abc.
        if (required)
            stringBuilder.Append(ControlCodes.GetControlNames()[ControlCodes.StartOfText]);
        else
            stringBuilder.Append((char)ControlCodes.StartOfText);

        stringBuilder.Append(text);

        if (required)
            stringBuilder.Append(ControlCodes.GetControlNames()[ControlCodes.EndOfText]);
        else
            stringBuilder.Append((char)ControlCodes.EndOfText);
    }

    internal static void AppendDelimited(ref List<byte> stringBuilder, string text, bool required)
    {
        if (required)
            stringBuilder.AddRange(Encoding.UTF8.GetBytes(ControlCodes.GetControlNames()[ControlCodes.StartOfText]));
        else
            stringBuilder.Add(ControlCodes.StartOfText);

        // The text is encoded as UTF-8, so each non-ASCII character adds more than one byte
        // between the markers.
        stringBuilder.AddRange(Encoding.UTF8.GetBytes(text));

        if (required)
            stringBuilder.AddRange(Encoding.UTF8.GetBytes(ControlCodes.GetControlNames()[ControlCodes.EndOfText]));
        else
            stringBuilder.Add(ControlCodes.EndOfText);
    }

    internal static void AppendDelimited(ref List<byte> stringBuilder, List<byte> cmdParams, bool required)
    {
        if (required)
            stringBuilder.AddRange(Encoding.UTF8.GetBytes(ControlCodes.GetControlNames()[ControlCodes.StartOfText]));
        else
            stringBuilder.Add(ControlCodes.StartOfText);

        // The parameter bytes are copied as given, without encoding or escaping, so a 0x03 inside
        // them looks the same as the closing marker.
        stringBuilder.AddRange(cmdParams);

        if (required)
            stringBuilder.AddRange(Encoding.UTF8.GetBytes(ControlCodes.GetControlNames()[ControlCodes.EndOfText]));
        else
            stringBuilder.Add(ControlCodes.EndOfText);
    }
}
