using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field block (^FBa,b,c,d,e): width, maximum lines, line spacing, justification (L, C, R,
    /// J) and hanging indent of a wrapped text field.
    /// </summary>
    public class ZPLCmdFB : ZPLCmd
    {
        float _A;
        int _B = 1;
        float _C;
        char _D = 'L';
        float _E;

        public override ZPL Name { get { return ZPL.FB; } }

        /// <summary>
        /// Gets or sets the width of the text block line, in dots
        /// </summary>
        public float Width { get { return _A; } set { _A = value; } }

        /// <summary>
        /// Gets or sets the maximum number of lines
        /// </summary>
        public int MaxLines { get { return _B; } set { _B = value; } }

        /// <summary>
        /// Gets or sets the space added or removed between lines, in dots
        /// </summary>
        public float LineSpacing { get { return _C; } set { _C = value; } }

        /// <summary>
        /// Gets or sets the text justification (L, C, R, J)
        /// </summary>
        public char Justification { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the hanging indent of the second and following lines, in dots
        /// </summary>
        public float HangingIndent { get { return _E; } set { _E = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && !string.IsNullOrWhiteSpace(data[0]))
                this.Width = Math.Abs(ChecksumHelper.ReadValueF(data[0], this.Width, true));
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.MaxLines = Math.Max(1, Math.Abs(ChecksumHelper.ReadValueI(data[1], this.MaxLines, true)));
            if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
                this.LineSpacing = ChecksumHelper.ReadValueF(data[2], this.LineSpacing, true);
            if (data.Length > 3 && !string.IsNullOrWhiteSpace(data[3]))
                this.Justification = data[3].Trim().ToUpperInvariant()[0];
            if (data.Length > 4 && !string.IsNullOrWhiteSpace(data[4]))
                this.HangingIndent = Math.Abs(ChecksumHelper.ReadValueF(data[4], this.HangingIndent, true));
        }
    }
}
