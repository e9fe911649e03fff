using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Holds a stored image reference; each part keeps its default when the argument leaves it out.
    /// </summary>
    public class ZPLCmdIL : ZPLCmd
    {
        string _D = "0:";
        string _O = ".NRF";
        string _X = ".GRF";

        /// <summary>
        /// Creates a new instance of ZPLCmdIL object
        /// </summary>
        public ZPLCmdIL(): base()
        {
        }

        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.IL; } }

        internal override bool RequiresStoredImage()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets the memory device where a file is stored (R: | E: | B: | A:)
        /// </summary>
        public string Drive { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the object's file name
        /// </summary>
        public string FileName { get { return _O; } set { _O = value; } }

        /// <summary>
        /// Gets or sets the object's file extension
        /// </summary>
        public string Extension { get { return _X; } set { _X = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            // Line breaks are removed first; only the first comma field is read.
            string[] data = rawData.Replace("\r\n", string.Empty).Split(separator);

            if (data.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(data[0]))
                {
                    int idxDevice = data[0].IndexOf(':');
                    if (idxDevice < 0)
                    {
                        // No colon means drive 0:, so "LOGO.GRF" is read as "0:LOGO.GRF".
                        data[0] = "0:" + data[0];
                        idxDevice = data[0].IndexOf(':');
                    }

                    int idxExt = data[0].LastIndexOf('.');

                    // Drive is everything through the colon, uppercased: "r:logo.grf" gives "R:".
                    this.Drive = data[0].Substring(0, idxDevice + 1).ToUpperInvariant();

                    //set file name
                    if (idxDevice < data[0].Length - 1)
                    {
                        // "R:LOGO.GRF": dot at index 6, FileName "LOGO", Extension ".GRF". With
                        // nothing after the colon, FileName keeps its default.
                        if (idxExt > 2)
                            this.FileName = data[0].Substring(idxDevice + 1, idxExt - 2).ToUpperInvariant();
                        else
                            this.FileName = data[0].Substring(idxDevice + 1).ToUpperInvariant();
                    }

                    //set extension
                    if (idxExt > 0 && idxExt < data[0].Length - 1)
                        this.Extension = data[0].Substring(idxExt).ToUpperInvariant();
                }
            }
        }
    }
}
