/*
 * Defines command objects for the ZPL barcode command codes B2, B3, B4, B5, B7, B8, B9, BA and BB,
 * each holding its parameters in typed properties with field-initializer defaults. Each class's
 * ParseArguments removes every ChecksumHelper.ReSegment character from the raw argument text,
 * splits it on the caller's delimiter, and assigns the pieces to properties strictly by position.
 * Character parameters take the upper-cased first character, and numeric ones go through
 * ChecksumHelper.ReadValueF or ReadValueI followed by Math.Abs. A blank or missing position leaves
 * the property at whatever value it already held, so defaults survive partial argument lists. No
 * state is shared between instances.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Command object named ZPL.B2; its five positional arguments map, in order, to Orientation,
    /// Height, InterpretationLine, InterpretationLineAbove and UccCheckDigit.
    /// </summary>
    public class InterleavedTwoOfFiveCommand : ZPLCmd
    {
        /// <summary>
        /// No initializer, so Orientation reads as '\0' until a non-blank first argument is parsed.
        /// </summary>
        private char _orientationField;
        /// <summary>
        /// Starts at 0 until the second argument supplies a height.
        /// </summary>
        private float _barCodeHeightField;
        /// <summary>
        /// Backs UccCheckDigit, not InterpretationLine, and starts at 'N'.
        /// </summary>
        private char _interpretationLineField = 'N';
        /// <summary>
        /// Backs InterpretationLine and starts at 'Y'.
        /// </summary>
        private char _printInterpField  = 'Y';
        private char _printAboveField  = 'N';

        public InterleavedTwoOfFiveCommand() {}

        public override ZPL Name { get { return ZPL.B2; } }

        internal override bool IsCompound() { return true; }

        public char Orientation {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }
        
        public char UccCheckDigit {
            get { return _interpretationLineField; }
            set { _interpretationLineField = value; }
        }
        
        public float Height {
            get { return _barCodeHeightField; }
            set {  _barCodeHeightField = value; }
        }

        public char InterpretationLine {
            get { return this._printInterpField; }
            set { this._printInterpField = value; }
        }

        public char InterpretationLineAbove {
            get { return this._printAboveField; }
            set { this._printAboveField = value; }
        }

        /// <summary>
        /// Example with delimiter ',': "r,50,,n" sets Orientation to 'R', sets Height from "50",
        /// keeps InterpretationLine at 'Y' because position 2 is empty, sets
        /// InterpretationLineAbove to 'N', and leaves UccCheckDigit untouched because there is no
        /// position 4. Positions past index 4 are ignored.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            // ReSegment is stripped before splitting so it never appears inside a parameter. A
            // null cmdStr throws NullReferenceException here, while an empty string splits into
            // one empty element and changes nothing.
            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            // Only the first character is kept after upper-casing, so "yes" yields 'Y'. A value
            // with leading spaces such as " r" is not whitespace-only, so it passes the check and
            // stores ' '.
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            // Math.Abs turns a negative reading into its magnitude, so "-50" ends as 50 if
            // ReadValueF returns -50. The current Height is passed in as the second argument.
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2]))) 
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.UccCheckDigit = arrPars[4].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B3. Unlike B2, position 1 is InterpretationLine and Height comes
    /// second, at position 2.
    /// </summary>
    public class Code39Command : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        /// <summary>
        /// Backs InterpretationLine and starts at 'N'.
        /// </summary>
        private char _interpretationLineField = 'N';
        /// <summary>
        /// Backs InterpretationLineAbove and starts at 'Y'.
        /// </summary>
        private char _printInterpField = 'Y';
        /// <summary>
        /// Backs CheckDigit and starts at 'N'.
        /// </summary>
        private char _printAboveField = 'N';

        public Code39Command() { }

        public override ZPL Name { get { return ZPL.B3; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public char InterpretationLine
        {
            get { return _interpretationLineField; }
            set { _interpretationLineField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLineAbove
        {
            get { return this._printInterpField; }
            set { this._printInterpField = value; }
        }

        public char CheckDigit
        {
            get { return this._printAboveField; }
            set { this._printAboveField = value; }
        }

        /// <summary>
        /// Example with ',': "N,Y,100,N,Y" gives Orientation 'N', InterpretationLine 'Y', Height
        /// from "100", InterpretationLineAbove 'N' and CheckDigit 'Y'. Swapping the first two
        /// numeric and text positions would store a character where a height is expected.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.InterpretationLine = arrPars[1].ToUpperInvariant()[0];
            // Height is read from the third piece here, not the second as in the other classes of
            // this file.
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2]))) 
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[2], this.Height, true));
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.CheckDigit = arrPars[4].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B4, with four positional arguments: Orientation, Height,
    /// InterpretationLine and Mode.
    /// </summary>
    public class Code49Command : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        private char _printInterpField = 'Y';
        /// <summary>
        /// Backs Mode and starts at 'A', which stays in effect when the fourth argument is absent
        /// or blank.
        /// </summary>
        private char _printModeField = 'A';

        public Code49Command() { }

        public override ZPL Name { get { return ZPL.B4; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printInterpField; }
            set { this._printInterpField = value; }
        }

        public char Mode
        {
            get { return this._printModeField; }
            set { this._printModeField = value; }
        }

        /// <summary>
        /// Given "B,,N" with ',', Orientation becomes 'B', Height keeps its prior value because
        /// position 1 is empty, InterpretationLine becomes 'N', and Mode stays 'A'.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2]))) 
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.Mode = arrPars[3].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B5, with four positional arguments: Orientation, Height,
    /// InterpretationLine and InterpretationLineAbove.
    /// </summary>
    public class PlanetCodeCommand : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        /// <summary>
        /// Backs InterpretationLine and starts at 'N', unlike the 'Y' default used by B4, B8, B9
        /// and BA.
        /// </summary>
        private char _printTextField = 'N';
        /// <summary>
        /// Backs InterpretationLineAbove and starts at 'N'.
        /// </summary>
        private char _colorModeField = 'N';

        public PlanetCodeCommand() { }

        public override ZPL Name { get { return ZPL.B5; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printTextField; }
            set { this._printTextField = value; }
        }

        public char InterpretationLineAbove {
            get { return this._colorModeField; }
            set { this._colorModeField = value; }

        }

        /// <summary>
        /// Only indices 0 to 3 are read, so a fifth argument is silently dropped.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2]))) 
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B7. Its six positional arguments are Orientation, Height,
    /// SecurityLevel, Columns, Rows and Truncate, and the three middle ones are integers.
    /// </summary>
    public class Pdf417Command : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        /// <summary>
        /// SecurityLevel, Columns and Rows all start at 0 and stay 0 when their positions are
        /// blank.
        /// </summary>
        private int _securityLevelField;
        private int _columnsField;
        private int _rowsField;
        /// <summary>
        /// These two internal fields are never assigned by ParseArguments, so they keep their
        /// default 0 unless other code in the assembly sets them.
        /// </summary>
        internal int reservedFieldS;
        internal int reservedFieldT;
        /// <summary>
        /// Backs Truncate and starts at 'N'.
        /// </summary>
        private char _truncateField = 'N';

        public Pdf417Command() { }

        public override ZPL Name { get { return ZPL.B7; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public int SecurityLevel
        {
            get { return this._securityLevelField; }
            set { this._securityLevelField = value; }
        }

        public int Columns
        {
            get { return this._columnsField; }
            set { this._columnsField = value; }
        }

        public int Rows
        {
            get { return this._rowsField; }
            set { this._rowsField = value; }
        }

        public char Truncate
        {
            get { return this._truncateField; }
            set { this._truncateField = value; }
        }

        /// <summary>
        /// Example with ',': "N,10,5,,20,y" sets Orientation 'N', Height from "10", SecurityLevel
        /// from "5", leaves Columns at its prior value, sets Rows from "20", and sets Truncate to
        /// 'Y'.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            // Integer values go through ReadValueI with the current value passed in, then
            // Math.Abs. If the reader ever returned int.MinValue, Math.Abs(int) would throw
            // OverflowException because the positive value does not fit.
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2])))
                this.SecurityLevel = Math.Abs(ChecksumHelper.ReadValueI(arrPars[2], this.SecurityLevel, true));
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.Columns = Math.Abs(ChecksumHelper.ReadValueI(arrPars[3], this.Columns, true));
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.Rows = Math.Abs(ChecksumHelper.ReadValueI(arrPars[4], this.Rows, true));
            if (arrPars.Length > 5 && !(string.IsNullOrWhiteSpace(arrPars[5])))
                this.Truncate = arrPars[5].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B8, with four positional arguments: Orientation, Height,
    /// InterpretationLine and InterpretationLineAbove.
    /// </summary>
    public class Ean8Command : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        /// <summary>
        /// Backs InterpretationLine and starts at 'Y'.
        /// </summary>
        private char _printInterpretationLineField = 'Y';
        /// <summary>
        /// Backs InterpretationLineAbove and starts at 'N'.
        /// </summary>
        private char _printAboveField = 'N';

        public Ean8Command() { }

        public override ZPL Name { get { return ZPL.B8; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printInterpretationLineField; }
            set { this._printInterpretationLineField = value; }
        }

        public char InterpretationLineAbove
        {
            get { return this._printAboveField; }
            set { this._printAboveField = value; }
        }

        /// <summary>
        /// Same positional scheme as B5, but the interpretation-line default here is 'Y', so an
        /// input of "R,60" still leaves InterpretationLine at 'Y'.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2])))
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.B9. It has the same four arguments as B8 plus UccCheckDigit at
    /// position 4.
    /// </summary>
    public class UpcECommand : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        private char _printInterpretationLineField = 'Y';
        private char _printAboveField = 'N';
        /// <summary>
        /// Backs UccCheckDigit and starts at 'Y'.
        /// </summary>
        private char _printInterpFieldAboveField = 'Y';

        public UpcECommand() { }

        public override ZPL Name { get { return ZPL.B9; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printInterpretationLineField; }
            set { this._printInterpretationLineField = value; }
        }

        public char InterpretationLineAbove
        {
            get { return this._printAboveField; }
            set { this._printAboveField = value; }
        }

        public char UccCheckDigit
        {
            get { return this._printInterpFieldAboveField; }
            set { this._printInterpFieldAboveField = value; }
        }

        /// <summary>
        /// Given "N,80,N,N" with ',', the missing fifth piece leaves UccCheckDigit at 'Y' while the
        /// interpretation flags both become 'N'.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2])))
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.UccCheckDigit = arrPars[4].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.BA, with five positional arguments: Orientation, Height,
    /// InterpretationLine, InterpretationLineAbove and CheckDigit.
    /// </summary>
    public class Code93Command : ZPLCmd
    {
        private char _orientationField;
        private float _barCodeHeightField;
        private char _printInterpretationLineField = 'Y';
        private char _printAboveField = 'N';
        /// <summary>
        /// Backs CheckDigit and starts at 'N'.
        /// </summary>
        private char _printModuleCheckDigitField = 'N';

        public Code93Command() { }

        public override ZPL Name { get { return ZPL.BA; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _barCodeHeightField; }
            set { _barCodeHeightField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printInterpretationLineField; }
            set { this._printInterpretationLineField = value; }
        }

        public char InterpretationLineAbove
        {
            get { return this._printAboveField; }
            set { this._printAboveField = value; }
        }

        public char CheckDigit
        {
            get { return this._printModuleCheckDigitField; }
            set { this._printModuleCheckDigitField = value; }
        }

        /// <summary>
        /// Positions match B2 in order, but the field behind the last property starts at 'N' here
        /// rather than B2's 'N' on a different backing field. Each class keeps its own defaults.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2])))
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.InterpretationLineAbove = arrPars[3].ToUpperInvariant()[0];
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.CheckDigit = arrPars[4].ToUpperInvariant()[0];
        }
    }

    /// <summary>
    /// Command object named ZPL.BB. Its six positional arguments are Orientation, Height (a float),
    /// InterpretationLine, Columns and Rows (integers), and Mode.
    /// </summary>
    public class CodablockCommand : ZPLCmd
    {
        private char _orientationField;
        /// <summary>
        /// Despite its name, this int field backs Columns and starts at 0.
        /// </summary>
        private int _heightField;
        /// <summary>
        /// Backs Rows and starts at 0.
        /// </summary>
        private int _securityLevelField;
        /// <summary>
        /// Backs Height. It is a float starting at 8.0, so Height reads 8 when the second argument
        /// is blank or absent.
        /// </summary>
        private float _aspectRatioField = 8.0F;
        private char _printInterpField = 'Y';
        /// <summary>
        /// Backs Mode and starts at 'F'.
        /// </summary>
        private char _startCharsField = 'F';

        public CodablockCommand() { }

        public override ZPL Name { get { return ZPL.BB; } }

        internal override bool IsCompound() { return true; }

        public char Orientation
        {
            get { return this._orientationField; }
            set { this._orientationField = value; }
        }

        public float Height
        {
            get { return _aspectRatioField; }
            set { _aspectRatioField = value; }
        }

        public char InterpretationLine
        {
            get { return this._printInterpField; }
            set { this._printInterpField = value; }
        }

        public int Columns
        {
            get { return this._heightField; }
            set { this._heightField = value; }
        }

        public int Rows
        {
            get { return this._securityLevelField; }
            set { this._securityLevelField = value; }
        }

        public char Mode
        {
            get { return this._startCharsField; }
            set { this._startCharsField = value; }
        }

        /// <summary>
        /// Example with ',': "N,30,,4,10,a" sets Orientation 'N', Height from "30", keeps
        /// InterpretationLine at 'Y', sets Columns from "4" and Rows from "10", and sets Mode to
        /// 'A', assuming the readers parse plain numbers.
        /// </summary>
        internal override void ParseArguments(string cmdStr, char delimiter)
        {

            string[] arrPars = cmdStr.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(delimiter);
            if (arrPars.Length > 0 && !(string.IsNullOrWhiteSpace(arrPars[0])))
                this.Orientation = arrPars[0].ToUpperInvariant()[0];
            // Height is parsed as a float through ReadValueF and cast back, with 8.0 passed in as
            // the current value when nothing has set it before.
            if (arrPars.Length > 1 && !(string.IsNullOrWhiteSpace(arrPars[1])))
                this.Height = (float)Math.Abs(ChecksumHelper.ReadValueF(arrPars[1], this.Height, true));
            if (arrPars.Length > 2 && !(string.IsNullOrWhiteSpace(arrPars[2])))
                this.InterpretationLine = arrPars[2].ToUpperInvariant()[0];
            // Columns and Rows are integers read with ReadValueI, then made non-negative by
            // Math.Abs.
            if (arrPars.Length > 3 && !(string.IsNullOrWhiteSpace(arrPars[3])))
                this.Columns = Math.Abs(ChecksumHelper.ReadValueI(arrPars[3], this.Columns, true));
            if (arrPars.Length > 4 && !(string.IsNullOrWhiteSpace(arrPars[4])))
                this.Rows = Math.Abs(ChecksumHelper.ReadValueI(arrPars[4], this.Rows, true));
            if (arrPars.Length > 5 && !(string.IsNullOrWhiteSpace(arrPars[5])))
                this.Mode = arrPars[5].ToUpperInvariant()[0];
        }
    }
}
