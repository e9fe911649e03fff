/*
 * Builds a Data Matrix symbol and turns it into bar rectangles. ResetShapes checks the content and
 * calls BuildElements, which runs BuildSymbol and then emits rectangles for each dark module.
 * BuildSymbol works in stages. ParseInput turns the text into byte values and marker values (1001,
 * 1002). Header codewords are then written. EncodeData compacts the rest into codewords, switching
 * among six modes with LookAhead's advice. A size row is picked from SymbolTable, the data is
 * padded and Reed-Solomon check codewords are added per interleaved block. Finally
 * FillPlacementMatrix and BuildCodewordBits map the bits into moduleMatrix. The stages hand their
 * results to each other through instance fields (inputValues, dataCodewords, formatIndex,
 * Codewords, placementMatrix, codewordBits) rather than through parameters.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Data;



using System.Drawing.Drawing2D;

using System.Drawing.Imaging;


using System.Reflection;

using System.Resources;

using System.Text;

using System.Windows.Forms;


using Neodynamic.WinControls.BarcodeProfessional;

#pragma warning disable 108, 162, 219, 414, 649

/// <summary>
/// Relies on BarcodeBase for the content, the quiet-zone value, the shape list and the property
/// bag; ResetShapes is the entry point that rebuilds the whole symbol from the content.
/// </summary>
internal class DataMatrixBarcode : BarcodeBase
{
    /// <summary>
    /// Per-size parameters, one row per symbol size, read by column: 0 and 1 are module rows and
    /// columns, 2 and 3 the data rows and columns of one region, 4 the region count, 5 and 6 the
    /// mapping-grid rows and columns, 7 the data codeword capacity, 8 the total check codewords, 9
    /// and 10 the data and check codewords per block, and 11 the block count. formatIndex selects
    /// the row.
    /// </summary>
    private static readonly short[,] SymbolTable;

    /// <summary>
    /// Auto lets LookAhead switch modes as the data goes. Any other value latches that mode at the
    /// start of EncodeData and keeps it, except that an ECI marker in Text forces a return to
    /// ASCII. Parsed ECI input overwrites this field with Ascii.
    /// </summary>
    private DataMatrixEncoding encodingMode;

    private bool escapesEnabled;

    /// <summary>
    /// Mode that EncodeData is writing in, numbered as in its summary; LookAhead reads it so that
    /// the current mode starts with no latch cost.
    /// </summary>
    private int currentMode = 1;

    /// <summary>
    /// Final codeword stream: the padded data codewords followed by all interleaved check
    /// codewords; BuildCodewordBits expands it into the bits that placementMatrix cells refer to.
    /// </summary>
    internal int[] Codewords;

    /// <summary>
    /// Size of the data area without finder and alignment patterns, from SymbolTable columns 6 and
    /// 5; it sizes placementMatrix and drives the wrap rules in PlaceBit and the corner triggers in
    /// FillPlacementMatrix.
    /// </summary>
    private int mappingColumns;

    private int mappingRows;

    /// <summary>
    /// Full symbol size in modules, patterns included, from SymbolTable columns 1 and 0;
    /// BuildElements walks this many rows and columns of moduleMatrix.
    /// </summary>
    protected int ModuleColumns;

    protected int ModuleRows;

    /// <summary>
    /// Row-major mapping grid. 0 means not yet placed and 1 is a fixed dark module. Any other value
    /// is codeword*10+bit, with codewords counted from 1 and bits from 1 (most significant) to 8;
    /// for example, 23 is bit 3 of codeword 2.
    /// </summary>
    private int[] placementMatrix;

    /// <summary>
    /// Module grid indexed [row, column]; any nonzero entry is dark and becomes one or two
    /// rectangles in BuildElements.
    /// </summary>
    private int[,] moduleMatrix;

    /// <summary>
    /// ECI numbers from ~7 escapes, keyed by the index their 1002 marker has in the parsed values,
    /// so EncodeData can look one up when it reaches that position.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, long> eciValues = new System.Collections.Generic.Dictionary<int, long>();

    /// <summary>
    /// SymbolTable row, or -1 for Auto and -2 for AutoDMRE. BuildSymbol replaces a negative value
    /// with the chosen row. If the data overflows a fixed size, it sets the field to -1 and throws.
    /// </summary>
    private int formatIndex = -1;

    /// <summary>
    /// 1-based position of this symbol in a structured append series; used only when
    /// structuredAppendTotal is above 1.
    /// </summary>
    private int structuredAppendIndex = -1;

    /// <summary>
    /// Number of symbols in the series. Values of 1 or less mean no structured append header, and
    /// only then are the ~3, ~5 and ~6 escapes accepted.
    /// </summary>
    private int structuredAppendTotal = -1;

    /// <summary>
    /// File ID made of six digits, left-padded with zeros before use; each three-digit half must
    /// lie in 1..254.
    /// </summary>
    private string structuredAppendId = "000000";

    /// <summary>
    /// Codewords in write order: the structured append and header codewords from BuildSymbol, then
    /// EncodeData output, then padding.
    /// </summary>
    private System.Collections.Generic.List<int> dataCodewords = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Index of the first parsed value that EncodeData encodes; BuildSymbol moves it past a leading
    /// header codeword and a leading FNC1 marker it has already written.
    /// </summary>
    private int inputStart = 0;

    /// <summary>
    /// One entry per codeword bit, keyed like placementMatrix cells (codeword*10+bit); the value is
    /// true for a 1 bit.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, bool> codewordBits = new System.Collections.Generic.Dictionary<int, bool>();

    /// <summary>
    /// Turns each input character into bytes in ParseInput; a character that encodes to several
    /// bytes contributes several values.
    /// </summary>
    private System.Text.Encoding textEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");

    /// <summary>
    /// Running y position. BuildElements starts the symbol here and adds moduleSize per module row,
    /// so the value keeps growing across builds.
    /// </summary>
    private double currentY;

    /// <summary>
    /// x of the most recently drawn dark module; after a build it belongs to the last dark module
    /// visited in row-major order.
    /// </summary>
    private double lastX;

    /// <summary>
    /// Edge length of one square module; the constructor sets it to 1/48.
    /// </summary>
    private double moduleSize;

    private static string validPattern;

    /// <summary>
    /// When true, FindSymbolIndex may return non-square rows; BuildSymbol sets it for AutoDMRE.
    /// </summary>
    public bool AllowRectangular;

    /// <summary>
    /// Name last passed to SetEncodingName, kept as given even when textEncoding had to fall back
    /// to ISO-8859-1.
    /// </summary>
    private string encodingName = "ISO-8859-1";

    public DataMatrixBarcode()  {
        this.moduleSize = 0.020833333333333332;
        this.lastX = 0;
    }

    public double GetModuleSize() {
        return this.moduleSize;
    }

    public void SetModuleSize(double value) {
        this.moduleSize = value;
    }

    /// <summary>
    /// A fixed SymbolTable row i maps to enum value i+2, so row 0 is enum value 2; the two negative
    /// markers map to the two automatic formats.
    /// </summary>
    public DataMatrixFormat GetSymbolFormat() {
        if (this.formatIndex == -1) {
            return DataMatrixFormat.Auto;
        }
        if (this.formatIndex == -2) {
            return DataMatrixFormat.AutoDMRE;
        }
        return ((DataMatrixFormat)(this.formatIndex + 2));
    }

    /// <summary>
    /// Inverse of GetSymbolFormat: any enum value other than the two automatic ones becomes a row
    /// index by subtracting 2.
    /// </summary>
    public void SetSymbolFormat(DataMatrixFormat value) {
        if (value == DataMatrixFormat.Auto) {
            this.formatIndex = -1;
            return;
        }
        if (value == DataMatrixFormat.AutoDMRE) {
            this.formatIndex = -2;
            return;
        }
        this.formatIndex = (int)value - 2;
    }

    public DataMatrixEncoding GetEncodingMode() {
        return this.encodingMode;
    }

    public void SetEncodingMode(DataMatrixEncoding value) {
        this.encodingMode = value;
    }

    public bool GetEscapesEnabled() {
        return this.escapesEnabled;
    }

    public void SetEscapesEnabled(bool value) {
        this.escapesEnabled = value;
    }

    public int GetStructuredAppendIndex() {
        return this.structuredAppendIndex;
    }

    public void SetStructuredAppendIndex(int value) {
        this.structuredAppendIndex = value;
    }

    public int GetStructuredAppendTotal() {
        return this.structuredAppendTotal;
    }

    public void SetStructuredAppendTotal(int value) {
        this.structuredAppendTotal = value;
    }

    public string GetStructuredAppendId() {
        return this.structuredAppendId;
    }

    public void SetStructuredAppendId(string value) {
        this.structuredAppendId = value;
    }

    public string GetEncodingName() {
        return this.encodingName;
    }

    public void SetEncodingName(string value) {
        this.encodingName = value;
        // Tries the string as an encoding name first, then as a numeric code page. If both
        // attempts throw, it falls back to ISO-8859-1, so this setter never throws for an unknown
        // name.
        try {
            this.textEncoding = System.Text.Encoding.GetEncoding(value);
        }
        catch {
            try {
                this.textEncoding = System.Text.Encoding.GetEncoding(int.Parse(value));
            }
            catch {
                this.textEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            }
        }

    }

    /// <summary>
    /// Throws before any drawing when the content is null, empty or fails validPattern. Otherwise
    /// it clears the base shapes and rebuilds the symbol from scratch.
    /// </summary>
    internal override void ResetShapes() {
        if (( this.GetContent()==null ||  this.GetContent().Length==0) ) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if ( !BarcodeBase.IsMatchPattern( this.GetContent(), DataMatrixBarcode.validPattern)) {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        this.BuildElements();
    }

    /// <summary>
    /// Each dark module sits at x = column*moduleSize and y = start + row*moduleSize. A zero
    /// quiet-zone value gives plain squares. Any other value changes how each rectangle is sized,
    /// depending on its neighbours.
    /// </summary>
    protected virtual void BuildElements() {
        this.BuildSymbol();
        double originX = 0;
        double originY = this.currentY;
        // With a zero value, every dark module becomes exactly one moduleSize square.
        if (this.GetQuietZone()==0) {
            for (int row = 0; row < this.ModuleRows; row++) {
                for (int col = 0; col < this.ModuleColumns; col++) {
                    if (this.moduleMatrix[row, col] != 0) {
                        this.AddRectangle((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row)), this.moduleSize);
                        this.lastX = (originX + (this.moduleSize * col));
                    }

                }

                this.currentY = (this.currentY + this.moduleSize);
            }

        }
        else {
            // The symbol is first moved down by the value. Each dark module is then stretched by
            // that value upward, rightward or both, according to its neighbours above, to the
            // right and above-right. Cells outside the grid count as light.
            originY = (originY + this.GetQuietZone());
            int above = 0;
            int right = 0;
            int aboveRight = 0;
            for (int row = 0; row < this.ModuleRows; row++) {
                for (int col = 0; col < this.ModuleColumns; col++) {
                    if (this.moduleMatrix[row, col] != 0) {
                        if (row > 0) {
                            above = this.moduleMatrix[(row - 1), col];
                        }
                        else {
                            above = 0;
                        }

                        if (col < (this.ModuleColumns - 1)) {
                            right = this.moduleMatrix[row, (col + 1)];
                        }
                        else {
                            right = 0;
                        }

                        if ((( row > 0 ) && ( col < (this.ModuleColumns - 1) ))) {
                            aboveRight = this.moduleMatrix[(row - 1), (col + 1)];
                        }
                        else {
                            aboveRight = 0;
                        }

                        // Above and right both light: the rectangle grows up and right. For
                        // example, with module 1 and value 0.5 it is 1.5 by 1.5, with its top 0.5
                        // above the module.
                        if ((( above == 0 ) && ( right == 0 ))) {
                            this.Shapes.GetBars().Add(new BarRectangle2((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row) - (this.GetQuietZone())), (this.moduleSize + (this.GetQuietZone())), (this.moduleSize + (this.GetQuietZone()))));
                        }
                        else {
                            // Only above light: the rectangle grows upward and keeps a width of
                            // one module.
                            if ((( above == 0 ) && ( right != 0 ))) {
                                this.Shapes.GetBars().Add(new BarRectangle2((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row) - (this.GetQuietZone())), this.moduleSize, (this.moduleSize + (this.GetQuietZone()))));
                            }
                            else {
                                // Only right light: the rectangle grows rightward and keeps a
                                // height of one module.
                                if ((( above != 0 ) && ( right == 0 ))) {
                                    this.Shapes.GetBars().Add(new BarRectangle2((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row)), (this.moduleSize + (this.GetQuietZone())), this.moduleSize));
                                }
                                else {
                                    // Above and right dark but above-right light: the rectangle
                                    // grows rightward, and a second strip of width |value| is
                                    // added beyond it, reaching up by the value.
                                    if (aboveRight == 0) {
                                        this.Shapes.GetBars().Add(new BarRectangle2((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row)), (this.moduleSize + (this.GetQuietZone())), this.moduleSize));
                                        this.Shapes.GetBars().Add(new BarRectangle2(originX + (this.moduleSize * col) + this.moduleSize + this.GetQuietZone(), originY + (this.moduleSize * row) - this.GetQuietZone(), System.Math.Abs(this.GetQuietZone()), this.moduleSize + this.GetQuietZone()));
                                    }
                                    else {
                                        // All three neighbours dark: a plain module square.
                                        this.Shapes.GetBars().Add(new BarRectangle2((originX + (this.moduleSize * col)), (originY + (this.moduleSize * row)), this.moduleSize, this.moduleSize));
                                    }

                                }

                            }

                        }

                        this.lastX = (originX + (this.moduleSize * col));
                    }

                }

                this.currentY = (this.currentY + this.moduleSize);
            }

        }
    }

    /// <summary>
    /// Turns text into inputValues. Ordinary characters become their encoded bytes. With
    /// escapesEnabled, a '~' sequence becomes one byte or a marker above 255, so markers cannot
    /// clash with data bytes. Failures use codes 14001 to 14005, each prefixed with the message for
    /// 14000.
    /// </summary>
    private void ParseInput(string text) {
        if ((text == null || text == "")) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
        for (int length = text.Length, i = 0; i < length; i++) {
            {
                // Escape forms: ~1 gives marker 1001, ~dNNN a decimal byte, ~hXX a hex byte, ~3,
                // ~5 and ~6 codewords 234, 236 and 237, ~~ a tilde, and ~7NNNNNN an ECI marker. A
                // trailing '~', or one followed by any other character, is encoded as itself, and
                // the next character is read normally.
                if ((( this.escapesEnabled ) && ( text[i] == '~' ))) {
                    if (( ( i + 1 ) < length )) {
                        if ((text[i + 1] == '1')) {
                            values.Add(1001);
                            i++;
                        }
                        else {
                            if ((text[i + 1] == 'd')) {
                                // Needs three digits after 'd'. byte.Parse rejects values over
                                // 255, so ~d300 fails with 14002, while ~d065 adds 65.
                                if ((( ( i + 4 ) < length ) && ( ( ( ( ( this.IsDigit(text[i + 2]) ) && ( this.IsDigit(text[i + 3]) ) ) && ( this.IsDigit(text[i + 4]) ) ) )))) {
                                    try {
                                        values.Add(byte.Parse(text.Substring(i + 2, 3)));
                                        i += 4;
                                        continue;
                                    }
                                    catch {
                                        throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                                    }

                                }

                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                            }

                            if ((text[i + 1] == 'h')) {
                                // Needs two characters after 'h'. Convert.ToInt32 with base 16
                                // throws on non-hex text, which is reported as 14003; ~h41 adds
                                // 65.
                                if ((( i + 3 ) < length )) {
                                    try {
                                        int hexValue = System.Convert.ToInt32(text.Substring(i + 2, 2), 16);
                                        if ( ( hexValue<=255) ) {}
                                        else {
                                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                        }

                                        values.Add(hexValue);
                                        i += 3;
                                        continue;
                                    }
                                    catch {
                                        throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                    }

                                }

                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                            }

                            if ((text[i + 1] == '3')) {
                                // Accepted only as the very first value and only when no
                                // structured append header will be written; anywhere else it
                                // throws 14004.
                                if ((( values.Count == 0 ) && ( this.structuredAppendTotal <=1) )) {
                                    values.Add(234);
                                    i++;
                                }
                                else {
                                    throw new BarcodeException(14004, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14004]);
                                }

                            }
                            else {
                                if ((( text[i + 1] == '5' ) || ( text[i + 1] == '6' ))) {
                                    if ((( values.Count == 0 ) && ( this.structuredAppendTotal <=1) )) {
                                        values.Add((text[i + 1] == '5' ? 236 : 237));
                                        i++;
                                    }
                                    else {
                                        throw new BarcodeException(14005, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14005]);
                                    }

                                }
                                else {
                                    // ~~ adds a single '~' (126) and skips the second tilde.
                                    if ((text[i + 1] == '~')) {
                                        values.Add((byte)text[i + 1]);
                                        i++;
                                    }
                                    else {
                                        if ((text[i + 1] == '7')) {
                                            // Needs exactly six digits. The number is stored in
                                            // eciValues under the index the 1002 marker receives,
                                            // so ~7000026 as the first value stores 26 under key
                                            // 0.
                                            if ((( ( i + 7 ) < length ) && ( ( ( ( ( ( ( this.IsDigit(text[i + 2]) ) && ( this.IsDigit(text[i + 3]) ) ) && ( this.IsDigit(text[i + 4]) ) ) && ( this.IsDigit(text[i + 5]) ) ) && ( this.IsDigit(text[i + 6]) ) ) && ( this.IsDigit(text[i + 7]) ) ) ) )) {
                                                try {
                                                    long eciValue = long.Parse(text.Substring(i + 2, 6));
                                                    values.Add(1002);
                                                    this.eciValues.Add((values.Count - 1), eciValue);
                                                    i += 7;
                                                    continue;
                                                }
                                                catch {
                                                    throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                                                }

                                            }

                                            throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                                        }

                                        values.AddRange(BarcodeHelpers.ToIntArray(this.textEncoding.GetBytes(text.Substring(i, 1))));
                                    }

                                }

                            }

                        }

                    }
                    else {
                        values.AddRange(BarcodeHelpers.ToIntArray(this.textEncoding.GetBytes(text.Substring(i, 1))));
                    }

                }
                else {
                    values.AddRange(BarcodeHelpers.ToIntArray(this.textEncoding.GetBytes(text.Substring(i, 1))));
                }

            }
        }
        inputValues = values.ToArray();
    }
    /// <summary>
    /// Parsed values: bytes 0..255 plus marker 1001 for FNC1 and marker 1002 for ECI, which
    /// EncodeData treats specially.
    /// </summary>
    private int[] inputValues;

    /// <summary>
    /// Header codewords must be in dataCodewords before EncodeData runs. EncodeData sizes
    /// base256Flags from the existing count, and Base256 randomization uses absolute positions.
    /// Sizing, padding and check codewords come only after all data codewords exist.
    /// </summary>
    private void BuildSymbol() {
        int fileIdHigh = default;
        int[] eccCodewords;
        // AutoDMRE implies that rectangular sizes may be chosen.
        if (this.GetSymbolFormat()== DataMatrixFormat.AutoDMRE) {
            this.AllowRectangular = true;
        }
        this.ParseInput(this.GetContent());
        if (this.inputValues == null) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // A structured append header is 233, then one codeword whose high nibble is index-1 and low
        // nibble is 17-total, followed by the two file ID codewords. For example, index 2 of 3 gives
        // 0001 and 1110, which is 30.
        if (this.structuredAppendTotal > 1) {
            this.dataCodewords.Add(233);
            string indexBits =  this.ToBinary( this.structuredAppendIndex-1, 4, true);
            string totalBits =  this.ToBinary( 17-(this.structuredAppendTotal), 4, true);
            this.dataCodewords.Add(System.Convert.ToInt32((indexBits + totalBits), 2));
            // Each three-digit half must be 1..254; for example, 001002 gives codewords 1 and 2,
            // while 000005 throws DATAMATRIX_INVALID_FILE_ID.
            string fileId = this.structuredAppendId.PadLeft(6, '0');
            int idHigh = int.Parse(fileId.Substring(0, 3));
            int idLow = int.Parse(fileId.Substring(3, 3));
            fileIdHigh = idHigh;
            int fileIdLow = idLow;
            if ((( ( fileIdHigh>=1 ) && ( fileIdHigh<=254 ) ) && ( ( ( fileIdLow>=1 ) && ( fileIdLow<=254 ) ) ))) {
                this.dataCodewords.Add(fileIdHigh);
                this.dataCodewords.Add(fileIdLow);
            }
            else {
                throw new BarcodeException(BarcodeException.DATAMATRIX_INVALID_FILE_ID);
            }

        }
        // When the first parsed value is 236, 237 or 234 and the content also starts with the
        // header string paired with it here, that codeword is written directly and inputStart
        // skips it.
        if (( ( ( ( this.inputValues[0] == 236 ) && ( this.GetContent().StartsWith("[)>" + ((char) (30)) + "06" + ((char) (29))) ) ) || ( ( ( this.inputValues[0] == 237 ) && ( this.GetContent().StartsWith("[)>" + ((char) (30)) + "05" + ((char) (29))) ) ) ) || ( ( ( this.inputValues[0] == 234 ) && ( this.GetContent().StartsWith("[)>" + ((char) (30)) + "12" + ((char) (29))) ) ) ) ))) {
            if ((this.inputValues[0] == 236)) {
                this.dataCodewords.Add(236);
            }
            else {
                if ((this.inputValues[0] == 237)) {
                    this.dataCodewords.Add(237);
                }
                else {
                    this.dataCodewords.Add(234);
                }

            }

            this.inputStart++;
        }

        // A leading FNC1 marker is written here as codeword 232, before EncodeData sees the input.
        if (( ( this.inputValues.Length > this.inputStart ) && ( this.inputValues[this.inputStart] == 1001 ) )) {
            this.dataCodewords.Add(232);
            this.inputStart++;
        }

        this.EncodeData();
        // An empty codeword list is reported as overflow.
        if (this.dataCodewords.Count == 0) {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }

        // Automatic sizes take the smallest fitting row. A fixed size that is too small drops to
        // -1 and is reported as overflow, so a fixed size is never silently enlarged.
        if (( ( this.formatIndex == -1 ) || ( this.formatIndex == -2 ) )) {
            this.formatIndex = this.FindSymbolIndex(this.dataCodewords.Count);
        }
        else {
            if ((this.dataCodewords.Count > DataMatrixBarcode.SymbolTable[this.formatIndex, 7])) {
                this.formatIndex = -1;
            }

        }

        if ((this.formatIndex == -1)) {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }
        // Records the chosen size under FORMAT, using the same +2 mapping as GetSymbolFormat.
        this.GetProperties().Add("FORMAT", (DataMatrixFormat)(this.formatIndex + 2));
        int dataCount = DataMatrixBarcode.SymbolTable[this.formatIndex, 7];
        // Free capacity is filled with 129 first, then with RandomizePad values for each later
        // 1-based position. For example, with capacity 8 and 5 codewords used, 129 goes to
        // position 6 and randomized pads go to positions 7 and 8.
        if ((dataCount > this.dataCodewords.Count)) {
            this.dataCodewords.Add(129);
            if ((dataCount > this.dataCodewords.Count)) {
                for (int position = this.dataCodewords.Count + 1; position <= dataCount; position++) {
                    this.dataCodewords.Add(this.RandomizePad(129, position));
                }

            }

        }

        // Check codewords are computed per block with the field given to InitField by 301, the
        // Data Matrix field polynomial. Block b covers data codewords b, b+blockCount,
        // b+2*blockCount and so on.
        int eccCount = DataMatrixBarcode.SymbolTable[this.formatIndex, 8];
        this.Codewords = new int[dataCount + eccCount];
        int fieldSize = 301;
        if ((eccCount > 0)) {
            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            encoder.InitField(fieldSize);
            // Block count, data size per block and check size per block come from SymbolTable
            // columns 11, 9 and 10.
            int blockCount = DataMatrixBarcode.SymbolTable[this.formatIndex, 11];
            int blockDataSize = DataMatrixBarcode.SymbolTable[this.formatIndex, 9];
            int blockEccSize = DataMatrixBarcode.SymbolTable[this.formatIndex, 10];
            eccCodewords = new int[eccCount];
            for (int block = 0; block < blockCount; block++) {
                // In a size with 10 blocks, blocks 8 and 9 carry 155 data codewords instead of the
                // table value.
                if ((( blockCount == 10 ) && ( block >= 8 ) )) {
                    blockDataSize = 155;
                }

                // The buffer holds the block's data followed by room for its check codewords; the
                // remainder is read starting at index blockData.Length.
                var blockBuffer = new int[blockDataSize + blockEccSize + 1];
                int[] blockData = this.GetInterleavedBlock(block, blockCount);
                System.Array.Copy(blockData, blockBuffer, blockDataSize);
                encoder.BuildGenerator(blockEccSize, 1);
                encoder.ComputeRemainder(ref blockBuffer, blockDataSize);
                int eccPos = blockData.Length;
                int target = block;
                // In a size with 10 blocks, the check codewords of blocks 0..7 go to interleave
                // slots 2..9 and those of blocks 8 and 9 go to slots 0 and 1.
                if ((blockCount == 10)) {
                    if ((block <= 7)) {
                        target = block + 2;
                    }
                    else {
                        target = block - 8;
                    }

                }

                // Check codeword k of a block lands at target + k*blockCount; with 2 blocks, block
                // 1 fills positions 1, 3, 5 and so on.
                for (int  k=target;  k < eccCount;  k += blockCount) {
                    eccCodewords[ k] = blockBuffer[eccPos];
                    eccPos++;
                }}
            // Codewords ends up as all data codewords followed by all interleaved check codewords.
            System.Array.Copy(this.dataCodewords.ToArray(), this.Codewords, this.dataCodewords.Count);
            System.Array.Copy(eccCodewords, 0, this.Codewords, this.dataCodewords.Count, eccCodewords.Length);
        }

        this.mappingRows = DataMatrixBarcode.SymbolTable[this.formatIndex, 5];
        this.mappingColumns = DataMatrixBarcode.SymbolTable[this.formatIndex, 6];
        // placementMatrix is allocated fresh here, so FillPlacementMatrix starts with every cell
        // at 0, meaning unplaced.
        this.placementMatrix = new int[this.mappingRows * this.mappingColumns];
        this.FillPlacementMatrix();
        this.BuildCodewordBits();
        this.ModuleRows = DataMatrixBarcode.SymbolTable[this.formatIndex, 0];
        this.ModuleColumns = DataMatrixBarcode.SymbolTable[this.formatIndex, 1];
        this.moduleMatrix = new int[this.ModuleRows, this.ModuleColumns];
        // Region sizes are widened by 2 to include the pattern lines around each region. They are
        // narrowed back before the mapping copy below.
        int regionRows = DataMatrixBarcode.SymbolTable[this.formatIndex, 2] + 2;
        int regionColumns = DataMatrixBarcode.SymbolTable[this.formatIndex, 3] + 2;
        int regionCount = DataMatrixBarcode.SymbolTable[this.formatIndex, 4];
        for (int  row=0; row < this.ModuleRows; row++) {
            for (int  col=0; col < this.ModuleColumns; col++) {
                // Column 0 and the last row are solid. Row 0 is dark on even columns and the last
                // column is dark on odd rows. Rows that are multiples of the widened region width
                // also get dark even columns.
                if ((( ( ( col % 2 )==0 ) && ( ( row % regionColumns )==0 ) ) || ( ( ( col == (this.ModuleColumns - 1) ) && ( ( row % 2 )!=0 ) ) || ( col==0 ) ))) {
                    this.moduleMatrix[ row,  col] = 1;
                }

                // With several regions, interior lines are added. These are solid even columns at
                // multiples of the widened region width, and a solid row just above each interior
                // multiple of the widened region height. The column left of each region boundary
                // is also dark on odd rows.
                if ((regionCount > 1)) {
                    if ((( ( col % 2 )==0 ) && ( ( col % regionColumns )==0 ) )) {
                        this.moduleMatrix[ row,  col] = 1;
                    }

                    if (( ( ( row > 0 ) && ( row < (this.ModuleRows - 2) ) ) && ( ( row % regionRows )==0 ) )) {
                        this.moduleMatrix[( row - 1),  col] = 1;
                    }

                    if (( ( ( col > 0 ) && ( ( col % regionColumns )==0 ) ) && ( ( row % 2 )!=0 ) )) {
                        this.moduleMatrix[ row, ( col - 1)] = 1;
                    }

                }

                if ((row == (this.ModuleRows - 1))) {
                    this.moduleMatrix[ row,  col] = 1;
                }

            }}
        regionRows = ( regionRows - 2 );
        regionColumns = ( regionColumns - 2 );
        // Mapping cells are copied inside the patterns, starting at module (1,1). After each
        // region's last mapping column or row, the target jumps by 3 instead of 1 to skip the
        // pattern lines. With regions 10 wide, mapping column 9 goes to module column 10 and
        // mapping column 10 to module column 13.
        var targetCol = 1;
        var targetRow = 1;
        for (int mapRow = 0; mapRow < this.mappingRows; mapRow++) {
            for (int mapCol = 0; mapCol < this.mappingColumns; mapCol++) {
                int cell = this.placementMatrix[((mapRow * this.mappingColumns) + mapCol)];
                if ((cell == 0)) {
                    this.moduleMatrix[ targetRow,  targetCol] = 0;
                }
                else {
                    if ((cell == 1)) {
                        this.moduleMatrix[ targetRow,  targetCol] = 1;
                    }
                    else {
                        // A cell whose key has no bit entry leaves the module as the pattern loop
                        // set it.
                        if ((this.codewordBits.ContainsKey(cell))) {
                            if ((this.codewordBits[cell])) {
                                this.moduleMatrix[ targetRow,  targetCol] = 1;
                            }
                            else {
                                this.moduleMatrix[ targetRow,  targetCol] = 0;
                            }

                        }

                    }

                }

                if ((( ( mapCol > 0 ) && ( ( ( mapCol + 1 ) % regionColumns )==0 ) ) )) {
                    targetCol = ( targetCol + 3 );
                }
                else {
                    targetCol = ( targetCol + 1 );
                }

            }

            targetCol = 1;
            if ((( ( mapRow > 0 ) && ( ( ( mapRow + 1 ) % regionRows )==0 ) ) )) {
                targetRow = ( targetRow + 3 );
            }
            else {
                targetRow = ( targetRow + 1 );
            }

        }
    }

    /// <summary>
    /// Returns the first row in table order whose capacity (column 7) is at least count and that is
    /// square unless AllowRectangular is set. Auto scans rows 0..29, AutoDMRE scans rows 30 onward,
    /// and a fixed size scans the whole table. Returns -1 when nothing fits.
    /// </summary>
    private int FindSymbolIndex(int count) {
        int result = -1;
        int end = DataMatrixBarcode.SymbolTable.GetLength(0);
        int i = 0;
        if ((this.formatIndex == -1)) {
            end = 30;
        }
        else {
            if ((this.formatIndex == -2)) {
                i = 30;
            }

        }

        while ((i < end)) {
            if ((( DataMatrixBarcode.SymbolTable[i, 7]>=count ) && ( ( ( this.AllowRectangular ) || ( DataMatrixBarcode.SymbolTable[i, 0]==DataMatrixBarcode.SymbolTable[i, 1] ) ) ) )) {
                result = i;
                break;
            }

            i++;
        }
        return result;
    }

    /// <summary>
    /// Converts inputValues from inputStart into dataCodewords, switching between ASCII (1), C40
    /// (2), Text (3), Base256 (4), X12 (5) and EDIFACT (6) modes. base256Flags runs parallel to
    /// dataCodewords, header codewords included, one flag per codeword, so Base256 runs can be found
    /// and prefixed with a length later.
    /// </summary>
    private void EncodeData() {
        int pos;
        int count = this.inputValues.Length;
        int[] c40Buffer = new int[8], textBuffer = new int[8], x12Buffer = new int[8];
        int[] edifactBuffer = new int[8];
        int nextMode;
        int remaining;
        int c40Count;
        int textCount;
        int x12Count;
        var edifactCount = 0;
        bool latched;
        // Starts with one false flag for each codeword already written, so flag indices match
        // dataCodewords indices.
        System.Collections.Generic.List<bool> base256Flags = new System.Collections.Generic.List<bool>(new bool[this.dataCodewords.Count]);
        pos = this.inputStart;
        c40Count = 0;
        textCount = 0;
        x12Count = 0;
        int[] eciCodewords = null;
        edifactCount = 0;
        // ECI markers are encoded by the ASCII branch, so any parsed ECI overrides the chosen mode
        // with Ascii.
        if ((this.eciValues.Count>0)) {
            this.encodingMode=DataMatrixEncoding.Ascii;
        }

        // A fixed non-ASCII mode writes its latch codeword first: 230 for C40, 239 for Text, 231
        // for Base256, 238 for X12 and 240 for EDIFACT.
        if ((this.encodingMode==DataMatrixEncoding.C40)) {
            this.currentMode = 2;
            this.dataCodewords.Add(230);
            base256Flags.Add(false);
        }
        else {
            if ((this.encodingMode==DataMatrixEncoding.Text)) {
                this.currentMode = 3;
                this.dataCodewords.Add(239);
                base256Flags.Add(false);
            }
            else {
                if ((this.encodingMode==DataMatrixEncoding.Base256)) {
                    this.currentMode = 4;
                    this.dataCodewords.Add(231);
                    base256Flags.Add(false);
                }
                else {
                    if ((this.encodingMode==DataMatrixEncoding.AnsiX12)) {
                        this.currentMode = 5;
                        this.dataCodewords.Add(238);
                        base256Flags.Add(false);
                    }
                    else {
                        if ((this.encodingMode==DataMatrixEncoding.EDIFACT)) {
                            this.currentMode = 6;
                            this.dataCodewords.Add(240);
                            base256Flags.Add(false);
                        }
                        else {
                            this.currentMode = 1;
                        }

                    }

                }

            }

        }

        // nextMode -1 means no switching; only Auto ever asks LookAhead for a new mode.
        if ((this.encodingMode== DataMatrixEncoding.Auto)) {
            nextMode = 1;
        }
        else {
            nextMode = -1;
        }
        bool hasBase256 = false;
        latched = false;
        // The mode blocks are separate ifs in the order ASCII, C40, Text, X12, EDIFACT, Base256. A
        // switch made in one block lets a later block handle the same position in the same pass.
        while ((pos < count)) {
            {
                if ((this.currentMode == 1)) {
                    // An ECI marker becomes 241 plus one to three value codewords from EncodeEci.
                    if ((this.inputValues[pos] == 1002)) {
                        eciCodewords = this.EncodeEci(this.eciValues[pos]);
                        this.dataCodewords.AddRange(eciCodewords);
                        pos++;
                        for (int k = 0; k < eciCodewords.Length; k++) {
                            base256Flags.Add(false);
                        }

                    }
                    else {
                        // Two digits in a row share one codeword, 130 plus their value, so "12"
                        // becomes 142.
                        if (( ( this.IsDigit((byte)this.inputValues[pos]) ) && ( ( ( ( pos + 1 ) < count ) && ( this.IsDigit((byte)this.inputValues[( pos + 1 )]) ) ) ) )) {
                            this.dataCodewords.Add(130 + (((this.inputValues[pos] - 48) * 10) + (this.inputValues[( pos + 1 )] - 48)));
                            pos = ( pos + 2 );
                            base256Flags.Add(false);
                        }
                        else {
                            // For anything other than a digit pair, Auto asks LookAhead. A
                            // non-ASCII answer writes that mode's latch codeword and leaves the
                            // same position for the matching block.
                            if ((this.encodingMode == DataMatrixEncoding.Auto)) {
                                nextMode = this.LookAhead(pos);
                            }

                            if (( ( nextMode>-1 ) && ( nextMode!=1 ) )) {
                                switch (nextMode) {
                                    case 2:
                                        {
                                            this.dataCodewords.Add(230);
                                            base256Flags.Add(false);
                                            break;

                                        }

                                    case 3:
                                        {
                                            this.dataCodewords.Add(239);
                                            base256Flags.Add(false);
                                            break;

                                        }

                                    case 4:
                                        {
                                            this.dataCodewords.Add(231);
                                            base256Flags.Add(false);
                                            break;

                                        }

                                    case 5:
                                        {
                                            this.dataCodewords.Add(238);
                                            base256Flags.Add(false);
                                            break;

                                        }

                                    case 6:
                                        {
                                            this.dataCodewords.Add(240);
                                            base256Flags.Add(false);
                                            break;

                                        }

                                }
                                this.currentMode = nextMode;
                            }
                            else {
                                // In ASCII, FNC1 becomes 232. Bytes above 127 take upper shift 235
                                // followed by value-127, and other bytes become value+1. For
                                // example, 'A' (65) gives 66 and 200 gives 235, 73.
                                if ((this.inputValues[pos] == 1001)) {
                                    this.dataCodewords.Add(232);
                                    base256Flags.Add(false);
                                }
                                else {
                                    if ((this.inputValues[pos] > 127)) {
                                        this.dataCodewords.Add(235);
                                        this.dataCodewords.Add((( this.inputValues[pos]-128 ) + 1));
                                        base256Flags.Add(false);
                                        base256Flags.Add(false);
                                    }
                                    else {
                                        this.dataCodewords.Add((this.inputValues[pos] + 1));
                                        base256Flags.Add(false);
                                    }

                                }

                                pos++;
                            }

                        }

                    }

                }

                // C40 packs three values into two codewords. Only at the start of a triple (count
                // 0) may Auto ask LookAhead, so a different answer writes 254 and returns to ASCII
                // with no values left half-packed.
                if ((this.currentMode == 2)) {
                    if ((( ( ( c40Count == 0 ) && ( this.encodingMode == DataMatrixEncoding.Auto ) ) ) && ( !latched ))) {
                        nextMode = this.LookAhead(pos);
                    }

                    if (( ( nextMode>-1 ) && ( nextMode!=2 ) )) {
                        this.dataCodewords.Add(254);
                        nextMode = 1;
                        this.currentMode = nextMode;
                        base256Flags.Add(false);
                    }
                    else {
                        // A byte above 127 has no C40 value, so it becomes shift 2 (value 1),
                        // upper shift (30) and the values for byte-128. That is up to four values
                        // for one byte, which the eight-slot buffer can hold.
                        int[] c40Values = this.GetC40Values(this.inputValues[pos]);
                        if ((c40Values == null)) {
                            c40Buffer[c40Count] = 1;
                            c40Count++;
                            c40Buffer[c40Count] = 30;
                            c40Count++;
                            c40Values = this.GetC40Values((this.inputValues[pos]-128 ));
                            c40Buffer[c40Count] = c40Values[0];
                            c40Count++;
                        }
                        else {
                            c40Buffer[c40Count] = c40Values[0];
                            c40Count++;
                        }

                        if ((c40Values.Length>1)) {
                            c40Buffer[c40Count] = c40Values[1];
                            c40Count++;
                        }

                        // Each full triple a, b, c becomes 1600a+40b+c+1, split into a high and a
                        // low byte. "ABC" gives 14, 15, 16, so 23017, written as 89 and 233.
                        // Leftover values then shift to the front.
                        while ((c40Count >= 3)) {
                            int value = (((((1600 * c40Buffer[0]) + (40 * c40Buffer[1])) + c40Buffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            c40Buffer[0] = c40Buffer[3];
                            c40Buffer[1] = c40Buffer[4];
                            c40Buffer[2] = c40Buffer[5];
                            c40Buffer[3] = c40Buffer[6];
                            c40Buffer[4] = c40Buffer[7];
                            c40Buffer[5] = 0;
                            c40Buffer[6] = 0;
                            c40Buffer[7] = 0;
                            c40Count = ( c40Count - 3 );
                            latched = false;
                        }

                        if ((( ( pos + 1 )==count ) && ( c40Count >= 3 ) )) {
                            int value = (((((1600 * c40Buffer[0]) + (40 * c40Buffer[1])) + c40Buffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            c40Buffer[0] = c40Buffer[3];
                            c40Buffer[1] = c40Buffer[4];
                            c40Buffer[2] = c40Buffer[5];
                            c40Buffer[3] = c40Buffer[6];
                            c40Buffer[4] = c40Buffer[7];
                            c40Buffer[5] = 0;
                            c40Buffer[6] = 0;
                            c40Buffer[7] = 0;
                            c40Count = ( c40Count - 3 );
                            latched = false;
                        }

                        pos++;
                    }

                }

                // Text follows the C40 logic with GetTextValues. An ECI marker forces a return to
                // ASCII, where EncodeEci can handle it.
                if ((this.currentMode == 3)) {
                    if ((( ( ( textCount == 0 ) && ( this.encodingMode == DataMatrixEncoding.Auto ) ) ) && ( !latched ))) {
                        nextMode = this.LookAhead(pos);
                    }

                    if ((this.inputValues[pos] == 1002)) {
                        nextMode = 1;
                    }

                    if (( ( nextMode>-1 ) && ( nextMode!=3 ) )) {
                        this.dataCodewords.Add(254);
                        nextMode = 1;
                        this.currentMode = nextMode;
                        base256Flags.Add(false);
                    }
                    else {
                        int[] textValues = this.GetTextValues(this.inputValues[pos]);
                        if ((textValues == null)) {
                            textBuffer[textCount] = 1;
                            textCount++;
                            textBuffer[textCount] = 30;
                            textCount++;
                            textValues = this.GetTextValues((this.inputValues[pos]-128 ));
                            textBuffer[textCount] = textValues[0];
                            textCount++;
                        }
                        else {
                            textBuffer[textCount] = textValues[0];
                            textCount++;
                        }

                        if ((textValues.Length>1)) {
                            textBuffer[textCount] = textValues[1];
                            textCount++;
                        }

                        while ((textCount >= 3)) {
                            int value = (((((1600 * textBuffer[0]) + (40 * textBuffer[1])) + textBuffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            textBuffer[0] = textBuffer[3];
                            textBuffer[1] = textBuffer[4];
                            textBuffer[2] = textBuffer[5];
                            textBuffer[3] = textBuffer[6];
                            textBuffer[4] = textBuffer[7];
                            textBuffer[5] = 0;
                            textBuffer[6] = 0;
                            textBuffer[7] = 0;
                            textCount = ( textCount - 3 );
                            latched = false;
                        }

                        if ((( ( pos + 1 )==count ) && ( textCount >= 3 ) )) {
                            int value = (((((1600 * textBuffer[0]) + (40 * textBuffer[1])) + textBuffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            textBuffer[0] = textBuffer[3];
                            textBuffer[1] = textBuffer[4];
                            textBuffer[2] = textBuffer[5];
                            textBuffer[3] = textBuffer[6];
                            textBuffer[4] = textBuffer[7];
                            textBuffer[5] = 0;
                            textBuffer[6] = 0;
                            textBuffer[7] = 0;
                            textCount = ( textCount - 3 );
                            latched = false;
                        }

                        pos++;
                    }

                }

                // X12 maps CR, '*', '>', space, digits and capitals to values 0..39 and packs
                // triples as C40 does. 'A' becomes 14 and '5' becomes 9. LookAhead is asked only
                // at a triple boundary.
                if ((this.currentMode == 5)) {
                    int x12Value = 0;
                    if ((( ( x12Count == 0 ) && ( this.encodingMode == DataMatrixEncoding.Auto ) ) )) {
                        nextMode = this.LookAhead(pos);
                    }

                    if (( ( nextMode>-1 ) && ( nextMode!=5 ) )) {
                        this.dataCodewords.Add(254);
                        nextMode = 1;
                        this.currentMode = nextMode;
                        base256Flags.Add(false);
                    }
                    else {
                        if ((this.inputValues[pos]==13)) {
                            x12Value = 0;
                        }
                        else {
                            if ((this.inputValues[pos]==42)) {
                                x12Value = 1;
                            }
                            else {
                                if ((this.inputValues[pos]==62)) {
                                    x12Value = 2;
                                }
                                else {
                                    if ((this.inputValues[pos]==32)) {
                                        x12Value = 3;
                                    }
                                    else {
                                        if ((( ( this.inputValues[pos]>=48 ) && ( this.inputValues[pos]<=57 ) ) )) {
                                            x12Value = ((this.inputValues[pos]-48) + 4);
                                        }
                                        else {
                                            if ((( ( this.inputValues[pos]>=65 ) && ( this.inputValues[pos]<=90 ) ) )) {
                                                x12Value = ((this.inputValues[pos]-65) + 14);
                                            }

                                        }

                                    }

                                }

                            }

                        }

                        x12Buffer[x12Count] = x12Value;
                        x12Count++;
                        if ((x12Count >= 3)) {
                            int value = (((((1600 * x12Buffer[0]) + (40 * x12Buffer[1])) + x12Buffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            x12Buffer[0] = x12Buffer[3];
                            x12Buffer[1] = x12Buffer[4];
                            x12Buffer[2] = x12Buffer[5];
                            x12Buffer[3] = x12Buffer[6];
                            x12Buffer[4] = x12Buffer[7];
                            x12Buffer[5] = 0;
                            x12Buffer[6] = 0;
                            x12Buffer[7] = 0;
                            x12Count = ( x12Count - 3 );
                            latched = false;
                        }

                        if ((( ( pos + 1 )==count ) && ( x12Count >= 3 ) )) {
                            int value = (((((1600 * x12Buffer[0]) + (40 * x12Buffer[1])) + x12Buffer[2]) + 1));
                            this.dataCodewords.Add((value/256));
                            this.dataCodewords.Add((value%256));
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                            x12Buffer[0] = x12Buffer[3];
                            x12Buffer[1] = x12Buffer[4];
                            x12Buffer[2] = x12Buffer[5];
                            x12Buffer[3] = x12Buffer[6];
                            x12Buffer[4] = x12Buffer[7];
                            x12Buffer[5] = 0;
                            x12Buffer[6] = 0;
                            x12Buffer[7] = 0;
                            x12Count = ( x12Count - 3 );
                            latched = false;
                        }

                        pos++;
                    }

                }

                // EDIFACT packs four 6-bit values into three codewords. LookAhead is consulted
                // only when three values are buffered, so the unlatch value 31 written on a switch
                // completes a group of four.
                if ((this.currentMode == 6)) {
                    int edifactValue = 0;
                    if ((( ( edifactCount==3 ) && ( this.encodingMode == DataMatrixEncoding.Auto ) ) )) {
                        nextMode = this.LookAhead(pos);
                    }

                    if (( ( nextMode>-1 ) && ( nextMode!=6 ) )) {
                        edifactBuffer[edifactCount] = 31;
                        edifactCount++;
                        nextMode = 1;
                        this.currentMode = nextMode;
                    }
                    else {
                        // Values 64..94 keep their low six bits by subtracting 64, and values
                        // 32..63 are used as they are; '@' becomes 0 and '1' stays 49.
                        if (( ( this.inputValues[pos]>=64 ) && ( this.inputValues[pos]<=94 ) )) {
                            edifactValue = (this.inputValues[pos]-64);
                        }
                        else {
                            if (( ( this.inputValues[pos]>=32 ) && ( this.inputValues[pos]<=63 ) )) {
                                edifactValue = this.inputValues[pos];
                            }

                        }

                        edifactBuffer[edifactCount] = edifactValue;
                        edifactCount++;
                        pos++;
                    }

                    // Packing takes 6+2 bits, then 4+4, then 2+6; values 1, 2, 3, 4 give codewords
                    // 4, 32 and 196.
                    if ((edifactCount >= 4)) {
                        this.dataCodewords.Add((byte)(((edifactBuffer[0] << 2) + ((edifactBuffer[1] & 48) >> 4))));
                        this.dataCodewords.Add((byte)(((((edifactBuffer[1] & 15) << 4) + ((edifactBuffer[2] & 60) >> 2)))));
                        this.dataCodewords.Add((byte)(((((edifactBuffer[2] & 3) << 6) + edifactBuffer[3]))));
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        edifactBuffer[0] = edifactBuffer[4];
                        edifactBuffer[1] = edifactBuffer[5];
                        edifactBuffer[2] = edifactBuffer[6];
                        edifactBuffer[3] = edifactBuffer[7];
                        edifactBuffer[4] = 0;
                        edifactBuffer[5] = 0;
                        edifactBuffer[6] = 0;
                        edifactBuffer[7] = 0;
                        edifactCount = ( edifactCount - 4 );
                        latched = false;
                    }

                    if ((( ( ( pos + 1 )==count ) && ( edifactCount >= 4 ) ) )) {
                        this.dataCodewords.Add((byte)(((edifactBuffer[0] << 2) + ((edifactBuffer[1] & 48) >> 4))));
                        this.dataCodewords.Add((byte)(((((edifactBuffer[1] & 15) << 4) + ((edifactBuffer[2] & 60) >> 2)))));
                        this.dataCodewords.Add((byte)(((((edifactBuffer[2] & 3) << 6) + edifactBuffer[3]))));
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        edifactBuffer[0] = edifactBuffer[4];
                        edifactBuffer[1] = edifactBuffer[5];
                        edifactBuffer[2] = edifactBuffer[6];
                        edifactBuffer[3] = edifactBuffer[7];
                        edifactBuffer[4] = 0;
                        edifactBuffer[5] = 0;
                        edifactBuffer[6] = 0;
                        edifactBuffer[7] = 0;
                        edifactCount = ( edifactCount - 4 );
                        latched = false;
                    }

                }

                // Base256 copies raw bytes and flags them true. In Auto, LookAhead is asked before
                // every byte. Any other answer returns to ASCII without an unlatch codeword,
                // because the run length inserted later marks where the run ends.
                if ((this.currentMode == 4)) {
                    if ((( ( this.encodingMode == DataMatrixEncoding.Auto ) ) && ( !latched ))) {
                        nextMode = this.LookAhead(pos);
                    }

                    if (( ( ( nextMode>-1 ) && ( nextMode==4 ) ) || ( this.encodingMode == DataMatrixEncoding.Base256 ) )) {
                        hasBase256 = true;
                        this.dataCodewords.Add(this.inputValues[pos]);
                        pos++;
                        base256Flags.Add(true);
                    }
                    else {
                        nextMode = 1;
                        this.currentMode = nextMode;
                        latched = false;
                    }

                }

                // Input that would need more than 1558 codewords stops with DATA_OVERFLOW.
                if ((base256Flags.Count>1558)) {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }

            }
        }
        // A length is inserted before the first byte of each flagged run: one codeword for up to
        // 249 bytes, otherwise two (length/250+249, length%250). A 300-byte run therefore gets 250
        // and 50. The inserted entries are flagged too, so the scan moves past them without
        // starting a new run.
        if (hasBase256) {
            int total = base256Flags.Count;
            for (int  i=0; i < total; i++) {
                if (base256Flags[ i]) {
                    if (((((( i == 0 ) || ( ( ( i != 0 ) && ( base256Flags[( i - 1 )] == false ) ) )) && ( base256Flags[ i] == true ) )))) {
                        int runLength;
                        for (runLength = 0; ((((runLength + i)<total) && ( base256Flags[(runLength + i)] == true ))); runLength++) {
                            }
                        if ((runLength <= 249)) {
                            this.dataCodewords.Insert( i, runLength);
                            base256Flags.Insert( i, true);
                            total++;
                        }
                        else {
                            this.dataCodewords.Insert( i, ((runLength/250) + 249));
                            this.dataCodewords.Insert(( i + 1), (runLength%250));
                            base256Flags.Insert( i, true);
                            base256Flags.Insert(( i + 1), true);
                            total = ( total + 2 );
                        }

                    }

                }

            }
            // Every flagged codeword, length included, is then randomized with its 1-based
            // position in dataCodewords. This is why all header codewords had to be written before
            // EncodeData ran.
            for (int  i=0; i < total; i++) {
                if ((base256Flags[ i] == true)) {
                    this.dataCodewords[ i] = this.RandomizeBase256(this.dataCodewords[ i], ( i + 1));
                }

            }
        }

        // remaining counts the values still buffered in the mode the data ended in. The closing
        // steps for C40, Text, X12 and EDIFACT need both this and the free capacity of the symbol
        // that will be chosen.
        remaining = -1;
        if ((this.currentMode == 2)) {
            remaining = c40Count;
        }
        else {
            if ((this.currentMode == 3)) {
                remaining = textCount;
            }
            else {
                if ((this.currentMode == 5)) {
                    remaining = x12Count;
                }
                else {
                    if ((this.currentMode == 6)) {
                        remaining = edifactCount;
                    }

                }

            }

        }

        if (( ( ( ( this.currentMode == 2 ) || ( this.currentMode == 3 ) ) || ( this.currentMode == 5 ) ) || ( this.currentMode == 6 ) )) {
            int capacity = 0;
            int symbolIndex = this.formatIndex;
            // The size is found as BuildSymbol will find it: first for the codewords so far, then,
            // if values remain, for those plus one codeword per buffered value.
            if (( ( symbolIndex == -1 ) || ( symbolIndex == -2 ) )) {
                symbolIndex = this.FindSymbolIndex(this.dataCodewords.Count);
                if ((( symbolIndex > -1 ) && ( remaining>=1 ) )) {
                    symbolIndex = this.FindSymbolIndex(this.dataCodewords.Count + remaining);
                }

            }
            else {
                if ((this.dataCodewords.Count > DataMatrixBarcode.SymbolTable[symbolIndex, 7])) {
                    symbolIndex = this.FindSymbolIndex(this.dataCodewords.Count);
                    if ((( symbolIndex > -1 ) && ( remaining>=1 ) )) {
                        symbolIndex = this.FindSymbolIndex(this.dataCodewords.Count + remaining);
                    }

                }

            }

            if ((symbolIndex == -1)) {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            capacity = DataMatrixBarcode.SymbolTable[symbolIndex, 7];
            int free = (capacity - this.dataCodewords.Count);
            if ((( ( this.currentMode == 2 ) || ( this.currentMode == 3 ) ) )) {
                // C40 and Text: two buffered values are packed with a zero third value, followed
                // by 254 if room is left. One value is written as an ASCII codeword, after a 254
                // when at least two codewords are free and without it when exactly one is.
                // Otherwise a lone 254 closes the mode.
                if ((((( capacity - this.dataCodewords.Count)!=0 ) || ( remaining!=0 )) )) {
                    if ((( ( ( capacity - this.dataCodewords.Count)>=2 ) && ( remaining==2 ) ) )) {
                        int lastValue = default;
                        if ((this.currentMode == 2)) {
                            lastValue = (((((1600 * c40Buffer[0]) + (40 * c40Buffer[1])) + 1)));
                        }
                        else {
                            if ((this.currentMode == 3)) {
                                lastValue = (((((1600 * textBuffer[0]) + (40 * textBuffer[1])) + 1)));
                            }

                        }

                        this.dataCodewords.Add((lastValue/256));
                        this.dataCodewords.Add((lastValue%256));
                        if ((( capacity - this.dataCodewords.Count)>0 )) {
                            this.dataCodewords.Add(254);
                        }

                    }
                    else {
                        if ((( ( ( capacity - this.dataCodewords.Count)>=2 ) && ( remaining==1 ) ) )) {
                            this.dataCodewords.Add(254);
                            this.dataCodewords.Add((this.inputValues[( count - 1 )] + 1));
                        }
                        else {
                            if ((( ( ( capacity - this.dataCodewords.Count)==1 ) && ( remaining==1 ) ) )) {
                                this.dataCodewords.Add((this.inputValues[( count - 1 )] + 1));
                            }
                            else {
                                this.dataCodewords.Add(254);
                            }

                        }

                    }

                }

            }
            else {
                // X12: the buffered values are rewritten as ASCII codewords taken from the last
                // input bytes. They are preceded by 254 only when more codewords are free than
                // values remain.
                if ((this.currentMode == 5)) {
                    if ((free == remaining)) {
                        if ((remaining==1)) {
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                        }

                        if ((remaining==2)) {
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 2 )] + 1)));
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                        }

                    }

                    if ((free > remaining)) {
                        this.dataCodewords.Add(254);
                        if ((remaining==1)) {
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                        }

                        if ((remaining==2)) {
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 2 )] + 1)));
                            this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                        }

                    }

                }
                else {
                    // EDIFACT: with two or fewer free codewords, the last bytes go out as ASCII
                    // values. Otherwise the unlatch value 31 is appended after the buffered values
                    // and packed. No buffered values give 31<<2 = 124; one value v gives (v<<2)+1
                    // and then 240.
                    if ((this.currentMode == 6)) {
                        if ((free <= 2)) {
                            if ((remaining==1)) {
                                this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                            }

                            if ((remaining==2)) {
                                this.dataCodewords.Add((byte)((this.inputValues[( count - 2 )] + 1)));
                                this.dataCodewords.Add((byte)((this.inputValues[( count - 1 )] + 1)));
                            }

                        }
                        else {
                            if ((remaining==0)) {
                                this.dataCodewords.Add(124);
                            }

                            if ((remaining==1)) {
                                this.dataCodewords.Add((byte)((((edifactBuffer[0] << 2) + 1))));
                                this.dataCodewords.Add(240);
                            }

                            if ((remaining==2)) {
                                this.dataCodewords.Add((byte)(((edifactBuffer[0] << 2) + ((edifactBuffer[1] & 48) >> 4))));
                                this.dataCodewords.Add((byte)(((((edifactBuffer[1] & 15) << 4) + 7))));
                                this.dataCodewords.Add(192);
                            }

                            if ((remaining==3)) {
                                this.dataCodewords.Add((byte)(((edifactBuffer[0] << 2) + ((edifactBuffer[1] & 48) >> 4))));
                                this.dataCodewords.Add((byte)(((((edifactBuffer[1] & 15) << 4) + ((edifactBuffer[2] & 60) >> 2)))));
                                this.dataCodewords.Add((byte)(((((edifactBuffer[2] & 3) << 6) + 31))));
                            }

                        }

                    }

                }

            }

        }

    }

    /// <summary>
    /// Pad randomization adds (149*position mod 253)+1 and subtracts 254 when the sum exceeds 254.
    /// At position 5 the offset is 240, so 129 becomes 369-254 = 115.
    /// </summary>
    private int RandomizePad(int value, int position) {
        int pseudoRandom = (((149*position) % 253) + 1);
        int result = (value + pseudoRandom);
        if ((result <= 254)) {
            return result;
        }
        else {
            return (result - 254);
        }

    }

    /// <summary>
    /// Base256 randomization adds (149*position mod 255)+1 and subtracts 256 above 255. At position
    /// 1 the offset is 150, so 10 becomes 160 and 200 becomes 94.
    /// </summary>
    private int RandomizeBase256(int value, int position) {
        int pseudoRandom = (((149*position) % 255) + 1);
        int result = (value + pseudoRandom);
        if ((result <= 255)) {
            return result;
        }
        else {
            return (result - 256);
        }

    }

    /// <summary>
    /// Only the first character is tested; null and empty strings count as non-digits.
    /// </summary>
    private bool IsDigit(string value) {
        if ((( ( value == null ) || ( value.Length==0 ) ) )) {
            return false;
        }

        return this.IsDigit(value[0]);
    }

    private bool IsDigit(char value) {
        return this.IsDigit((byte)(value));
    }

    /// <summary>
    /// True for bytes 48..57, the ASCII digits. Callers cast chars and ints to byte first, which
    /// keeps only the low eight bits.
    /// </summary>
    private bool IsDigit(byte value) {
        if ((value >= 48)) {
            return value <= 57;
        }

        return false;
    }

    /// <summary>
    /// The X12 set is CR, space, '*', '&gt;', digits and capital letters; LookAhead and
    /// IsX12Terminated use it.
    /// </summary>
    private bool IsX12Value(int value) {
        if ((( ( ( value==13 ) || ( value==32 ) ) || ( value==42 ) ) || ( value==62 ) )) {
            return true;
        }
        else {
            if ((( ( value>=48 ) && ( value<=57 ) ) || ( ( value>=65 ) && ( value<=90 ) ) )) {
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// With pad, the binary text is left-filled with zeros to width, so (5, 4, true) gives 0101.
    /// Longer results are never cut.
    /// </summary>
    private string ToBinary(int value, int width, bool pad) {
        if ((pad)) {
            return System.Convert.ToString(value, 2).PadLeft(width, '0');
        }

        return System.Convert.ToString(value, 2);
    }

    /// <summary>
    /// ECI codewords are 241 followed by one value codeword up to 126, two up to 16382 and three
    /// beyond. 26 gives 241, 27; 1000 gives 241, 131, 112; 20000 gives 241, 192, 15, 62.
    /// </summary>
    private int[] EncodeEci(long value) {
        if ((( ( value>=0 ) && ( value<=126 ) ) )) {
            return new int[]{241, ((int)(((value + 1)))), };
        }
        else {
            if ((( ( value>=127 ) && ( value<=16382 ) ) )) {
                return new int[]{241, ((int)((((value-127)/254) + 128)))
                      , ((int)(((((value-127)%254) + 1)))), };
            }
            else {
                return new int[]{241, ((int)((((value-16383)/64516) + 192)))
                      , ((int)(((((((value-16383)/254)%254) + 1)))))
                      , ((int)(((((((value-16383)%254) + 1)))))), };
            }

        }

    }

    /// <summary>
    /// Wraps positions outside the mapping grid as the Data Matrix placement rules do. A negative
    /// row moves to the bottom and shifts the column by 4-((rows+4)%8). A negative column moves to
    /// the right edge and shifts the row by 4-((columns+4)%8). A row past the bottom wraps to the
    /// top.
    /// </summary>
    private void PlaceBit(int row, int col, int codeword, int bit) {
        if ((row < 0)) {
            row = (row + this.mappingRows);
            col = (col + (4 - (( ( this.mappingRows + 4 ) % 8 ))));
        }

        if ((col < 0)) {
            col = (col + this.mappingColumns);
            row = (row + (4 - (( ( this.mappingColumns + 4 ) % 8 ))));
        }

        if ((row >= this.mappingRows)) {
            row = (row - this.mappingRows);
        }

        this.placementMatrix[(( row * this.mappingColumns ) + col)] = ( ( codeword * 10 ) + bit );
    }

    /// <summary>
    /// Places one codeword's eight bits in the standard shape whose lower-right cell is (row, col):
    /// two bits in row-2, three in row-1 and three in row, with bit 8, the least significant, at
    /// the anchor.
    /// </summary>
    private void PlaceUtah(int row, int col, int codeword) {
        this.PlaceBit((row - 2), (col - 2), codeword, 1);
        this.PlaceBit((row - 2), (col - 1), codeword, 2);
        this.PlaceBit((row - 1), (col - 2), codeword, 3);
        this.PlaceBit((row - 1), (col - 1), codeword, 4);
        this.PlaceBit((row - 1), col, codeword, 5);
        this.PlaceBit(row, (col - 2), codeword, 6);
        this.PlaceBit(row, (col - 1), codeword, 7);
        this.PlaceBit(row, col, codeword, 8);
    }

    /// <summary>
    /// Corner shape used when the scan reaches row mappingRows at column 0: three bits along the
    /// bottom-left edge and five at the top-right corner.
    /// </summary>
    private void PlaceCornerA(int codeword) {
        this.PlaceBit((this.mappingRows - 1), 0, codeword, 1);
        this.PlaceBit((this.mappingRows - 1), 1, codeword, 2);
        this.PlaceBit((this.mappingRows - 1), 2, codeword, 3);
        this.PlaceBit(0, (this.mappingColumns - 2), codeword, 4);
        this.PlaceBit(0, (this.mappingColumns - 1), codeword, 5);
        this.PlaceBit(1, (this.mappingColumns - 1), codeword, 6);
        this.PlaceBit(2, (this.mappingColumns - 1), codeword, 7);
        this.PlaceBit(3, (this.mappingColumns - 1), codeword, 8);
    }

    /// <summary>
    /// Used at row mappingRows-2, column 0 when the column count is not a multiple of 4: three bits
    /// down the left edge, four along the top row and one just below the top-right cell.
    /// </summary>
    private void PlaceCornerB(int codeword) {
        this.PlaceBit((this.mappingRows - 3), 0, codeword, 1);
        this.PlaceBit((this.mappingRows - 2), 0, codeword, 2);
        this.PlaceBit((this.mappingRows - 1), 0, codeword, 3);
        this.PlaceBit(0, (this.mappingColumns - 4), codeword, 4);
        this.PlaceBit(0, (this.mappingColumns - 3), codeword, 5);
        this.PlaceBit(0, (this.mappingColumns - 2), codeword, 6);
        this.PlaceBit(0, (this.mappingColumns - 1), codeword, 7);
        this.PlaceBit(1, (this.mappingColumns - 1), codeword, 8);
    }

    /// <summary>
    /// Used at row mappingRows-2, column 0 when columns mod 8 is 4, which excludes shape B: three
    /// bits down the left edge and the same five top-right cells as shape A.
    /// </summary>
    private void PlaceCornerC(int codeword) {
        this.PlaceBit((this.mappingRows - 3), 0, codeword, 1);
        this.PlaceBit((this.mappingRows - 2), 0, codeword, 2);
        this.PlaceBit((this.mappingRows - 1), 0, codeword, 3);
        this.PlaceBit(0, (this.mappingColumns - 2), codeword, 4);
        this.PlaceBit(0, (this.mappingColumns - 1), codeword, 5);
        this.PlaceBit(1, (this.mappingColumns - 1), codeword, 6);
        this.PlaceBit(2, (this.mappingColumns - 1), codeword, 7);
        this.PlaceBit(3, (this.mappingColumns - 1), codeword, 8);
    }

    /// <summary>
    /// Used at row mappingRows+4, column 2 when the column count is a multiple of 8: the
    /// bottom-left and bottom-right cells, then a block two rows high and three columns wide at the
    /// top right.
    /// </summary>
    private void PlaceCornerD(int codeword) {
        this.PlaceBit((this.mappingRows - 1), 0, codeword, 1);
        this.PlaceBit((this.mappingRows - 1), (this.mappingColumns - 1), codeword, 2);
        this.PlaceBit(0, (this.mappingColumns - 3), codeword, 3);
        this.PlaceBit(0, (this.mappingColumns - 2), codeword, 4);
        this.PlaceBit(0, (this.mappingColumns - 1), codeword, 5);
        this.PlaceBit(1, (this.mappingColumns - 3), codeword, 6);
        this.PlaceBit(1, (this.mappingColumns - 2), codeword, 7);
        this.PlaceBit(1, (this.mappingColumns - 1), codeword, 8);
    }

    /// <summary>
    /// Numbers codewords from 1 as they are placed, starting at (4,0) and sweeping alternate
    /// diagonals up-right and down-left, skipping anchors that are already filled. Corner shapes
    /// are inserted when the start point hits their trigger positions. The loop ends once row and
    /// column have both passed the grid.
    /// </summary>
    private void FillPlacementMatrix() {
        int row, col;
        int codeword = 1;
        row = 4;
        col = 0;
        do {
            {
                if ((( row==this.mappingRows ) && ( col==0 ) )) {
                    this.PlaceCornerA(codeword++);
                }

                if ((( ( ( row==(this.mappingRows - 2) ) && ( col==0 ) ) ) && ( ( ( this.mappingColumns % 4 )!=0 ) ) )) {
                    this.PlaceCornerB(codeword++);
                }

                if ((( ( ( row==(this.mappingRows - 2) ) && ( col==0 ) ) ) && ( ( ( this.mappingColumns % 8 )==4 ) ) )) {
                    this.PlaceCornerC((codeword++ ));
                }

                if ((( ( ( row==(this.mappingRows + 4) ) && ( col==2 ) ) ) && ( ( ( this.mappingColumns % 8 )==0 ) ) )) {
                    this.PlaceCornerD((codeword++ ));
                }

                // Upward sweep: each step moves two rows up and two columns right, placing a
                // codeword wherever the anchor is inside the grid and unused.
                do {
                    {
                        if ((( ( ( ( row < this.mappingRows ) && ( col>=0 ) ) ) && ( this.placementMatrix[(( row * this.mappingColumns ) + col)]==0 ) ) )) {
                            this.PlaceUtah(row, col, (codeword++ ));
                        }

                        row = (row - 2);
                        col = (col + 2);
                    }
                }
                while ((( ( row >= 0 ) && ( col < this.mappingColumns ) ) ));
                // Start of the downward sweep: one row lower and three columns to the right.
                row++;
                col = ( col + 3 );
                do {
                    {
                        if ((( ( ( ( row>=0 ) && ( col < this.mappingColumns ) ) ) && ( this.placementMatrix[(( row * this.mappingColumns ) + col)]==0 ) ) )) {
                            this.PlaceUtah(row, col, (codeword++ ));
                        }

                        row = (row + 2);
                        col = (col - 2);
                    }
                }
                while ((( ( row < this.mappingRows ) && ( col>=0 ) ) ));
                // Start of the next upward sweep: three rows lower and one column to the right.
                row = ( row + 3 );
                col++;
            }
        }
        while ((( row < this.mappingRows ) || ( col < this.mappingColumns ) ));
        // If the bottom-right cell received no bit, the leftover 2 by 2 corner gets a fixed
        // pattern in which the bottom-right cell and the cell diagonally above-left of it are
        // dark.
        if (this.placementMatrix[( (this.mappingRows * this.mappingColumns) - 1)]==0) {
            this.placementMatrix[( (this.mappingRows * this.mappingColumns) - 1)] = this.placementMatrix[(((this.mappingRows * this.mappingColumns) - this.mappingColumns) - 2)] = 1;
        }

    }

    /// <summary>
    /// Expands every codeword into eight entries keyed (index+1)*10 + bit position, bit 1 being the
    /// most significant. Codeword 1 with value 129 gives key 11 true, keys 12..17 false and key 18
    /// true.
    /// </summary>
    private void BuildCodewordBits() {
        {
            int i, j;
            int length = this.Codewords.Length;
            for (i = 0; i < length; i++) {
                int key;
                string bits =  this.ToBinary(this.Codewords[i], 8, true);
                for (j = 0; j < 8; j++) {
                    key = (( (i + 1) * 10 ) + (j + 1));
                    this.codewordBits.Add(key, bits[j]=='1');
                }

            }

        }
    }

    /// <summary>
    /// Collects every step-th data codeword beginning at start; with 3 blocks, block 1 gets indices
    /// 1, 4, 7 and so on.
    /// </summary>
    private int[] GetInterleavedBlock(int start, int step) {
        System.Collections.Generic.List<int> block = new System.Collections.Generic.List<int>();
        for (int i = start; i < this.dataCodewords.Count; i += step) {
            block.Add(this.dataCodewords[i]);
        }

        return block.ToArray();
    }

    /// <summary>
    /// Returns one value for the basic set: space 3, digits 4..13 and capitals 14..39. Other
    /// characters get two values. Shift 1 (value 0) covers controls 0..31; shift 2 (value 1) covers
    /// punctuation and FNC1 (27). Shift 3 (value 2) covers '`', lowercase and 123..127. Anything
    /// above 127 returns null, which callers handle with the upper shift.
    /// </summary>
    private int[] GetC40Values(int value) {
        int[] result = new int[1];
        if ((value == 1001)) {
            result = new int[2];
            result[0] = 1;
            result[1] = 27;
        }
        else {
            if ((( ( value>=48 ) && ( value<=57 ) ) )) {
                result[0] = (4 + (value-48));
            }
            else {
                if ((( ( value>=0 ) && ( value<=31 ) ) )) {
                    result = new int[2];
                    result[0] = 0;
                    result[1] = value;
                }
                else {
                    if ((( ( value>=33 ) && ( value<=47 ) ) )) {
                        result = new int[2];
                        result[0] = 1;
                        result[1] = (value - 33);
                    }
                    else {
                        if ((( ( value>=58 ) && ( value<=64 ) ) )) {
                            result = new int[2];
                            result[0] = 1;
                            result[1] = (15 + (value-58));
                        }
                        else {
                            if ((( ( value>=91 ) && ( value<=95 ) ) )) {
                                result = new int[2];
                                result[0] = 1;
                                result[1] = (22 + (value-91));
                            }
                            else {
                                if ((value == 96)) {
                                    result = new int[2];
                                    result[0] = 2;
                                    result[1] = 0;
                                }
                                else {
                                    if ((value == 32)) {
                                        result[0] = 3;
                                    }
                                    else {
                                        if ((( ( value>=65 ) && ( value<=90 ) ) )) {
                                            result[0] = (14 + (value-65));
                                        }
                                        else {
                                            if ((( ( value>=97 ) && ( value<=122 ) ) )) {
                                                result = new int[2];
                                                result[0] = 2;
                                                result[1] = (1 + (value-97));
                                            }
                                            else {
                                                if ((( ( value>=123 ) && ( value<=127 ) ) )) {
                                                    result = new int[2];
                                                    result[0] = 2;
                                                    result[1] = (27 + (value-123));
                                                }
                                                else {
                                                    result = null;
                                                }

                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }

        }
        return result;
    }

    /// <summary>
    /// Same table as GetC40Values with the cases swapped: lowercase letters are in the basic set as
    /// 14..39, and capitals move to shift 3 as 1..26.
    /// </summary>
    private int[] GetTextValues(int value) {
        int[] result = new int[1];
        if ((value == 1001)) {
            result = new int[2];
            result[0] = 1;
            result[1] = 27;
        }
        else {
            if ((( ( value>=48 ) && ( value<=57 ) ) )) {
                result[0] = (4 + (value - 48));
            }
            else {
                if ((( ( value>=0 ) && ( value<=31 ) ) )) {
                    result = new int[2];
                    result[0] = 0;
                    result[1] = value;
                }
                else {
                    if ((( ( value>=33 ) && ( value<=47 ) ) )) {
                        result = new int[2];
                        result[0] = 1;
                        result[1] = (value - 33);
                    }
                    else {
                        if ((( ( value>=58 ) && ( value<=64 ) ) )) {
                            result = new int[2];
                            result[0] = 1;
                            result[1] = (15 + (value-58));
                        }
                        else {
                            if ((( ( value>=91 ) && ( value<=95 ) ) )) {
                                result = new int[2];
                                result[0] = 1;
                                result[1] = (22 + (value-91));
                            }
                            else {
                                if ((value == 96)) {
                                    result = new int[2];
                                    result[0] = 2;
                                    result[1] = 0;
                                }
                                else {
                                    if ((value == 32)) {
                                        result[0] = 3;
                                    }
                                    else {
                                        if ((( ( value>=97 ) && ( value<=122 ) ) )) {
                                            result[0] = (14 + (value-97));
                                        }
                                        else {
                                            if ((( ( value>=65 ) && ( value<=90 ) ) )) {
                                                result = new int[2];
                                                result[0] = 2;
                                                result[1] = (1 + (value-65));
                                            }
                                            else {
                                                if ((( ( value>=123 ) && ( value<=127 ) ) )) {
                                                    result = new int[2];
                                                    result[0] = 2;
                                                    result[1] = (27 + (value-123));
                                                }
                                                else {
                                                    result = null;
                                                }

                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }

        }
        return result;
    }

    /// <summary>
    /// Estimates how many codewords each mode would need from start onward and returns the mode to
    /// use, 1..6. The current mode starts at cost 0, the others at 1 for a latch, and Base256 a
    /// quarter more. Outside ASCII, every other mode adds 1 for the unlatch, so ASCII starts at 1.
    /// </summary>
    private int LookAhead(int start) {
        int mode = 0;
        // Tolerance used in every cost comparison below.
        float epsilon = (1f/24f);
        float x12Cost, c40Cost, edifactCost, textCost, asciiCost, base256Cost;
        if ((this.currentMode == 1)) {
            asciiCost = 0f;
            c40Cost = 1f;
            textCost = 1f;
            x12Cost = 1f;
            edifactCost = 1f;
            base256Cost = 1.25f;
        }
        else {
            asciiCost = 1f;
            c40Cost = 2f;
            textCost = 2f;
            x12Cost = 2f;
            edifactCost = 2f;
            base256Cost = 2.25f;
        }

        switch (this.currentMode) {
            case 2:
                {
                    c40Cost = 0f;
                    break;

                }

            case 3:
                {
                    textCost = 0f;
                    break;

                }

            case 5:
                {
                    x12Cost = 0f;
                    break;

                }

            case 6:
                {
                    edifactCost = 0f;
                    break;

                }

            case 4:
                {
                    base256Cost = 0f;
                    break;

                }

        }
        int pos = start;
        float minCost;
        int count = this.inputValues.Length;
        do {
            {
                // At the end of the data, costs are rounded up to whole codewords and the cheapest
                // wins. C40 is the default, and each mode tested after it must be cheaper by more
                // than epsilon; ASCII wins ties. The comparisons after this branch run in the same
                // pass and can still override the result.
                if ((pos == count)) {
                    asciiCost = (float) System.Math.Ceiling(asciiCost);
                    base256Cost = (float) System.Math.Ceiling(base256Cost);
                    edifactCost = (float) System.Math.Ceiling(edifactCost);
                    textCost = (float) System.Math.Ceiling(textCost);
                    x12Cost = (float) System.Math.Ceiling(x12Cost);
                    c40Cost = (float) System.Math.Ceiling(c40Cost);
                    minCost = c40Cost;
                    mode = 2;
                    if (( x12Cost<( minCost - epsilon ) )) {
                        minCost = x12Cost;
                        mode = 5;
                    }

                    if (( textCost<( minCost - epsilon ) )) {
                        minCost = textCost;
                        mode = 3;
                    }

                    if (( edifactCost<( minCost - epsilon ) )) {
                        minCost = edifactCost;
                        mode = 6;
                    }

                    if (( base256Cost<( minCost - epsilon ) )) {
                        minCost = base256Cost;
                        mode = 4;
                    }

                    if (( asciiCost<=( minCost + epsilon ) )) {
                        mode = 1;
                    }

                }
                else {
                    // ASCII costs half a codeword per digit, for digit pairs, one per other byte
                    // and two above 127. The ceiling stops a lone digit from sharing a codeword
                    // with a non-digit. For "1A" the cost goes 0.5, then ceil to 1 plus 1 = 2.
                    if ((this.IsDigit((byte)this.inputValues[pos]))) {
                        asciiCost = ( asciiCost + 0.5f );
                    }
                    else {
                        if ((this.inputValues[pos]>127)) {
                            asciiCost = ( ( (float) System.Math.Ceiling(asciiCost) ) + 2f );
                        }
                        else {
                            asciiCost = ( ( (float) System.Math.Ceiling(asciiCost) ) + 1f );
                        }

                    }

                    // C40 and Text cost two thirds of a codeword for a basic-set value, four
                    // thirds for a shifted one and eight thirds for a byte above 127.
                    if ((( ( (( this.inputValues[pos]==32 ) || ( this.IsDigit((byte)this.inputValues[pos]) ) )) || ( ( ( this.inputValues[pos]>=65 ) && ( this.inputValues[pos]<=90 ) ) ) ))) {
                        c40Cost = ( c40Cost + (2f/3f) );
                    }
                    else {
                        if ((this.inputValues[pos]>127)) {
                            c40Cost = ( c40Cost + (2f + (2f/3f)) );
                        }
                        else {
                            c40Cost = ( c40Cost + (1f + (1f/3f)) );
                        }

                    }

                    if ((( ( (( this.inputValues[pos]==32 ) || ( this.IsDigit((byte)this.inputValues[pos]) ) )) || ( ( ( this.inputValues[pos]>=97 ) && ( this.inputValues[pos]<=122 ) ) ) ))) {
                        textCost = ( textCost + (2f/3f) );
                    }
                    else {
                        if ((this.inputValues[pos]>127)) {
                            textCost = ( textCost + (2f + (2f/3f)) );
                        }
                        else {
                            textCost = ( textCost + (1f + (1f/3f)) );
                        }

                    }

                    // X12 costs two thirds for an X12 value; anything else costs 10/3, or 13/3
                    // above 127.
                    if ((this.IsX12Value(this.inputValues[pos]))) {
                        x12Cost = ( x12Cost + (2f/3f) );
                    }
                    else {
                        if ((this.inputValues[pos]>127)) {
                            x12Cost = ( x12Cost + (4f + (1f/3f)) );
                        }
                        else {
                            x12Cost = ( x12Cost + (3f + (1f/3f)) );
                        }

                    }

                    // EDIFACT costs three quarters for values 32..94 and 13 or 17 otherwise; an
                    // FNC1 marker adds a further 13.
                    if ((( ( this.inputValues[pos]>=32 ) && ( this.inputValues[pos]<=94 ) ) )) {
                        edifactCost = ( edifactCost + 0.75f );
                    }
                    else {
                        if ((this.inputValues[pos]>127)) {
                            edifactCost = ( edifactCost + 17f );
                        }
                        else {
                            edifactCost = ( edifactCost + 13f );
                        }

                    }

                    if ((this.inputValues[pos]==1001)) {
                        edifactCost = ( edifactCost + 13f );
                    }

                    // Base256 costs one per byte and four per marker.
                    if ((( this.inputValues[pos]==1001 ) || ( this.inputValues[pos]==1002 ) )) {
                        base256Cost = ( base256Cost + 4f );
                    }
                    else {
                        base256Cost = ( base256Cost + 1f );
                    }

                }

                // Once more than three values past start have been read, a mode cheaper than every
                // other by at least one codeword, beyond epsilon, is chosen. Later tests override
                // earlier ones. Base256 only needs to beat ASCII by one, and ASCII, tested last,
                // wins whenever it is at least one codeword cheaper than all others.
                if ((pos > ( start + 3 ) )) {
                    if ((( ( ( ( ( c40Cost + 1f ) < ( asciiCost - epsilon ) ) && ( ( c40Cost + 1f ) < ( base256Cost - epsilon ) ) ) && ( ( c40Cost + 1f ) < ( edifactCost - epsilon ) ) ) && ( ( c40Cost + 1f ) < ( textCost - epsilon ) ) ) )) {
                        // Between C40 and X12, C40 wins when clearly cheaper; on a tie within
                        // epsilon, IsX12Terminated decides.
                        if ((c40Cost < ( x12Cost - epsilon ))) {
                            mode = 2;
                        }

                        if ((( c40Cost >= ( x12Cost - epsilon ) ) && ( c40Cost <= ( x12Cost + epsilon ) ) )) {
                            if ((this.IsX12Terminated(pos))) {
                                mode = 5;
                            }
                            else {
                                mode = 2;
                            }

                        }

                    }

                    if ((( ( ( ( x12Cost + 1f ) < ( asciiCost - epsilon ) ) && ( ( x12Cost + 1f ) < ( base256Cost - epsilon ) ) ) && ( ( x12Cost + 1f ) < ( edifactCost - epsilon ) ) ) && ( ( x12Cost + 1f ) < ( textCost - epsilon ) ) ) && ( ( x12Cost + 1f ) < ( c40Cost - epsilon ) )) {
                        mode = 5;
                    }

                    if ((( ( ( ( textCost + 1f ) < ( asciiCost - epsilon ) ) && ( ( textCost + 1f ) < ( base256Cost - epsilon ) ) ) && ( ( textCost + 1f ) < ( edifactCost - epsilon ) ) ) && ( ( textCost + 1f ) < ( x12Cost - epsilon ) ) ) && ( ( textCost + 1f ) < ( c40Cost - epsilon ) )) {
                        mode = 3;
                    }

                    if ((( ( ( ( edifactCost + 1f ) < ( asciiCost - epsilon ) ) && ( ( edifactCost + 1f ) < ( base256Cost - epsilon ) ) ) && ( ( edifactCost + 1f ) < ( textCost - epsilon ) ) ) && ( ( edifactCost + 1f ) < ( x12Cost - epsilon ) ) ) && ( ( edifactCost + 1f ) < ( c40Cost - epsilon ) )) {
                        mode = 6;
                    }

                    if ((( ( base256Cost + 1f ) <= ( asciiCost + epsilon ) ) || ( ( ( ( base256Cost + 1f ) < ( edifactCost - epsilon ) ) && ( ( base256Cost + 1f ) < ( textCost - epsilon ) ) ) && ( ( ( base256Cost + 1f ) < ( x12Cost - epsilon ) ) && ( ( base256Cost + 1f ) < ( c40Cost - epsilon ) ) ) ) )) {
                        mode = 4;
                    }

                    if ((( asciiCost + 1f ) <= ( base256Cost + epsilon ))) {
                        if ((( asciiCost + 1f ) <= ( edifactCost + epsilon ))) {
                            if ((( asciiCost + 1f ) <= ( textCost + epsilon ))) {
                                if ((( asciiCost + 1f ) <= ( x12Cost + epsilon ))) {
                                    if ((( asciiCost + 1f ) <= ( c40Cost + epsilon ))) {
                                        mode = 1;
                                    }

                                }

                            }

                        }

                    }

                }

                pos++;
            }
        }
        while ((mode == 0));
        return mode;
    }

    /// <summary>
    /// True when, scanning from start, a CR, '*' or '&gt;' appears before the first value outside
    /// the X12 set. Index 0 stands for not found, so if every remaining value is X12 the result is
    /// false.
    /// </summary>
    private bool IsX12Terminated(int start) {
        int i;
        int firstNonX12 = 0;
        int firstTerminator = 0;
        bool result = false;
        int count = this.inputValues.Length;
        for (i = start; i < count; i++) {
            if ((( ( firstNonX12 == 0 ) && ( this.IsX12Value(this.inputValues[i]) == false ) ) )) {
                firstNonX12 = i;
            }

            if ((firstTerminator == 0)) {
                if ((( ( ( this.inputValues[i]==13 ) || ( this.inputValues[i]==42 ) ) || ( this.inputValues[i]==62 ) ) )) {
                    firstTerminator = i;
                }

            }

        }

        if ((( ( ( firstNonX12 != 0 ) && ( firstTerminator != 0 ) ) && ( firstTerminator < firstNonX12 ) ) )) {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Splits a six-character ID into two three-digit numbers that must each be 1..254. "001254"
    /// passes and "000123" fails. Null, short or non-numeric text fails through the caught
    /// exception.
    /// </summary>
    static internal bool ValidateStructuredAppendId(string id) {
        bool result = default;
        try {
            int idHigh = int.Parse(id.Substring(0, 3));
            int idLow = int.Parse(id.Substring(3, 3));
            bool valid;
            {
                if ((( ( idHigh>=1 ) && ( idHigh<=254 ) ) && ( ( idLow>=1 ) && ( idLow<=254 ) ))) {
                    valid = true;
                }
                else {
                    valid = false;
                }
                result = valid;
            }
        }
        catch {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Always true; content checks happen in ResetShapes and ParseInput instead.
    /// </summary>
    public override bool IsDataValid() {
        return true;
    }

}

#pragma warning restore 108, 162, 219, 414, 649
