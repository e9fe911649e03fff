using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Holds the mirror setting as a single character.
    /// </summary>
    public class ZPLCmdPM : ZPLCmd
    {
        char _A = 'N';

        /// <summary>
        /// Creates a new instance of ZPLCmdPM object
        /// </summary>
        public ZPLCmdPM() : base() 
        {
        }
                
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.PM;} }
                
        /// <summary>
        /// Gets or sets a value that specifies if the printer is to print a label using the mirror image of the label format
        /// </summary>
        public char Mirror { get { return _A; } set { _A = value; } }
                

        internal override void ParseArguments(string rawData, char separator)
        {
            // Only the uppercased first character is stored, so "y" becomes 'Y'; blank input keeps
            // the default 'N'.
            if (!string.IsNullOrWhiteSpace(rawData))
                this.Mirror = rawData.ToUpperInvariant()[0];
        }
    }
}
