using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdPQ : ZPLCmd
    {
        int _Q = 1;
        int _P;
        int _R;
        char _E = 'Y';
        char _O = 'N';

        /// <summary>
        /// Creates a new instance of ZPLCmdPQ object
        /// </summary>
        public ZPLCmdPQ() : base() 
        {
        }
                
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.PQ;} }

        /// <summary>
        /// Gets or sets the total quantity of labels to print
        /// </summary>
        public int Count { get { return _Q; } set { _Q = value; } }
        
        /// <summary>
        /// Gets or sets the number of labels to print before pausing
        /// </summary>
        public int Quantity { get { return _P; } set { _P = value; } }

        /// <summary>
        /// Gets or sets the number of replications of each serial number
        /// </summary>
        public int Replicates { get { return _R; } set { _R = value; } }

        /// <summary>
        /// Gets or sets a pause and cut value (Y or N)
        /// </summary>
        public char Cut { get { return _O; } set { _O = value; } }
        
        /// <summary>
        /// Gets or sets a value that specifies if a reprint is to occur after the printer recovers from a jam or paper-out condition
        /// </summary>
        public char Reprint { get { return _E; } set { _E = value; } }


        /// <summary>
        /// Fields in order: count, pause quantity, replicates, cut, reprint; blank or missing
        /// fields keep the defaults 1, 0, 0, 'N', 'Y'.
        /// </summary>
        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Replace("\r\n", string.Empty).Split(separator);
            if (data.Length > 0)
            {
                // Negative numbers are stored as magnitudes, so "-5" gives a count of 5.
                if (!string.IsNullOrWhiteSpace(data[0]))
                    this.Count = Math.Abs(ChecksumHelper.ReadValueI(data[0], Count, true));
            }

            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.Quantity = Math.Abs(ChecksumHelper.ReadValueI(data[1], Quantity, true));

            if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
                this.Replicates = Math.Abs(ChecksumHelper.ReadValueI(data[2], Replicates, true));

            // Cut and Reprint keep only the uppercased first character, so "yes" gives 'Y'.
            if (data.Length > 3 && !string.IsNullOrWhiteSpace(data[3]))
                this.Cut = data[3].ToUpperInvariant()[0];

            if (data.Length > 4 && !string.IsNullOrWhiteSpace(data[4]))
                this.Reprint = data[4].ToUpperInvariant()[0];
        }
    }
}
