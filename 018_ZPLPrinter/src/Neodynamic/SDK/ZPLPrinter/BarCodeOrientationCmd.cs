using System;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^BZ bar code command.
    /// </summary>
    public class BarCodeOrientationCmd : ZPLCmd
    {
        char orientation;
        float height;
        char mode = 'N';
        char interpretation = 'N';
        char caption = '0';

        /// <summary>
        /// Initializes a new instance of the BarCodeOrientationCmd class.
        /// </summary>
        public BarCodeOrientationCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.BZ; }
        }

        internal override bool IsCompound()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets the orientation of the bar code.
        /// </summary>
        public char Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        /// <summary>
        /// Gets or sets the height of the bar code.
        /// </summary>
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Gets or sets the mode of the bar code.
        /// </summary>
        public char Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Gets or sets the interpretation line setting of the bar code.
        /// </summary>
        public char Interpretation
        {
            get { return interpretation; }
            set { interpretation = value; }
        }

        /// <summary>
        /// Gets or sets the caption setting of the bar code.
        /// </summary>
        public char Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // The command prefix character is stripped before splitting, so a prefix left inside
            // the argument text never ends up in a value.
            string[] par = Value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(ParamDelimiter);

            if (par.Length > 0)
            {
                // A blank orientation keeps the previous value. Otherwise only the first character
                // is kept, upper-cased, so "r" and "R" are treated the same.
                if (!string.IsNullOrWhiteSpace(par[0]))
                    Orientation = par[0].ToUpperInvariant()[0];
            }

            // The current Height is passed in with the text. Math.Abs stores a negative result as
            // positive, so -50 becomes 50.
            if (par.Length > 1 && !string.IsNullOrWhiteSpace(par[1]))
                Height = Math.Abs(ChecksumHelper.ReadValueF(par[1], Height, true));

            // Mode, interpretation and caption keep their defaults ('N', 'N', '0') when their
            // position is missing or blank. Only the upper-cased first character is used.
            if (par.Length > 2 && !string.IsNullOrWhiteSpace(par[2]))
                Mode = par[2].ToUpperInvariant()[0];

            if (par.Length > 3 && !string.IsNullOrWhiteSpace(par[3]))
                Interpretation = par[3].ToUpperInvariant()[0];

            if (par.Length > 4 && !string.IsNullOrWhiteSpace(par[4]))
                Caption = par[4].ToUpperInvariant()[0];

        }
    }
}
