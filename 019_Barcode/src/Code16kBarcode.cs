internal sealed partial class Code16kBarcode : BarcodeBase {
    /// <summary>
    /// Bar patterns indexed by codeword value. Like the value tables and the start and stop arrays
    /// below, they are filled by InitializeTables in the constructor.
    /// </summary>
    private string[] patterns;
    /// <summary>
    /// Mode0 and Mode1 lookup tables: a character's position in the array is its codeword value,
    /// which Encode finds with FindIndex.
    /// </summary>
    private int[] mode0Values;
    private int[] mode1Values;
    /// <summary>
    /// Mode2 table. A two-digit number parsed from the data is looked up here, and its position is
    /// the codeword value.
    /// </summary>
    private int[] mode2Values;
    /// <summary>
    /// Start and stop patterns are picked per row, indexed by row number minus one.
    /// </summary>
    private string[] startPatterns;
    private string[] stopPatterns;
    private Neodynamic.Web.MVC.Barcode.Code16k codeMode;
    /// <summary>
    /// Vertical position of the row being drawn. Encode and EmitSeparator both advance it, and
    /// Encode restores it when drawing the mode codeword.
    /// </summary>
    private double currentY;
    private int rowCount;
    /// <summary>
    /// Equal to 1/96. It is used both as the thickness of the horizontal bars and as the offset of
    /// the first row from the top.
    /// </summary>
    private double moduleWidth = 0.010416666666666666;
    public Code16kBarcode() {
        InitializeTables();
        codeMode = Neodynamic.Web.MVC.Barcode.Code16k.Mode0;
        currentY = 0d;
        SetBarHeight(0.15);
        // The cursor starts at 0.1, the same left margin that EmitSeparator returns to for every
        // new row.
        SetCursorX(0.1);
    }
    private static string mode0Pattern = EmbeddedResourceStrings.GetString(821041340);
    private static string mode1Pattern = EmbeddedResourceStrings.GetString(821041353);
    private static string mode2Pattern = EmbeddedResourceStrings.GetString(821041514);
    public Neodynamic.Web.MVC.Barcode.Code16k CodeMode {
        get {
            return codeMode;
        }
        set {
            codeMode = value;
        }
    }
    public int RowCount {
        get {
            return rowCount;
        }
    }
    public double ModuleWidth {
        get {
            return moduleWidth;
        }
        set {
            moduleWidth = value;
        }
    }
    internal override void BuildGeometry() {
        // Validation runs before base.BuildGeometry, so empty data fails with 10000 and data not
        // fitting the current mode fails with 11000 before any geometry is built.
        if (GetData() == null || GetData().Length == 0) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
        }
        if (!MatchesMode(GetData())) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);
        }
        base.BuildGeometry();
        Encode();
    }
    public bool MatchesMode(string value) {
        string pattern = string.Empty;
        switch (codeMode) {
        // An unlisted mode leaves the pattern empty, and Regex.IsMatch with an empty pattern
        // matches any string.
        default:
            break;
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode0:
            pattern = mode0Pattern;
            break;
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode1:
            pattern = mode1Pattern;
            break;
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode2:
            pattern = mode2Pattern;
            break;
        }
        return System.Text.RegularExpressions.Regex.IsMatch(value, pattern);
    }
    protected void Encode() {
        // firstSum and secondSum are the weighted sums behind the two check codewords. Data
        // codeword k, counting from zero, is weighted k+2 in firstSum and k+3 in secondSum.
        int value = 0;
        int secondSum = 0;
        int firstSum = 0;
        int weight = 2;
        bool pendingShift = false;
        int row = 1;
        // Column starts at 1 because the first slot of row 1 belongs to the mode codeword. That
        // codeword is drawn later, once the row count is known.
        int column = 1;
        currentY = ModuleWidth;
        AddPattern(startPatterns[0], EmbeddedResourceStrings.GetString(821041540), GetBarHeight(), currentY);
        // Saved position of the mode codeword slot. The pattern added next moves the cursor past
        // it, and the cursor comes back here after all rows are drawn.
        double startX = GetCursorX();
        double startY = currentY;
        AddPattern(EmbeddedResourceStrings.GetString(821041378), EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
        double endX, endY;
        int modeCodeword, firstCheck, secondCheck;
        for (int index = 0; index < GetData().Length; index++) {
            // Five codewords fill a row, so the current row is closed and a new one opened before
            // the sixth is placed.
            if (column == 5) {
                row = EmitSeparator(row);
                column = 0;
            }
            if (codeMode == Neodynamic.Web.MVC.Barcode.Code16k.Mode2) {
                string pair = GetData()[index].ToString();
                // Mode2 uses two digits per codeword, so the index moves on to the second digit
                // here.
                index++;
                if (!pendingShift) {
                    if (index < GetData().Length) {
                        pair += GetData()[index].ToString();
                        value = BarcodeBase.FindIndex(mode2Values, int.Parse(pair));
                        AddPattern(patterns[value], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
                        firstSum += value * weight;
                        secondSum += value * (weight + 1);
                    } else {
                        // A lone final digit first emits codeword 100, then rewinds the index by
                        // two so the loop's increment revisits that digit. For "123", "12" is
                        // encoded, then 100, then "3" on the next pass.
                        value = 100;
                        firstSum += value * weight;
                        secondSum += value * (weight + 1);
                        AddPattern(patterns[100], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
                        pendingShift = true;
                        index -= 2;
                    }
                } else {
                    pendingShift = false;
                    // The codeword after a 100 is the single digit plus 16, so the trailing "3" in
                    // "123" becomes 19.
                    int shiftedIndex = int.Parse(pair) + 16;
                    value = shiftedIndex;
                    AddPattern(patterns[shiftedIndex], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
                    firstSum += value * weight;
                    secondSum += value * (weight + 1);
                }
            } else {
                switch (codeMode) {
                case Neodynamic.Web.MVC.Barcode.Code16k.Mode0:
                    value = BarcodeBase.FindIndex(mode0Values, GetData()[index]);
                    break;
                case Neodynamic.Web.MVC.Barcode.Code16k.Mode1:
                    value = BarcodeBase.FindIndex(mode1Values, GetData()[index]);
                    break;
                }
                AddPattern(patterns[value], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
                firstSum += value * weight;
                secondSum += value * (weight + 1);
            }
            // The weight rises once for every codeword, including the 100 shift and the padding
            // below.
            weight++;
            column++;
        }
        if (row == 1) {
            // Row 1 is padded with codeword 103 up to its fifth column, so every symbol ends up
            // with at least two rows.
            for (int padIndex = column; padIndex < 5; padIndex++) {
                AddPattern(EmbeddedResourceStrings.GetString(821042935), EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
                column++;
                firstSum += 103 * weight;
                secondSum += 103 * (weight + 1);
                weight++;
            }
        }
        // Padding continues, wrapping to new rows, until the current row holds exactly three
        // codewords. That leaves two slots for the checks; after a full row 1, a second row gets
        // three pads.
        while (column != 3) {
            if (column == 5) {
                row = EmitSeparator(row);
                column = 0;
            }
            AddPattern(EmbeddedResourceStrings.GetString(821042935), EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
            column++;
            firstSum += 103 * weight;
            secondSum += 103 * (weight + 1);
            weight++;
        }
        endX = GetCursorX();
        endY = currentY;
        SetCursorX(startX);
        currentY = startY;
        // The mode codeword combines the row count and the mode: (row - 2) * 7 plus 0, 1 or 2. Two
        // rows in Mode1 give 1; three rows in Mode2 give 9.
        modeCodeword = 0;
        switch (codeMode) {
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode0:
            modeCodeword = (row - 2) * 7;
            break;
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode1:
            modeCodeword = (row - 2) * 7 + 1;
            break;
        case Neodynamic.Web.MVC.Barcode.Code16k.Mode2:
            modeCodeword = (row - 2) * 7 + 2;
            break;
        }
        AddPattern(patterns[modeCodeword], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
        SetCursorX(endX);
        currentY = endY;
        // The mode codeword comes first in the weighted sequence, so it carries weight 1 in
        // firstSum and 2 in secondSum.
        firstSum += modeCodeword;
        secondSum += modeCodeword * 2;
        // The first check is secondSum mod 107. It is then added to firstSum at the next weight,
        // so the second check, firstSum mod 107, covers it too.
        firstCheck = secondSum % 107;
        AddPattern(patterns[firstCheck], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
        firstSum += firstCheck * weight;
        secondCheck = firstSum % 107;
        AddPattern(patterns[secondCheck], EmbeddedResourceStrings.GetString(821041399), GetBarHeight(), currentY);
        AddPattern(stopPatterns[row - 1], EmbeddedResourceStrings.GetString(821041400), GetBarHeight(), currentY);
        // Full-width bars, ModuleWidth thick: one at the top and one just below the last row.
        GetGeometry().GetElements().Add(new BoundingBox(0d, 0d, GetCursorX(), ModuleWidth));
        GetGeometry().GetElements().Add(new BoundingBox(0d, currentY + GetBarHeight(), GetCursorX(), ModuleWidth));
        rowCount = row;
        // The final row count is also stored in the lookup table under a key read from the string
        // resources.
        GetLookupTable().Add(EmbeddedResourceStrings.GetString(821041167), rowCount);
    }
    /// <summary>
    /// Closes the current row with its stop pattern and moves down by the bar height. It then draws
    /// a separator, moves down by ModuleWidth, resets the cursor to 0.1 and draws the next row's
    /// start pattern; returns the new row number.
    /// </summary>
    public int EmitSeparator(int row) {
        AddPattern(stopPatterns[row - 1], EmbeddedResourceStrings.GetString(821041400), GetBarHeight(), currentY);
        currentY += GetBarHeight();
        row++;
        // The separator starts at the 0.1 margin, and its width is the closed row's cursor
        // position minus 0.1.
        GetGeometry().GetElements().Add(new BoundingBox(0.1, currentY, GetCursorX() - 0.1, ModuleWidth));
        currentY += ModuleWidth;
        SetCursorX(0.1);
        AddPattern(startPatterns[row - 1], EmbeddedResourceStrings.GetString(821041540), GetBarHeight(), currentY);
        return row;
    }
    public override bool SupportsSupplement() {
        return true;
    }
}
