namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CT command used to set a new control command character. 
    /// </summary>
    public class TildePrefixCmd : ZPLCmd
    {
        char cmdChar = '~';

        /// <summary>
        /// Initializes a new instance of the TildePrefixCmd class.
        /// </summary>
        public TildePrefixCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CT; }
        }

        /// <summary>
        /// Gets the control command character.
        /// </summary>
        public char TildeChar
        {
            get { return cmdChar; }
            set { cmdChar = value; }
        }
        
        /// <summary>
        /// Only the first character of the argument becomes the control prefix. Empty or whitespace
        /// input keeps '~'.
        /// </summary>
        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            if (!string.IsNullOrWhiteSpace(Value))
                this.TildeChar = Value[0];
        }
    }
}
