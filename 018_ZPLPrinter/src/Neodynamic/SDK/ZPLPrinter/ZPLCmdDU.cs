using System;
using System.Text;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Download unbounded TrueType font (^DUd:o.x,s,data): S bytes of font data given as hex.
    /// </summary>
    public class ZPLCmdDU : ZPLCmd
    {
        string _D = "R:";
        string _O = "UNKNOWN";
        string _X = ".FNT";
        int _S;
        string _Data = string.Empty;

        public override ZPL Name { get { return ZPL.DU; } }

        /// <summary>
        /// Gets or sets the drive
        /// </summary>
        public string D { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the font name
        /// </summary>
        public string O { get { return _O; } set { _O = value; } }

        /// <summary>
        /// Gets or sets the font extension
        /// </summary>
        public string X { get { return _X; } set { _X = value; } }

        /// <summary>
        /// Gets or sets the font size, in bytes
        /// </summary>
        public int S { get { return _S; } set { _S = value; } }

        /// <summary>
        /// Gets or sets the font data, as hex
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
                int dot = name.LastIndexOf('.');
                if (dot > -1)
                {
                    this.X = name.Substring(dot);
                    name = name.Substring(0, dot);
                }
                this.O = name;
            }
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.S = Math.Abs(ChecksumHelper.ReadValueI(data[1], this.S, true));
            if (data.Length > 2)
                this.Data = string.Join(separator.ToString(), data, 2, data.Length - 2).Trim();
        }
    }
}
