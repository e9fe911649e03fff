/*
 * Splits a raw ZPL byte stream into a list of ZPLFormat objects, each holding the parsed commands
 * of one label. ParseFormats walks the bytes once. When it meets a prefix or control byte, it
 * finishes the pending command by decoding its buffered argument bytes and adding it to the
 * current format. It then looks up the next two-letter name with FindCommand, which builds the
 * object through CreateCommand. The prefix and delimiter characters are instance fields that
 * commands can change in mid-stream, so those changes carry into later calls on the same parser.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Neodynamic.SDK.ZPLPrinter;

/// <summary>
/// Holds mutable parsing state: the encoding and the current prefix and delimiter characters.
/// </summary>
internal sealed class ZplParser {
    internal Encoding PrintEncoding;
    /// <summary>
    /// The caret, tilde and delimiter can be reassigned by the prefix-changing commands in
    /// ParseFormats. The bytes 0x0F, 0x02 and 0x03 stand in for FS, XA and XZ respectively, as the
    /// branches in ParseFormats show.
    /// </summary>
    char caretChar = '^', tildeChar = '~', delimiterChar = ',', fieldSeparatorChar = '\x0F', startFormatChar = '\x02', endFormatChar = '\x03', lessThanChar = '<';
    /// <summary>
    /// Names of every ZPL enum member; FindCommand matches a two-letter command name against these.
    /// </summary>
    string[] commandNames = Enum.GetNames(typeof(ZPL));
    internal ZplParser() {
        // On .NET Core the code-page provider must be registered, or GetEncoding(850) throws
        // because that code page is not built in.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        PrintEncoding = Encoding.GetEncoding(850);
    }
    /// <summary>
    /// Returns an empty list for empty input. Otherwise each XZ, or an XA met while a format is
    /// still open, closes the current format and starts a new one.
    /// </summary>
    internal List<ZPLFormat> ParseFormats(Byte[] data) {
        List<ZPLFormat> formats = new List<ZPLFormat>();
        int length = data.Length;
        if (length > 0) {
            // command is the pending command, whose argument bytes collect in buffer until the
            // next prefix or control byte.
            ZPLFormat format = new ZPLFormat(); string commandName = null; ZPLCmd command = null; List<Byte> buffer = new List<Byte>(); Byte current;
            // Table strings marking a trailing block that is looked for in leftover bytes after
            // the final command.
            string templateStart = StringTable.buo(-1374003113), templateEnd = StringTable.buo(-1374003130);
            bool inFormat = false; int graphicCommas, graphicIndex, fontCommas, fontIndex, startIndex;
            string arguments; string trailing; char compressionType;
            int index = 0;
            while (index < length) {
                // Any prefix or control byte ends the pending command's arguments, so that command
                // is finished first.
                current = data[index]; if (current == tildeChar || current == caretChar || current == fieldSeparatorChar || current == startFormatChar || current == endFormatChar) {
                    if (command != null) {
                        // An XA while a format is open closes that format with a synthesized XZ,
                        // so two XA commands in a row give two formats.
                        if (command is ZPLCmdXA) {
                            if (inFormat) {
                                format.Commands.Add(new ZPLCmdXZ()); formats.Add(format); format = new ZPLFormat();
                            }
                            else
                                inFormat = true;
                        }
                        else if (command is ZPLCmdXZ)
                            inFormat = false;
                        else {
                            // Commands before any XA get an XA inserted, so every format begins
                            // with one.
                            if (!inFormat) {
                                format.Commands.Add(new ZPLCmdXA()); inFormat = true;
                            }
                            if (buffer.Count > 0) {
                                try {
                                    arguments = PrintEncoding.GetString(buffer.ToArray());
                                    // FD and FV field data keeps its leading and trailing spaces;
                                    // all other arguments are trimmed.
                                    if (!(command is ZPLCmdFD) && !(command is ZPLCmdFV))
                                        arguments = arguments.Trim();
                                    command.ParseArguments(arguments, delimiterChar);
                                }
                                catch (Exception ex) {
                                    // Wraps any argument-parsing failure in an ArgumentException
                                    // carrying the command name, its raw argument text and the
                                    // inner message.
                                    throw new ArgumentException(StringTable.buo(-1374003082) + command.Name.ToString().Replace(StringTable.buo(-1374003173), StringTable.buo(-1374003199)) + StringTable.buo(-1374003186) + PrintEncoding.GetString(buffer.ToArray()) + StringTable.buo(-1374003167) + ex.Message);
                                }
                            }
                        }
                        // FA is not stored as its own command; its N value is copied onto the
                        // immediately preceding FN and is dropped if the last command is anything
                        // else.
                        if (command is ZPLCmdFA) {
                            if (format != null && format.Commands.Count > 0 && format.Commands[format.Commands.Count - 1] is ZPLCmdFN)
                                ((ZPLCmdFN)format.Commands[format.Commands.Count - 1]).FieldAllocate = ((ZPLCmdFA)command).N;
                        }
                        else
                            format.Commands.Add(command);
                        // An XZ that was just added completes the format, which is then pushed to
                        // the result.
                        if (command is ZPLCmdXZ) {
                            formats.Add(format); format = new ZPLFormat();
                        }
                        // The command is discarded after being stored; buffer is cleared so the
                        // next command starts with no arguments.
                        command = null; buffer.Clear();
                    }
                    if (current == fieldSeparatorChar) {
                        command = new ZPLCmdFS(); index++;
                    }
                    else if (current == startFormatChar) {
                        command = new ZPLCmdXA(); index++;
                    }
                    else if (current == endFormatChar) {
                        command = new ZPLCmdXZ(); index++;
                    }
                    else if (index + 1 < length && index + 2 < length) {
                        // Names are uppercased, so "^xa" and "^XA" match alike. A name starting
                        // with A is handled specially because only the A itself is the name.
                        commandName = PrintEncoding.GetString(new Byte[] { data[index + 1], data[index + 2] }).ToUpperInvariant(); if (commandName[0] == 'A') {
                            if (commandName[1] == '@') {
                                // "A@" maps to a fixed table name, and the prefix plus both
                                // letters are consumed.
                                commandName = StringTable.buo(-1374003173); index += 3;
                            }
                            else {
                                // For any other A, only the prefix and the A are consumed, so
                                // "^A0N,30" leaves "0N,30" as the argument bytes.
                                commandName = StringTable.buo(-1373933393); index += 2;
                            }
                        }
                        else {
                            // A doubled prefix such as "^^" skips just one byte, and the second
                            // caret is then read as a fresh prefix.
                            if (commandName[0] == caretChar) {
                                index++; command = null; buffer.Clear(); continue;
                            }
                            index += 3;
                        }
                        // The byte that started the command is passed as its prefix, so
                        // CreateCommand can tell caret and tilde forms apart.
                        command = FindCommand(commandName, (char)current); if (command != null) {
                            // CC, CD and CT take their new character from the next byte
                            // immediately and leave no command. For example, after "^CC!" the byte
                            // '!' is treated as the caret.
                            if (command is CaretPrefixCmd) {
                                if (index < length) {
                                    caretChar = (char)data[index]; index++;
                                }
                                command = null;
                            }
                            else if (command is DelimiterCharCmd) {
                                if (index < length) {
                                    delimiterChar = (char)data[index]; index++;
                                }
                                command = null;
                            }
                            else if (command is TildePrefixCmd) {
                                if (index < length) {
                                    tildeChar = (char)data[index]; index++;
                                }
                                command = null;
                            }
                            else if (command is ZPLCmdGF) {
                                if (index < length) {
                                    compressionType = (char)data[index];
                                    if (compressionType == 'B' || compressionType == 'b') {
                                        buffer.Add(data[index]); index++; graphicCommas = 0; for (; index < length; index++) {
                                            // After four delimiters the header is complete and
                                            // parsed, which sets TotalByteCount. Exactly that many
                                            // bytes, or fewer at end of input, are then taken as
                                            // Data.
                                            if (graphicCommas == 4) {
                                                command.ParseArguments(PrintEncoding.GetString(buffer.ToArray()), delimiterChar);
                                                buffer.Clear();
                                                for (graphicIndex = 0; graphicIndex < ((ZPLCmdGF)command).TotalByteCount && index < length; graphicIndex++) {
                                                    buffer.Add(data[index]); index++;
                                                }
                                                ((ZPLCmdGF)command).Data = PrintEncoding.GetString(buffer.ToArray());
                                                // The GF command is added here directly, and command
                                                // is nulled afterwards so the normal finishing path
                                                // does not add it again.
                                                format.Commands.Add(command); break;
                                            }
                                            if (data[index] == delimiterChar)
                                                graphicCommas++;
                                            buffer.Add(data[index]);
                                        }
                                        command = null; buffer.Clear();
                                    }
                                }
                                else {
                                    // GF at end of input is dropped. GF with other compression
                                    // types stays pending and collects its arguments normally.
                                    command = null; buffer.Clear();
                                }
                            }
                            else if (command is ZPLCmdDY) {
                                // DY scans until five delimiters have been seen, then parses the
                                // header to read B and T.
                                fontCommas = 0; for (; index < length; index++) {
                                    if (fontCommas == 5) {
                                        // When B matches either table string, T raw bytes are read
                                        // as Data, in the same way as for GF.
                                        command.ParseArguments(PrintEncoding.GetString(buffer.ToArray()), delimiterChar); if (((ZPLCmdDY)command).B.ToUpperInvariant() == StringTable.buo(-1373933481) || ((ZPLCmdDY)command).B.ToUpperInvariant() == StringTable.buo(-1373933473)) {
                                            buffer.Clear(); for (fontIndex = 0; fontIndex < ((ZPLCmdDY)command).T && index < length; fontIndex++) {
                                                buffer.Add(data[index]); index++;
                                            }
                                            ((ZPLCmdDY)command).Data = PrintEncoding.GetString(buffer.ToArray()); format.Commands.Add(command); command = null; buffer.Clear(); break;
                                        }
                                        // For any other B, index rewinds by the bytes scanned so
                                        // they are read again as ordinary arguments; buffer is
                                        // cleared below before that re-read.
                                        index -= buffer.Count; break;
                                    }
                                    if (data[index] == delimiterChar)
                                        fontCommas++; buffer.Add(data[index]);
                                }
                            }
                            else if (command is ZPLCmdSN) {
                                // The following branches only set marker flags on the format. The
                                // command itself stays pending and still receives its arguments.
                                if (format != null)
                                    format.flagA = true;
                            }
                            else if (command is ZPLCmdSF) {
                                // flagB is set only when SF follows an FD directly.
                                if (format != null && format.Commands.Count > 0 && format.Commands[format.Commands.Count - 1] is ZPLCmdFD)
                                    format.flagB = true;
                            }
                            else if (command is DownloadFormatCmd) {
                                if (format != null)
                                    format.flagC = true;
                            }
                            else if (command is ZPLCmdXF) {
                                if (format != null)
                                    format.flagD = true;
                            }
                            else if (command is ZPLCmdFN) {
                                if (format != null)
                                    format.flagE = true;
                            }
                            else if (command is ZPLCmdFM) {
                                if (format != null)
                                    format.flagF = true;
                            }
                            else if (command is Pdf417Command) {
                                if (format != null)
                                    format.flagG = true;
                            }
                            else if (command is MicroPdf417Command) {
                                if (format != null)
                                    format.flagH = true;
                            }
                        }
                        else
                            index -= 2;
                    }
                    else {
                        // A prefix within the last two bytes cannot form a name, so parsing ends
                        // there.
                        command = null; index = length;
                    }
                    buffer.Clear();
                }
                else {
                    // Bytes outside any command are discarded. Carriage returns and line feeds are
                    // removed from arguments.
                    if (command != null)
                        if (current != 13 && current != 10)
                            buffer.Add(current);
                    index++;
                }
            }
            // A command still pending at end of input is added without its arguments being parsed,
            // and the current format is pushed.
            if (command != null) {
                format.Commands.Add(command); formats.Add(format);
            }
            // Leftover bytes are decoded as UTF-8, not the print encoding. If both table markers
            // appear, the last format is replaced by ApplyXmlTemplate's result over the span from
            // the start marker through the end of the end marker. For example, with startIndex 5,
            // endIndex 40 and an end marker of length L, the substring length is 35 + L.
            if (buffer.Count > 0 && formats.Count > 0) {
                trailing = Encoding.UTF8.GetString(buffer.ToArray()); startIndex = trailing.IndexOf(templateStart); int endIndex = trailing.IndexOf(templateEnd); if (startIndex > -1 && endIndex > -1) {
                    buffer.Clear(); formats[formats.Count - 1] = ZPLFormat.ApplyXmlTemplate(formats[formats.Count - 1], trailing.Substring(startIndex, endIndex + templateEnd.Length - startIndex), delimiterChar);
                }
            }
        }
        return formats;
    }
    /// <summary>
    /// Uses a case-sensitive linear search over the enum names and returns null when none match.
    /// name must already be uppercase.
    /// </summary>
    ZPLCmd FindCommand(String name, char prefix) {
        foreach (String commandName in commandNames)
            if (commandName == name)
                return CreateCommand((ZPL)Enum.Parse(typeof(ZPL), commandName), prefix); return null;
    }
    /// <summary>
    /// Maps each ZPL enum value to a new command object. Only PR and PP receive the prefix
    /// character.
    /// </summary>
    internal static ZPLCmd CreateCommand(ZPL command, char prefix) {
        switch (command) {
            case ZPL.A:
                return new ZPLCmdA(); case ZPL.AAt:
                return new ZPLCmdAAt(); case ZPL.B0:
                return new ZPLCmdB0(); case ZPL.B1:
                return new ZPLCmdB1(); case ZPL.B2:
                return new InterleavedTwoOfFiveCommand(); case ZPL.B3:
                return new Code39Command(); case ZPL.B5:
                return new PlanetCodeCommand(); case ZPL.B7:
                return new Pdf417Command(); case ZPL.B8:
                return new Ean8Command(); case ZPL.B9:
                return new UpcECommand(); case ZPL.BA:
                return new Code93Command(); case ZPL.BC:
                return new Code128BarcodeCommand(); case ZPL.BD:
                return new MaxiCodeCommand(); case ZPL.BE:
                return new Ean8BarcodeCommand(); case ZPL.BF:
                return new MicroPdf417Command(); case ZPL.BI:
                return new Interleaved2of5Command(); case ZPL.BJ:
                return new Standard2of5Command(); case ZPL.BK:
                return new CodabarCommand(); case ZPL.BL:
                return new LogmarsCommand(); case ZPL.BM:
                return new MsiCommand(); case ZPL.BO:
                return new AztecCommand(); case ZPL.BP:
                return new ZplSerialBarcodeCmd(); case ZPL.BQ:
                return new ZplQrCodeCmd(); case ZPL.BR:
                return new ZplDataBarCmd(); case ZPL.BS:
                return new ZplUpcEanExtensionCmd(); case ZPL.BU:
                return new ZplUpcABarcodeCmd(); case ZPL.BX:
                return new ZplDataMatrixCmd(); case ZPL.BY:
                return new ZplBarcodeDefaultsCmd(); case ZPL.BZ:
                return new BarCodeOrientationCmd(); case ZPL.CF:
                return new DefaultFontCmd(); case ZPL.CI:
                return new CodePageCmd(); case ZPL.CW:
                return new FontAssignmentCmd(); case ZPL.DG:
                return new DownloadGraphicCmd(); case ZPL.DU:
                return new ZPLCmdDU(); case ZPL.DY:
                return new ZPLCmdDY(); case ZPL.FB:
                return new ZPLCmdFB(); case ZPL.FD:
                return new ZPLCmdFD(); case ZPL.FV:
                return new ZPLCmdFV(); case ZPL.FH:
                return new ZPLCmdFH(); case ZPL.FO:
                return new ZPLCmdFO(); case ZPL.FP:
                return new ZPLCmdFP(); case ZPL.FR:
                return new ZPLCmdFR(); case ZPL.FS:
                return new ZPLCmdFS(); case ZPL.FT:
                return new ZPLCmdFT(); case ZPL.FW:
                return new ZPLCmdFW(); case ZPL.GB:
                return new ZPLCmdGB(); case ZPL.GC:
                return new ZPLCmdGC(); case ZPL.GD:
                return new ZPLCmdGD(); case ZPL.GE:
                return new ZPLCmdGE(); case ZPL.GF:
                return new ZPLCmdGF(); case ZPL.GS:
                return new ZPLCmdGS(); case ZPL.IL:
                return new ZPLCmdIL(); case ZPL.IM:
                return new ZPLCmdIM(); case ZPL.IS:
                return new ZPLCmdIS(); case ZPL.JR:
                return new ZPLCmdJR(); case ZPL.LH:
                return new ZPLCmdLH(); case ZPL.LL:
                return new ZPLCmdLL(); case ZPL.LR:
                return new ZPLCmdLR(); case ZPL.LS:
                return new ZPLCmdLS(); case ZPL.LT:
                return new ZPLCmdLT(); case ZPL.MC:
                return new ZPLCmdMC(); case ZPL.MU:
                return new ZPLCmdMU(); case ZPL.PA:
                return new ZPLCmdPA(); case ZPL.PM:
                return new ZPLCmdPM(); case ZPL.PO:
                return new ZPLCmdPO(); case ZPL.PQ:
                return new ZPLCmdPQ(); case ZPL.PW:
                return new ZPLCmdPW(); case ZPL.TB:
                return new ZPLCmdTB(); case ZPL.WC:
                return new ZPLCmdWC(); case ZPL.XA:
                return new ZPLCmdXA(); case ZPL.XG:
                return new ZPLCmdXG(); case ZPL.XZ:
                return new ZPLCmdXZ(); case ZPL.DF:
                return new DownloadFormatCmd(); case ZPL.XF:
                return new ZPLCmdXF(); case ZPL.FN:
                return new ZPLCmdFN(); case ZPL.ID:
                return new ZPLCmdID(); case ZPL.EG:
                return new ZPLCmdEG(); case ZPL.CC:
                return new CaretPrefixCmd(); case ZPL.CT:
                return new TildePrefixCmd(); case ZPL.CD:
                return new DelimiterCharCmd(); case ZPL.RF:
                return new ZPLCmdRF(); case ZPL.RQ:
                return new ZPLCmdRQ(); case ZPL.WF:
                return new ZPLCmdWF(); case ZPL.WT:
                return new ZPLCmdWT(); case ZPL.B4:
                return new Code49Command(); case ZPL.BB:
                return new CodablockCommand(); case ZPL.BT:
                return new ZplTlc39BarcodeCmd(); case ZPL.TO:
                return new ZPLCmdTO(); case ZPL.SN:
                return new ZPLCmdSN(); case ZPL.SF:
                return new ZPLCmdSF(); case ZPL.FC:
                return new ZPLCmdFC(); case ZPL.SL:
                return new ZPLCmdSL(); case ZPL.SO:
                return new ZPLCmdSO(); case ZPL.ST:
                return new ZPLCmdST(); case ZPL.FM:
                return new ZPLCmdFM(); case ZPL.FA:
                return new ZPLCmdFA(); case ZPL.DB:
                return new DownloadBitmapFontCmd(); case ZPL.FL:
                return new ZPLCmdFL(); case ZPL.HB:
                return new ZPLCmdHB(); case ZPL.HD:
                return new ZPLCmdHD(); case ZPL.HI:
                return new ZPLCmdHI(); case ZPL.HM:
                return new ZPLCmdHM(); case ZPL.HQ:
                return new ZPLCmdHQ(); case ZPL.HS:
                return new ZPLCmdHS(); case ZPL.JA:
                return new ZPLCmdJA(); case ZPL.JC:
                return new ZPLCmdJC(); case ZPL.JG:
                return new ZPLCmdJG(); case ZPL.JL:
                return new ZPLCmdJL(); case ZPL.JS:
                return new ZPLCmdJS(); case ZPL.PR:
                return new ZPLCmdPR() { Prefix = prefix }; case ZPL.PP:
                return new ZPLCmdPP() { Prefix = prefix }; case ZPL.PS:
                return new ZPLCmdPS(); case ZPL.SD:
                return new ZPLCmdSD(); case ZPL.TA:
                return new ZPLCmdTA(); case ZPL.WQ:
                return new ZPLCmdWQ();
        }
        // Any enum value with no case above yields null, which ParseFormats treats as an unknown
        // command.
        return null;
    }
}
