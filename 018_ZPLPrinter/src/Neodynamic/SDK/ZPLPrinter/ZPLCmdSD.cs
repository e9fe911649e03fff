namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Tilde command holding darkness as raw text.
    /// </summary>
    public class ZPLCmdSD : ZPLCmd
    {
        string _Darkness;
        #region implementation of the Cmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.SD;} }

        /// <summary>
        /// Gets the prefix character in the actual form 
        /// </summary>
        public override char Prefix { get { return '~';} }
        #endregion
        
        /// <summary>
        /// Gets or set a Value that controls the darkness of the image to be printed
        /// </summary>
        public string Darkness { get { return _Darkness; } set { _Darkness = value; } }

        /// <summary>
        /// The whole argument is kept as text, unsplit and unparsed, so any separators stay inside
        /// Darkness.
        /// </summary>
        internal override void ParseArguments(string rawData, char separator)
        {
            this.Darkness = rawData;
        }
    }
}
