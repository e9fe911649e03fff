namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CC command used to set a new format command prefix. 
    /// </summary>
    public class CaretPrefixCmd : ZPLCmd
    {
        char cmdCharPrefix = '^';

        /// <summary>
        /// Initializes a new instance of the CaretPrefixCmd class.
        /// </summary>
        public CaretPrefixCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CC; }
        }

        /// <summary>
        /// Gets the format command character.
        /// </summary>
        public char CaretChar
        {
            get { return cmdCharPrefix; }
            set { cmdCharPrefix = value; }
        }

        /// <summary>
        /// The argument is not split on the delimiter. Only its first character becomes the new
        /// prefix, and empty or whitespace input keeps '^'.
        /// </summary>
        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            if (!string.IsNullOrWhiteSpace(Value))
                this.CaretChar = Value[0];
        }
    }
}
