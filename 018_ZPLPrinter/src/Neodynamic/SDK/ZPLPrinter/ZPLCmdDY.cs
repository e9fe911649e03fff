using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Download objects (^DYd:f,b,x,t,w,data): a graphic or font of T bytes in format B (A hex,
    /// B binary, C compressed, P PNG) with extension X (G graphic, P PNG, T TrueType...).
    /// </summary>
    public class ZPLCmdDY : ZPLCmd
    {
        string _D = "R:";
        string _F = "UNKNOWN";
        string _B = "A";
        string _X = "G";
        int _T;
        int _W;
        string _Data = string.Empty;

        public override ZPL Name { get { return ZPL.DY; } }

        /// <summary>
        /// Gets or sets the drive
        /// </summary>
        public string D { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the object name
        /// </summary>
        public string F { get { return _F; } set { _F = value; } }

        /// <summary>
        /// Gets or sets the format of the downloaded data
        /// </summary>
        public string B { get { return _B; } set { _B = value; } }

        /// <summary>
        /// Gets or sets the extension of the stored object
        /// </summary>
        public string X { get { return _X; } set { _X = value; } }

        /// <summary>
        /// Gets or sets the total number of bytes
        /// </summary>
        public int T { get { return _T; } set { _T = value; } }

        /// <summary>
        /// Gets or sets the bytes per row of a graphic
        /// </summary>
        public int W { get { return _W; } set { _W = value; } }

        /// <summary>
        /// Gets or sets the object data
        /// </summary>
        public string Data { get { return _Data; } set { _Data = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && !string.IsNullOrWhiteSpace(data[0]))
            {
                string name = data[0].Trim().ToUpperInvariant();
                int colon = name.IndexOf(':');
                if (colon > -1)
                {
                    this.D = name.Substring(0, colon + 1);
                    name = name.Substring(colon + 1);
                }
                this.F = name;
            }
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.B = data[1].Trim();
            if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
                this.X = data[2].Trim();
            if (data.Length > 3 && !string.IsNullOrWhiteSpace(data[3]))
                this.T = Math.Abs(ChecksumHelper.ReadValueI(data[3], this.T, true));
            if (data.Length > 4 && !string.IsNullOrWhiteSpace(data[4]))
                this.W = Math.Abs(ChecksumHelper.ReadValueI(data[4], this.W, true));
            if (data.Length > 5)
                this.Data = string.Join(separator.ToString(), data, 5, data.Length - 5);
        }
    }
}
