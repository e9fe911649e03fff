using System;
using System.Text;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Provides data for the PrintProgress event. 
    /// </summary>
    public class PrintJobLabelProgressEventArgs : EventArgs
    {
        private readonly int _currentLabel;
        private readonly int _totalLabels;
        private bool _cancel;
        private readonly byte[] _binaryCommands;
        private readonly byte[] _theLabelImage;


        /// <summary>
        /// currentLabel is zero-based, and LabelNumber adds one to it. binaryData and image may be
        /// null; LabelCommands returns null when binaryData is null.
        /// </summary>
        internal PrintJobLabelProgressEventArgs(int currentLabel, int total, byte[] binaryData, byte[] image)
        {
            _currentLabel = currentLabel;
            _totalLabels = total;
            _binaryCommands = binaryData;
            _theLabelImage = image;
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
        /// Gets the current label number.
        /// </summary>
        public int LabelNumber { get { return this.LabelIndex + 1; } }

        /// <summary>
        /// Gets or sets a value indicating whether the print job should be canceled.
        /// </summary>
        public bool Cancel { 
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Gets the label print commands. 
        /// </summary>
        public byte[] LabelBinaryCommands { get { return _binaryCommands; } }

        /// <summary>
        /// Gets the label print commands.
        /// </summary>
        public string LabelCommands
        {
            get
            {
                // A null command buffer gives null rather than an empty string.
                if (_binaryCommands == null)
                    return null;

                // Code page 850 is not built into .NET Standard, so the provider must be
                // registered before GetEncoding(850) is called. Registering it again on every call
                // does no harm.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // The bytes are decoded one byte per character through code page 850, so every
                // byte value maps to some character.
                return Encoding.GetEncoding(850).GetString(_binaryCommands);
            }
        }

        /// <summary>
        /// Gets the image of the label that is about to print.
        /// </summary>
        public byte[] LabelImage { get { return _theLabelImage; } }

    }
}
