namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Tilde command with no parsed fields; only the name and '~' prefix are overridden.
    /// </summary>
    public class ZPLCmdJR : ZPLCmd
    {
        #region implementation of the ZPLCmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.JR;} }

        /// <summary>
        /// Gets the prefix character in the actual form 
        /// </summary>
        public override char Prefix { get { return '~';} }
        #endregion


    }
}
