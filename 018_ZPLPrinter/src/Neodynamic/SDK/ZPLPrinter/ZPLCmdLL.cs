using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdLL : ZPLCmd
    {
        float _Y;
        #region implementation of the Cmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.LL;} }
        #endregion
        
        /// <summary>
        /// Gets or sets the actual vertical print length of the label
        /// </summary>
        public float Length { get { return _Y; } set { _Y = value; } }


        internal override void ParseArguments(string rawData, char separator)
        {
            // Whitespace-only input keeps the previous length; a negative value such as -400 is
            // stored as 400.
            if (!string.IsNullOrWhiteSpace(rawData))
                this.Length = Math.Abs(ChecksumHelper.ReadValueF(rawData, this.Length, true));
        }
    }
}
