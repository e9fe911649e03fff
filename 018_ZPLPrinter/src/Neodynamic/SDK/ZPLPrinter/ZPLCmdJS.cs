namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Tilde command whose argument text is kept whole rather than split into fields.
    /// </summary>
    public class ZPLCmdJS : ZPLCmd
    {
        string _B;
        #region implementation of the Cmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.JS;} }

        /// <summary>
        /// Gets the prefix character in the actual form 
        /// </summary>
        public override char Prefix { get { return '~';} }
        #endregion
        
        /// <summary>
        /// Gets or sets the command's raw argument text
        /// </summary>
        public string Text { get { return _B; } set { _B = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            // Stored as received, separators and line breaks included; nothing is trimmed or
            // checked.
            this.Text = rawData;
        }
    }
}
