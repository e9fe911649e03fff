using System;
using System.Collections.Generic;
using System.Management;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// An installed printer, as listed in the print dialog.
    /// </summary>
    public class PrinterObject
    {
        public string PrinterName { get; set; }
        public bool IsDefault { get; set; }

        public override string ToString()
        {
            return PrinterName;
        }

        public static List<PrinterObject> GetPrinters()
        {
            var list = new List<PrinterObject>();
            string defaultName = new System.Drawing.Printing.PrinterSettings().PrinterName;
            foreach (string name in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                list.Add(new PrinterObject { PrinterName = name, IsDefault = string.Equals(name, defaultName, StringComparison.OrdinalIgnoreCase) });
            return list;
        }
    }

    /// <summary>
    /// Driver, port, state and resolution of a printer.
    /// </summary>
    public class PrinterInfo
    {
        public string PrinterName { get; set; }
        public string PrinterDriverName { get; set; }
        public string PrinterPort { get; set; }
        public bool PrinterReady { get; set; }
        public int PrinterDPI { get; set; }
    }
}
