/*
 * Sends raw printer data to one destination chosen by the communication type in PrinterSettings.
 * Print is the main entry point. It resolves a system default printer through lpstat when asked,
 * then sends through the lp command, a reused TCP connection, or a caller-supplied stream. The lp
 * path writes the buffer to a temp file and builds a quoted argument string, and ProcessStart
 * always deletes that file afterward. A separate bidirectional network session is opened by
 * ConnectTransport and closed by ReleaseTransport, and its error and data-read events are
 * re-raised from this object. Dispose closes both the TCP client and that session.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

using Neodynamic.SDK.Printing;
using ErrorEventHandler = Neodynamic.SDK.Printing.ErrorEventHandler;

internal sealed class PrinterConnection : IDisposable
{
        //Raise Error event
        private event ErrorEventHandler ErrorNotify;

    internal void AddErrorHandler(ErrorEventHandler handler)
    {
        ErrorNotify += handler;
    }

    internal void RemoveErrorHandler(ErrorEventHandler handler)
    {
        ErrorNotify -= handler;
    }

    /// <summary>
    /// Handlers receive this object as sender, not the inner connection that raised the event.
    /// </summary>
    protected void OnError(BidiCommErrorEventArgs e)
    { 
      if (ErrorNotify != null)
          ErrorNotify(this, e);
    }

        //Raise DataRead event
        private event DataReadEventHandler DataReadNotify;

    internal void AddDataReadHandler(DataReadEventHandler handler)
    {
        DataReadNotify += handler;
    }

    internal void RemoveDataReadHandler(DataReadEventHandler handler)
    {
        DataReadNotify -= handler;
    }

    protected void OnDataRead(BidiCommEventArgs e)
    {
      if (DataReadNotify != null)
          DataReadNotify(this, e);
    }

        /// <summary>
        /// This field is read only by ConnectTransport. Print takes its own printerSettings
        /// parameter, which hides this field.
        /// </summary>
        private PrinterSettings printerSettings;

            internal PrinterSettings GetPrinterSettings()
            {
                return printerSettings;
            }

            internal void SetPrinterSettings(PrinterSettings value)
            {
                printerSettings = value;
            }

        /// <summary>
        /// The encoding is applied only when ConnectTransport creates the network session, so
        /// changing it later has no effect until the next ConnectTransport call.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;

            internal Encoding GetEncoding()
            {
                return encoding;
            }

            internal void SetEncoding(Encoding value)
            {
                encoding = value;
            }

        private NetworkPrinterConnection m_bidiCommManager;

        /// <summary>
        /// The TCP client and its stream persist across SendOverNetwork calls, so consecutive jobs
        /// to the same printer share one connection until it drops or Dispose runs.
        /// </summary>
        private TcpClient _tcpClient;
        private NetworkStream _tcpClientStream;

        //Open connection
        internal void ConnectTransport()
        {
              // Any previous session is torn down first, with its handlers unhooked before
              // OnBeforePrint, so the old session can no longer forward events here once the new
              // one starts.
              if (m_bidiCommManager != null)
              {
                  m_bidiCommManager.RemoveErrorHandler(m_bidiCommManager_ErrorNotify);
                  m_bidiCommManager.RemoveDataReadHandler(m_bidiCommManager_DataReadNotify);
                  m_bidiCommManager.OnBeforePrint();
                  m_bidiCommManager = null;
              }

              // Without settings, the method returns after the teardown and leaves no session
              // open.
              if (GetPrinterSettings() == null)
                  return;

            CommunicationType commType = GetPrinterSettings().Communication.CommunicationType;
            // When a default printer is found, the type becomes USB, which leads to the USB case
            // below.
            if(GetPrinterSettings().UseDefaultPrinter)
            {
               if(!string.IsNullOrEmpty(GetDefaultPrinterName()))
                    commType = CommunicationType.USB;
            }

            switch (commType)
            {
                case CommunicationType.Network:
                    try
                    {
                        m_bidiCommManager = new NetworkPrinterConnection();
                        m_bidiCommManager.SetAddress(GetPrinterSettings().Communication.NetworkIPAddress);
                        m_bidiCommManager.SetPort(GetPrinterSettings().Communication.NetworkPort);
                        m_bidiCommManager.SetTimeout(GetPrinterSettings().Communication.NetworkTimeout);
                        m_bidiCommManager.SetEncoding(GetEncoding());
                        // Handlers are attached before IsReady, so errors raised during that first
                        // call already reach this object's subscribers.
                        m_bidiCommManager.AddErrorHandler(m_bidiCommManager_ErrorNotify);
                        m_bidiCommManager.AddDataReadHandler(m_bidiCommManager_DataReadNotify);
                        m_bidiCommManager.IsReady();
                    }
                    catch (Exception)
                    {
                        // On any failure the partly built session is released and the field
                        // cleared before rethrowing, so a failed connect leaves no session behind.
                        if(m_bidiCommManager != null)
                            m_bidiCommManager.OnBeforePrint();
                        
                        m_bidiCommManager = null;
                        throw;
                    }             
                    break;
                case CommunicationType.SharedPrinter:
                case CommunicationType.ParallelPort:
                case CommunicationType.USB:
                    throw new Exception(ThermalLabel.E20000002);
                case CommunicationType.SerialPort:
                    throw new Exception(ThermalLabel.E20000003);
                case CommunicationType.RawData:
                    throw new Exception(ThermalLabel.E20000010);
                // The Stream type opens no session, and m_bidiCommManager stays null after the
                // teardown above.
                case CommunicationType.Stream:
                    //does nothing!
                    break;
            }
        }

        private void m_bidiCommManager_ErrorNotify(object sender, BidiCommErrorEventArgs e)
        {
            OnError(e);
        }

        private void m_bidiCommManager_DataReadNotify(object sender, BidiCommEventArgs e)
        {
            OnDataRead(e);
        }

        //Write to Printer
        internal void SendText(string txtData)
        {
            // If no session is open, the text is dropped without an error.
            if (m_bidiCommManager != null)
                m_bidiCommManager.OnStatus(txtData);
        }

        //Close connection
        internal void ReleaseTransport()
        {
            // This is the same teardown that ConnectTransport runs first. It does nothing when no
            // session exists, so calling it twice is harmless.
            if (m_bidiCommManager != null)
            {
                m_bidiCommManager.RemoveErrorHandler(m_bidiCommManager_ErrorNotify);
                m_bidiCommManager.RemoveDataReadHandler(m_bidiCommManager_DataReadNotify);
                m_bidiCommManager.OnBeforePrint();
                m_bidiCommManager = null;
            }
        }

        // Quotes a string as a command line argument, escaping quotes
        // and the backslashes that precede them
        internal static string QuoteArgument(string s)
        {
            // A null input is quoted as an empty argument, giving the two characters "".
            if (s == null)
                s = string.Empty;
            var result = new StringBuilder("\"");
            int backslashes = 0;
            // Backslashes are counted rather than written immediately, because their escaping
            // depends on the character that follows. For a\"b, 'a' is copied, the backslash is
            // counted, the quote emits three backslashes and a quote, then 'b' is copied, giving
            // "a\\\"b".
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\':
                        backslashes++;
                        break;
                    case '"':
                        // Double number of backslashes before current char,
                        // append one extra backslash to escape current char
                        result.Append('\\', 2 * backslashes + 1);
                        result.Append('"');
                        backslashes = 0;
                        break;
                    default:
                        // Backslashes not followed by a quote are kept as they are
                        result.Append('\\', backslashes);
                        result.Append(c);
                        backslashes = 0;
                        break;
                }
            }
            // Process ending of the argument,
            // double number of backslashes before closing quote
            result.Append('\\', 2 * backslashes);
            // Trailing backslashes are doubled so that they do not escape the closing quote. For
            // example, dir\ becomes "dir\\".
            result.Append('"');
            return result.ToString();
        }

        // Normalizes printer name: trims it and replaces spaces with underscores.
        // Empty names and names starting with "file." are rejected.
        private static string NormalizePrinterName(string name)
        {
            // Null, empty and whitespace-only names are all rejected before any temp file is
            // created.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Is null or empty or consist of whitespaces",nameof(name));

            //The name of the printer cannot have spaces, hence replacing spaces in printer name.

            var t = name.Trim().Replace(' ', '_');
            // The check runs after trimming and uses the default string comparison, so " file.x"
            // is also rejected.
            if (t.StartsWith("file."))
                throw new ArgumentException("Name must not start with \"file.\"",nameof(name));
            return t;
        }

        private static void ProcessStart(string args, string tempFile)
        {
            try
            {
                var psi = new System.Diagnostics.ProcessStartInfo();
                // The lp command is resolved through the process search path. UseShellExecute is
                // false because redirecting stderr requires it.
                psi.FileName = "lp";
                psi.Arguments = args;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardError = true;

                using (var p = new System.Diagnostics.Process())
                {
                    p.StartInfo = psi;
                    p.Start();

                    // Stderr is read to the end before WaitForExit, so the child cannot block on a
                    // full pipe while this side waits for it to exit.
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    // A nonzero exit code becomes an exception that carries the trimmed stderr
                    // text.
                    if (p.ExitCode != 0)
                    {
                        throw new Exception(string.Format("lp is exited with code {0} and wrote to stderr: \"{1}\"",
                            p.ExitCode, error.Trim()));
                    }
                }
            }
            finally
            {
                // The temp file is deleted whether lp succeeded, failed or could not start. Errors
                // during deletion are ignored so that they cannot hide the original exception.
                try
                {
                    if (File.Exists(tempFile))
                        File.Delete(tempFile);
                }
                catch
                {
                }
            }
        }

        // See "man 1 lp"
        internal void PrintRaw(string printerName, byte[] zplBuffer, string jobTitle)
        {
            string normalPrinterName = NormalizePrinterName(printerName);
            // The temp file holds the buffer, and ProcessStart deletes it after lp finishes.
            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, zplBuffer);

            var argStr = new StringBuilder("-o raw -d ");
            argStr.Append(QuoteArgument(normalPrinterName)).Append(StringResolver.GetString(207413934));
            if (!string.IsNullOrEmpty(jobTitle))
            {
                argStr.Append(" -t ").Append(QuoteArgument(jobTitle));
            }
            // The "--" ends option parsing, so a file path is never read as an lp option.
            argStr.Append(" -- ").Append(QuoteArgument(fileName));
            ProcessStart(argStr.ToString(), fileName);
        }

        // Prints with a number of copies and an optional reverse order
        internal void PrintRawWithCopies(string printerName, byte[] zplBuffer, int numCopies, bool reverse, string jobTitle)
        {
            string normalPrinterName = NormalizePrinterName(printerName);

            // A copy count of zero or less is raised to 1, so 0 produces "-n 1".
            if (numCopies < 1)
                numCopies = 1;

            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, zplBuffer);

            var argStr = new StringBuilder("-o raw -d ");
            argStr.Append(QuoteArgument(normalPrinterName));
            // Invariant culture keeps the number in plain digits, so 3 copies give "-o raw -d "X"
            // -n 3" before any reverse, title and file arguments.
            argStr.Append(" -n ").Append(numCopies.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (reverse)
                argStr.Append(" -o outputorder=reverse");
            if (!string.IsNullOrEmpty(jobTitle))
                argStr.Append(" -t ").Append(QuoteArgument(jobTitle));
            argStr.Append(" -- ").Append(QuoteArgument(fileName));
            ProcessStart(argStr.ToString(),fileName);
        }

         /// <summary>
         /// Sends data to a network printer over TCP using the IP address or the hostname of the printer.
         /// </summary>
         /// <param name="printerIPAddress">IPAddress of the printer.</param>
         /// <param name="hostNameOrIP">String with the hostname or IP address as a string for the destination printer.</param>
         /// <param name="port">TCP port number.</param>
         /// <param name="zplBuffer">Buffer to be sent to printer.</param>
         /// <param name="timeout">Send timeout in milliseconds.</param>
         internal void SendOverNetwork(IPAddress printerIPAddress, string hostNameOrIP, int port, byte[] zplBuffer, int timeout)
         {
             // A client whose connection has dropped is closed along with its stream, and both are
             // cleared. Errors from Close are ignored so that a fresh client can still be built.
             if (_tcpClient != null && !_tcpClient.Connected)
             {
                 if (_tcpClientStream != null)
                 {
                     try
                     {
                         _tcpClientStream.Close();
                     }
                     catch {}
                     _tcpClientStream = null;
                 }


                 try
                 {
                     _tcpClient.Close();
                 }
                 catch {}

                 _tcpClient = null;
             }

             if (_tcpClient == null)
                 _tcpClient = new TcpClient();

             // The timeouts are reapplied on every call, so each job uses the timeout that the
             // caller passes for it.
             _tcpClient.SendTimeout = timeout;
             _tcpClient.ReceiveTimeout = timeout;

             if (!_tcpClient.Connected)
             {
                 try
                 {
                     // A usable IPAddress takes priority. The host name string is used only when
                     // the address is null or IPAddress.None.
                     if(printerIPAddress != null && printerIPAddress != IPAddress.None)
                        NetworkPrinterConnection.Connect(_tcpClient,printerIPAddress,null,port,timeout);
                     else
                        NetworkPrinterConnection.Connect(_tcpClient,null,hostNameOrIP,port,timeout);
                 }
                 catch
                 {
                     // A failed connect discards the client before rethrowing, so the next call
                     // starts with a new TcpClient.
                     try
                     {
                         _tcpClient.Close();
                     }
                     catch {}
                     _tcpClient = null;
                     throw;
                 }
             }

             // The stream is fetched once per connection and reused. Flush ensures the whole
             // buffer is handed to the socket before the method returns.
             try
             {
                 //start now sending raw data to printer
                 if (_tcpClientStream == null)
                     _tcpClientStream = _tcpClient.GetStream();

                _tcpClientStream.Write(zplBuffer, 0, zplBuffer.Length);
                _tcpClientStream.Flush();
             }
             catch (Exception)
             {
                throw;
            }

         }

        internal void SendToParallelPort(string hostNameOrIP, string parPortName, byte[] zplBuffer)
        {
            throw new Exception(ThermalLabel.E20000227);
        }

        internal void SendToSerialPort(string portName, int baudRate, SerialPortParity parity,  
                                      SerialPortStopBits stopBits, int dataBits, SerialPortHandshake handshake, byte[] zplBuffer)
        {
            throw new Exception(StringResolver.GetString(207413805));
        }

        /// <summary>
        /// A null stream makes the call do nothing. The stream is not flushed or closed here, so
        /// the caller keeps ownership of it.
        /// </summary>
        internal void WriteToStream(Stream stream, byte[] buffer)
        {
            if (stream != null)
            {
                stream.Write(buffer, 0, buffer.Length);
            }
        }

            /// <summary>
            /// Returns an empty string when lpstat cannot run or prints no colon. Callers treat
            /// empty as meaning no default printer.
            /// </summary>
            internal string GetDefaultPrinterName()
            {
                //Parse it from lpstat output: "system default destination: ENVY"
                try
                {
                    var psi = new System.Diagnostics.ProcessStartInfo();
                    psi.FileName = "lpstat";
                    psi.Arguments = "-d";
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    psi.RedirectStandardOutput = true;

                    //use the default locale so that the output can be parsed
                    psi.EnvironmentVariables["LC_ALL"] = "C";

                    using (var p = new System.Diagnostics.Process())
                    {
                        p.StartInfo = psi;
                        p.Start();

                        string output = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        // Only the first line that contains a colon is used, and the text after
                        // its first colon is trimmed. For example, "system default destination:
                        // Office_Label" yields "Office_Label".
                        string[] outputArr = output.Split('\n');
                        foreach (string line in outputArr)
                        {
                            int pos = line.IndexOf(':');
                            if (pos >= 0)
                                return line.Substring(pos + 1).Trim();
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }


            /// <summary>
            /// Sends print job to thermal printer given the printer settings.
            /// </summary>
            /// <param name="printerSettings">Settings of the destination printer.</param>
            /// <param name="zplBuffer">Buffer to be sent to printer.</param>
            /// <param name="simplePrint">Whether to print a plain job instead of one with copies and order options.</param>
            /// <param name="reverseOrder">Whether to reverse the positions of the labels in a batch of printed labels.</param>
            /// <param name="printJobName">Title of the print job.</param>
            internal void Print(PrinterSettings printerSettings, byte[] zplBuffer, bool simplePrint, bool reverseOrder, string printJobName)
            {
                CommunicationType commType = printerSettings.Communication.CommunicationType;
                string prnName = printerSettings.PrinterName;

                // A found default printer overrides both the name and the type, so the job goes
                // through lp even if the settings specify network or serial.
                if (printerSettings.UseDefaultPrinter)
                {
                    string strDefaultPrinter = GetDefaultPrinterName();
                    if (!string.IsNullOrEmpty(strDefaultPrinter))
                    {
                        prnName = strDefaultPrinter;
                        commType = CommunicationType.USB;
                    }
                }

                switch (commType)
                {
                    case CommunicationType.USB:
                    case CommunicationType.SharedPrinter:
                        // The non-simple path always asks lp for exactly one copy, adding only the
                        // reverse-order option.
                        if (simplePrint)
                            PrintRaw(prnName, zplBuffer, printJobName);
                        else
                            PrintRawWithCopies(prnName, zplBuffer, 1, reverseOrder, printJobName);
                        break;

                    case CommunicationType.ParallelPort:
                        SendToParallelPort(prnName, printerSettings.Communication.ParallelPortName, zplBuffer);
                        break;
                    case CommunicationType.Network:
                        // The printer name is passed as the host name, which SendOverNetwork uses
                        // only when the IP address is null or IPAddress.None.
                        SendOverNetwork(printerSettings.Communication.NetworkIPAddress, prnName, printerSettings.Communication.NetworkPort, zplBuffer, printerSettings.Communication.NetworkTimeout);
                        break;
                    case CommunicationType.SerialPort:
                        SendToSerialPort(printerSettings.Communication.SerialPortName, printerSettings.Communication.SerialPortBaudRate,
                            printerSettings.Communication.SerialPortParity, printerSettings.Communication.SerialPortStopBits,
                            printerSettings.Communication.SerialPortDataBits, printerSettings.Communication.SerialPortFlowControl, zplBuffer);
                        break;
                    case CommunicationType.Stream:
                        WriteToStream(printerSettings.Communication.Stream, zplBuffer);
                        break;
                    case CommunicationType.RawData:
                        throw new Exception(StringResolver.GetString(207414258));
                }
            }



        /// <summary>
        /// Closes the TCP resources and then the bidirectional session. Any exception is swallowed
        /// so that Dispose never throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_tcpClientStream != null)
                    _tcpClientStream.Close();

                if (_tcpClient != null)
                    _tcpClient.Close();

                ReleaseTransport();
            }
            catch { }
        }


}
