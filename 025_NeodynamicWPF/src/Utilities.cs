/*
 * Builds the path of the compiled help file from the install directory stored in the local machine
 * registry, returning it only when that file exists and null otherwise.
 */
using System.IO;
using Microsoft.Win32;

namespace Neodynamic.WPF
{
    class Utilities
    {
        public static string GetHelpPath()
        {
            var installDir = RegistryUtility.GetStringValue(Registry.LocalMachine, "Software\\Neodynamic\\WinControls\\Barcode Professional 4.0 for WPF", "InstallDir");
            if (installDir != null)
            {
                var res = installDir + "\\Help\\BarcodeWPFHelp.chm";
                if (File.Exists(res))
                    return res;
                else
                    return null;
            }
            else
                return null;
        }

    }
}
