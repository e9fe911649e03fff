namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CD command used to set a new delimiter command character. 
    /// </summary>
    public class DelimiterCharCmd : ZPLCmd
    {
        char commaChar = ',';

        /// <summary>
        /// Initializes a new instance of the DelimiterCharCmd class.
        /// </summary>
        public DelimiterCharCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CD; }
        }

        /// <summary>
        /// Gets the delimiter command character.
        /// </summary>
        public char DelimiterChar
        {
            get { return commaChar; }
            set { commaChar = value; }
        }

        /// <summary>
        /// Only the first character of the argument is used. Empty or whitespace input keeps ','.
        /// </summary>
        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            if (!string.IsNullOrWhiteSpace(Value))
                this.DelimiterChar = Value[0];
        }
        
    }
}
