using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdLH : ZPLCmd
    {
        float _X;
        float _Y;

        #region implementation of the Cmd abstract class
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.LH;} }
        #endregion
        
        /// <summary>
        /// Gets or sets the x-axis location of the label home
        /// </summary>
        public float OffsetX { get { return _X; } set { _X = value; } }

        /// <summary>
        /// Gets or sets the y-axis location of the label home
        /// </summary>
        public float OffsetY { get { return _Y; } set { _Y = value; } }


        /// <summary>
        /// X and Y are read from the first two fields; a blank field keeps the current offset.
        /// </summary>
        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Replace("\r\n", string.Empty).Split(separator);
            if (data.Length > 0)
            {
                // Math.Abs drops the sign, so an offset of -30 is stored as 30.
                if (!string.IsNullOrWhiteSpace(data[0]))
                    this.OffsetX = Math.Abs(ChecksumHelper.ReadValueF(data[0], this.OffsetX, true));
            }

            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.OffsetY = Math.Abs(ChecksumHelper.ReadValueF(data[1], this.OffsetY, true));
        }
    }
}
