using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Holds the print orientation as a single character.
    /// </summary>
    public class ZPLCmdPO : ZPLCmd
    {
        char _A = 'N';

        /// <summary>
        /// Creates a new instance of ZPLCmdPO object
        /// </summary>
        public ZPLCmdPO() : base() 
        {
        }
                
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.PO;} }

        /// <summary>
        /// Gets or sets the print orientation
        /// </summary>
        public char Orientation { get { return _A; } set { _A = value; } }
                

        internal override void ParseArguments(string rawData, char separator)
        {
            // Only the first character is kept and uppercased, so "i" becomes 'I'; blank input
            // keeps 'N'.
            if (!string.IsNullOrWhiteSpace(rawData))
                this.Orientation = rawData.ToUpperInvariant()[0];
        }
    }
}
