using System;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^DF command used to save the current label format on the printer.
    /// </summary>
    public class DownloadFormatCmd : ZPLCmd
    {
        string drive = "R:";
        string format = "FORMAT.ZPL";
        string extension = string.Empty;

        /// <summary>
        /// Initializes a new instance of the DownloadFormatCmd class.
        /// </summary>
        public DownloadFormatCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.DF; }
        }
        
        /// <summary>
        /// Gets the drive the format info to be saved.
        /// </summary>
        public string Drive
        {
            get { return drive; }
            set { drive = value; }
        }

        /// <summary>
        /// Gets the format name.
        /// </summary>
        public string FontName
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Gets the extensions required.
        /// </summary>
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

      
        /// <summary>
        /// The prefix is stripped, and only position 0, the format name, is read.
        /// </summary>
        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            string[] par = Value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(ParamDelimiter);

            if (par.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(par[0]))
                {
                    int p1 = par[0].IndexOf(':');

                    // Unlike the download commands, a name with no drive defaults to "R:" here.
                    // "LABEL.ZPL" becomes "R:LABEL.ZPL", giving Drive "R:".
                    if (p1 < 0)
                    {
                        par[0] = "R:" + par[0];
                        p1 = par[0].IndexOf(':');
                    }
                        

                    int p2 = par[0].LastIndexOf('.');

                    this.Drive = par[0].Substring(0, p1 + 1).ToUpperInvariant();

                    // When nothing follows the colon, the default name "FORMAT.ZPL" stays.
                    if (p1 < par[0].Length - 1)
                    {
                        if(p2 > 2)
                            this.FontName = par[0].Substring(p1 + 1, p2 - 2).ToUpperInvariant();
                        else
                            this.FontName = par[0].Substring(p1 + 1).ToUpperInvariant();
                    }

                    // The extension keeps its dot and is only set when at least one character
                    // follows it. Otherwise the previous extension, empty by default, is kept.
                    if (p2 > 0 && p2 < par[0].Length - 1)
                        this.Extension = par[0].Substring(p2).ToUpperInvariant();
                }
                
               
            }
          
        }
    }
}
