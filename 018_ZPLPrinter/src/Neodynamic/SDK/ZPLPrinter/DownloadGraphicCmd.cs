using System;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ~DG command used to download graphic images to the printer.
    /// </summary>
    public class DownloadGraphicCmd : ZPLCmd
    {
        string drive = "E:";
        string objName = "SAMPLE.GRF";
        string extension = ".GRF";

        int fieldHeight;
        int fieldWidth;
        string data = string.Empty;

        /// <summary>
        /// Initializes a new instance of the DownloadGraphicCmd class.
        /// </summary>
        public DownloadGraphicCmd() : base() {}
        
        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.DG; }
        }

        /// <summary>
        /// Gets the ZPL format command prefix character.
        /// NOTE: This command uses '~' instead of '^' as prefix.
        /// </summary>
        public override char Prefix
        {
            get { return '~'; }
        }

        /// <summary>
        /// Gets the drive where image will be saved.
        /// </summary>
        public string Drive
        {
            get { return drive; }
            set { drive = value; }
        }
        
        /// <summary>
        /// Gets the image name.
        /// </summary>
        public string FontName
        {
            get { return objName; }
            set { objName = value; }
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
        /// Gets the downloaded data itself.
        /// </summary>
        public string Data
        {
            get { return data; }
            set { data = value; }
        }
                
        /// <summary>
        /// Gets the total number of bytes in the graphic.
        /// </summary>
        public int TotalBytes
        {
            get { return fieldHeight; }
            set { fieldHeight = value; }
        }

        /// <summary>
        /// Gets the number of bytes per row.
        /// </summary>
        public int BytesPerRow
        {
            get { return fieldWidth; }
            set { fieldWidth = value; }
        }


        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // The prefix is not stripped, so the graphic data after the third delimiter reaches
            // the data step unchanged.
            string[] par = Value.Split(ParamDelimiter);

            if (par.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(par[0]))
                {
                    int p1 = par[0].IndexOf(':');

                    // A name with no drive defaults to "E:". "LOGO.GRF" becomes "E:LOGO.GRF",
                    // giving Drive "E:" and Extension ".GRF".
                    if (p1 < 0)
                    {
                        par[0] = "E:" + par[0];
                        p1 = par[0].IndexOf(':');
                    }

                    int p2 = par[0].LastIndexOf('.');

                    this.Drive = par[0].Substring(0, p1 + 1).ToUpperInvariant();

                    if (p1 < par[0].Length - 1)
                    {
                        if (p2 > 2)
                            this.FontName = par[0].Substring(p1 + 1, p2 - 2).ToUpperInvariant();
                        else
                            this.FontName = par[0].Substring(p1 + 1).ToUpperInvariant();
                    }

                    if (p2 > 0 && p2 < par[0].Length - 1)
                        this.Extension = par[0].Substring(p2).ToUpperInvariant();
                }              
            }

            // Both byte counts are stored as absolute integers. A missing or blank position keeps
            // the previous value.
            if (par.Length > 1 && !string.IsNullOrWhiteSpace(par[1]))
                this.TotalBytes = Math.Abs(ChecksumHelper.ReadValueI(par[1], this.TotalBytes, true));

            if (par.Length > 2 && !string.IsNullOrWhiteSpace(par[2]))
                this.BytesPerRow = Math.Abs(ChecksumHelper.ReadValueI(par[2], this.BytesPerRow, true));

            // Everything from the fourth position on is joined back with the delimiter, so
            // delimiters inside the data survive. The pieces "AB", "CD" become "AB,CD" when ',' is
            // the delimiter.
            if (par.Length > 3)
            {
                StringBuilder data = new StringBuilder();
                for (int i = 3; i < par.Length; i++)
                {
                    data.Append(par[i]);
                    if (i < par.Length - 1)
                        data.Append(ParamDelimiter);
                }
                // Empty trailing data leaves the previous Data value in place.
                if(data.Length > 0)
                    this.Data = data.ToString();
            }
        }
    }
}
