/*
 * Runs the CUPS `lpstat -a` command and collects the printer names it reports, taking from each
 * output line the text before the first space. GetInstalledPrinters returns null, not an empty
 * array, if starting or reading the process throws.
 */
using Neodynamic.SDK.ZPLPrinter.Printing;
using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace Neodynamic.SDK.ZPLPrinter.Printing
{
    public class Utils
    {
        public static string[] GetInstalledPrinters()
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "/usr/bin/lpstat";
                startInfo.Arguments = "-a";
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = false;
                startInfo.RedirectStandardOutput = true;

                using (var process = new Process())
                {
                    process.StartInfo = startInfo;
                    List<String> list = new List<String>();
                    process.OutputDataReceived += (sender, args) => {
                        // A null line signals that standard output has closed, so there is nothing
                        // to add.
                        if (args.Data == null) return;
                        var line = args.Data.Replace("\n", string.Empty);
                        // Lines read "NAME accepting requests since DATE": the name ends at the
                        // first space.
                        int end = line.IndexOf(' ');
                        line = end < 0 ? line : line.Substring(0, end);
                        list.Add(line);
                    };

                    process.Start();
                    process.BeginOutputReadLine();
                    // The parameterless WaitForExit also waits for the asynchronous output
                    // handlers to finish, so the list is complete before ToArray.
                    process.WaitForExit();

                    return list.ToArray();
                }
            }
            catch
            {
                return null;
            }

        }
    }
}
