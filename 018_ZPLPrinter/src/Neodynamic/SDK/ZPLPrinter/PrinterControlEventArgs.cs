using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Provides data for <see cref="Neodynamic.SDK.ZPLPrinter.ZPLDesign.PrinterControl"/> component's events.
    /// </summary>
    public class PrinterControlEventArgs : EventArgs
    {

        /// <summary>
        /// Null until set. The event raiser is responsible for filling it in.
        /// </summary>
        private ZPLCmd _command;
        /// <summary>
        /// Gets the command processed by the <see cref="Neodynamic.SDK.ZPLPrinter.ZPLDesign.PrinterControl"/>'s event.
        /// </summary>
        public ZPLCmd Command { get { return _command;} set{ _command = value;} }
    }
}
