using System;
using System.Collections.Generic;


namespace Neodynamic.SDK.ZPLPrinter.Printing
{
    #region UnixPrintJob class

    /// <summary>
    /// Provides methods to print using .NET Core for Linux/OSX using CUPS.  
    /// </summary> 
    public class UnixPrintJob : IDisposable
    {
        /// <summary>
        /// Stays null until it is set or read through PrinterSettings. The print methods test this
        /// field rather than the property, so they throw unless that happened with a non-null
        /// value.
        /// </summary>
        PrinterSettings _printerSettings = null;
        int _copies = 1;

        internal List<byte> _printData = new List<byte>();

        /// <summary>
        /// Owned by this job and released in Dispose.
        /// </summary>
        CUPSPrinter _printDriver = new CUPSPrinter();

        /// <summary>
        /// Creates an instance of UnixPrintJob
        /// </summary> 
        public UnixPrintJob()
        {
        }

        /// <summary>
        /// Creates an instance of UnixPrintJob associated with the specified PrinterSettings
        /// </summary>
        /// <param name="printerSettings">PrinterSettings instance used to indentify what the target printer is</param>
        public UnixPrintJob(PrinterSettings printerSettings)
        {
            this.PrinterSettings = printerSettings;
        }

        /// <summary>
        /// Sets the target printer. 
        /// </summary> 
        public PrinterSettings PrinterSettings
        {
            get 
            { 
                if (_printerSettings == null)
                    _printerSettings = new PrinterSettings();
                return _printerSettings; 
            }
            set { _printerSettings = value; }
        }

        /// <summary>
        /// Sends the specified raw printer commands to the target printer.
        /// </summary>
        /// <param name="zplPrinterOutput">List of raw command buffers to print.</param>
        public void PrintRawCommands(List<byte[]> zplPrinterOutput) 
        {
            byte[] labelData = new byte[0];

            if (_printerSettings == null)
                throw new Exception("PrinterSettings cannot be null or empty");

            if (zplPrinterOutput == null)
                throw new ArgumentNullException("zplPrinterOutput");

            // Each buffer is its own Print call, always with one copy. An empty list sends
            // nothing.
            foreach (byte[] b in zplPrinterOutput)
            {
                labelData = b;

                //Send data to printer
                _printDriver.Print(_printerSettings, labelData, true, 1);
            }
        }
        
        /// <summary>
        /// Prints the specified PDF documents on the target printer.
        /// </summary>
        /// <param name="zplPrinterOutput">List of PDF documents to print.</param>
        /// <param name="copies">Number of copies to print.</param>
        public void PrintPDF(List<byte[]> zplPrinterOutput, int copies = 1)
        {
            byte[] labelData = new byte[0];

            if (_printerSettings == null)
                throw new Exception("PrinterSettings cannot be null or empty");

            if (zplPrinterOutput == null)
                throw new ArgumentNullException("zplPrinterOutput");

            // Zero or negative counts are rejected. The same count is applied to every document in
            // the list.
            if (copies < 1)
                throw new ArgumentException("copies");

            // Documents go out in list order. A failure part-way leaves the earlier ones already
            // sent.
            foreach (byte[] b in zplPrinterOutput)
            {
                labelData = b;

                //Send data to printer
                _printDriver.Print(_printerSettings, labelData, false, copies);
            }
        }

        /// <summary>
        /// Releases all resources used by the UnixPrintJob
        /// </summary>
        public void Dispose()
        {
            // Errors from releasing the driver are swallowed, so Dispose never throws.
            try
            {
                _printDriver.Dispose();
            }
            catch { }
        }
    }
    #endregion
}
