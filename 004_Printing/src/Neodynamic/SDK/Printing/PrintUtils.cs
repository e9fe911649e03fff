using System;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;

using Neodynamic.SDK.Printing;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Defines useful methods so you can interact with Zebra printers using printer commands
    /// </summary>
    public class PrintUtils
    {
        /// <summary>
        /// Shared by every static method in this class; all callers in the process see the same
        /// printer unless they pass settings explicitly.
        /// </summary>
        static PrinterSettings _printerSettings;
        /// <summary>
        /// Gets or sets printer settings such as programming language, printer name at the print system (for silent printing), etc.
        /// </summary>
        public static PrinterSettings PrinterSettings
        {
            get { return _printerSettings; }
            set
            {
                _printerSettings = value;
            }
        }

		/// <summary>
		/// Every language-specific method calls this before branching, so a null PrinterSettings
		/// always throws before any command is built or sent.
		/// </summary>
		static PrinterSettings ValidatePrinterSettings()
		{
			if (PrinterSettings == null)
			{
				throw new Exception(ThermalLabel.I18N.GetResourceString("ERROR_PrinterSettingsIsNull"));
			}
			return PrinterSettings ;
		}

		static bool registeredEncodingProviders=false;
		static Encoding GetIbm850Encoding()
		{
			try
			{
				// Code page 850 is the default encoding for every string command overload that
				// does not take an encoding.
				return Encoding.GetEncoding(850);
			}
			catch(Exception)
			{
				// Provider registration is attempted once per process; later failures fall
				// straight through to the final GetEncoding call, which then throws to the caller.
				if (!registeredEncodingProviders)
				{
					// Set before the attempt so a failing registration is not retried on every
					// call.
					registeredEncodingProviders = true;
					try
					{
						// Looks up the provider by reflection, so no compile-time reference to the
						// code-pages assembly is needed; a missing assembly just leaves eType
						// null.
						Type eType = Type.GetType("System.Text.CodePagesEncodingProvider, System.Text.Encoding.CodePages",throwOnError:false);
						if(eType==null)
							eType=Type.GetType("System.Text.CodePagesEncodingProvider, System.Text.Encoding.Extensions", false) ?? Type.GetType("System.Text.CodePagesEncodingProvider, System.Text.Encoding.CodePages", false);
						PropertyInfo pi = eType != null ? eType.GetProperty("Instance") : null;
						var ep = pi != null ? pi.GetValue(null, null) as EncodingProvider : null;
						// Encoding.RegisterProvider makes code page 850 resolvable for the whole
						// process, not only for this class.
						if (ep != null)
							Encoding.RegisterProvider(ep);
					}
					catch
					{
					}
				}
				// Second attempt after registration; if the provider could not be found this
				// throws out of the catch block.
				return Encoding.GetEncoding(850);
			}
		}

		/// <summary>
		/// When useESCAndCR is true the command is wrapped with a fixed prefix and suffix before
		/// being sent to the shared PrinterSettings.
		/// </summary>
		static void ExecuteCommand(string command, bool useESCAndCR)
		{
			if (useESCAndCR)
				ExecuteCommand(StringResolver.GetString(207420175) + command + StringResolver.GetString(207420181));
			else
				ExecuteCommand(command);
		}
		/// <summary>
		/// Sends the specified command to the printer set in the PrinterSettings property.
		/// </summary>
		/// <param name="command">The printer command.</param>
		public static void ExecuteCommand(string command)
		{
			ExecuteCommand(command, GetIbm850Encoding());
		}
		/// <summary>
		/// Sends the specified command to the specified printer.
		/// </summary>
		/// <param name="command">The printer command.</param>
		/// <param name="printerSettings">The printer settings.</param>
		public static void ExecuteCommand(string command, PrinterSettings printerSettings)
		{
			ExecuteCommand(command, GetIbm850Encoding(), printerSettings);
		}
		/// <summary>
		/// Sends the specified command, encoded with the specified encoding, to the printer set in the PrinterSettings property.
		/// </summary>
		/// <param name="command">The printer command.</param>
		/// <param name="encoding">The encoding used to convert the command to bytes.</param>
		public static void ExecuteCommand(string command, Encoding encoding)
		{
			ExecuteCommand(command, encoding, _printerSettings);
		}
		/// <summary>
		/// Sends the specified command, encoded with the specified encoding, to the specified printer.
		/// </summary>
		/// <param name="command">The printer command.</param>
		/// <param name="encoding">The encoding used to convert the command to bytes.</param>
		/// <param name="printerSettings">The printer settings.</param>
		public static void ExecuteCommand(string command, Encoding encoding, PrinterSettings printerSettings)
		{
			if(printerSettings == null)
			{
				throw new Exception(ThermalLabel.I18N.GetResourceString("ERROR_PrinterSettingsIsNull"));
			}

			// A null or empty command is silently ignored and no connection is opened; a null
			// encoding would throw only when the command is non-empty.
			if (!string.IsNullOrEmpty(command))
			{
				// A new connection is created and disposed for each command, so consecutive calls
				// are separate print jobs.
				using (PrinterConnection pj = new PrinterConnection())
				{
					pj.Print(printerSettings, encoding.GetBytes(command), true, false, null);
				}
			}
		}

		/// <summary>
		/// Sends the specified command buffer to the specified printer.
		/// </summary>
		/// <param name="commandBuffer">The printer command bytes.</param>
		/// <param name="printerSettings">The printer settings.</param>
		public static void ExecuteCommand(byte[] commandBuffer, PrinterSettings printerSettings)
		{
			if(printerSettings == null)
			{
				throw new Exception(ThermalLabel.I18N.GetResourceString("ERROR_PrinterSettingsIsNull"));
			}

			// A null buffer is ignored, but an empty array is still sent.
			if (commandBuffer != null)
			{
				using (PrinterConnection pj = new PrinterConnection())
				{
					pj.Print(printerSettings, commandBuffer, true, false, null);
				}
			}
		}
		/// <summary>
		/// Sends the specified command buffer to the printer set in the PrinterSettings property.
		/// </summary>
		/// <param name="commandBuffer">The printer command bytes.</param>
		public static void ExecuteCommand(byte[] commandBuffer)
		{
			ExecuteCommand(commandBuffer, _printerSettings);
		}

		/// <summary>
		/// Builds a framed command whose opening and closing pieces depend on whether the language
		/// is Perl; non-Perl languages get an extra trailing part before the final separator.
		/// </summary>
		static void ExecutePerlCommand(string command)
		{
			var cmdSB = new StringBuilder(StringResolver.GetString(207419619));
			// Called for every language accepted by PrinterHelpers.IsSupportedLanguage, not only
			// Perl.
			bool isPerlLang = ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.Perl;
			if (isPerlLang)
			{
				cmdSB.Append(StringResolver.GetString(207419624));
				cmdSB.Append(StringResolver.GetString(207419619));
			}
			else
			{
				cmdSB.Append(StringResolver.GetString(207419643));
				cmdSB.Append(StringResolver.GetString(207419619));
			}
			cmdSB.Append(command);
			cmdSB.Append(StringResolver.GetString(207419619));
			if (!isPerlLang)
			{
				cmdSB.Append(StringResolver.GetString(207419585));
				cmdSB.Append(StringResolver.GetString(207419619));
			}
			// Sent with the default code page 850 encoding to the shared PrinterSettings.
			ExecuteCommand(cmdSB.ToString());
		}
        
		/// <summary>
        /// Prints the specified directory information.
        /// </summary>
        /// <param name="directoryInfo">Information of directory to print. Possible values: H:, H:name, H:name.ext, etc.</param>
        /// <remarks>Works only with ZPL programming language.</remarks>
		public static void PrintDirectory(string directoryInfo)	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				//^WDd:o.x^FS
				ExecuteCommand("^WD" + directoryInfo, true);
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Prints printer configuration labels.
        /// </summary>
        /// <remarks>Works only with ZPL and EPL programming languages.</remarks>
		public static void PrintConfiguration()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand("~WC");
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand("~P"); 
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Deletes the specified object from the printer.
        /// </summary>
        /// <param name="objectInfo">Information of the object to delete.</param>
        /// <remarks>Throws an exception for programming languages that do not support this command.</remarks>
		public static void DeleteObject(string objectInfo)	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand("^ID" + objectInfo , true);
			}
			else if(PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				ExecutePerlCommand("KD" + objectInfo + ", ");
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Copies an object from a source location to a destination location.
        /// </summary>
        /// <param name="srcObjectInfo">Information of source object.</param>
        /// <param name="destObjectInfo">Information of destination object.</param>
        /// <remarks>Throws an exception for programming languages that do not support this command.</remarks>
		public static void CopyObject(string srcObjectInfo, string destObjectInfo)	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand("^TO" + srcObjectInfo + "," + destObjectInfo , true);
			}
			else if(PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				ExecutePerlCommand("KD" + srcObjectInfo + ",KG" + destObjectInfo + ", ");
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Performs a software-reset of the printer.
        /// </summary>
        /// <remarks>Works only with ZPL and EPL programming languages.</remarks>
		public static void ResetPrinter()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand("~JR");
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand("~JO");
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Sets the printer factory configuration.
        /// </summary>
        /// <remarks>Works only with ZPL and EPL programming languages.</remarks>
		public static void SetPrinterFactoryConfiguration()	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				//^JUF^XA^JUF^XZ
				ExecuteCommand("^JUF", true);
				// Sent as a separate wrapped command after ^JUF, so the printer receives two jobs
				// in this order.
				ExecuteCommand("^XZ", true);
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand("~JD");
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Sets the printer darkness (heat).
        /// </summary>
        /// <param name="darkness">Value indicating the darkness of print. For ZPL, 0.1-30.0 in 0.1 increments. For EPL, 0-15</param>
        /// <remarks>Throws an exception for programming languages that do not support this command.</remarks>
		public static void SetDarkness(double darkness)	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				//^MD30^XA^JUF^XZ
				ExecuteCommand("^MD" + darkness.ToString(CultureInfo.InvariantCulture), true);
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				// The EPL range is checked before truncation; 15.9 fails but 14.9 passes and is
				// sent as 14.
				if(darkness < 0 || darkness > 15 )
				{
					throw new ArgumentOutOfRangeException("darkness", "ERROR_0_15_ValueRange");
				}

				string cmd = StringResolver.GetString(207419822) + ((int)darkness).ToString() + StringResolver.GetString(207418887);
				ExecuteCommand(cmd);
			}
			else if(PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				// Fractional values are truncated toward zero with no range check on this branch,
				// so 5.7 is sent as 5.
				string cmd = StringResolver.GetString(207419831) + ((int)darkness).ToString() + StringResolver.GetString(207419793);
				ExecutePerlCommand(cmd);
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Sets the printer's print mode (how the printer feeds media from one label to the next) when printing.
        /// </summary>
        /// <param name="printMode">The print mode.</param>
        /// <remarks>Works only with ZPL programming language.</remarks>
		public static void SetPrintMode(PrintMode printMode)	
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				//^MM^XA^JUF^XZ
				ExecuteCommand("^MM" + printMode.ToString().Substring(0,1), true); //only diff is first letter
				// The terminator is sent as its own wrapped job right after the mode command.
				ExecuteCommand("^XZ", true);
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Cuts the label using a special cutter.
        /// </summary>
        public static void CutLabel()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				// ZPL and EPL branches are tested first, so a language that IsSupportedLanguage
				// accepts is reached only if it is neither.
				ExecuteCommand("^PK");
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand("~PK");
			}
			else if(PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				ExecutePerlCommand("C");
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ESCP)
			{
				// Raw bytes bypass the text encoding entirely for ESC/P.
				ExecuteCommand(new byte[] { 0x1d, 0x56, 66, 0x00 });
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Sets how the printer detects the boundaries of the label stock.
        /// </summary>
        /// <param name="mediaTracking">Indicates how the printer positions label stock.</param>
        /// <remarks>Works only with ZPL programming language.</remarks>
		public static void SetMediaTracking(MediaTracking mediaTracking)	
		{

			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				string sMediaTracking = StringResolver.GetString(207419718);
				// Any value other than Marks or Punch falls back to the initial default string.
				if(mediaTracking == MediaTracking.Marks)
				{
					sMediaTracking = StringResolver.GetString(207419726);
				}
				else if(mediaTracking == MediaTracking.Punch)
				{
					sMediaTracking = StringResolver.GetString(207419734);
				}
				ExecuteCommand(StringResolver.GetString(207419742) + sMediaTracking , true);
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}

        /// <summary>
        /// Sets the printer's type of media loaded.
        /// </summary>
        /// <param name="mediaType">Indicates the type of media loaded.</param>
        /// <remarks>Throws an exception for programming languages that do not support this command.</remarks>
		public static void SetMediaType(MediaType mediaType)	
		{

			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				// As with print mode, the enum name's first letter is the code sent, so MediaType
				// names must begin with the intended letter.
				ExecuteCommand("^MN" + mediaType.ToString().Substring(0,1) , true);
			}
			else if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand(StringResolver.GetString(207419698));
				// For EPL the first command is always sent; Continuous adds a second, separate job
				// afterward.
				if(mediaType == MediaType.Continuous)
				{
					ExecuteCommand(StringResolver.GetString(207419704));
				}
			}
			else if (PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				// Every media type other than Continuous maps to "Y".
				string mt = (mediaType == MediaType.Continuous) ? "C" : "Y";
				ExecutePerlCommand("M" + mt);
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Handles temporary suspension of printing.
        /// </summary>
        /// <remarks>Works only with ZPL programming language.</remarks>
		public static void PausePrinting()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand(StringResolver.GetString(207421144));
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Starts printing after a PausePrinting method was executed.
        /// </summary>
        /// <remarks>Works only with ZPL programming language.</remarks>
		public static void StartPrinting()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand(StringResolver.GetString(207421094));
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Adjusts the label length so that printer autodetects this value.
        /// </summary>
        /// <remarks>Throws an exception for programming languages that do not support this command.</remarks>
		public static void AutoSetLabelLength()
		{
			if (ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.ZPL)
			{
				ExecuteCommand("~JL");
			}
			else if(ValidatePrinterSettings().ProgrammingLanguage == ProgrammingLanguage.EPL)
			{
				ExecuteCommand("~JA");
			}
			else if(PrinterHelpers.IsSupportedLanguage(ValidatePrinterSettings().ProgrammingLanguage))
			{
				ExecutePerlCommand("JX");
			}
			else
			{
				throw new Exception(ValidatePrinterSettings().ProgrammingLanguage.ToString() + " " + ThermalLabel.I18N.GetResourceString("ERROR_SpecificLanguageOnly"));
			}
		}
        /// <summary>
        /// Uploads a Unboundend TrueType font to printer.
        /// </summary>
        /// <param name="ttfFilePath">The TrueType file location that you want to upload to the printer</param>
        /// <param name="printerFontName">The result font name as stored in printer</param>
        /// <remarks>For compatibility issues, please make sure to install the uploaded TrueType fonts as well on the workstation printing the labels.</remarks>
        public static void UploadUnboundedTrueTypeFont(string ttfFilePath, string printerFontName)
        {
            //build commands to upload TTF to printer
            var commands = PrintJob.GetTrueTypeFontPrinterCommands(ttfFilePath, printerFontName, ValidatePrinterSettings().ProgrammingLanguage);
            //send commands to upload TTF to printer
            ExecuteCommand(commands);
        }
        /// <summary>
        /// Uploads a Unboundend TrueType font to printer.
        /// </summary>
        /// <param name="ttfBinaryContent">The TrueType file binary content that you want to upload to the printer</param>
        /// <param name="printerFontName">The result font name as stored in printer</param>
        public static void UploadUnboundedTrueTypeFont(byte[] ttfBinaryContent, string printerFontName)
        {
            //build commands to upload TTF to printer
            var commands = PrintJob.GetTrueTypeFontPrinterCommands(ttfBinaryContent, printerFontName, ValidatePrinterSettings().ProgrammingLanguage);
            //send commands to upload TTF to printer
            ExecuteCommand(commands);
        }

        /// <summary>
        /// Uploads a SGD image item to printer. Printer must support SGD commands.
        /// </summary>
        /// <param name="imageItem">The image item to upload to the printer</param>
        /// <param name="printerImageName">The result image name as stored in printer. If you are printing labels using printer's fonts. Make sure that the ImageItem names do not match the default printer fonts names (A-Z or 0-9) because this will cause non expected behaviour. A good practise is to use lowercase names like "mylogo.png", for instance.</param>
        public static void UploadImageItem(ImageItem imageItem, string printerImageName)
        {
            //build commands to upload imageItems to printer
            var commands = PrintJob.GetImageItemPrinterCommands(imageItem, printerImageName, ValidatePrinterSettings().ProgrammingLanguage);
            //send commands to upload image items to printer
            ExecuteCommand(commands);
        }


        #region Printers helpers

        /// <summary>
        /// Gets the names of the printers installed on the system.
        /// </summary>
        /// <returns>The printer names, or null if they could not be retrieved.</returns>
        public static string[] GetInstalledPrinters()
        {
            // Stays null only when an exception is thrown; a successful run with no printers
            // returns an empty array.
            string[] printersNames = null;
            try
            {
				var startInfo = new System.Diagnostics.ProcessStartInfo
				{
					FileName = "/bin/sh",
					Arguments = "-c \"lpstat -a -s | grep ':'\"", 
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
				};
				// Forces the C locale so lpstat prints its English "device for" prefix, which the
				// parsing below matches literally; under another locale no line would match and
				// the result would be empty.
				startInfo.EnvironmentVariables["LC_ALL"] = "C";

				using (System.Diagnostics.Process process = new System.Diagnostics.Process {StartInfo = startInfo})
				{
					var printers = new System.Collections.Generic.List<string>();
					// Start throws if /bin/sh is missing; the outer catch turns that into a null
					// result.
					process.Start();
					// Standard output is read to the end before WaitForExit; waiting first could
					// block if the child fills the pipe buffer.
					var output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					// Every line is checked, so blank and non-matching lines from the grep output
					// are dropped by the prefix test below.
					printersNames = output.Split('\n');
					for(int i=0; i < printersNames.Length; i++)
					{
						var pname = printersNames[i].Trim();
						if(pname.StartsWith("device for", StringComparison.Ordinal))
						{
							pname = pname.Substring(11);
							var di = pname.IndexOf(':');
							// A colon at index 0 or no colon at all yields no name, so such lines
							// are skipped rather than adding an empty entry.
							if(di > 0)
								printers.Add(pname.Substring(0, di));
						}
					}
					printersNames = printers.ToArray();
				}
			}
            catch
            {
                // Any failure (no shell, no lpstat, parsing error) returns null rather than an
                // empty array, so callers must check for null.
                printersNames = null;
            }

            return printersNames;
        }



		#endregion
    }
}
