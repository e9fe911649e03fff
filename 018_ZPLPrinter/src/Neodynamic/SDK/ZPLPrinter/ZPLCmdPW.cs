using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdPW : ZPLCmd
    {
        float _A;
        #region implementation of the Cmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.PW;} }
        #endregion
        
        /// <summary>
        /// Gets or sets the print width of the label
        /// </summary>
        public float Width { get { return _A; } set { _A = value; } }


        /// <summary>
        /// Blank input keeps the current width; a negative value such as -812 is stored as 812.
        /// </summary>
        internal override void ParseArguments(string rawData, char separator)
        {
            if (!string.IsNullOrWhiteSpace(rawData))
                this.Width =  Math.Abs(ChecksumHelper.ReadValueF(rawData, this.Width, true));
        }

    }
}
