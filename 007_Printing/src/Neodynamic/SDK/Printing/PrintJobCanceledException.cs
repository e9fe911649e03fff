using System;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// The exception that is thrown when a print job is canceled. 
    /// </summary>
    public class PrintJobCanceledException : Exception
    {
        private readonly int _currentLabel;
        private readonly int _totalLabels;
        private string _partialTextCommands;
        private byte[] _partialBinaryCommands;


        /// <summary>
        /// The message shows a one-based label number, so index 0 reads "label 1 of N"; LabelIndex
        /// itself stays zero-based.
        /// </summary>
        internal PrintJobCanceledException(int currentLabel, int total) : base(string.Format("Print job canceled at label {0} of {1}", currentLabel + 1, total))
        {
            _currentLabel = currentLabel;
            _totalLabels = total;
        }

        /// <summary>
        /// Gets the current label index (zero-based).
        /// </summary>
        public int LabelIndex { get { return _currentLabel; } }

        /// <summary>
        /// Gets the total number of labels to print.
        /// </summary>
        public int TotalLabels { get { return _totalLabels; } }


        /// <summary>
        /// Gets the partial print commands sent to the printer. 
        /// <remarks>
        /// Note that this property may return null.
        /// </remarks>        
        /// </summary>
        public string PartialCommands { get { return _partialTextCommands; } }
        /// <summary>
        /// Set after construction, so a handler can see null here if no text commands were captured
        /// before the cancel.
        /// </summary>
        internal void SetPartialCommands(string value)
        {
            _partialTextCommands = value;
        }

        /// <summary>
        /// Gets the partial binary print commands sent to the printer. 
        /// <remarks>
        /// Note that this property may return null.
        /// </remarks>        
        /// </summary>
        public byte[] PartialBinaryCommands { get { return _partialBinaryCommands; } }
        /// <summary>
        /// Held by reference: the caller gets the same array that was passed in, so later changes
        /// to it show through PartialBinaryCommands.
        /// </summary>
        internal void SetPartialBinaryCommands(byte[] value)
        {
            _partialBinaryCommands = value;
        }

    }
}
