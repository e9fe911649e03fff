using System.Collections.Generic;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Multiple field origin locations (^FMx1,y1,x2,y2,...). The pairs are kept as text; "?" or
    /// "e" in a pair leaves that symbol out.
    /// </summary>
    public class ZPLCmdFM : ZPLCmd
    {
        string[] _X = new string[0];
        string[] _Y = new string[0];

        public override ZPL Name { get { return ZPL.FM; } }

        /// <summary>
        /// Gets or sets the x-axis locations
        /// </summary>
        public string[] X { get { return _X; } set { _X = value; } }

        /// <summary>
        /// Gets or sets the y-axis locations
        /// </summary>
        public string[] Y { get { return _Y; } set { _Y = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            List<string> xs = new List<string>(), ys = new List<string>();
            for (int i = 0; i + 1 < data.Length; i += 2)
            {
                bool excluded = data[i].Trim().ToUpperInvariant() == "E" || data[i + 1].Trim().ToUpperInvariant() == "E";
                xs.Add(excluded ? "?" : data[i]);
                ys.Add(excluded ? "?" : data[i + 1]);
            }
            this.X = xs.ToArray();
            this.Y = ys.ToArray();
        }
    }
}
