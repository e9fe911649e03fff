/*
 * Builds a Data Matrix symbol from the barcode text and turns its dark modules into layout boxes.
 * InitializeLayout validates the text and calls BuildModules, which runs EncodeSymbol.
 * EncodeSymbol has ParseInput turn characters and tilde escapes into values, and EncodeData
 * compress them into data codewords while switching among the ASCII, C40, Text, X12, EDIFACT and
 * Base256 modes. It then picks a size from SymbolSizes, pads the data, adds Reed-Solomon
 * codewords, maps every codeword bit to a cell and draws the fixed patterns around the data
 * regions. The steps share their working state through instance fields such as dataCodewords,
 * dataStartIndex, eciValues, currentMode and formatIndex, so each step depends on the ones before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.SDK.Printing;

internal class DataMatrixBarcode : BarcodeSymbology2 {
    /// <summary>
    /// Requested encodation mode. Auto lets LookAhead choose as the data goes by, and any other
    /// value latches once at the start. EncodeData overwrites this field with Ascii when the input
    /// holds an ECI escape.
    /// </summary>
    private DataMatrixEncoding encoding;
    /// <summary>
    /// When true, ParseInput treats '~' as the start of an escape sequence. When false, every
    /// character, '~' included, is encoded as text bytes.
    /// </summary>
    private bool extendedMode;
    /// <summary>
    /// Final codeword stream: the padded data codewords followed by the interleaved error
    /// correction codewords. Its length is the capacity plus the error count of the chosen
    /// SymbolSizes row.
    /// </summary>
    internal int[] codewords;
    /// <summary>
    /// Size of the data area with every finder and alignment line removed, taken from SymbolSizes
    /// columns 5 and 6. BuildPlacement and PlaceModule work in these dimensions.
    /// </summary>
    private int mappingColumns;
    private int mappingRows;
    /// <summary>
    /// Full symbol size in modules, patterns included, taken from SymbolSizes columns 0 and 1.
    /// </summary>
    private int symbolColumns;
    private int symbolRows;
    /// <summary>
    /// Row-major grid of mappingRows by mappingColumns cells. Each cell holds 10 * codeword + bit
    /// (codewords counted from 1, bits 1 to 8), or 1 for a fixed dark module, or 0 when nothing was
    /// placed there.
    /// </summary>
    private int[] placement;
    /// <summary>
    /// Final module grid indexed [row, column]. Any nonzero cell is a dark module that BuildModules
    /// draws.
    /// </summary>
    private int[,] modules;
    /// <summary>
    /// Parsed input: byte values 0 to 255 plus the markers 1001 for FNC1 and 1002 for an ECI
    /// escape. The markers lie outside the byte range, so they cannot clash with data bytes.
    /// </summary>
    private int[] inputValues;
    /// <summary>
    /// Index of the first input value that EncodeData encodes. EncodeSymbol moves it past a leading
    /// header value and past a leading FNC1 marker, because it has already turned those into
    /// codewords.
    /// </summary>
    private int dataStartIndex;
    /// <summary>
    /// Vertical drawing position. BuildModules places rows relative to its starting value and moves
    /// it down one module size per symbol row.
    /// </summary>
    private double currentY;
    /// <summary>
    /// X position of the last dark module drawn in row-major order.
    /// </summary>
    private double lastModuleX;
    /// <summary>
    /// Edge length of one square module in layout units.
    /// </summary>
    private double moduleSize;
    /// <summary>
    /// When true, FindSymbolSize may return non-square rows. EncodeSymbol sets it for AutoDMRE, and
    /// nothing in this class clears it again.
    /// </summary>
    public bool allowRectangular;
    /// <summary>
    /// Mode EncodeData is currently in: 1 ASCII, 2 C40, 3 Text, 4 Base256, 5 X12, 6 EDIFACT.
    /// LookAhead scores every other mode against this one.
    /// </summary>
    private int currentMode = 1;
    /// <summary>
    /// ECI numbers keyed by the index of their 1002 marker in inputValues. EncodeData uses the key
    /// to fetch the number when it reaches the marker.
    /// </summary>
    private Dictionary<int, long> eciValues = new Dictionary<int, long>();
    /// <summary>
    /// -1 means Auto and -2 means AutoDMRE. Any other value is a row index into SymbolSizes.
    /// EncodeSymbol replaces an auto value with the row it chooses.
    /// </summary>
    private int formatIndex = -1;
    /// <summary>
    /// Structured append settings. EncodeSymbol writes the header only when macroColumn is greater
    /// than 1. ParseInput accepts the '~3', '~5' and '~6' escapes only while macroColumn is at most
    /// 1.
    /// </summary>
    private int macroRow = -1;
    private int macroColumn = -1;
    /// <summary>
    /// Source of the file identifier. EncodeSymbol left-pads it with zeros to six characters and
    /// splits it into two three-digit numbers.
    /// </summary>
    private string macroFileId = ResourceStrings2.GetString(1460780062);
    /// <summary>
    /// Data codewords built so far, including any structured append or header codewords added
    /// before EncodeData runs.
    /// </summary>
    private List<int> dataCodewords = new List<int>();
    /// <summary>
    /// Bit value for each placement key 10 * (codeword index + 1) + (bit + 1). BuildCodewordBits
    /// fills it.
    /// </summary>
    private Dictionary<int, bool> codewordBits = new Dictionary<int, bool>();
    /// <summary>
    /// Encoding that turns each input character into bytes. SetTextEncodingName replaces it, while
    /// textEncodingName keeps the name exactly as it was given.
    /// </summary>
    private Encoding textEncoding = Encoding.GetEncoding(ResourceStrings2.GetString(1460770994));
    private string textEncodingName = ResourceStrings2.GetString(1460770994);

    /// <summary>
    /// Sets the default module edge to 1/48 of a layout unit and starts drawing at x 0.
    /// </summary>
    public DataMatrixBarcode() {
        moduleSize = 0.020833333333333332;
        lastModuleX = 0d;
    }

    /// <summary>
    /// One row per symbol size, 42 rows in all. Columns: 0 and 1 are symbol rows and columns; 2 and
    /// 3 are data rows and columns of one region; 4 is the region count; 5 and 6 are mapping rows
    /// and columns; 7 is data capacity; 8 is total error codewords; 9 and 10 are data and error
    /// codewords per block; 11 is the block count; 12 is 0 for rows 0 to 29 and 1 for rows 30 to
    /// 41. Capacities never fall within either range, which lets FindSymbolSize take the first fit
    /// as the smallest.
    /// </summary>
    private static readonly short[,] SymbolSizes = new short[,] {{10, 10, 8, 8, 1, 8, 8, 3, 5, 3, 5, 1, 0}, {12, 12, 10, 10, 1, 10, 10, 5, 7, 5, 7, 1, 0}, {8, 18, 6, 16, 1, 6, 16, 5, 7, 5, 7, 1, 0}, {14, 14, 12, 12, 1, 12, 12, 8, 10, 8, 10, 1, 0}, {8, 32, 6, 14, 2, 6, 28, 10, 11, 10, 11, 1, 0}, {16, 16, 14, 14, 1, 14, 14, 12, 12, 12, 12, 1, 0}, {12, 26, 10, 24, 1, 10, 24, 16, 14, 16, 14, 1, 0}, {18, 18, 16, 16, 1, 16, 16, 18, 14, 18, 14, 1, 0}, {20, 20, 18, 18, 1, 18, 18, 22, 18, 22, 18, 1, 0}, {12, 36, 10, 16, 2, 10, 32, 22, 18, 22, 18, 1, 0}, {22, 22, 20, 20, 1, 20, 20, 30, 20, 30, 20, 1, 0}, {16, 36, 14, 16, 2, 14, 32, 32, 24, 32, 24, 1, 0}, {24, 24, 22, 22, 1, 22, 22, 36, 24, 36, 24, 1, 0}, {26, 26, 24, 24, 1, 24, 24, 44, 28, 44, 28, 1, 0}, {16, 48, 14, 22, 2, 14, 44, 49, 28, 49, 28, 1, 0}, {32, 32, 14, 14, 4, 28, 28, 62, 36, 62, 36, 1, 0}, {36, 36, 16, 16, 4, 32, 32, 86, 42, 86, 42, 1, 0}, {40, 40, 18, 18, 4, 36, 36, 114, 48, 114, 48, 1, 0}, {44, 44, 20, 20, 4, 40, 40, 144, 56, 144, 56, 1, 0}, {48, 48, 22, 22, 4, 44, 44, 174, 68, 174, 68, 1, 0}, {52, 52, 24, 24, 4, 48, 48, 204, 84, 102, 42, 2, 0}, {64, 64, 14, 14, 16, 56, 56, 280, 112, 140, 56, 2, 0}, {72, 72, 16, 16, 16, 64, 64, 368, 144, 92, 36, 4, 0}, {80, 80, 18, 18, 16, 72, 72, 456, 192, 114, 48, 4, 0}, {88, 88, 20, 20, 16, 80, 80, 576, 224, 144, 56, 4, 0}, {96, 96, 22, 22, 16, 88, 88, 696, 272, 174, 68, 4, 0}, {104, 104, 24, 24, 16, 96, 96, 816, 336, 136, 56, 6, 0}, {120, 120, 18, 18, 36, 108, 108, 1050, 408, 175, 68, 6, 0}, {132, 132, 20, 20, 36, 120, 120, 1304, 496, 163, 62, 8, 0}, {144, 144, 22, 22, 36, 132, 132, 1558, 620, 156, 62, 10, 0}, {8, 48, 6, 22, 2, 6, 44, 18, 15, 18, 15, 1, 1}, {8, 64, 6, 14, 4, 6, 56, 24, 18, 24, 18, 1, 1}, {12, 64, 10, 14, 4, 10, 56, 43, 27, 43, 27, 1, 1}, {24, 32, 22, 14, 2, 22, 28, 49, 28, 49, 28, 1, 1}, {26, 32, 24, 14, 2, 24, 28, 52, 32, 52, 32, 1, 1}, {24, 36, 22, 16, 2, 22, 32, 55, 33, 55, 33, 1, 1}, {16, 64, 14, 14, 4, 14, 56, 62, 36, 62, 36, 1, 1}, {26, 40, 24, 18, 2, 24, 36, 70, 38, 70, 38, 1, 1}, {24, 48, 22, 22, 2, 22, 44, 80, 41, 80, 41, 1, 1}, {26, 48, 24, 22, 2, 24, 44, 90, 42, 90, 42, 1, 1}, {24, 64, 22, 14, 4, 22, 56, 108, 46, 108, 46, 1, 1}, {26, 64, 24, 14, 4, 24, 56, 118, 50, 118, 50, 1, 1}}
        ;

    /// <summary>
    /// Pattern the raw barcode text must match before any encoding. InitializeLayout tests it.
    /// </summary>
    private static string ValidationPattern = ResourceStrings2.GetString(1460764982);

    public override bool SupportsChecksum() {
        return true;
    }

    public double GetModuleSize() {
        return moduleSize;
    }

    public void SetModuleSize(double size) {
        moduleSize = size;
    }

    /// <summary>
    /// Reverses SetFormat: the two sentinels map back to Auto and AutoDMRE, and a row index maps to
    /// the enum value two above it. Once EncodeSymbol has run with an auto format, this returns the
    /// chosen size, because formatIndex now holds that row.
    /// </summary>
    public DataMatrixFormat GetFormat() {
        if (formatIndex == -1) {
            return DataMatrixFormat.Auto;
        }
        if (formatIndex == -2) {
            return DataMatrixFormat.AutoDMRE;
        }
        return (DataMatrixFormat)(formatIndex + 2);
    }

    /// <summary>
    /// A fixed format is stored as its enum value minus two, which becomes a row of SymbolSizes.
    /// The fixed enum members therefore line up with the table rows in order.
    /// </summary>
    public void SetFormat(DataMatrixFormat format) {
        if (format == DataMatrixFormat.Auto) {
            formatIndex = -1;
            return;
        }
        if (format == DataMatrixFormat.AutoDMRE) {
            formatIndex = -2;
            return;
        }
        formatIndex = (int)format - 2;
    }

    public DataMatrixEncoding GetEncoding() {
        return encoding;
    }

    public void SetEncoding(DataMatrixEncoding value) {
        encoding = value;
    }

    public bool GetExtendedMode() {
        return extendedMode;
    }

    public void SetExtendedMode(bool value) {
        extendedMode = value;
    }

    public int GetMacroRow() {
        return macroRow;
    }

    public void SetMacroRow(int value) {
        macroRow = value;
    }

    public int GetMacroColumn() {
        return macroColumn;
    }

    public void SetMacroColumn(int value) {
        macroColumn = value;
    }

    public string GetMacroFileId() {
        return macroFileId;
    }

    public void SetMacroFileId(string value) {
        macroFileId = value;
    }

    public string GetTextEncodingName() {
        return textEncodingName;
    }

    /// <summary>
    /// Tries the name as an encoding name first, then as a numeric code page, and then falls back
    /// to the default encoding. textEncodingName keeps the given string even when the fallback is
    /// used.
    /// </summary>
    public void SetTextEncodingName(string name) {
        textEncodingName = name;
        try {
            textEncoding = Encoding.GetEncoding(name);
        } catch {
            try {
                textEncoding = Encoding.GetEncoding(int.Parse(name));
            } catch {
                textEncoding = Encoding.GetEncoding(ResourceStrings2.GetString(1460770994));
            }
        }
    }

    /// <summary>
    /// Rejects null or empty data with error 10000 and text that fails ValidationPattern with
    /// 11000. Only after the base layout has been set up are the modules encoded and added.
    /// </summary>
    internal override void InitializeLayout() {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), ValidationPattern))
            throw new BarcodeException(11000);

        base.InitializeLayout();

        BuildModules();
    }

    /// <summary>
    /// Encodes the symbol, then adds one box per dark module, row by row. With no trailing space,
    /// each module goes to AddSpacerElement at its grid position. Otherwise each box is stretched
    /// upward and/or widened to the right by the trailing space on the sides whose neighbour is
    /// light. Each dark module records its x in lastModuleX. The bottom row is solid, so
    /// lastModuleX ends at the last column.
    /// </summary>
    protected virtual void BuildModules() {
        EncodeSymbol();
        double left = 0d;
        // top captures currentY once, so every row is placed from the same start. currentY itself
        // moves down row by row and ends one symbol height below its starting value.
        double top = currentY;
        int row;
        int column;
        if (GetTrailingSpace() == 0d) {
            for (row = 0; row < symbolRows; row++) {
                for (column = 0; column < symbolColumns; column++) {
                    if (modules[row, column] != 0) {
                        AddSpacerElement(left + moduleSize * column, top + moduleSize * row, moduleSize);
                        lastModuleX = left + moduleSize * column;
                    }
                }
                currentY += moduleSize;
            }
            return;
        }
        // Because top is shifted down by the trailing space, a box that is not stretched upward
        // starts that much lower. A box stretched upward subtracts the trailing space again, so it
        // starts at the unshifted row top.
        top += GetTrailingSpace();
        int above = 0;
        int right = 0;
        int aboveRight = 0;
        for (row = 0; row < symbolRows; row++) {
            for (column = 0; column < symbolColumns; column++) {
                if (modules[row, column] != 0) {
                    // Neighbours outside the grid count as light. The top row therefore always
                    // stretches upward and the rightmost column always widens.
                    if (row > 0) {
                        above = modules[row - 1, column];
                    }
                    else {
                        above = 0;
                    }
                    if (column < symbolColumns - 1) {
                        right = modules[row, column + 1];
                    }
                    else {
                        right = 0;
                    }
                    if (row > 0 && column < symbolColumns - 1) {
                        aboveRight = modules[row - 1, column + 1];
                    }
                    else {
                        aboveRight = 0;
                    }
                    // Above and right both light: the box is stretched up and widened right.
                    if (above == 0 && right == 0) {
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column, top + moduleSize * row - GetTrailingSpace(), moduleSize + GetTrailingSpace(), moduleSize + GetTrailingSpace()));
                    }
                    else if (above == 0 && right != 0) {
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column, top + moduleSize * row - GetTrailingSpace(), moduleSize, moduleSize + GetTrailingSpace()));
                    }
                    else if (above != 0 && right == 0) {
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column, top + moduleSize * row, moduleSize + GetTrailingSpace(), moduleSize));
                    }
                    else if (aboveRight == 0) {
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column, top + moduleSize * row, moduleSize + GetTrailingSpace(), moduleSize));
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column + moduleSize + GetTrailingSpace(), top + moduleSize * row - GetTrailingSpace(), Math.Abs(GetTrailingSpace()), moduleSize + GetTrailingSpace()));
                    }
                    else {
                        layout.GetBars().Add(new BoundingBox(left + moduleSize * column, top + moduleSize * row, moduleSize, moduleSize));
                    }
                    lastModuleX = left + moduleSize * column;
                }
            }
            currentY += moduleSize;
        }
    }

    /// <summary>
    /// Converts the text into inputValues. Outside extended mode, and for any character that starts
    /// no recognised escape, each UTF-16 character is encoded on its own with textEncoding. One
    /// character can therefore add several values. A '~' that is the last character is encoded as
    /// itself.
    /// </summary>
    private void ParseInput(string data) {
        if (string.IsNullOrEmpty(data)) {
            throw new BarcodeException(10000);
        }
        List<int> values = new List<int>();
        for (int length = data.Length, i = 0; i < length; i++) {
            if (extendedMode && data[i] == '~' && i + 1 < length) {
                // '~1' becomes marker 1001. EncodeData writes it as FNC1 codeword 232 in ASCII, or
                // as shift value 27 in C40 and Text.
                if (data[i + 1] == '1') {
                    values.Add(1001);
                    i++;
                }
                else if (data[i + 1] == 'd') {
                    // '~d' needs exactly three digits. byte.Parse rejects anything above 255, so
                    // '~d065' gives 65 and '~d300' raises error 14002.
                    if (i + 4 < length && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4])) {
                        try {
                            values.Add(byte.Parse(data.Substring(i + 2, 3)));
                            i += 4;
                            continue;
                        }
                        catch {
                            throw new BarcodeException(14002, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14002]);
                        }
                    }
                    throw new BarcodeException(14002, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14002]);
                }
                else if (data[i + 1] == 'h') {
                    // '~h' reads the next two characters as hexadecimal, so '~h41' gives 65.
                    // Convert.ToInt32 throws on a non-hex digit, and any failure in this block
                    // surfaces as error 14003. So does an escape with fewer than two characters
                    // after it.
                    if (i + 3 < length) {
                        try {
                            int value = Convert.ToInt32(data.Substring(i + 2, 2), 16);
                            if (value > 255) {
                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14003]);
                            }
                            values.Add(value);
                            i += 3;
                            continue;
                        }
                        catch {
                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14003]);
                        }
                    }
                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14003]);
                }
                else if (data[i + 1] == '3') {
                    // '~3', '~5' and '~6' are accepted only as the very first value and only
                    // without a structured append header. They become 234, 236 and 237, which
                    // EncodeSymbol then moves into the header codewords. In any other position
                    // they raise 14004 or 14005.
                    if (values.Count == 0 && macroColumn <= 1) {
                        values.Add(234);
                        i++;
                    }
                    else {
                        throw new BarcodeException(14004, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14004]);
                    }
                }
                else if (data[i + 1] == '5' || data[i + 1] == '6') {
                    if (values.Count == 0 && macroColumn <= 1) {
                        values.Add(data[i + 1] == '5' ? 236 : 237);
                        i++;
                    }
                    else {
                        throw new BarcodeException(14005, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14005]);
                    }
                }
                else if (data[i + 1] == '~') {
                    // '~~' yields a single literal '~', value 126.
                    values.Add((byte)data[i + 1]);
                    i++;
                }
                else if (data[i + 1] == '7') {
                    // '~7' needs six digits, which gives ECI numbers 000000 to 999999. The value
                    // list gets marker 1002, and eciValues maps that marker's index to the number,
                    // so '~7000026' stores 26. Any failure here is reported as error 14001.
                    if (i + 7 < length && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4]) && IsDigit(data[i + 5]) && IsDigit(data[i + 6]) && IsDigit(data[i + 7])) {
                        try {
                            long eci = long.Parse(data.Substring(i + 2, 6));
                            values.Add(1002);
                            eciValues.Add(values.Count - 1, eci);
                            i += 7;
                        }
                        catch {
                            throw new BarcodeException(14001, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14001]);
                        }
                    }
                    else {
                        throw new BarcodeException(14001, BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + BarcodeException.Errors[14001]);
                    }
                }
                else {
                    // Unknown escape letter: only the '~' is encoded here, and the following
                    // character is handled on the next pass as ordinary text.
                    values.AddRange(BarcodeMath.ToIntArray(textEncoding.GetBytes(data.Substring(i, 1))));
                }
            }
            else {
                values.AddRange(BarcodeMath.ToIntArray(textEncoding.GetBytes(data.Substring(i, 1))));
            }
        }
        inputValues = values.ToArray();
    }

    /// <summary>
    /// Runs the whole encoding in a fixed order: parse, header codewords, EncodeData, size choice,
    /// padding, error correction, bit placement, and finally the module grid with its patterns. It
    /// throws BarcodeException when the data is empty, will not fit the chosen or any size, or
    /// carries a macro file id out of range.
    /// </summary>
    private void EncodeSymbol() {
        if (GetFormat() == DataMatrixFormat.AutoDMRE) {
            allowRectangular = true;
        }
        ParseInput(GetBarcodeData());

        if (inputValues == null)
            throw new BarcodeException(10000);

        // Structured append header: codeword 233, then one byte with macroRow - 1 in the high four
        // bits and 17 - macroColumn in the low four bits. macroRow 1 and macroColumn 3 give 0000
        // and 1110, which is 14. Each part fits four bits only for macroRow 1 to 16 and
        // macroColumn 2 to 16.
        if (macroColumn > 1) {
            dataCodewords.Add(233);
            string rowBits = ToBinary(macroRow - 1, 4, true);
            string columnBits = ToBinary(17 - macroColumn, 4, true);
            dataCodewords.Add(Convert.ToInt32(rowBits + columnBits, 2));
            // The file id is left-padded to six digits and split into two three-digit numbers,
            // each of which must be 1 to 254. '1002' becomes '001002' and gives codewords 1 and 2.
            // Any other outcome raises 20000.
            string fileId = macroFileId.PadLeft(6, '0');
            int fileIdHigh = int.Parse(fileId.Substring(0, 3));
            int fileIdLow = int.Parse(fileId.Substring(3, 3));
            if (fileIdHigh >= 1 && fileIdHigh <= 254 && fileIdLow >= 1 && fileIdLow <= 254) {
                dataCodewords.Add(fileIdHigh);
                dataCodewords.Add(fileIdLow);
            }
            else {
                throw new BarcodeException(20000);
            }
        }

        // A leading 234, 236 or 237 from ParseInput is copied straight into the codewords when the
        // raw text also starts with the matching stored prefix. dataStartIndex then moves past
        // that value so EncodeData does not encode it again.
        if (inputValues[0] == 236 && GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460780003))
            || (inputValues[0] == 237 && GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460780008))
            || inputValues[0] == 234 && GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460780017))))
        {
            if (inputValues[0] == 236) {
                dataCodewords.Add(236);
            } else if (inputValues[0] == 237) {
                dataCodewords.Add(237);
            } else {
                dataCodewords.Add(234);
            }

            dataStartIndex++;
        }
        // FNC1 as the first value after any header becomes codeword 232 and is skipped by
        // EncodeData. dataStartIndex points at that value, which is position 1 after a header and
        // position 0 otherwise.
        if (inputValues.Length > dataStartIndex && inputValues[dataStartIndex] == 1001) {
            dataCodewords.Add(232);
            dataStartIndex++;
        }
        EncodeData();
        // If EncodeData added nothing, error 15000 is raised, the same code used when the data
        // will not fit.
        if (dataCodewords.Count == 0) {
            throw new BarcodeException(15000);
        }
        // Auto formats take the smallest row that fits. A fixed format that is too small becomes
        // -1 and fails just below with 15000; it does not grow.
        if (formatIndex == -1 || formatIndex == -2) {
            formatIndex = FindSymbolSize(dataCodewords.Count);
        }
        else if (dataCodewords.Count > SymbolSizes[formatIndex, 7]) {
            formatIndex = -1;
        }
        if (formatIndex == -1) {
            throw new BarcodeException(15000);
        }
        // Records the chosen format as an attribute under a stored key, using the same offset of
        // two as GetFormat.
        GetAttributes().Add(ResourceStrings2.GetString(1460779974), (DataMatrixFormat)(formatIndex + 2));
        int dataCapacity = SymbolSizes[formatIndex, 7];
        // Unused capacity gets pad codeword 129 first, then 129 randomized by each 1-based
        // position. With capacity 8 and 5 data codewords, position 6 gets 129. Position 7 gets 129
        // + (149*7 % 253 + 1) = 161. Position 8 gets 129 + 181 = 310, which is over 254, so 56.
        if (dataCapacity > dataCodewords.Count) {
            dataCodewords.Add(129);
            if (dataCapacity > dataCodewords.Count) {
                for (int position = dataCodewords.Count + 1; position <= dataCapacity; position++) {
                    dataCodewords.Add(Randomize253(129, position));
                }
            }
        }
        int errorCount = SymbolSizes[formatIndex, 8];
        codewords = new int[dataCapacity + errorCount];
        // 301 is 0x12D, the field polynomial x^8+x^5+x^3+x^2+1 used for Data Matrix Reed-Solomon
        // codes.
        int primitive = 301;
        if (errorCount > 0) {
            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            encoder.InitializeTables(primitive);
            int blockCount = SymbolSizes[formatIndex, 11];
            int blockDataSize = SymbolSizes[formatIndex, 9];
            int blockErrorSize = SymbolSizes[formatIndex, 10];
            int[] errorCodewords = new int[errorCount];
            // Data codewords are dealt out round-robin, so block b takes indexes b, b +
            // blockCount, b + 2*blockCount and so on. Parity is computed per block and written
            // back into errorCodewords at the same stride.
            for (int block = 0; block < blockCount; block++) {
                // The 144x144 row has 10 blocks but 1558 data codewords. Blocks 0 to 7 carry 156
                // and blocks 8 and 9 carry 155, since 8*156 + 2*155 = 1558.
                if (blockCount == 10 && block >= 8) {
                    blockDataSize = 155;
                }
                // One slot larger than data plus parity. ComputeParity fills this buffer through
                // the ref parameter, and the parity is read from index blockData.Length onward.
                int[] blockBuffer = new int[blockDataSize + blockErrorSize + 1];
                int[] blockData = GetInterleavedBlock(block, blockCount);
                Array.Copy(blockData, blockBuffer, blockDataSize);
                encoder.BuildGenerator(blockErrorSize, 1);
                encoder.ComputeParity(ref blockBuffer, blockDataSize);
                int source = blockData.Length;
                int start = block;
                // For 144x144, the parity of blocks 0 to 7 starts two slots later and blocks 8 and
                // 9 take the first two slots. Block 8's parity therefore lands at errorCodewords
                // 0, 10, 20 and so on.
                if (blockCount == 10) {
                    if (block <= 7) {
                        start = block + 2;
                    }
                    else {
                        start = block - 8;
                    }
                }
                int target = start;
                while (target < errorCount) {
                    errorCodewords[target] = blockBuffer[source];
                    source++;
                    target += blockCount;
                }
            }
            // Final stream: all data codewords, then the interleaved parity.
            Array.Copy(dataCodewords.ToArray(), codewords, dataCodewords.Count);
            Array.Copy(errorCodewords, 0, codewords, dataCodewords.Count, errorCodewords.Length);
        }
        // BuildPlacement only assigns keys to cells, and BuildCodewordBits reads the finished
        // codewords. Both must run before the grid copy below.
        mappingRows = SymbolSizes[formatIndex, 5];
        mappingColumns = SymbolSizes[formatIndex, 6];
        placement = new int[mappingRows * mappingColumns];
        BuildPlacement();
        BuildCodewordBits();
        symbolRows = SymbolSizes[formatIndex, 0];
        symbolColumns = SymbolSizes[formatIndex, 1];
        modules = new int[symbolRows, symbolColumns];
        // Region steps here include the two pattern lines around each region. In 32x32 the step is
        // 16: 14 data modules plus 2.
        int regionRows = SymbolSizes[formatIndex, 2] + 2;
        int regionColumns = SymbolSizes[formatIndex, 3] + 2;
        int regionCount = SymbolSizes[formatIndex, 4];
        int row;
        int column;
        // Fixed patterns: the left column and bottom row are solid; row 0 is dark on even columns,
        // and the last column is dark on odd rows. With several regions it also darkens every
        // column at a multiple of the region width, the row just above each multiple of the region
        // height (except near the bottom), and odd rows of the column left of each vertical
        // boundary.
        for (row = 0; row < symbolRows; row++) {
            for (column = 0; column < symbolColumns; column++) {
                if (column % 2 == 0 && row % regionColumns == 0 || (column == symbolColumns - 1 && row % 2 != 0 || column == 0)) {
                    modules[row, column] = 1;
                }
                if (regionCount > 1) {
                    if (column % 2 == 0 && column % regionColumns == 0) {
                        modules[row, column] = 1;
                    }
                    if (row > 0 && row < symbolRows - 2 && row % regionRows == 0) {
                        modules[row - 1, column] = 1;
                    }
                    if (column > 0 && column % regionColumns == 0 && row % 2 != 0) {
                        modules[row, column - 1] = 1;
                    }
                }
                if (row == symbolRows - 1) {
                    modules[row, column] = 1;
                }
            }
        }
        // Back to the data sizes of one region, so the copy loop can skip the two pattern lines
        // between regions.
        regionRows -= 2;
        regionColumns -= 2;
        row = 1;
        column = 1;
        // Copies the placement grid into the symbol starting at (1, 1), past row 0 and the solid
        // left column. After each full region width, the column jumps by 3 instead of 1 to skip
        // the two pattern columns, and rows do the same. In 32x32, mapping column 13 lands on
        // symbol column 14 and mapping column 14 on column 17.
        for (int mappingRow = 0; mappingRow < mappingRows; mappingRow++) {
            for (int mappingColumn = 0; mappingColumn < mappingColumns; mappingColumn++) {
                int cell = placement[mappingRow * mappingColumns + mappingColumn];
                // 0 means no codeword covered the cell, so it is light. 1 is the fixed dark corner
                // set by BuildPlacement. Any other value is a bit key into codewordBits.
                if (cell == 0) {
                    modules[row, column] = 0;
                }
                else if (cell == 1) {
                    modules[row, column] = 1;
                }
                else if (codewordBits.ContainsKey(cell)) {
                    if (codewordBits[cell]) {
                        modules[row, column] = 1;
                    }
                    else {
                        modules[row, column] = 0;
                    }
                }
                if (mappingColumn > 0 && (mappingColumn + 1) % regionColumns == 0) {
                    column += 3;
                }
                else {
                    column++;
                }
            }
            column = 1;
            if (mappingRow > 0 && (mappingRow + 1) % regionRows == 0) {
                row += 3;
            }
            else {
                row++;
            }
        }
    }

    /// <summary>
    /// Returns the first row whose capacity is at least count and that is square unless
    /// allowRectangular is set, or -1 if none fits. Auto searches rows 0 to 29, AutoDMRE searches
    /// rows 30 to 41, and a fixed format searches the whole table. For 20 codewords, Auto skips the
    /// rectangular rows and returns 8 (20x20, capacity 22), while AutoDMRE returns 31 (8x64,
    /// capacity 24).
    /// </summary>
    private int FindSymbolSize(int count) {
        int result = -1;
        int end = SymbolSizes.GetLength(0);
        int index = 0;
        if (formatIndex == -1) {
            end = 30;
        }
        else if (formatIndex == -2) {
            index = 30;
        }
        for (; index < end; index++) {
            if (SymbolSizes[index, 7] >= count) {
                if (allowRectangular || SymbolSizes[index, 0] == SymbolSizes[index, 1]) {
                    result = index;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Turns inputValues from dataStartIndex on into data codewords. Each loop pass runs the ASCII,
    /// C40, Text, X12, EDIFACT and Base256 blocks in that order, so a latch written in one block
    /// lets a later block consume the same value in the same pass. After the loop, each Base256 run
    /// gets its length field and randomization. Values still buffered in a packing mode are then
    /// closed out against the free space of the symbol that would hold the data.
    /// </summary>
    private void EncodeData() {
        int length = inputValues.Length;
        // Buffers of pending mode values, eight slots each. C40, Text and X12 pack three values
        // into two codewords, and EDIFACT packs four into three. At most one shifted byte is added
        // on top of two leftovers, which fits.
        int[] c40Values = new int[8];
        int[] textValues = new int[8];
        int[] x12Values = new int[8];
        int[] edifactValues = new int[8];
        // Parallel to dataCodewords, true for bytes written in Base256 mode. It is pre-filled with
        // false for the codewords already present, so the indexes line up.
        List<bool> base256Flags = new List<bool>();
        for (int existing = 0; existing < dataCodewords.Count; existing++) {
            base256Flags.Add(false);
        }
        int position = dataStartIndex;
        int c40Count = 0;
        int textCount = 0;
        int x12Count = 0;
        int edifactCount = 0;
        int nextMode;
        int remaining;
        int index;
        bool modeLocked;
        bool hasBase256 = false;
        // An ECI escape forces plain ASCII for the whole symbol. Because nextMode then stays -1,
        // no mode switch happens either.
        if (eciValues.Count > 0) {
            encoding = DataMatrixEncoding.Ascii;
        }
        // A fixed non-ASCII encoding latches once at the start with its latch codeword: 230 C40,
        // 239 Text, 231 Base256, 238 X12, 240 EDIFACT.
        if (encoding == DataMatrixEncoding.C40) {
            currentMode = 2;
            dataCodewords.Add(230);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.Text) {
            currentMode = 3;
            dataCodewords.Add(239);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.Base256) {
            currentMode = 4;
            dataCodewords.Add(231);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.AnsiX12) {
            currentMode = 5;
            dataCodewords.Add(238);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.EDIFACT) {
            currentMode = 6;
            dataCodewords.Add(240);
            base256Flags.Add(false);
        }
        else {
            currentMode = 1;
        }
        // nextMode -1 disables LookAhead. Only Auto starts at 1 and lets LookAhead pick later.
        if (encoding == DataMatrixEncoding.Auto) {
            nextMode = 1;
        }
        else {
            nextMode = -1;
        }
        modeLocked = false;
        while (position < length) {
            if (currentMode == 1) {
                // ECI marker: write 241 and the bytes from EncodeEci, with one false flag per
                // codeword.
                if (inputValues[position] == 1002) {
                    int[] eciCodewords = EncodeEci(eciValues[position]);
                    dataCodewords.AddRange(eciCodewords);
                    position++;
                    for (int i = 0; i < eciCodewords.Length; i++) {
                        base256Flags.Add(false);
                    }
                }
                else if (IsDigit((byte)inputValues[position]) && position + 1 < length && IsDigit((byte)inputValues[position + 1])) {
                    dataCodewords.Add(130 + ((inputValues[position] - 48) * 10 + (inputValues[position + 1] - 48)));
                    position += 2;
                    base256Flags.Add(false);
                }
                else {
                    // In Auto, LookAhead runs for every value that is not part of a digit pair. If
                    // it names another mode, its latch is written here without consuming the
                    // value, and that mode's block encodes the value in this same pass.
                    if (encoding == DataMatrixEncoding.Auto) {
                        nextMode = LookAhead(position);
                    }
                    if (nextMode > -1 && nextMode != 1) {
                        switch (nextMode) {
                            case 2:
                                dataCodewords.Add(230);
                                base256Flags.Add(false);
                                break;
                            case 3:
                                dataCodewords.Add(239);
                                base256Flags.Add(false);
                                break;
                            case 4:
                                dataCodewords.Add(231);
                                base256Flags.Add(false);
                                break;
                            case 5:
                                dataCodewords.Add(238);
                                base256Flags.Add(false);
                                break;
                            case 6:
                                dataCodewords.Add(240);
                                base256Flags.Add(false);
                                break;
                        }
                        currentMode = nextMode;
                    }
                    else {
                        // FNC1 is codeword 232. A byte above 127 needs upper shift 235 followed by
                        // value - 127, so 200 gives 235 then 73. Every other value is written as
                        // value + 1, so 'A' (65) gives 66.
                        if (inputValues[position] == 1001) {
                            dataCodewords.Add(232);
                            base256Flags.Add(false);
                        }
                        else if (inputValues[position] > 127) {
                            dataCodewords.Add(235);
                            dataCodewords.Add(inputValues[position] - 128 + 1);
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                        }
                        else {
                            dataCodewords.Add(inputValues[position] + 1);
                            base256Flags.Add(false);
                        }
                        position++;
                    }
                }
            }
            if (currentMode == 2) {
                // LookAhead is consulted only at a triplet boundary, when nothing is buffered. Any
                // other mode ends C40 with unlatch 254 and returns to ASCII, which decides again
                // on the next pass.
                if (c40Count == 0 && encoding == DataMatrixEncoding.Auto && !modeLocked) {
                    nextMode = LookAhead(position);
                }
                if (nextMode > -1 && nextMode != 2) {
                    dataCodewords.Add(254);
                    nextMode = 1;
                    currentMode = nextMode;
                    base256Flags.Add(false);
                }
                else {
                    // A value above 127 has no C40 entry. It becomes shift 2 (value 1), upper
                    // shift 30, then the entry for value - 128, so 193 gives 1, 30, 14.
                    int[] c40Pair = GetC40Values(inputValues[position]);
                    if (c40Pair == null) {
                        c40Values[c40Count] = 1;
                        c40Count++;
                        c40Values[c40Count] = 30;
                        c40Count++;
                        c40Pair = GetC40Values(inputValues[position] - 128);
                        c40Values[c40Count] = c40Pair[0];
                        c40Count++;
                    }
                    else {
                        c40Values[c40Count] = c40Pair[0];
                        c40Count++;
                    }
                    if (c40Pair.Length > 1) {
                        c40Values[c40Count] = c40Pair[1];
                        c40Count++;
                    }
                    // Each three values v1, v2, v3 become 1600*v1 + 40*v2 + v3 + 1, split into a
                    // high and a low byte. 'ABC' = 14, 15, 16 gives 23017, which is codewords 89
                    // and 233. Leftover values move to the front of the buffer.
                    while (c40Count >= 3) {
                        int packed = 1600 * c40Values[0] + 40 * c40Values[1] + c40Values[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        c40Values[0] = c40Values[3];
                        c40Values[1] = c40Values[4];
                        c40Values[2] = c40Values[5];
                        c40Values[3] = c40Values[6];
                        c40Values[4] = c40Values[7];
                        c40Values[5] = 0;
                        c40Values[6] = 0;
                        c40Values[7] = 0;
                        c40Count -= 3;
                        modeLocked = false;
                    }
                    if (position + 1 == length && c40Count >= 3) {
                        int packed = 1600 * c40Values[0] + 40 * c40Values[1] + c40Values[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        c40Values[0] = c40Values[3];
                        c40Values[1] = c40Values[4];
                        c40Values[2] = c40Values[5];
                        c40Values[3] = c40Values[6];
                        c40Values[4] = c40Values[7];
                        c40Values[5] = 0;
                        c40Values[6] = 0;
                        c40Values[7] = 0;
                        c40Count -= 3;
                        modeLocked = false;
                    }
                    position++;
                }
            }
            if (currentMode == 3) {
                if (textCount == 0 && encoding == DataMatrixEncoding.Auto && !modeLocked) {
                    nextMode = LookAhead(position);
                }
                // An ECI marker ends Text mode and returns to ASCII, whose block writes the ECI
                // codewords.
                if (inputValues[position] == 1002) {
                    nextMode = 1;
                }
                if (nextMode > -1 && nextMode != 3) {
                    dataCodewords.Add(254);
                    nextMode = 1;
                    currentMode = nextMode;
                    base256Flags.Add(false);
                }
                else {
                    // Text uses the same shifting and packing as C40. Only the table differs,
                    // because GetTextValues swaps the roles of upper and lower case.
                    int[] textPair = GetTextValues(inputValues[position]);
                    if (textPair == null) {
                        textValues[textCount] = 1;
                        textCount++;
                        textValues[textCount] = 30;
                        textCount++;
                        textPair = GetTextValues(inputValues[position] - 128);
                        textValues[textCount] = textPair[0];
                        textCount++;
                    }
                    else {
                        textValues[textCount] = textPair[0];
                        textCount++;
                    }
                    if (textPair.Length > 1) {
                        textValues[textCount] = textPair[1];
                        textCount++;
                    }
                    while (textCount >= 3) {
                        int packed = 1600 * textValues[0] + 40 * textValues[1] + textValues[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        textValues[0] = textValues[3];
                        textValues[1] = textValues[4];
                        textValues[2] = textValues[5];
                        textValues[3] = textValues[6];
                        textValues[4] = textValues[7];
                        textValues[5] = 0;
                        textValues[6] = 0;
                        textValues[7] = 0;
                        textCount -= 3;
                        modeLocked = false;
                    }
                    if (position + 1 == length && textCount >= 3) {
                        int packed = 1600 * textValues[0] + 40 * textValues[1] + textValues[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        textValues[0] = textValues[3];
                        textValues[1] = textValues[4];
                        textValues[2] = textValues[5];
                        textValues[3] = textValues[6];
                        textValues[4] = textValues[7];
                        textValues[5] = 0;
                        textValues[6] = 0;
                        textValues[7] = 0;
                        textCount -= 3;
                        modeLocked = false;
                    }
                    position++;
                }
            }
            if (currentMode == 5) {
                int x12Value = 0;
                if (x12Count == 0 && encoding == DataMatrixEncoding.Auto && !modeLocked) {
                    nextMode = LookAhead(position);
                }
                if (nextMode > -1 && nextMode != 5) {
                    dataCodewords.Add(254);
                    nextMode = 1;
                    currentMode = nextMode;
                    base256Flags.Add(false);
                }
                else {
                    // X12 values: CR is 0, '*' is 1, '>' is 2, space is 3, digits are 4 to 13 and
                    // A to Z are 14 to 39. Any other value leaves x12Value at 0. Three values pack
                    // exactly as in C40.
                    if (inputValues[position] == 13) {
                        x12Value = 0;
                    }
                    else if (inputValues[position] == 42) {
                        x12Value = 1;
                    }
                    else if (inputValues[position] == 62) {
                        x12Value = 2;
                    }
                    else if (inputValues[position] == 32) {
                        x12Value = 3;
                    }
                    else if (inputValues[position] >= 48 && inputValues[position] <= 57) {
                        x12Value = inputValues[position] - 48 + 4;
                    }
                    else if (inputValues[position] >= 65 && inputValues[position] <= 90) {
                        x12Value = inputValues[position] - 65 + 14;
                    }
                    x12Values[x12Count] = x12Value;
                    x12Count++;
                    if (x12Count >= 3) {
                        int packed = 1600 * x12Values[0] + 40 * x12Values[1] + x12Values[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        x12Values[0] = x12Values[3];
                        x12Values[1] = x12Values[4];
                        x12Values[2] = x12Values[5];
                        x12Values[3] = x12Values[6];
                        x12Values[4] = x12Values[7];
                        x12Values[5] = 0;
                        x12Values[6] = 0;
                        x12Values[7] = 0;
                        x12Count -= 3;
                        modeLocked = false;
                    }
                    if (position + 1 == length && x12Count >= 3) {
                        int packed = 1600 * x12Values[0] + 40 * x12Values[1] + x12Values[2] + 1;
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        base256Flags.Add(false);
                        base256Flags.Add(false);
                        x12Values[0] = x12Values[3];
                        x12Values[1] = x12Values[4];
                        x12Values[2] = x12Values[5];
                        x12Values[3] = x12Values[6];
                        x12Values[4] = x12Values[7];
                        x12Values[5] = 0;
                        x12Values[6] = 0;
                        x12Values[7] = 0;
                        x12Count -= 3;
                        modeLocked = false;
                    }
                    position++;
                }
            }
            if (currentMode == 6) {
                int edifactValue = 0;
                // EDIFACT consults LookAhead when three values are buffered, so the unlatch can
                // take the fourth slot. Value 31 is added and flushed below inside the group of
                // four; no separate 254 is written.
                if (edifactCount == 3 && encoding == DataMatrixEncoding.Auto && !modeLocked) {
                    nextMode = LookAhead(position);
                }
                if (nextMode > -1 && nextMode != 6) {
                    edifactValues[edifactCount] = 31;
                    edifactCount++;
                    nextMode = 1;
                    currentMode = nextMode;
                }
                else {
                    // EDIFACT keeps six bits per value: 64 to 94 map to 0 to 30, and 32 to 63 keep
                    // their value. Anything else becomes 0.
                    if (inputValues[position] >= 64 && inputValues[position] <= 94) {
                        edifactValue = inputValues[position] - 64;
                    }
                    else if (inputValues[position] >= 32 && inputValues[position] <= 63) {
                        edifactValue = inputValues[position];
                    }
                    edifactValues[edifactCount] = edifactValue;
                    edifactCount++;
                    position++;
                }
                // Four six-bit values pack into three bytes. 'ABCD' = 1, 2, 3, 4 gives 4, 32, 196.
                if (edifactCount >= 4) {
                    dataCodewords.Add(((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)) & 255);
                    dataCodewords.Add((((edifactValues[1] & 15) << 4) + ((edifactValues[2] & 60) >> 2)) & 255);
                    dataCodewords.Add((((edifactValues[2] & 3) << 6) + edifactValues[3]) & 255);
                    base256Flags.Add(false);
                    base256Flags.Add(false);
                    base256Flags.Add(false);
                    edifactValues[0] = edifactValues[4];
                    edifactValues[1] = edifactValues[5];
                    edifactValues[2] = edifactValues[6];
                    edifactValues[3] = edifactValues[7];
                    edifactValues[4] = 0;
                    edifactValues[5] = 0;
                    edifactValues[6] = 0;
                    edifactValues[7] = 0;
                    edifactCount -= 4;
                    modeLocked = false;
                }
                if (position + 1 == length && edifactCount >= 4) {
                    dataCodewords.Add(((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)) & 255);
                    dataCodewords.Add((((edifactValues[1] & 15) << 4) + ((edifactValues[2] & 60) >> 2)) & 255);
                    dataCodewords.Add((((edifactValues[2] & 3) << 6) + edifactValues[3]) & 255);
                    base256Flags.Add(false);
                    base256Flags.Add(false);
                    base256Flags.Add(false);
                    edifactValues[0] = edifactValues[4];
                    edifactValues[1] = edifactValues[5];
                    edifactValues[2] = edifactValues[6];
                    edifactValues[3] = edifactValues[7];
                    edifactValues[4] = 0;
                    edifactValues[5] = 0;
                    edifactValues[6] = 0;
                    edifactValues[7] = 0;
                    edifactCount -= 4;
                    modeLocked = false;
                }
            }
            if (currentMode == 4) {
                // In Auto, Base256 consults LookAhead on every value and copies raw bytes while
                // the answer stays Base256; a fixed Base256 encoding always copies. Leaving needs
                // no unlatch codeword, because the length field inserted later bounds the run.
                if (encoding == DataMatrixEncoding.Auto && !modeLocked) {
                    nextMode = LookAhead(position);
                }
                if (nextMode > -1 && nextMode == 4 || encoding == DataMatrixEncoding.Base256) {
                    hasBase256 = true;
                    dataCodewords.Add(inputValues[position]);
                    position++;
                    base256Flags.Add(true);
                }
                else {
                    nextMode = 1;
                    currentMode = nextMode;
                    modeLocked = false;
                }
            }
            // 1558 is the largest data capacity in SymbolSizes, so encoding stops as soon as more
            // entries than that exist.
            if (base256Flags.Count > 1558) {
                throw new BarcodeException(15000);
            }
        }
        // At the first flagged codeword of each run, a length field is inserted and flagged too,
        // so the next index is not taken for a new run start. Runs of up to 249 bytes take one
        // length codeword. Longer runs take runLength / 250 + 249 and runLength % 250, so 300
        // bytes give 250 and 50.
        if (hasBase256) {
            int count = base256Flags.Count;
            for (index = 0; index < count; index++) {
                if (base256Flags[index]) {
                    if (index == 0 || index != 0 && !base256Flags[index - 1]) {
                        int runLength = 0;
                        for (; runLength + index < count && base256Flags[runLength + index]; runLength++) {
                        }
                        if (runLength <= 249) {
                            dataCodewords.Insert(index, runLength);
                            base256Flags.Insert(index, true);
                            count++;
                        }
                        else {
                            dataCodewords.Insert(index, runLength / 250 + 249);
                            dataCodewords.Insert(index + 1, runLength % 250);
                            base256Flags.Insert(index, true);
                            base256Flags.Insert(index + 1, true);
                            count += 2;
                        }
                    }
                }
            }
            // Every flagged codeword, length field included, is randomized with its 1-based
            // position. A 5 at index 2 (position 3) becomes 5 + (149*3 % 255 + 1) = 198.
            for (index = 0; index < count; index++) {
                if (base256Flags[index]) {
                    dataCodewords[index] = Randomize255(dataCodewords[index], index + 1);
                }
            }
        }
        // Values still buffered in the final packing mode, which must be closed against the
        // symbol's free space. -1 means the last mode buffers nothing.
        remaining = -1;
        if (currentMode == 2) {
            remaining = c40Count;
        }
        else if (currentMode == 3) {
            remaining = textCount;
        }
        else if (currentMode == 5) {
            remaining = x12Count;
        }
        else if (currentMode == 6) {
            remaining = edifactCount;
        }

        // Chooses the symbol that would hold the data, counting one extra codeword per buffered
        // value when any remain. A fixed format changes here only when it already overflows, and
        // then the whole table is searched. EncodeSymbol picks the final size again afterwards.
        if (currentMode == 2 || currentMode == 3 || currentMode == 5 || currentMode == 6) {
            int sizeIndex = formatIndex;
            if (sizeIndex == -1 || sizeIndex == -2) {
                sizeIndex = FindSymbolSize(dataCodewords.Count);
                if (sizeIndex > -1 && remaining >= 1) {
                    sizeIndex = FindSymbolSize(dataCodewords.Count + remaining);
                }
            }
            else if (dataCodewords.Count > SymbolSizes[sizeIndex, 7]) {
                sizeIndex = FindSymbolSize(dataCodewords.Count);
                if (sizeIndex > -1 && remaining >= 1) {
                    sizeIndex = FindSymbolSize(dataCodewords.Count + remaining);
                }
            }
            if (sizeIndex == -1) {
                throw new BarcodeException(15000);
            }
            int capacity = SymbolSizes[sizeIndex, 7];
            int free = capacity - dataCodewords.Count;

            // Nothing is added when the symbol is exactly full and nothing is buffered. Two
            // buffered values pack as a triplet with 0 as the third value, followed by 254 only if
            // space remains. One value with two or more free codewords becomes the unlatch plus
            // its ASCII form (value + 1), and with one free codeword just its ASCII form. Any
            // other case writes only the unlatch 254.
            if (currentMode == 2 || currentMode == 3) {
                if (capacity - dataCodewords.Count != 0 || remaining != 0) {
                    if (capacity - dataCodewords.Count >= 2 && remaining == 2) {
                        int packed = 1600 * c40Values[0] + 40 * c40Values[1] + 1;
                        if (currentMode == 3) {
                            packed = 1600 * textValues[0] + 40 * textValues[1] + 1;
                        }
                        dataCodewords.Add(packed / 256);
                        dataCodewords.Add(packed % 256);
                        if (capacity - dataCodewords.Count > 0) {
                            dataCodewords.Add(254);
                        }
                        return;
                    }
                    else if (capacity - dataCodewords.Count >= 2 && remaining == 1) {
                        dataCodewords.Add(254);
                        dataCodewords.Add(inputValues[length - 1] + 1);
                        return;
                    }
                    else if (capacity - dataCodewords.Count == 1 && remaining == 1) {
                        dataCodewords.Add(inputValues[length - 1] + 1);
                        return;
                    }
                    else {
                        dataCodewords.Add(254);
                        return;
                    }
                }
            }
            else if (currentMode == 5) {
                // Only one value in the one free codeword may leave out the unlatch; otherwise the
                // unlatch comes first, and a full symbol gives way to the next size.
                if (free == 1 && remaining == 1) {
                    dataCodewords.Add((inputValues[length - 1] + 1) & 255);
                }
                else if (free > 0 || remaining > 0) {
                    dataCodewords.Add(254);
                    // At most two X12 values can be buffered, because a third is packed at once.
                    // Each buffered value is written after the unlatch as its ASCII form, value +
                    // 1.
                    if (remaining == 1) {
                        dataCodewords.Add((inputValues[length - 1] + 1) & 255);
                    }
                    if (remaining == 2) {
                        dataCodewords.Add((inputValues[length - 2] + 1) & 255);
                        dataCodewords.Add((inputValues[length - 1] + 1) & 255);
                        return;
                    }
                }
            }
            else if (currentMode == 6) {
                // With at most two free codewords, buffered values go out as ASCII bytes without
                // an unlatch. Otherwise the partial group is packed with 31 as the next value: 124
                // is 31 << 2 alone, +1 and 240 are 31 split after one value, +7 and 192 after two,
                // and 31 fills the last six bits after three.
                if (free <= 2) {
                    if (remaining == 1) {
                        dataCodewords.Add((inputValues[length - 1] + 1) & 255);
                    }
                    if (remaining == 2) {
                        dataCodewords.Add((inputValues[length - 2] + 1) & 255);
                        dataCodewords.Add((inputValues[length - 1] + 1) & 255);
                        return;
                    }
                }
                else {
                    if (remaining == 0) {
                        dataCodewords.Add(124);
                    }
                    if (remaining == 1) {
                        dataCodewords.Add(((edifactValues[0] << 2) + 1) & 255);
                        dataCodewords.Add(240);
                    }
                    if (remaining == 2) {
                        dataCodewords.Add(((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)) & 255);
                        dataCodewords.Add((((edifactValues[1] & 15) << 4) + 7) & 255);
                        dataCodewords.Add(192);
                    }
                    if (remaining == 3) {
                        dataCodewords.Add(((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)) & 255);
                        dataCodewords.Add((((edifactValues[1] & 15) << 4) + ((edifactValues[2] & 60) >> 2)) & 255);
                        dataCodewords.Add((((edifactValues[2] & 3) << 6) + 31) & 255);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pad randomization: adds 149 * position % 253 + 1 and subtracts 254 from results above 254.
    /// For the pad value 129 the result stays within 1 to 254.
    /// </summary>
    private int Randomize253(int value, int position) {
        int pseudoRandom = 149 * position % 253 + 1;
        int result = value + pseudoRandom;
        if (result <= 254) {
            return result;
        }
        return result - 254;
    }

    /// <summary>
    /// Base256 randomization: adds 149 * position % 255 + 1 and subtracts 256 from results above
    /// 255. Any input from 0 to 255 therefore stays a byte value.
    /// </summary>
    private int Randomize255(int value, int position) {
        int pseudoRandom = 149 * position % 255 + 1;
        int result = value + pseudoRandom;
        if (result <= 255) {
            return result;
        }
        return result - 256;
    }

    private bool IsDigit(char value) {
        return IsDigit((byte)value);
    }

    /// <summary>
    /// True only for ASCII '0' to '9', values 48 to 57.
    /// </summary>
    private bool IsDigit(byte value) {
        if (value < 48) {
            return false;
        }
        return value <= 57;
    }

    /// <summary>
    /// X12 set: CR, space, '*', '&gt;', digits and uppercase letters.
    /// </summary>
    private bool IsX12Char(int value) {
        if (value == 13 || value == 32 || value == 42) {
            return true;
        }
        if (value == 62) {
            return true;
        }
        if (value >= 48 && value <= 57 || value >= 65 && value <= 90) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Binary text of value, left-padded with '0' to width when pad is true. A value that needs
    /// more bits than width comes back whole.
    /// </summary>
    private string ToBinary(int value, int width, bool pad) {
        if (pad) {
            return Convert.ToString(value, 2).PadLeft(width, '0');
        }
        return Convert.ToString(value, 2);
    }

    /// <summary>
    /// ECI codeword 241 followed by one to three bytes, depending on the range. 0 to 126 give value
    /// + 1. 127 to 16382 split value - 127 by 254, so 1000 gives 873 and then 131, 112. Larger
    /// values use value - 16383, so 20000 gives 3617 and then 192, 15, 62.
    /// </summary>
    private int[] EncodeEci(long value) {
        if (value >= 0 && value <= 126) {
            return new int[] { 241, (int)value + 1 };
        }
        if (value >= 127 && value <= 16382) {
            return new int[] {
                    241,
                    ((int)value - 127) / 254 + 128,
                    ((int)value - 127) % 254 + 1};
        }
        return new int[] {
                241,
                ((int)value - 16383) / 64516 + 192,
                ((int)value - 16383) / 254 % 254 + 1,
                ((int)value - 16383) % 254 + 1};
    }

    /// <summary>
    /// Writes key 10 * codeword + bit into a mapping cell, wrapping positions that fall outside the
    /// grid. A negative row moves to the bottom and shifts the column by 4 - (mappingRows + 4) % 8.
    /// A negative column moves to the right edge and shifts the row by 4 - (mappingColumns + 4) %
    /// 8. With 10 mapping rows, (10 + 4) % 8 = 6, so the column moves 2 to the left.
    /// </summary>
    private void PlaceModule(int row, int column, int codeword, int bit) {
        if (row < 0) {
            row += mappingRows;
            column += 4 - (mappingRows + 4) % 8;
        }
        if (column < 0) {
            column += mappingColumns;
            row += 4 - (mappingColumns + 4) % 8;
        }
        if (row >= mappingRows) {
            row -= mappingRows;
        }
        placement[row * mappingColumns + column] = 10 * codeword + bit;
    }

    /// <summary>
    /// Places the eight bits of one codeword in a block whose bottom-right cell is (row, column).
    /// Bits 1 and 2 go two rows up, bits 3 to 5 one row up, and bits 6 to 8 on the row itself, with
    /// bit 8 at (row, column). Parts above or left of the grid wrap through PlaceModule.
    /// </summary>
    private void PlaceUtah(int row, int column, int codeword) {
        PlaceModule(row - 2, column - 2, codeword, 1);
        PlaceModule(row - 2, column - 1, codeword, 2);
        PlaceModule(row - 1, column - 2, codeword, 3);
        PlaceModule(row - 1, column - 1, codeword, 4);
        PlaceModule(row - 1, column, codeword, 5);
        PlaceModule(row, column - 2, codeword, 6);
        PlaceModule(row, column - 1, codeword, 7);
        PlaceModule(row, column, codeword, 8);
    }

    /// <summary>
    /// Corner shape for codeword bits split across the grid: bits 1 to 3 on the bottom row in
    /// columns 0 to 2, bits 4 and 5 at the end of the top row, and bits 6 to 8 down the last column
    /// in rows 1 to 3.
    /// </summary>
    private void PlaceCorner1(int codeword) {
        PlaceModule(mappingRows - 1, 0, codeword, 1);
        PlaceModule(mappingRows - 1, 1, codeword, 2);
        PlaceModule(mappingRows - 1, 2, codeword, 3);
        PlaceModule(0, mappingColumns - 2, codeword, 4);
        PlaceModule(0, mappingColumns - 1, codeword, 5);
        PlaceModule(1, mappingColumns - 1, codeword, 6);
        PlaceModule(2, mappingColumns - 1, codeword, 7);
        PlaceModule(3, mappingColumns - 1, codeword, 8);
    }

    /// <summary>
    /// Bits 1 to 3 go down the left column ending at the bottom row, bits 4 to 7 go across the last
    /// four cells of the top row, and bit 8 goes to row 1 of the last column.
    /// </summary>
    private void PlaceCorner2(int codeword) {
        PlaceModule(mappingRows - 3, 0, codeword, 1);
        PlaceModule(mappingRows - 2, 0, codeword, 2);
        PlaceModule(mappingRows - 1, 0, codeword, 3);
        PlaceModule(0, mappingColumns - 4, codeword, 4);
        PlaceModule(0, mappingColumns - 3, codeword, 5);
        PlaceModule(0, mappingColumns - 2, codeword, 6);
        PlaceModule(0, mappingColumns - 1, codeword, 7);
        PlaceModule(1, mappingColumns - 1, codeword, 8);
    }

    /// <summary>
    /// Bits 1 to 3 go down the left column ending at the bottom row, bits 4 and 5 go to the last
    /// two cells of the top row, and bits 6 to 8 go down the last column in rows 1 to 3.
    /// </summary>
    private void PlaceCorner3(int codeword) {
        PlaceModule(mappingRows - 3, 0, codeword, 1);
        PlaceModule(mappingRows - 2, 0, codeword, 2);
        PlaceModule(mappingRows - 1, 0, codeword, 3);
        PlaceModule(0, mappingColumns - 2, codeword, 4);
        PlaceModule(0, mappingColumns - 1, codeword, 5);
        PlaceModule(1, mappingColumns - 1, codeword, 6);
        PlaceModule(2, mappingColumns - 1, codeword, 7);
        PlaceModule(3, mappingColumns - 1, codeword, 8);
    }

    /// <summary>
    /// Bit 1 goes to the bottom-left cell and bit 2 to the bottom-right cell. Bits 3 to 5 fill the
    /// last three cells of row 0, and bits 6 to 8 fill the last three cells of row 1.
    /// </summary>
    private void PlaceCorner4(int codeword) {
        PlaceModule(mappingRows - 1, 0, codeword, 1);
        PlaceModule(mappingRows - 1, mappingColumns - 1, codeword, 2);
        PlaceModule(0, mappingColumns - 3, codeword, 3);
        PlaceModule(0, mappingColumns - 2, codeword, 4);
        PlaceModule(0, mappingColumns - 1, codeword, 5);
        PlaceModule(1, mappingColumns - 3, codeword, 6);
        PlaceModule(1, mappingColumns - 2, codeword, 7);
        PlaceModule(1, mappingColumns - 1, codeword, 8);
    }

    /// <summary>
    /// Walks the mapping grid diagonally from row 4, column 0 and numbers codewords from 1 in the
    /// order met. Each outer pass first tries the corner shapes, then sweeps up and right two cells
    /// at a time, placing a block at every in-range free cell. It then steps to the next diagonal,
    /// sweeps down and left the same way, and steps again, until both row and column run past the
    /// grid.
    /// </summary>
    private void BuildPlacement() {
        int row;
        int column;
        int codeword = 1;
        row = 4;
        column = 0;
        do {
            // Each corner shape is used only when the sweep start hits its position and
            // mappingColumns has the matching remainder. Codeword numbering continues through the
            // corner shapes.
            if (row == mappingRows && column == 0) {
                PlaceCorner1(codeword++);
            }
            if (row == mappingRows - 2 && column == 0 && mappingColumns % 4 != 0) {
                PlaceCorner2(codeword++);
            }
            if (row == mappingRows - 2 && column == 0 && mappingColumns % 8 == 4) {
                PlaceCorner3(codeword++);
            }
            if (row == mappingRows + 4 && column == 2 && mappingColumns % 8 == 0) {
                PlaceCorner4(codeword++);
            }
            do {
                // A cell that already holds a key, such as one taken by a corner shape, is skipped
                // so that it is not overwritten.
                if (row < mappingRows && column >= 0 && placement[row * mappingColumns + column] == 0) {
                    PlaceUtah(row, column, codeword++);
                }
                row -= 2;
                column += 2;
            }
            while (row >= 0 && column < mappingColumns);
            row++;
            column += 3;
            do {
                if (row >= 0 && column < mappingColumns && placement[row * mappingColumns + column] == 0) {
                    PlaceUtah(row, column, codeword++);
                }
                row += 2;
                column -= 2;
            }
            while (row < mappingRows && column >= 0);
            row += 3;
            column++;
        }
        while (row < mappingRows || column < mappingColumns);
        // If the bottom-right cell is still free after every codeword, it and the cell diagonally
        // up and left, at row mappingRows - 2 and column mappingColumns - 2, get the fixed value 1
        // and are drawn dark.
        if (placement[mappingRows * mappingColumns - 1] == 0) {
            placement[mappingRows * mappingColumns - 1] = placement[mappingRows * mappingColumns - mappingColumns - 2] = 1;
        }
    }

    /// <summary>
    /// Maps each bit of codewords to its placement key, most significant bit first as bit 1. Bits
    /// run 1 to 8, below 10, so every codeword and bit pair gets its own key. A first codeword of
    /// 142 ('10001110') gives key 11 true, 12 to 14 false, 15 to 17 true and 18 false.
    /// </summary>
    private void BuildCodewordBits() {
        int count = codewords.Length;
        for (int index = 0; index < count; index++) {
            string bits = ToBinary(codewords[index], 8, true);
            for (int bit = 0; bit < 8; bit++) {
                int key = (index + 1) * 10 + (bit + 1);
                codewordBits.Add(key, bits[bit] == '1');
            }
        }
    }

    /// <summary>
    /// Collects every step-th data codeword from index start. With 2 blocks, block 0 takes indexes
    /// 0, 2, 4 and so on, and block 1 takes 1, 3, 5 and so on.
    /// </summary>
    private int[] GetInterleavedBlock(int start, int step) {
        List<int> block = new List<int>();
        for (int index = start; index < dataCodewords.Count; index += step) {
            block.Add(dataCodewords[index]);
        }
        return block.ToArray();
    }

    /// <summary>
    /// C40 values for one input value. Space (3), digits (4 to 13) and uppercase letters (14 to 39)
    /// take a single value. Everything else takes a shift and a value: shift value 0 for controls 0
    /// to 31, 1 for punctuation and for FNC1 as 27, 2 for '`', lowercase and 123 to 127. Anything
    /// else, such as bytes above 127, returns null. '!' gives 1, 0 and 'a' gives 2, 1.
    /// </summary>
    private int[] GetC40Values(int value) {
        int[] result = new int[1];
        if (value == 1001) {
            result = new int[2];
            result[0] = 1;
            result[1] = 27;
        }
        else if (value >= 48 && value <= 57) {
            result[0] = 4 + (value - 48);
        }
        else if (value >= 0 && value <= 31) {
            result = new int[2];
            result[0] = 0;
            result[1] = value;
        }
        else if (value >= 33 && value <= 47) {
            result = new int[2];
            result[0] = 1;
            result[1] = value - 33;
        }
        else if (value >= 58 && value <= 64) {
            result = new int[2];
            result[0] = 1;
            result[1] = 15 + (value - 58);
        }
        else if (value >= 91 && value <= 95) {
            result = new int[2];
            result[0] = 1;
            result[1] = 22 + (value - 91);
        }
        else if (value == 96) {
            result = new int[2];
            result[0] = 2;
            result[1] = 0;
        }
        else if (value == 32) {
            result[0] = 3;
        }
        else if (value >= 65 && value <= 90) {
            result[0] = 14 + (value - 65);
        }
        else if (value >= 97 && value <= 122) {
            result = new int[2];
            result[0] = 2;
            result[1] = 1 + (value - 97);
        }
        else if (value >= 123 && value <= 127) {
            result = new int[2];
            result[0] = 2;
            result[1] = 27 + (value - 123);
        }
        else {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Same table as GetC40Values with the cases swapped: lowercase letters are the single values
    /// 14 to 39, and uppercase letters go through shift value 2 as 1 to 26.
    /// </summary>
    private int[] GetTextValues(int value) {
        int[] result = new int[1];
        if (value == 1001) {
            result = new int[2];
            result[0] = 1;
            result[1] = 27;
        }
        else if (value >= 48 && value <= 57) {
            result[0] = 4 + (value - 48);
        }
        else if (value >= 0 && value <= 31) {
            result = new int[2];
            result[0] = 0;
            result[1] = value;
        }
        else if (value >= 33 && value <= 47) {
            result = new int[2];
            result[0] = 1;
            result[1] = value - 33;
        }
        else if (value >= 58 && value <= 64) {
            result = new int[2];
            result[0] = 1;
            result[1] = 15 + (value - 58);
        }
        else if (value >= 91 && value <= 95) {
            result = new int[2];
            result[0] = 1;
            result[1] = 22 + (value - 91);
        }
        else if (value == 96) {
            result = new int[2];
            result[0] = 2;
            result[1] = 0;
        }
        else if (value == 32) {
            result[0] = 3;
        }
        else if (value >= 97 && value <= 122) {
            result[0] = 14 + (value - 97);
        }
        else if (value >= 65 && value <= 90) {
            result = new int[2];
            result[0] = 2;
            result[1] = 1 + (value - 65);
        }
        else if (value >= 123 && value <= 127) {
            result = new int[2];
            result[0] = 2;
            result[1] = 27 + (value - 123);
        }
        else {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Estimates the codeword cost, from position start on, of carrying on in each mode and returns
    /// the mode number to use. Each mode starts with the cost of latching into it, and zero for the
    /// current mode. Each value then adds a per-value cost. The scan ends as soon as one mode wins
    /// clearly or the data runs out.
    /// </summary>
    private int LookAhead(int start) {
        float tolerance;
        int position;
        float x12Cost;
        float edifactCost;
        float c40Cost;
        float textCost;
        float asciiCost;
        float base256Cost;
        int result = 0;
        // 1/24, the margin used in every cost comparison below.
        tolerance = 0.041666668f;
        // Starting costs: from ASCII, every other mode costs one latch codeword (Base256 1.25).
        // From any other mode, returning to ASCII costs 1 and the others 2 (Base256 2.25), with
        // the current mode set to 0 by the switch below.
        if (currentMode == 1) {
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
        switch (currentMode) {
            case 2:
                c40Cost = 0f;
                break;
            case 3:
                textCost = 0f;
                break;
            case 5:
                x12Cost = 0f;
                break;
            case 6:
                edifactCost = 0f;
                break;
            case 4:
                base256Cost = 0f;
                break;
        }
        position = start;
        float minimum;
        int length = inputValues.Length;
        do {
            // End of data: costs are rounded up to whole codewords and the cheapest wins. C40 is
            // the default; X12, Text, EDIFACT and Base256 replace it in that order only when
            // cheaper by more than the tolerance, and ASCII wins any tie. From ASCII with 'AB'
            // left: ASCII 2, C40 ceil(2.33) = 3, X12 3, EDIFACT 3, Text 4, Base256 4, so ASCII (1)
            // is returned.
            if (position == length) {
                asciiCost = (float)Math.Ceiling(asciiCost);
                base256Cost = (float)Math.Ceiling(base256Cost);
                edifactCost = (float)Math.Ceiling(edifactCost);
                textCost = (float)Math.Ceiling(textCost);
                x12Cost = (float)Math.Ceiling(x12Cost);
                c40Cost = (float)Math.Ceiling(c40Cost);
                minimum = c40Cost;
                result = 2;
                if (x12Cost < minimum - tolerance) {
                    minimum = x12Cost;
                    result = 5;
                }
                if (textCost < minimum - tolerance) {
                    minimum = textCost;
                    result = 3;
                }
                if (edifactCost < minimum - tolerance) {
                    minimum = edifactCost;
                    result = 6;
                }
                if (base256Cost < minimum - tolerance) {
                    minimum = base256Cost;
                    result = 4;
                }
                if (asciiCost <= minimum + tolerance) {
                    result = 1;
                }
            }
            else {
                // Per-value costs in codewords. ASCII costs a half for a digit, because two digits
                // share one codeword. Otherwise it rounds up and adds 1, or 2 for bytes above 127,
                // which need upper shift. C40, Text and X12 cost 2/3 for a value in their basic
                // set, EDIFACT 3/4 for 32 to 94, and Base256 1, or 4 for the FNC1 and ECI markers.
                if (IsDigit((byte)inputValues[position])) {
                    asciiCost += 0.5f;
                }
                else if (inputValues[position] > 127) {
                    asciiCost = (float)Math.Ceiling(asciiCost) + 2f;
                }
                else {
                    asciiCost = (float)Math.Ceiling(asciiCost) + 1f;
                }
                if (inputValues[position] == 32 || IsDigit((byte)inputValues[position]) || inputValues[position] >= 65 && inputValues[position] <= 90) {
                    c40Cost += 0.6666667f;
                }
                else if (inputValues[position] > 127) {
                    c40Cost += 2.6666667f;
                }
                else {
                    c40Cost += 1.3333334f;
                }
                if (inputValues[position] == 32 || IsDigit((byte)inputValues[position]) || inputValues[position] >= 97 && inputValues[position] <= 122) {
                    textCost += 0.6666667f;
                }
                else if (inputValues[position] > 127) {
                    textCost += 2.6666667f;
                }
                else {
                    textCost += 1.3333334f;
                }
                if (IsX12Char(inputValues[position])) {
                    x12Cost += 0.6666667f;
                }
                else if (inputValues[position] > 127) {
                    x12Cost += 4.3333335f;
                }
                else {
                    x12Cost += 3.3333333f;
                }
                if (inputValues[position] >= 32 && inputValues[position] <= 94) {
                    edifactCost += 0.75f;
                }
                else if (inputValues[position] > 127) {
                    edifactCost += 17f;
                }
                else {
                    edifactCost += 13f;
                }
                if (inputValues[position] == 1001) {
                    edifactCost += 13f;
                }
                if (inputValues[position] == 1001 || inputValues[position] == 1002) {
                    base256Cost += 4f;
                }
                else {
                    base256Cost += 1f;
                }
            }
            // Once position is past start + 3, a mode wins only if it stays at least one codeword
            // cheaper than every rival. The tests run in the order C40, X12, Text, EDIFACT,
            // Base256, ASCII, and each one overwrites result, so ASCII has the last word. This
            // block also runs on the end-of-data pass and can replace that pick.
            if (position > start + 3) {
                if (c40Cost + 1f < asciiCost - tolerance && c40Cost + 1f < base256Cost - tolerance && c40Cost + 1f < edifactCost - tolerance && c40Cost + 1f < textCost - tolerance) {
                    if (c40Cost < x12Cost - tolerance) {
                        result = 2;
                    }
                    // C40 and X12 within the tolerance of each other: PreferX12 decides between
                    // them.
                    if (c40Cost >= x12Cost - tolerance && c40Cost <= x12Cost + tolerance) {
                        if (PreferX12(position)) {
                            result = 5;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                if (x12Cost + 1f < asciiCost - tolerance && x12Cost + 1f < base256Cost - tolerance && x12Cost + 1f < edifactCost - tolerance && x12Cost + 1f < textCost - tolerance && x12Cost + 1f < c40Cost - tolerance) {
                    result = 5;
                }
                if (textCost + 1f < asciiCost - tolerance && textCost + 1f < base256Cost - tolerance && textCost + 1f < edifactCost - tolerance && textCost + 1f < x12Cost - tolerance && textCost + 1f < c40Cost - tolerance) {
                    result = 3;
                }
                if (edifactCost + 1f < asciiCost - tolerance && edifactCost + 1f < base256Cost - tolerance && edifactCost + 1f < textCost - tolerance && edifactCost + 1f < x12Cost - tolerance && edifactCost + 1f < c40Cost - tolerance) {
                    result = 6;
                }
                // Base256 also wins when it comes within one codeword of ASCII. Only the ASCII
                // test that follows can reverse that.
                if (base256Cost + 1f <= asciiCost + tolerance || base256Cost + 1f < edifactCost - tolerance && base256Cost + 1f < textCost - tolerance && base256Cost + 1f < x12Cost - tolerance && base256Cost + 1f < c40Cost - tolerance) {
                    result = 4;
                }
                if (asciiCost + 1f <= base256Cost + tolerance && asciiCost + 1f <= edifactCost + tolerance && asciiCost + 1f <= textCost + tolerance && asciiCost + 1f <= x12Cost + tolerance && asciiCost + 1f <= c40Cost + tolerance) {
                    result = 1;
                }
            }
            position++;
        }
        while (result == 0);
        return result;
    }

    /// <summary>
    /// Returns true when an X12 terminator (CR, '*' or '&gt;') appears before the first value
    /// outside the X12 set, scanning from start. For 'A1*a' from 0, the '*' at index 2 comes before
    /// the 'a' at 3, so the result is true. An index of 0 is treated as not found, and if either
    /// index stays 0 the result is false.
    /// </summary>
    private bool PreferX12(int start) {
        int firstNonX12 = 0;
        int firstTerminator = 0;
        bool result = false;
        int length = inputValues.Length;
        for (int index = start; index < length; index++) {
            if (firstNonX12 == 0 && !IsX12Char(inputValues[index])) {
                firstNonX12 = index;
            }
            if (firstTerminator == 0) {
                if (inputValues[index] == 13 || inputValues[index] == 42 || inputValues[index] == 62) {
                    firstTerminator = index;
                }
            }
        }
        if (firstNonX12 != 0 && firstTerminator != 0 && firstTerminator < firstNonX12) {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Applies the same range rule as EncodeSymbol but without padding. The first six characters
    /// must form two three-digit parts, each 1 to 254, and any parse or length failure returns
    /// false. '001254' passes and '0012' fails. Characters after the sixth are not checked.
    /// </summary>
    internal static bool IsValidMacroId(string id) {
        try {
            int high = int.Parse(id.Substring(0, 3));
            int low = int.Parse(id.Substring(3, 3));
            return high >= 1 && high <= 254 && low >= 1 && low <= 254;
        }
        catch {
            return false;
        }
    }
}
