/*
 * Builds printer control commands for three printer languages (ZPL, EPL, Fingerprint) and sends
 * them to the printer described by a PrinterSettings object, or, for bitmaps, returns the command
 * bytes to the caller. Each public operation switches on the ProgrammingLanguage of the shared
 * static settings, builds a command string for that language and passes it down the private
 * SendCommand overloads. Those overloads all end in the (string, Encoding, PrinterSettings) or
 * (byte[], PrinterSettings) form, which checks the settings for null and opens one RawPrinter per
 * send. Strings default to code page 850, while byte arrays are sent unchanged. The internal
 * converters build bitmap download streams and return them without sending anything.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using System.IO;
using System.Printing;
using System.Windows.Markup;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO.Ports;


namespace Neodynamic.SDK.Printing
{
    public class PrintUtils
    {
        /// <summary>
        /// Shared by every static member; the switch-based public methods read it directly, so it
        /// must be assigned through PrinterSettings before any of them is called.
        /// </summary>
        static PrinterSettings _printerSettings; 
        
        static PrintUtils()
        {}

        public static PrinterSettings PrinterSettings { get { return _printerSettings; } set { _printerSettings = value; } }

        #region Private Methods

        
        /// <summary>
        /// When isString is true the command is wrapped as command + "^XA". For example "~JR"
        /// becomes "~JR^XA". Callers here already pass their own leading prefix.
        /// </summary>
        private static void SendCommand(string command, bool isString)
        {
            if (isString)
            {
                // Only the suffix is added here; a prefix such as "~JL^XA~PP" must already be part
                // of the command.
                SendCommand(command + "^XA");
            }
            else
            {
                SendCommand(command);
            }
        }

        private static void SendCommand(string command)
        {
            // With no encoding given, strings are encoded with code page 850 and sent to the
            // shared settings.
            SendCommand(command, Encoding.GetEncoding(850));
        }

        private static void SendCommand(string command, PrinterSettings printerSettings)
        {
            SendCommand(command, Encoding.GetEncoding(850), printerSettings);
        }

        private static void SendCommand(string command, Encoding encoding)
        {
            // Falls back to the static settings, so a null static value reaches the guard below
            // and raises the missing-settings exception.
            SendCommand(command, encoding, _printerSettings);
        }

        private static void SendCommand(string command, Encoding encoding, PrinterSettings printerSettings)
        {
            // This is the only null guard on the settings. The switch methods dereference
            // _printerSettings before they get here, so with unset settings they fail earlier with
            // a NullReferenceException; only ExecuteCommand and the other direct sends reach this
            // message.
            if (printerSettings == null)
            {
                throw new Exception(TextHelper.GetString(TextHelper.MissingPrinterSettings));
            }

            // A new RawPrinter is created and disposed for every call, so methods that call
            // SendCommand twice produce two separate sends.
            using (RawPrinter rawPrinter = new RawPrinter())
            {
                // The whole command is converted in one pass; characters the encoding cannot
                // represent are replaced by the encoding's fallback before sending.
                rawPrinter.SendToPrinter(printerSettings, encoding.GetBytes(command));
            }
        }

        private static void SendCommand(byte[] command, PrinterSettings printerSettings)
        {
            if (printerSettings == null)
            {
                throw new Exception(TextHelper.GetString(TextHelper.MissingPrinterSettings));
            }

            using (RawPrinter rawPrinter = new RawPrinter())
            {
                // Bytes go out exactly as given, with no code-page conversion, which lets binary
                // font and image data pass through intact.
                rawPrinter.SendToPrinter(printerSettings, command);
            }
        }

        private static void SendCommand(byte[] command)
        {
            SendCommand(command, _printerSettings);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The ExecuteCommand overloads pass the text through as is: no language check, no "^XA"
        /// suffix and no wrapper are added.
        /// </summary>
        public static void ExecuteCommand(string command)
        {
            SendCommand(command);
        }

        public static void ExecuteCommand(string command, PrinterSettings printerSettings)
        {
            SendCommand(command, printerSettings);
        }

        public static void ExecuteCommand(string command, Encoding encoding)
        {
            SendCommand(command, encoding);
        }

        /// <summary>
        /// The only public form where both the encoding and the target printer are chosen by the
        /// caller, without touching the shared settings.
        /// </summary>
        public static void ExecuteCommand(string command, Encoding encoding, PrinterSettings printerSettings)
        {
            SendCommand(command, encoding, printerSettings);
        }

        public static void PrintDirectory(string directoryInfo)
        {
            // Reading ProgrammingLanguage requires PrinterSettings to be set; language values not
            // listed fall to default and send nothing.
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Example: directoryInfo "*.*" is sent as "~JL^XA~PP~WDR:*.*^XA", because the
                    // isString overload appends "^XA".
                    SendCommand(@"~JL^XA~PP~WDR:" + directoryInfo, true);
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void PrintConfiguration()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Sent without the "^XA" suffix, unlike the commands that use the isString
                    // overload.
                    SendCommand(@"~WC");
                    break;
                case ProgrammingLanguage.EPL:
                    SendCommand(@"EG");
                    break;
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void DeleteObject(string objectInfo)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Example: objectInfo "LOGO.GRF" becomes "~JL^XA~PP^IDR:LOGO.GRF^XA"; the "R:"
                    // prefix is added here, so callers pass the bare name.
                    SendCommand(@"~JL^XA~PP^IDR:" + objectInfo, true);
                    break;
                case ProgrammingLanguage.Fingerprint:
                    // Fingerprint commands are framed by a leading newline and a BEGIN:LABELCTL /
                    // END:LABELCTL block; "LOGO.GRF" gives "\nBEGIN:LABELCTL\n\nDELSRAMOBJ
                    // \"LOGO.GRF\"\nEND:LABELCTL\n\n".
                    StringBuilder strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("DELSRAMOBJ ");
                    strCmd.Append('\"');
                    strCmd.Append(objectInfo);
                    strCmd.Append('\"');
                    strCmd.Append("\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                default:
                    break;
            }
        }


        /// <summary>
        /// ZPL copies with "source,destination" in a single command. Fingerprint sends both names
        /// quoted and separated by a space.
        /// </summary>
        public static void CopyObject(string srcObjectInfo, string destObjectInfo)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Example: "A.GRF" and "B.GRF" give "~JL^XA~PP^TOR:A.GRF,R:B.GRF^XA"; both
                    // names get the "R:" prefix here.
                    SendCommand(@"~JL^XA~PP^TOR:" + srcObjectInfo + @",R:" + destObjectInfo, true);
                    break;
                case ProgrammingLanguage.Fingerprint:
                    StringBuilder strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("COPYSRAMOBJ ");
                    strCmd.Append('\"');
                    strCmd.Append(srcObjectInfo);
                    // The closing quote of the source name is followed by a space, giving
                    // "COPYSRAMOBJ \"A.GRF\" \"B.GRF\"".
                    strCmd.Append("\" ");
                    strCmd.Append('\"');
                    strCmd.Append(destObjectInfo);
                    strCmd.Append('\"');
                    strCmd.Append("\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                default:
                    break;
            }
        }

        public static void ResetPrinter()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // The command is sent bare, without the "^XA" suffix.
                    SendCommand(@"~JR");
                    break;
                case ProgrammingLanguage.EPL:
                    SendCommand(@"EEVL");
                    break;
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void SetPrinterFactoryConfiguration()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Two separate sends follow: "~JD^XA" and then "^XA^XA", each through its own
                    // RawPrinter.
                    SendCommand(@"~JD", true);
                    SendCommand(@"^XA", true);
                    break;
                case ProgrammingLanguage.EPL:
                    SendCommand(@"EFZ");
                    break;
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }


        public static void SetDarkness(double darkness)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Invariant culture keeps a period as the decimal separator whatever the
                    // thread culture is: 20.5 is sent as "~SD20.5^XA". No range check is made for
                    // ZPL.
                    SendCommand(@"~SD" + darkness.ToString(System.Globalization.CultureInfo.InvariantCulture), true);
                    break;
                case ProgrammingLanguage.EPL:
                    // Values outside 0 to 15 are silently dropped. The cast truncates, so 7.9 is
                    // sent as "D7".
                    if (darkness >= 0 && darkness <= 15)
                    {
                        SendCommand(@"D" + ((int)darkness).ToString() + @"");
                    }
                    break;
                case ProgrammingLanguage.Fingerprint:
                    var strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("SETDARKNESS ");
                    // Fingerprint has no range check; the value is truncated by the int cast, so
                    // 12.6 is sent as "SETDARKNESS 12".
                    strCmd.Append(((int)darkness).ToString());
                    strCmd.Append("\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                default:
                    break;
            }
        }

        public static void SetPrintMode(PrintMode printMode)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // The mode letter is the first character of the enum member's name, so
                    // renaming a PrintMode member changes the command sent.
                    SendCommand(@"~MM" + printMode.ToString().Substring(0, 1), true);
                    // A second, separate send of "^XA^XA" follows the mode command.
                    SendCommand(@"^XA", true);
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }

        }

        public static void CutLabel()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    SendCommand(@"~JK");
                    break;
                case ProgrammingLanguage.EPL:
                    // EPL uses a fixed command with no parameters taken from the caller.
                    SendCommand(@"C0001");
                    break;
                case ProgrammingLanguage.Fingerprint:
                    // The wrapper holds only the CUT line; unlike DeleteObject, no blank line
                    // follows BEGIN.
                    StringBuilder strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("CUT\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                default:
                    break;
            }
        }

        public static void SetMediaTracking(MediaTracking mediaTracking)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // "N" is the fallback for every MediaTracking value other than the two sensing
                    // values tested below.
                    string cmdMT = "N";
                    if (mediaTracking == MediaTracking.NonContinuousMediaWebSensing)
                    {
                        cmdMT = "W";
                    }
                    else if (mediaTracking == MediaTracking.NonContinuousMediaMarkSensing)
                    {
                        cmdMT = "M";
                    }
                    SendCommand(@"~JM" + cmdMT, true);
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void SetMediaType(MediaType mediaType)
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // As in SetPrintMode, the letter comes from the first character of the enum
                    // member's name.
                    SendCommand(@"~MT" + mediaType.ToString().Substring(0, 1), true);
                    break;
                case ProgrammingLanguage.EPL:
                    // "OTR" is always sent first; "OD" follows as a second send only for
                    // DirectThermal.
                    SendCommand(@"OTR");
                    if (mediaType == MediaType.DirectThermal)
                    {
                        SendCommand(@"OD");
                    }
                    break;
                case ProgrammingLanguage.Fingerprint:
                    var strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("SETMEDIATYPE ");
                    // Every value other than DirectThermal takes the else branch.
                    if (mediaType == MediaType.DirectThermal)
                    {
                        strCmd.Append("DIRECTTHERMAL");
                    }
                    else
                    {
                        strCmd.Append("THERMATRANSFER");
                    }
                    strCmd.Append("\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                default:
                    break;
            }
        }

        public static void PausePrinting()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    SendCommand(@"~JP");
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void StartPrinting()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    SendCommand(@"~JS");
                    break;
                case ProgrammingLanguage.EPL:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
                case ProgrammingLanguage.Fingerprint:
                    throw new Exception(TextHelper.GetString(TextHelper.NotYetImplementedForCPL));
                default:
                    break;
            }
        }

        public static void AutoSetLabelLength()
        {
            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    SendCommand(@"~JC");
                    break;
                case ProgrammingLanguage.EPL:
                    // Note the lowercase command for EPL, unlike the uppercase commands sent by
                    // the other EPL branches.
                    SendCommand(@"xa");
                    break;
                case ProgrammingLanguage.Fingerprint:
                    // The Fingerprint branch sends three commands in one block, in this order:
                    // AUTOSETMEDIA, SETSENSORMODE AUTO, then STARTPRINT.
                    var strCmd = new StringBuilder("\n");
                    strCmd.Append("BEGIN:LABELCTL\n");
                    strCmd.Append("\n");
                    strCmd.Append("AUTOSETMEDIA \n");
                    strCmd.Append("SETSENSORMODE AUTO\n");
                    strCmd.Append("STARTPRINT\n");
                    strCmd.Append("END:LABELCTL\n");
                    strCmd.Append("\n");
                    SendCommand(strCmd.ToString());
                    break;
                default:
                    break;
            }
        }

        public static void UploadUnboundedTrueTypeFont(string ttfFilePath, string printerFontName)
        {
            string sDataBlockNumBytes;

            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    // Checks run in order: empty path, then missing file, then font name, so the
                    // first failing check decides the exception.
                    if (String.IsNullOrEmpty(ttfFilePath))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.TTF_PathNotValid));
                    }

                    if (!File.Exists(ttfFilePath))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.File) + ttfFilePath + TextHelper.GetString(TextHelper.DoesNotExist));
                    }

                    // The pattern is anchored only at the start, so a name passes when its first
                    // character is an uppercase letter or digit; a null name makes Regex.IsMatch
                    // throw ArgumentNullException.
                    if (!Regex.IsMatch(printerFontName, "^[A-Z0-9]{1,8}"))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.FontNameNotValid));
                    }

                    // Header layout is "!CISDFCC <name>,<byte count>,<encoded data>"; the count
                    // and data come from FormatHelper.
                    StringBuilder dlCommand = new StringBuilder("!CISDFCC " + printerFontName + ",");
                    int fileNumBytes;

                    sDataBlockNumBytes = FormatHelper.EncodeTrueTypeFont(ttfFilePath, out fileNumBytes);

                    dlCommand.Append(fileNumBytes.ToString());
                    dlCommand.Append(",");
                    dlCommand.Append(sDataBlockNumBytes);

                    // The whole download, font data included, travels as one string encoded with
                    // code page 850.
                    SendCommand(dlCommand.ToString());
                    break;
                case ProgrammingLanguage.Fingerprint:
                    if (String.IsNullOrEmpty(ttfFilePath))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.TTF_PathNotValid));
                    }

                    if (!File.Exists(ttfFilePath))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.File) + ttfFilePath + TextHelper.GetString(TextHelper.DoesNotExist));
                    }

                    // Fingerprint font names must match in full: one or more letters, digits or
                    // underscores.
                    if (!Regex.IsMatch(printerFontName, @"^[a-zA-Z0-9_]+$"))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.FontNameNotValid));
                    }

                    // Example: font name "MYFONT" and a 1024-byte file give the header
                    // "\nLOADSRAMOBJ DATA \"MYFONT\",1024,$\n".
                    StringBuilder strCmd = new StringBuilder("\n");
                    strCmd.Append("LOADSRAMOBJ DATA ");
                    strCmd.Append('\"');
                    strCmd.Append(printerFontName);
                    strCmd.Append('\"');
                    strCmd.Append(",");

                    // The file is read once here and its length is written into the header, so the
                    // count always matches the bytes that follow.
                    byte[] ttfFileBytes1 = File.ReadAllBytes(ttfFilePath);
                    strCmd.Append(ttfFileBytes1.Length.ToString());
                    strCmd.Append(',');
                    strCmd.Append("$");
                    strCmd.Append("\n");

                    //combine strCmd and ttfFileBytes
                    List<byte> lDlCommand = new List<byte>();
                    // The ASCII header, the raw font bytes and a trailing newline are joined into
                    // one byte array, so the font bytes skip any text encoding.
                    lDlCommand.AddRange(Encoding.ASCII.GetBytes(strCmd.ToString()));
                    lDlCommand.AddRange(ttfFileBytes1);
                    lDlCommand.AddRange(Encoding.ASCII.GetBytes("\n"));

                    SendCommand(lDlCommand.ToArray());
                    break;
                // EPL and every unlisted language end in the same EPL exception.
                case ProgrammingLanguage.EPL:
                default:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
            }
        }


        /// <summary>
        /// Same commands as the path overload, but the bytes come from the caller; null or empty
        /// content is rejected before the name check.
        /// </summary>
        public static void UploadUnboundedTrueTypeFont(byte[] ttfBinaryContent, string printerFontName)
        {
            string sDataBlockNumBytes;

            switch (_printerSettings.ProgrammingLanguage)
            {
                case ProgrammingLanguage.ZPL:
                    if (ttfBinaryContent == null || ttfBinaryContent.Length == 0)
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.TTF_BytesNotValid));
                    }

                    if (!Regex.IsMatch(printerFontName, "^[A-Z0-9]{1,8}"))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.FontNameNotValid));
                    }

                    StringBuilder dlCommand = new StringBuilder("!CISDFCC " + printerFontName + ",");
                    int fileNumBytes;

                    // The ZPL download still goes through FormatHelper and is sent as a
                    // code-page-850 string, while the Fingerprint branch below sends raw bytes.
                    sDataBlockNumBytes = FormatHelper.EncodeTrueTypeFont(ttfBinaryContent, out fileNumBytes);

                    dlCommand.Append(fileNumBytes.ToString());
                    dlCommand.Append(",");
                    dlCommand.Append(sDataBlockNumBytes);

                    SendCommand(dlCommand.ToString());
                    break;

                case ProgrammingLanguage.Fingerprint:

                    if (ttfBinaryContent == null || ttfBinaryContent.Length == 0)
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.TTF_BytesNotValid));
                    }

                    if (!Regex.IsMatch(printerFontName, @"^[a-zA-Z0-9_]+$"))
                    {
                        throw new ArgumentException(TextHelper.GetString(TextHelper.FontNameNotValid));
                    }

                    StringBuilder strCmd = new StringBuilder("\n");
                    strCmd.Append("LOADSRAMOBJ DATA ");
                    strCmd.Append('\"');
                    strCmd.Append(printerFontName);
                    strCmd.Append('\"');
                    strCmd.Append(",");
                    // The header length is taken from the array itself, so it always equals the
                    // bytes appended below.
                    strCmd.Append(ttfBinaryContent.Length.ToString());
                    strCmd.Append(',');
                    strCmd.Append("$");
                    strCmd.Append("\n");

                    //combine strCmd and ttfBinaryContent
                    List<byte> lDlCommand = new List<byte>();
                    lDlCommand.AddRange(Encoding.ASCII.GetBytes(strCmd.ToString()));
                    lDlCommand.AddRange(ttfBinaryContent);
                    lDlCommand.AddRange(Encoding.ASCII.GetBytes("\n"));

                    SendCommand(lDlCommand.ToArray());
                    break;

                case ProgrammingLanguage.EPL:
                default:
                    throw new Exception(TextHelper.GetString(TextHelper.NotSuitableForEPL));
            }
        }


        #endregion

        #region internal methods
        /// <summary>
        /// Nothing is sent; the caller gets back the header plus image data. Because image is
        /// passed by ref, any reassignment made by the helper is visible to the caller.
        /// </summary>
        internal static byte[] ConvertWriteableBitmapToZplBitmapFormat(ref WriteableBitmap image, String bitmapId)
        {
            int imgW = 0;
            int imgH = 0;
            // imgW and imgH are filled by the helper and written into the header unchanged.
            byte[] binImg = ImageHelper.ConvertToHexadecimalFormat(ref image, out imgW, out imgH, false);

            // Example: id "LOGO" with imgW 100 and imgH 50 gives the header
            // "^xa^DYR:LOGO.GRF,A,,100,50,"; the image bytes follow right after the last comma.
            StringBuilder cmd = new StringBuilder(@"^xa^");

            cmd.Append(@"DYR:");
            cmd.Append(bitmapId);
            cmd.Append(@".GRF,A,");
            cmd.Append(",");
            cmd.Append(imgW.ToString());
            cmd.Append(",");
            cmd.Append(imgH.ToString());
            cmd.Append(",");

            List<byte> command = new List<byte>();

            // The header is UTF-8 encoded, and the helper's bytes are appended after it unchanged.
            command.AddRange(Encoding.UTF8.GetBytes(cmd.ToString()));

            command.AddRange(binImg);

            return command.ToArray();
        }

        internal static byte[] ConvertWriteableBitmapToEplBitmapFormat(ref WriteableBitmap image, String bitmapId)
        {
            // A null result from the GRF conversion makes this method return null, so callers must
            // check for it.
            byte[] grfFile = ImageHelper.ConvertToGrfFormat(ref image, 96d);

            if (grfFile != null)
            {
                // Example: id "LOGO" gives R"R:LOGO",, which is reused in all three header lines.
                String tmpCmd = @"R""R:" + bitmapId + @""",";

                StringBuilder dlCmd = new StringBuilder();
                dlCmd.Append("\n");
                dlCmd.Append("!").Append(tmpCmd); dlCmd.Append("\n");
                dlCmd.Append("!").Append(tmpCmd); dlCmd.Append("\n");
                // The third line carries the GRF byte count, so the data that follows must be
                // exactly grfFile. With a 200-byte result the header ends "~DGR\"R:LOGO\",200\n".
                dlCmd.Append("~DG").Append(tmpCmd).Append(grfFile.Length); dlCmd.Append("\n");

                List<byte> eplStream = new List<byte>();
                eplStream.AddRange(Encoding.UTF8.GetBytes(dlCmd.ToString()));
                eplStream.AddRange(grfFile);

                return eplStream.ToArray();
            }

            return null;

        }

        internal static byte[] ConvertWriteableBitmapToCplBitmapFormat(ref WriteableBitmap image, String bitmapId)
        {
            byte[] grfFile = ImageHelper.ConvertToGrfFormat(ref image, 96d);

            if (grfFile != null)
            {
                // The id gets the "R:" prefix and ".GRF" suffix inside quotes: "LOGO" becomes
                // "\"R:LOGO.GRF\"".
                String tmpCmd = "\"R:" + bitmapId + ".GRF\"";

                // Same layout as the Fingerprint font download, but with no leading newline and no
                // LABELCTL wrapper: "LOADSRAMOBJ DATA \"R:LOGO.GRF\",<length>,$\n", then the data,
                // then "\n".
                StringBuilder dlCmd = new StringBuilder("LOADSRAMOBJ DATA");
                dlCmd.Append(" ");
                dlCmd.Append(tmpCmd);
                dlCmd.Append(",");
                dlCmd.Append(grfFile.Length.ToString());
                dlCmd.Append(",");
                dlCmd.Append("$");
                dlCmd.Append("\n");

                List<byte> cplStream = new List<byte>();
                cplStream.AddRange(Encoding.ASCII.GetBytes(dlCmd.ToString()));
                cplStream.AddRange(grfFile);
                cplStream.AddRange(Encoding.ASCII.GetBytes("\n"));

                return cplStream.ToArray();
            }

            // Returned when the GRF conversion produced nothing; callers must handle null.
            return null;

        }

        #endregion
    }

}
