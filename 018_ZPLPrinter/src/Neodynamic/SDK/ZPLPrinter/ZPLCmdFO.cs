using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field origin (^FOx,y,z). Z is the justification (0 left, 1 right, 2 auto); -1 means none
    /// was given and ^FW's applies.
    /// </summary>
    public class ZPLCmdFO : ZPLCmd
    {
        float _X;
        float _Y;
        int _Z = -1;

        public override ZPL Name { get { return ZPL.FO; } }

        /// <summary>
        /// Gets or sets the x-axis location
        /// </summary>
        public float X { get { return _X; } set { _X = value; } }

        /// <summary>
        /// Gets or sets the y-axis location
        /// </summary>
        public float Y { get { return _Y; } set { _Y = value; } }

        /// <summary>
        /// Gets or sets the justification
        /// </summary>
        public int Z { get { return _Z; } set { _Z = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && !string.IsNullOrWhiteSpace(data[0]))
                this.X = Math.Abs(ChecksumHelper.ReadValueF(data[0], this.X, true));
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.Y = Math.Abs(ChecksumHelper.ReadValueF(data[1], this.Y, true));
            if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
            {
                char z = data[2].Trim()[0];
                if (z >= '0' && z <= '2')
                    this.Z = z - '0';
            }
        }
    }
}
