using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

#nullable disable
namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Provides functionality to utilize the printer's builtin commands and features.
    /// </summary>
    public partial class PrintUtils
    {
        /// <summary>
        /// This is process-wide. Every call that doesn't pass its own PrinterSettings uses this
        /// value, so changing it redirects all later such calls.
        /// </summary>
        private static PrinterSettings settings = null;
        private static bool encodingProviderRegistered = false;
        /// <summary>
        /// -1 is the Win32 INVALID_HANDLE_VALUE that SetupDiGetClassDevs returns on failure.
        /// </summary>
        internal static readonly IntPtr InvalidHandle = new IntPtr(-1);

        /// <summary>
        /// Gets or sets the PrinterSettings object associated to the printer the PrintUtils class utilizes.
        /// </summary>
        public static PrinterSettings PrinterSettings
        {
            get
            {
                return PrintUtils.settings;
            }
            set
            {
                PrintUtils.settings = value;
            }
        }

        /// <summary>
        /// Used by commands that need the programming language. It throws the localized
        /// missing-settings error when no settings have been assigned.
        /// </summary>
        private static PrinterSettings GetCurrentPrinterSettings()
        {
            if (PrintUtils.settings == null)
                throw new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702121)));
            return PrintUtils.settings;
        }

        private static Encoding GetDefaultEncoding()
        {
            Encoding encoding;
            try
            {
                // Code page 850 is the single-byte encoding used for every string command that is
                // not given an explicit encoding.
                encoding = Encoding.GetEncoding(850);
            }
            catch (Exception)
            {
                // Code page 850 may be unavailable until an encoding provider is registered. The
                // flag is set before the attempt, so registration is tried at most once per
                // process, even if it fails.
                if (!PrintUtils.encodingProviderRegistered)
                {
                    PrintUtils.encodingProviderRegistered = true;
                    try
                    {
                        // The provider type is resolved by name through reflection, with three
                        // candidate names, so no compile-time reference to its assembly is needed.
                        // If no type is found, provider stays null and nothing is registered.
                        Type type = Type.GetType(StringResources.LookupString(-1499702088), false) ?? Type.GetType(StringResources.LookupString(-1499702260), false) ?? Type.GetType(StringResources.LookupString(-1499701793), false);
                        PropertyInfo property = type != null ? type.GetProperty(StringResources.LookupString(-1499701773)) : null;
                        EncodingProvider provider = property == null ? null : property.GetValue(null, null) as EncodingProvider;
                        if (provider != null)
                            Encoding.RegisterProvider(provider);
                    }
                    catch
                    {
                    }
                }
                // This retry is outside the try. If registration did not make code page 850
                // available, the exception reaches the caller.
                encoding = Encoding.GetEncoding(850);
            }
            return encoding;
        }

        private static void SendCommand(string command, bool sendThroughSpool)
        {
            // When true, the command is wrapped in a fixed prefix and suffix before sending. The
            // ZPL setting commands below pass true; the print, reset and cut commands do not.
            if (sendThroughSpool)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701884) + command + StringResources.LookupString(-1499701862));
            else
                PrintUtils.SendCommand(command);
        }

        private static void SendCommand(string command)
        {
            PrintUtils.SendCommand(command, PrintUtils.GetDefaultEncoding());
        }

        private static void SendCommand(string command, PrinterSettings printerSettings)
        {
            PrintUtils.SendCommand(command, PrintUtils.GetDefaultEncoding(), printerSettings);
        }

        /// <summary>
        /// Falls back to the static settings. The null check in the overload below throws when none
        /// are set.
        /// </summary>
        private static void SendCommand(string command, Encoding encoding)
        {
            PrintUtils.SendCommand(command, encoding, PrintUtils.settings);
        }

        private static void SendCommand(
          string command,
          Encoding encoding,
          PrinterSettings printerSettings)
        {
            // Settings are checked before the empty-command test, so a null printerSettings throws
            // even for an empty command.
            if (printerSettings == null)
                throw new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702121)));
            // A null or empty command returns without opening a port.
            if (string.IsNullOrEmpty(command))
                return;
            // A PortWriter is created for each command and disposed right after, so no connection
            // is held between calls.
            using (PortWriter portWriter = new PortWriter())
                portWriter.SendDataToPrinter(printerSettings, encoding.GetBytes(command));
        }

        private static void SendCommand(byte[] commandBuffer, PrinterSettings printerSettings)
        {
            if (printerSettings == null)
                throw new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702121)));
            // Only null is skipped here. An empty array still opens a PortWriter and is sent.
            if (commandBuffer == null)
                return;
            using (PortWriter portWriter = new PortWriter())
                portWriter.SendDataToPrinter(printerSettings, commandBuffer);
        }

        private static void SendCommand(byte[] commandBuffer)
        {
            PrintUtils.SendCommand(commandBuffer, PrintUtils.settings);
        }

        private static void SendRawLanguageCommand(string command)
        {
            // The dialect is chosen by the raw ProgrammingLanguage value 5. Every other raw
            // language takes the else branch.
            bool isAlternateDialect = PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == (ProgrammingLanguage)5;
            // The same separator string opens the buffer and follows the header, the command and
            // the trailer.
            StringBuilder stringBuilder = new StringBuilder(StringResources.LookupString(-1499701872));
            if (isAlternateDialect)
            {
                stringBuilder.Append(StringResources.LookupString(-1499701849));
                stringBuilder.Append(StringResources.LookupString(-1499701872));
            }
            else
            {
                stringBuilder.Append(StringResources.LookupString(-1499701832));
                stringBuilder.Append(StringResources.LookupString(-1499701872));
            }
            stringBuilder.Append(command);
            stringBuilder.Append(StringResources.LookupString(-1499701872));
            // Only the non-alternate dialect gets a trailer after the command.
            if (!isAlternateDialect)
            {
                stringBuilder.Append(StringResources.LookupString(-1499701938));
                stringBuilder.Append(StringResources.LookupString(-1499701872));
            }
            PrintUtils.SendCommand(stringBuilder.ToString());
        }

        /// <summary>
        ///     Prints the specified bytes which is sent to the printer as raw data.
        /// </summary>
        /// <param name="commandBuffer">
        ///     A byte array that defines the user-defined printer's command to execute.
        /// </param>
        public static void ExecuteCommand(byte[] commandBuffer)
        {
            PrintUtils.SendCommand(commandBuffer);
        }

        /// <summary>
        ///     Sends the specified bytes as raw data to the destination printer.
        /// </summary>
        /// <param name="commandBuffer">
        ///     A byte array that defines the user-defined printer's command to execute.
        /// </param>
        /// <param name="printerSettings">
        ///     PrinterSettings to be used for sending the resulting raw RPL print bytes to the printer.
        /// </param>
        public static void ExecuteCommand(byte[] commandBuffer, PrinterSettings printerSettings)
        {
            PrintUtils.SendCommand(commandBuffer, printerSettings);
        }

        /// <summary>
        ///     Sends the specified string command to be executed by the printer.
        /// </summary>
        /// <param name="command">
        ///     A string value that defines the user-defined printer's command to execute.
        /// </param>
        public static void ExecuteCommand(string command)
        {
            PrintUtils.SendCommand(command);
        }

        /// <summary>
        ///     Sends the specified string command to be executed by the destination printer.
        /// </summary>
        /// <param name="command">
        ///     A string value that defines the user-defined printer's command to execute.
        /// </param>
        /// <param name="printerSettings">
        ///     PrinterSettings to be used for sending the resulting raw RPL print bytes to the printer.
        /// </param>
        public static void ExecuteCommand(string command, PrinterSettings printerSettings)
        {
            PrintUtils.SendCommand(command, printerSettings);
        }

        /// <summary>
        ///     Sends the specified command to be executed by printer using specified encoding.
        /// </summary>
        /// <param name="command">
        ///     A string value that defines the user-defined printer's command to execute.
        /// </param>
        /// <param name="encoding">
        ///     Text encoding used to encode the resulting printer's buffer.
        /// </param>
        public static void ExecuteCommand(string command, Encoding encoding)
        {
            PrintUtils.SendCommand(command, encoding);
        }

        /// <summary>
        ///     Sends the specified command to be executed by destination printer using specified encoding.
        /// </summary>
        /// <param name="command">
        ///     A string value that defines the user-defined printer's command to execute.
        /// </param>
        /// <param name="encoding">
        ///     Text encoding used to encode the resulting printer's buffer.
        /// </param>
        /// <param name="printerSettings">
        ///     PrinterSettings to be used for sending the resulting raw RPL print bytes to the printer.
        /// </param>
        public static void ExecuteCommand(string command, Encoding encoding, PrinterSettings printerSettings)
        {
            PrintUtils.SendCommand(command, encoding, printerSettings);
        }

        /// <summary>
        ///     Prints a directory listing on the label printer. This API is only available on printers that use
        ///     ZPL printer commanding language.
        /// </summary>
        /// <param name="directoryInfo">Directory to print.</param>
        public static void PrintDirectory(string directoryInfo)
        {
            // directoryInfo is appended as-is. A null value concatenates as an empty string.
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701948) + directoryInfo, true);
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Prints printer's configuration commands for the currently selected printer.
        /// </summary>
        public static void PrintConfiguration()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499702005));
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499702015));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Deletes an object from printer's memory.
        /// </summary>
        /// <param name="objectInfo">Object information (ID or path, depending on the programming language)</param>
        public static void DeleteObject(string objectInfo)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701993) + objectInfo, true);
            else if (EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701971) + objectInfo + StringResources.LookupString(-1499701984));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Copies an object from printer's memory to another.
        /// </summary>
        /// <param name="srcObjectInfo"> Source object information (ID or path, depending on the programming language)</param>
        /// <param name="destObjectInfo"> Destination object information (ID or path, depending on the programming language)</param>
        public static void CopyObject(string srcObjectInfo, string destObjectInfo)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701993) + srcObjectInfo + StringResources.LookupString(-1499701960) + destObjectInfo, true);
            else if (EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701968) + srcObjectInfo + StringResources.LookupString(-1499701565) + destObjectInfo + StringResources.LookupString(-1499701984));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Resets the printer to its soft-reset state. All settings remain unchanged.
        ///     This API is only available on printers that use EPL or ZPL printer commanding language.
        /// </summary>
        public static void ResetPrinter()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701543));
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701521));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sets printer to factory configuration settings.
        ///     This API is only available printers that use EPL or ZPL printer commanding language.
        /// </summary>
        public static void SetPrinterFactoryConfiguration()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
            {
                // Two spooled commands are sent in this order. The second is the same one
                // SetPrintMode sends after its setting.
                PrintUtils.SendCommand(StringResources.LookupString(-1499701532), true);
                PrintUtils.SendCommand(StringResources.LookupString(-1499701511), true);
            }
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701618));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sets the darkness of the printer.
        ///     This API is not available for every printer commanding language.
        /// </summary>
        /// <param name="darkness">Specifies the constant darkness value to set.</param>
        public static void SetDarkness(double darkness)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701603) + darkness.ToString(CultureInfo.InvariantCulture), true);
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
            {
                if (darkness < 0.0 || darkness > 15.0)
                    throw new ArgumentOutOfRangeException(StringResources.LookupString(-1499701613), StringResources.LookupString(-1499701592));
                // The cast truncates toward zero, so 7.9 is sent as 7. The 0 to 15 range check
                // runs only on this EPL branch.
                PrintUtils.SendCommand(StringResources.LookupString(-1499701659) + ((int)darkness).ToString() + StringResources.LookupString(-1499701636));
            }
            else if (EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701644) + ((int)darkness).ToString() + StringResources.LookupString(-1499701738));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sets the print mode of the printer.
        ///     This API is only available on printers that use ZPL printing
        /// </summary>
        /// <param name="printMode">Specifies the PrintMode value to set.</param>
        public static void SetPrintMode(PrintMode printMode)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
            {
                // Only the first character of the enum member's name is sent, so each member's
                // initial is the code the printer receives. An undefined enum value sends the
                // first character of its number instead.
                PrintUtils.SendCommand(StringResources.LookupString(-1499701715) + printMode.ToString().Substring(0, 1), true);
                // This is the same follow-up command that SetPrinterFactoryConfiguration sends
                // second. It must come after the setting command.
                PrintUtils.SendCommand(StringResources.LookupString(-1499701511), true);
            }
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sends commands to printer to cut the label. This API is not available for every printer commanding language.
        /// </summary>
        public static void CutLabel()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701725));
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701703));
            else if (EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701297));
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == (ProgrammingLanguage)3)
                PrintUtils.SendCommand(new byte[4]
                {
          29,
          86,
          66,
          0
                });
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        /// Sends commands to printer to configure the media tracking. This API is only available on printers that use ZPL printing
        /// </summary>
        /// <param name="mediaTracking">Specifies the MediaTracking value to set.</param>
        public static void SetMediaTracking(MediaTracking mediaTracking)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
            {
                // This default is used for value 0 and for any value other than 1 or 2.
                string str = StringResources.LookupString(-1499701307);
                if (mediaTracking == (MediaTracking)1)
                    str = StringResources.LookupString(-1499701283);
                else if (mediaTracking == (MediaTracking)2)
                    str = StringResources.LookupString(-1499701291);
                PrintUtils.SendCommand(StringResources.LookupString(-1499701267) + str, true);
            }
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sends commands to printer to configure the media type. This API is not available for every printer commanding language.
        /// </summary>
        /// <param name="mediaType">Specifies the MediaType value to set.</param>
        public static void SetMediaType(MediaType mediaType)
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
            {
                // As in SetPrintMode, only the first letter of the member name is sent.
                PrintUtils.SendCommand(StringResources.LookupString(-1499701277) + mediaType.ToString().Substring(0, 1), true);
            }
            else
            {
                if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                {
                    PrintUtils.SendCommand(StringResources.LookupString(-1499701255));
                    // For EPL the first command is always sent. The second is sent only for
                    // DirectThermal, so any other type sends just the first.
                    if (mediaType == MediaType.DirectThermal)
                    {
                        PrintUtils.SendCommand(StringResources.LookupString(-1499701361));
                        return;
                    }
                }
                else
                {
                    if (!EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                        throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
                    // Any value other than DirectThermal, including undefined values, takes the
                    // second string.
                    string str = mediaType == MediaType.DirectThermal ? StringResources.LookupString(-1499701341) : StringResources.LookupString(-1499701371);
                    PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701413) + str);
                }
            }
        }

        /// <summary>
        ///     Sends commands to printer to pause printing. This API is only available on printers that use ZPL printing
        /// </summary>
        public static void PausePrinting()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701393));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sends commands to printer to resume printing after paused. This API is only available on printers that use ZPL printing
        /// </summary>
        public static void StartPrinting()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701403));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        ///     Sends commands to printer to automatically set label length. This API is not available for every printer commanding language.
        /// </summary>
        public static void AutoSetLabelLength()
        {
            if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701381));
            else if (PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
                PrintUtils.SendCommand(StringResources.LookupString(-1499701391));
            else if (EncodingHelper.IsRawLanguage(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage))
                PrintUtils.SendRawLanguageCommand(StringResources.LookupString(-1499701498));
            else
                throw new Exception(PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage.ToString() + StringResources.LookupString(-1499701926) + ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499701935)));
        }

        /// <summary>
        /// Sends TrueType font data to be uploaded and stored into printer's memory. Ex.
        /// PrintUtils.UploadUnboundedTrueTypeFont(Directory.GetCurrentDirectory() + "\\Fonts\\Consolas.ttf", "CONS");
        /// </summary>
        /// <param name="ttfFilePath">Full-path of the TrueType font file, i.e. Consolas.ttf</param>
        /// <param name="printerFontName">Font name to be used in printer's memory, i.e. CONS</param>
        public static void UploadUnboundedTrueTypeFont(string ttfFilePath, string printerFontName)
        {
            // Commands are built for the language of the static settings and sent to that same
            // printer with the default encoding.
            PrintUtils.SendCommand(PrintJob.GetTrueTypeFontPrinterCommands(ttfFilePath, printerFontName, PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage));
        }

        /// <summary>
        /// Sends TrueType font data to be uploaded and stored into printer's memory. Ex.
        /// PrintUtils.UploadUnboundedTrueTypeFont(File.ReadAllBytes(Directory.GetCurrentDirectory() + "\\Fonts\\Consolas.ttf"), "CONS");
        /// </summary>
        /// <param name="ttfBinaryContent">Byte array of the binary content for a TrueType font file.</param>
        /// <param name="printerFontName">Font name to be used in printer's memory, i.e. CONS</param>
        public static void UploadUnboundedTrueTypeFont(byte[] ttfBinaryContent, string printerFontName)
        {
            PrintUtils.SendCommand(PrintJob.GetTrueTypeFontPrinterCommands(ttfBinaryContent, printerFontName, PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage));
        }

        /// <summary>
        /// Sends ImageItem data to be uploaded and stored into printer's memory. Ex.
        /// PrintUtils.UploadImageItem(new BarcodeItem(...), "BCD1");
        /// </summary>
        /// <param name="imageItem">An ImageItem instance to be uploaded</param>
        /// <param name="printerImageName">Image name to be used in printer's memory, i.e. BCD1</param>
        public static void UploadImageItem(ImageItem imageItem, string printerImageName)
        {
            PrintUtils.SendCommand(PrintJob.GetImageItemPrinterCommands(imageItem, printerImageName, PrintUtils.GetCurrentPrinterSettings().ProgrammingLanguage));
        }

        [DllImport("Hid.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern void HidD_GetHidGuid(out Guid hidGuid);

        [DllImport("Setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, IntPtr enumerator, IntPtr hwndParent, int flags);

        [DllImport("Setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref PrintUtils.DeviceInfoData deviceInterfaceData, ref PrintUtils.DeviceInterfaceDetail deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, ref int requiredSize, ref PrintUtils.SpDeviceInterfaceData deviceInfoData);

        /// <summary>
        /// This overload takes IntPtr buffers, so a caller can pass IntPtr.Zero to query the
        /// required size first.
        /// </summary>
        [DllImport("Setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref PrintUtils.DeviceInfoData deviceInterfaceData, IntPtr deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, ref int requiredSize, IntPtr deviceInfoData);

        [DllImport("Setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, int memberIndex, ref PrintUtils.DeviceInfoData deviceInterfaceData);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceProperty(IntPtr deviceInfoSet, ref PrintUtils.SpDeviceInterfaceData deviceInfoData, ref PrintUtils.DevicePropertyKey propertyKey, out int propertyType, IntPtr propertyBuffer, int propertyBufferSize, out int requiredSize, int flags);

        [DllImport("Setupapi.dll", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        /// <summary>
        /// Returning SafeFileHandle means the handle is closed when the wrapper is disposed or
        /// finalized.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern bool HidD_GetAttributes(SafeFileHandle hidDeviceObject, ref PrintUtils.HiddAttributes attributes);

        /// <summary>
        /// Each successful call must be matched by HidD_FreePreparsedData, because the data is
        /// allocated by the HID library.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        internal static extern bool HidD_GetPreparsedData(SafeFileHandle hidDeviceObject, out IntPtr preparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern bool HidD_FreePreparsedData(IntPtr preparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern int HidP_GetCaps(IntPtr preparsedData, out PrintUtils.HidpCaps capabilities);

        [DllImport("hid.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool HidD_GetProductString(SafeFileHandle hidDeviceObject, StringBuilder buffer, int bufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern bool HidD_SetOutputReport(SafeFileHandle hidDeviceObject, byte[] reportBuffer, int reportBufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern bool HidD_GetInputReport(SafeFileHandle hidDeviceObject, byte[] reportBuffer, int reportBufferLength);

        /// <summary>Gets a list of installed printers</summary>
        /// <returns>A string array containing list of printers</returns>
        public static string[] GetInstalledPrinters()
        {
            // off Windows the printers are the CUPS queues (lpstat)
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return PrintUtils.GetCupsPrinters();
            try
            {
                // Returns null, not an empty array, when enumeration throws, so callers must check
                // for null.
                System.Drawing.Printing.PrinterSettings.StringCollection installedPrinters = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                string[] strArray = new string[installedPrinters.Count];
                installedPrinters.CopyTo(strArray, 0);
                return strArray;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses a two-call pattern. The first call passes no buffer only to learn the needed size,
        /// so its return value is ignored.
        /// </summary>
        private static string GetDeviceProperty(IntPtr deviceInfoSet, PrintUtils.SpDeviceInterfaceData deviceInfoData, PrintUtils.DevicePropertyKey propertyKey)
        {
            int propertyType;
            int requiredSize;
            PrintUtils.SetupDiGetDeviceProperty(deviceInfoSet, ref deviceInfoData, ref propertyKey, out propertyType, IntPtr.Zero, 0, out requiredSize, 0);
            // A size of zero or less means the property could not be read. Null is returned
            // without allocating.
            if (requiredSize <= 0)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(requiredSize);
            try
            {
                string str;
                // The buffer is read as a null-terminated UTF-16 string. A failed second call
                // returns null.
                if (PrintUtils.SetupDiGetDeviceProperty(deviceInfoSet, ref deviceInfoData, ref propertyKey, out propertyType, buffer, requiredSize, out requiredSize, 0))
                    str = Marshal.PtrToStringUni(buffer);
                else
                    str = null;
                return str;
            }
            finally
            {
                // The buffer is freed on every path, including when PtrToStringUni throws.
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>Gets a list of USB devices</summary>
        /// <returns>A UsbDevice list containing the list of Usb devices</returns>
        public static List<UsbDevice> GetUsbDevices()
        {
            try
            {
                // Any exception becomes null, so null means enumeration failed, unlike an empty
                // list.
                return PrintUtils.GetUsbDeviceList();
            }
            catch
            {
                return null;
            }
        }

        internal static List<HidDevice> BuildHidDeviceList()
        {
            List<HidDevice> hidDevices = new List<HidDevice>();
            foreach (string devicePath in PrintUtils.GetHidDevicePaths())
            {
                HidDevice hidDevice = PrintUtils.GetHidDevice(devicePath);
                // Paths for which GetHidDevice returns null are skipped. Exceptions are not caught
                // here and propagate to GetHidDevices.
                if (hidDevice != null)
                    hidDevices.Add(hidDevice);
            }
            return hidDevices;
        }

        /// <summary>Gets a list of HID devices</summary>
        /// <returns>A HidDevice list containing the list of HID devices</returns>
        public static List<HidDevice> GetHidDevices()
        {
            try
            {
                return PrintUtils.BuildHidDeviceList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a HID device connected to the system based on the vendorId, productId, usageId and usagePage values.
        /// </summary>
        /// <param name="vendorId">HID device vendor ID.</param>
        /// <param name="productId">HID device product ID.</param>
        /// <param name="usagePage">Usage Page value.</param>
        /// <param name="usageId">Specifies Usage Value. if -1 HID device with any usage value is returned.</param>
        /// <returns>Returns an HidDevice object that represents the HID device found.</returns>
        public static HidDevice FindHidDevice(int vendorId, int productId, int usagePage, int usageId)
        {
            List<HidDevice> hidDevices = PrintUtils.GetHidDevices();
            // GetHidDevices returns null when enumeration throws, so that case also yields null
            // here instead of an exception.
            if (hidDevices == null)
                return null;
            foreach (HidDevice hidDevice in hidDevices)
            {
                // The first pass prefers a match whose OutputReportLength is above zero. When one
                // vendor/product pair exposes several HID collections, the one that can take
                // output reports wins. Any negative usagePage or usageId, not only -1, acts as a
                // wildcard.
                if (hidDevice.VendorId == vendorId && hidDevice.ProductId == productId && (usagePage < 0 || hidDevice.UsagePage == usagePage) && ((usageId < 0 || hidDevice.UsageId == usageId) && hidDevice.OutputReportLength > 0))
                    return hidDevice;
            }
            // The second pass drops the output-report requirement and returns the first match in
            // enumeration order. Reaching the end means no device matched, and null is returned.
            foreach (HidDevice hidDevice in hidDevices)
            {
                if (hidDevice.VendorId == vendorId && hidDevice.ProductId == productId && ((usagePage < 0 || hidDevice.UsagePage == usagePage) && (usageId < 0 || hidDevice.UsageId == usageId)))
                    return hidDevice;
            }
            return null;
        }

        /// <summary>
        /// Field order and types must match the native SetupAPI struct. Size must be set to the
        /// marshaled struct size before each call.
        /// </summary>
        internal struct DeviceInfoData
        {
            public int Size;
            public Guid ClassGuid;
            public int DevInst;
            public IntPtr Reserved;
        }

        /// <summary>
        /// Size must be set to the marshaled size before HidD_GetAttributes is called.
        /// </summary>
        internal struct HiddAttributes
        {
            public int Size;
            public ushort VendorId;
            public ushort ProductId;
            public ushort VersionNumber;
        }

        /// <summary>
        /// The layout must match the native detail struct. DevicePath is marshaled inline as a
        /// fixed 260-character buffer, so longer paths are cut off.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DeviceInterfaceDetail
        {
            public int Size;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DevicePath;
        }

        /// <summary>
        /// Field order and the 17-element Reserved block must match the native capabilities struct,
        /// or the counts after it are read from the wrong offsets.
        /// </summary>
        internal struct HidpCaps
        {
            public ushort Usage;
            public ushort UsagePage;
            public ushort InputReportByteLength;
            public ushort OutputReportByteLength;
            public ushort FeatureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public ushort[] Reserved;
            public ushort NumberLinkCollectionNodes;
            public ushort NumberInputButtonCaps;
            public ushort NumberInputValueCaps;
            public ushort NumberInputDataIndices;
            public ushort NumberOutputButtonCaps;
            public ushort NumberOutputValueCaps;
            public ushort NumberOutputDataIndices;
            public ushort NumberFeatureButtonCaps;
            public ushort NumberFeatureValueCaps;
            public ushort NumberFeatureDataIndices;
        }

        internal struct DevicePropertyKey
        {
            public Guid FmtId;
            public uint Pid;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SpDeviceInterfaceData
        {
            public int Size;
            public Guid InterfaceClassGuid;
            public int Flags;
            public IntPtr Reserved;
        }
    }
}
