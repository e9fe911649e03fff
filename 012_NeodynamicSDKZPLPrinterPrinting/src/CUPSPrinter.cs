using System;
using System.Diagnostics;
using System.Globalization;

namespace Neodynamic.SDK.ZPLPrinter.Printing
{
    /// <summary>
    /// Sends print data to CUPS through its lp command: raw for printer commands, as a document
    /// (PDF) otherwise, to the named printer or to the default one.
    /// </summary>
    internal class CUPSPrinter : IDisposable
    {
        internal string LpPath = "lp";

        internal void Print(PrinterSettings printerSettings, byte[] data, bool raw, int copies)
        {
            string arguments = string.Empty;
            // The quotes keep a printer name that contains spaces as one lp argument.
            if (!printerSettings.UseDefaultPrinter)
                arguments += "-d \"" + printerSettings.PrinterName + "\" ";
            if (raw)
                arguments += "-o raw ";
            // The invariant culture keeps the copy count as plain digits.
            arguments += "-n " + copies.ToString(CultureInfo.InvariantCulture);

            ProcessStartInfo startInfo = new ProcessStartInfo(LpPath, arguments);
            // .NET requires this to be false before the standard streams can be redirected.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            using (Process process = Process.Start(startInfo))
            {
                process.StandardInput.BaseStream.Write(data, 0, data.Length);
                // Closing stdin marks the end of the job data. Without it lp keeps waiting for
                // input and the ReadToEnd calls below block.
                process.StandardInput.Close();
                string error = process.StandardError.ReadToEnd();
                process.StandardOutput.ReadToEnd();
                // ExitCode can only be read after the process has exited.
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception("lp failed: " + error.Trim());
            }
        }

        public void Dispose()
        {
        }
    }
}
