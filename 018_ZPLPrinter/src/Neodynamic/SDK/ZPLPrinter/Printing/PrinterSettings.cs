/*
 * Holds the print target settings: a resolution defaulting to 203 dpi, a printer name or a flag to
 * use the default printer, and the communication options.
 */
using System.Diagnostics.Tracing;

namespace Neodynamic.SDK.ZPLPrinter.Printing
{
    public class PrinterSettings
    {
        double _dpi = 203;

        string _printerName = string.Empty;
        bool _useDefaultPrinter = false;

        PrinterCommunication _communication;

        public bool UseDefaultPrinter { get { return _useDefaultPrinter; } set { _useDefaultPrinter = value; } }
        
        public double Dpi { get { return _dpi; } set { _dpi = value; } }

        public string PrinterName { get { return _printerName; } set { _printerName = value; } }

        public PrinterCommunication Communication
        {
            get
            {
                // Created on first read, so the getter never returns null. With no setter, callers
                // change the returned object in place.
                if (_communication == null)
                    _communication = new PrinterCommunication();
                return _communication;
            }
        }
        
    }
}
