using System;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// A Printer installed in the client computer by Windows OS. Use this printer type when targeting a printer IP address or a RAW print queue name. (it works in Windows OS only). 
    /// </summary> 
    [Obsolete("Use InstalledPrinter class instead.", false)]
    public class WindowsDriverPrinter : ClientPrinter
    {
        /// <summary>
        /// The parameterless constructor leaves the name empty until PrinterName is set.
        /// </summary>
        private string fPrinterName = string.Empty;


        /// <summary>
        /// Creates an WindowsDriverPrinter object
        /// </summary>
        public WindowsDriverPrinter() : base()
        {
        }

        /// <summary>
        /// Creates an WindowsDriverPrinter object based on specified printer name
        /// </summary>
        /// <param name="printerName">Name of the client printer</param>
        public WindowsDriverPrinter(string printerName) : base()
        {
            // Only this constructor rejects a null or empty name; the PrinterName setter accepts
            // any value.
            if (string.IsNullOrEmpty(printerName))
                throw new ArgumentException(ResourceStrings.aq(1027974277));

            fPrinterName = printerName;
        }

        internal override byte GetPrinterType()
        {
            // Type code 0x01 identifies this printer kind and must stay distinct from 0x03 and
            // 0x05.
            return 0x01;
        }


        /// <summary>
        /// Gets or sets the client printer name as installed in Windows
        /// </summary>
        public string PrinterName
        {
            get
            {
                return fPrinterName;
            }
            set
            {
                fPrinterName = value;
            }
        }
    }
}
