namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Font linking (^FLe,b,l): links (l = 1) or unlinks (l = 0) the extension font e to the base
    /// font b.
    /// </summary>
    public class ZPLCmdFL : ZPLCmd
    {
        string _E = string.Empty;
        string _B = string.Empty;
        char _L = '0';

        public override ZPL Name { get { return ZPL.FL; } }

        /// <summary>
        /// Gets or sets the extension font (drive:name.ext)
        /// </summary>
        public string Ext { get { return _E; } set { _E = value; } }

        /// <summary>
        /// Gets or sets the base font (drive:name.ext)
        /// </summary>
        public string Base { get { return _B; } set { _B = value; } }

        /// <summary>
        /// Gets or sets the link flag ('1' link, '0' unlink)
        /// </summary>
        public char Link { get { return _L; } set { _L = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0)
                this.Ext = data[0].Trim();
            if (data.Length > 1)
                this.Base = data[1].Trim();
            if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
                this.Link = data[2].Trim()[0];
        }
    }
}
