using System.Collections.Generic;
using Neodynamic.WinRT;

/// <summary>
/// Builds the symbol from a start character, the content characters, an optional check character
/// and a stop character. The start and stop are chosen from the A–D enum values. Each character is
/// looked up in patterns and drawn with AppendPattern.
/// </summary>
internal sealed class CodabarBarcode : BarcodeBase {
    /// <summary>
    /// Maps each encodable character to its element pattern string; InitPatterns fills it in the
    /// constructor, and both Build and CalculateChecksum index it, so a character missing from the
    /// map raises KeyNotFoundException.
    /// </summary>
    private Dictionary<char, string> patterns;
    private CodabarStartStopChar startChar;
    private CodabarStartStopChar stopChar;

    /// <summary>
    /// Fills patterns before anything else and defaults to start A and stop B, so Build works
    /// without the setters being called.
    /// </summary>
    public CodabarBarcode()
    {
        InitPatterns();
        startChar = CodabarStartStopChar.A;
        this.stopChar = CodabarStartStopChar.B;
    }

    // Static fields
    private readonly static string elementWidths = ResourceStrings.GetString(1721519724);
    private readonly static string validPattern = ResourceStrings.GetString(1721519629);
    /// <summary>
    /// Getter for startChar under the name Caption; Build's ShowText branch calls it to put the
    /// start character's enum name in front of the caption text.
    /// </summary>
    public CodabarStartStopChar Caption()
    {
        return startChar;
    }

    public void SetStartChar(CodabarStartStopChar value)
    {
        startChar = value;
    }

    public CodabarStartStopChar StopChar()
    {
        return this.stopChar;
    }

    public void SetStopChar(CodabarStartStopChar value)
    {
        this.stopChar = value;
    }

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }
        // Validation runs on the content wrapped in the enum names of start and stop, so the
        // pattern sees the whole symbol; for start A, stop B and content 123 the checked string is
        // A123B.
        string fullText = startChar.ToString() + Content() + stopChar.ToString();
        if (!BarcodeBase.IsMatch(fullText, validPattern)) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }
        // Reached only after both checks pass, so invalid input throws before any base building
        // work starts.
        base.Build();
        char code;
        // Turns the enum into the dictionary key for the start pattern; a value outside A–D falls
        // back to 'A'. The same mapping is repeated for the stop character and in
        // CalculateChecksum.
        switch (startChar) {
            case CodabarStartStopChar.A:
                code = 'A';
                break;
            case CodabarStartStopChar.B:
                code = 'B';
                break;
            case CodabarStartStopChar.C:
                code = 'C';
                break;
            case CodabarStartStopChar.D:
                code = 'D';
                break;
            default:
                code = 'A';
                break;
        }

        // Start and content patterns each get the same suffix string appended before drawing,
        // while the stop pattern at the end is drawn bare with a different width string, so the
        // symbol closes without a trailing gap element.
        string startPattern = patterns[code] + ResourceStrings.GetString(1721519660);
        AppendPattern(startPattern, elementWidths);
        for (int i = 0; i < Content().Length; i++) {
            string charPattern = patterns[Content()[i]] + ResourceStrings.GetString(1721519660);
            AppendPattern(charPattern, elementWidths);
        }
        // Inverted() gates the check character. When it is true, the check character is computed,
        // drawn between the content and the stop character, and kept with Tag so the caption step
        // below can show it.
        if (Inverted()) {
            try {
                char checkChar = CalculateChecksum();
                string checkPattern = patterns[checkChar] + ResourceStrings.GetString(1721519660);
                AppendPattern(checkPattern, elementWidths);
                Tag(checkChar);
            }
            catch (System.Exception ex) {
                throw ex;
            }
        }
        // The stop character is mapped the same way as the start, reusing code, which already
        // holds the start key.
        switch (this.stopChar) {
            case CodabarStartStopChar.A:
                code = 'A';
                break;
            case CodabarStartStopChar.B:
                code = 'B';
                break;
            case CodabarStartStopChar.C:
                code = 'C';
                break;
            case CodabarStartStopChar.D:
                code = 'D';
                break;
            default:
                code = 'A';
                break;
        }

        AppendPattern(patterns[code], ResourceStrings.GetString(1721519652));
        // Caption text starts as the bare content; the check character is added only when both
        // Inverted() and ShowDigits() hold, and ShowText() wraps the result in the start and stop
        // enum names, e.g. content 123 with start A and stop B gives A123B plus any check
        // character before the B.
        if (ShowGuard()) {
            string text = Content();
            if (Inverted() && ShowDigits()) {
                text += Tag().ToString();
            }
            if (ShowText()) {
                text = Caption().ToString() + text + StopChar().ToString();
            }
            Caption(text);
        }
    }

    /// <summary>
    /// Adds up the positions, in one lookup string, of the start character, the stop character and
    /// every content character. It then returns the character at position (16 - sum % 16) % 16 of
    /// that string. For a sum of 37: 37 % 16 = 5, and 16 - 5 = 11, so index 11. For a sum of 32 the
    /// remainder 0 stays 0. A character missing from the lookup string adds -1, since IndexOf
    /// returns -1.
    /// </summary>
    public char CalculateChecksum()
    {
        if (Content() != null && Content().Length > 0) {
            int sum = 0;
            char code;
            switch (startChar) {
                case CodabarStartStopChar.A:
                    code = 'A';
                    break;
                case CodabarStartStopChar.B:
                    code = 'B';
                    break;
                case CodabarStartStopChar.C:
                    code = 'C';
                    break;
                case CodabarStartStopChar.D:
                    code = 'D';
                    break;
                default:
                    code = 'A';
                    break;
            }

            sum += ResourceStrings.GetString(1721519826).IndexOf(code);
            switch (this.stopChar) {
                case CodabarStartStopChar.A:
                    code = 'A';
                    break;
                case CodabarStartStopChar.B:
                    code = 'B';
                    break;
                case CodabarStartStopChar.C:
                    code = 'C';
                    break;
                case CodabarStartStopChar.D:
                    code = 'D';
                    break;
                default:
                    code = 'A';
                    break;
            }

            sum += ResourceStrings.GetString(1721519826).IndexOf(code);
            for (int i = 0; i < Content().Length; i++) {
                sum += ResourceStrings.GetString(1721519826).IndexOf(Content()[i]);
            }
            int check = sum % 16;
            if (check != 0) {
                check = 16 - check;
            }
            try {
                // Any failure of the index lookup, such as a lookup string shorter than the
                // computed position, is turned into a generic Exception with a resource message.
                return ResourceStrings.GetString(1721519826)[check];
            }
            catch {
                throw new System.Exception(ResourceStrings.GetString(1721519871));
            }
        }
        else {
            // Null or empty content cannot be summed and throws here, which in turn fails Build
            // when Inverted() is set.
            throw new System.Exception(ResourceStrings.GetString(1721519804));
        }
    }

    /// <summary>
    /// Registers 20 entries: ten digits, six symbols and the letters A–D used for start and stop.
    /// Dictionary.Add throws on a duplicate key, so each character can appear only once.
    /// </summary>
    private void InitPatterns()
    {
        this.patterns = new Dictionary<char, string>();
        this.patterns.Add('0', ResourceStrings.GetString(1721519383));
        this.patterns.Add('1', ResourceStrings.GetString(1721519365));
        this.patterns.Add('2', ResourceStrings.GetString(1721519411));
        this.patterns.Add('3', ResourceStrings.GetString(1721519393));
        this.patterns.Add('4', ResourceStrings.GetString(1721519583));
        this.patterns.Add('5', ResourceStrings.GetString(1721519565));
        this.patterns.Add('6', ResourceStrings.GetString(1721519611));
        this.patterns.Add('7', ResourceStrings.GetString(1721519593));
        this.patterns.Add('8', ResourceStrings.GetString(1721519591));
        this.patterns.Add('9', ResourceStrings.GetString(1721519509));
        this.patterns.Add('-', ResourceStrings.GetString(1721519491));
        this.patterns.Add('$', ResourceStrings.GetString(1721519537));
        this.patterns.Add(':', ResourceStrings.GetString(1721519535));
        this.patterns.Add('/', ResourceStrings.GetString(1721519197));
        this.patterns.Add('.', ResourceStrings.GetString(1721519179));
        this.patterns.Add('+', ResourceStrings.GetString(1721519225));
        this.patterns.Add('A', ResourceStrings.GetString(1721519223));
        this.patterns.Add('B', ResourceStrings.GetString(1721519205));
        this.patterns.Add('C', ResourceStrings.GetString(1721519123));
        this.patterns.Add('D', ResourceStrings.GetString(1721519105));
    }
}
/// <summary>
/// Draws a stacked linear symbol from padded numeric content. The top row, a one-module separator
/// row and the bottom row are stacked. When compositeType is set, a second symbol is stacked above
/// it, with a row of single modules between the two.
/// </summary>
internal sealed class Ean13Barcode : DataBarBase {
    public Ean13Barcode()
    {
    }

    /// <summary>
    /// The value 2 is handed to the composite encoders as SequenceGenerator.CurrentStage or
    /// MicroPdf417Encoder.Columns.
    /// </summary>
    protected override short CodeVersion
    {
        get { return 2; }
    }

    protected override void BuildSymbol()
    {
        // With a composite, a prefix string goes before the 13-digit padded content; the caption
        // step later checks for a 14-character value to skip it. PadLeft only pads, so "123"
        // becomes "0000000000123", while content over 13 characters is kept whole.
        hasComposite = this.compositeType > 0;
        string value;
        if (hasComposite) {
            value = ResourceStrings.GetString(1721519645) + Content().PadLeft(13, '0');
        }
        else {
            value = Content().PadLeft(13, '0');
        }
        // The whole value must parse as a long, so any non-digit content throws FormatException
        // here, before any drawing.
        long number = long.Parse(value);
        // EncodeValue yields a string of width digits. It is cut in half: the first half plus a
        // suffix forms the top row, and a prefix plus the second half forms the bottom row. For
        // example, 30 digits give 15 per row.
        var encoded = EncodeValue(number);
        var length = encoded.Length / 2;
        var topRow = encoded.Substring(0, length) + ResourceStrings.GetString(1721527150);
        var bottomRow = ResourceStrings.GetString(1721527150) + encoded.Substring(length);
        // BuildRowPattern expands each row into per-module '0'/'1' strings, which the separator
        // loop compares position by position, so bottomPattern must be at least as long as
        // topPattern.
        var topPattern = BuildRowPattern(topRow, false);
        var bottomPattern = BuildRowPattern(bottomRow, true);
        // Builds the separator module by module. The first module is '0'. Where both rows agree,
        // the separator takes the opposite of their shared value. Where they differ, it flips its
        // own previous module. Top '1' with bottom '1' gives '0'; top '0' with bottom '1' after a
        // '1' gives '0'.
        var separatorBuilder = new System.Text.StringBuilder();
        length = topPattern.Length;
        separatorBuilder.Append('0');
        for (int i = 1; i < length; i++) {
            if (topPattern[i] == bottomPattern[i]) {
                separatorBuilder.Append(topPattern[i] == '1' ? '0' : '1');
            }
            else {
                separatorBuilder.Append(separatorBuilder[i - 1] == '1' ? '0' : '1');
            }
        }
        // After the main pass, the first four and last four separator modules are forced light
        // regardless of the rows.
        for (int i = 0; i < 4; i++) {
            separatorBuilder[i] = '0';
            separatorBuilder[length - (i + 1)] = '0';
        }
        string separator = separatorBuilder.ToString();
        // Heights are in narrow-width units: 5 for the top row, 1 for the separator and 7 for the
        // bottom row. The separator is placed at y = topHeight and the bottom row at y = topHeight
        // + separatorHeight.
        var topHeight = 5d * NarrowWidth();
        var bottomHeight = 7d * NarrowWidth();
        double separatorHeight = NarrowWidth();
        var topWidths = new System.Text.StringBuilder();
        bool dark = true;
        // The top row starts one narrow width in and skips its first width digit. Each digit
        // character minus 48 is its width in modules, so '3' draws a bar three modules wide.
        // topWidths records the row module by module for the composite step.
        Cursor(NarrowWidth());
        for (int i = 1; i < topRow.Length; i++) {
            AppendBar(dark, NarrowWidth() * ((byte)topRow[i] - 48), topHeight, 0d);
            topWidths.Append(dark ? ResourceStrings.GetString(1721519645).PadRight((byte)topRow[i] - 48, '1') : ResourceStrings.GetString(1721524079).PadRight((byte)topRow[i] - 48, '0'));
            dark = !dark;
        }
        // With a zero Margin, every separator module goes through AppendBar. Otherwise only dark
        // modules are added as raw bounds, raised and grown by Margin, and Cursor is advanced by
        // hand. The width grows by Margin only at the last module of a dark run.
        Cursor(0d);
        for (int i = 0; i < length; i++) {
            if (Margin() == 0d) {
                AppendBar(separator[i] == '1', NarrowWidth(), separatorHeight, topHeight);
            }
            else {
                if (separator[i] == '1') {
                    if (i < length - 1 && separator[i + 1] == '1') {
                        bars.GetBars().Add(new ElementBounds(Cursor(), topHeight - Margin(), NarrowWidth(), NarrowWidth() + Margin()));
                    }
                    else {
                        bars.GetBars().Add(new ElementBounds(Cursor(), topHeight - Margin(), NarrowWidth() + Margin(), NarrowWidth() + Margin()));
                    }
                }
                Cursor(Cursor() + NarrowWidth());
            }
        }
        Cursor(0d);
        dark = true;
        // The bottom row starts at x = 0 and uses every width digit, unlike the top row, which
        // starts one module in and skips index 0.
        for (int i = 0; i < bottomRow.Length; i++) {
            AppendBar(dark, NarrowWidth() * ((byte)bottomRow[i] - 48), bottomHeight, separatorHeight + topHeight);
            dark = !dark;
        }
        // The caption is a prefix, the 13 digits without the composite prefix, and the GS1 check
        // digit of those digits. For content 123 the digits are 0000000000123, followed by their
        // check digit.
        if (ShowGuard()) {
            int start = 0;
            if (value.Length == 14) {
                start = 1;
            }
            string digits = value.Substring(start, 13);
            Caption(ResourceStrings.GetString(1721526355) + digits + BarcodeBase.Gs1CheckDigit(digits).ToString());
        }
        // Type 1 tries SequenceGenerator first. If building it throws for any reason,
        // compositeType is rewritten to 2 on the instance, so this call and later builds use
        // MicroPdf417Encoder instead.
        if (this.compositeType > 0) {
            BarcodeBase composite = null;
            if (this.compositeType == 1) {
                try {
                    composite = new SequenceGenerator();
                    ((SequenceGenerator)composite).CurrentStage = CodeVersion;
                    composite.Content(this.compositeData);
                    composite.NarrowWidth(NarrowWidth());
                    composite.WideRatio(WideRatio());
                    composite.Build();
                }
                catch {
                    this.compositeType = 2;
                }
            }
            if (this.compositeType == 2) {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).Columns = CodeVersion;
                composite.Content(this.compositeData);
                composite.NarrowWidth(NarrowWidth());
                composite.WideRatio(WideRatio());
                composite.Build();
            }
            // The linear bars are moved to a temporary layout and the list is cleared. The
            // composite's bars, shifted right by one narrow width, are added first. The linear
            // bars are then added back, moved down by the composite height plus one narrow width,
            // so the composite sits above with a one-module gap.
            if (composite.GetBars().GetBars().Count > 0) {
                var linear = new BarLayout();
                linear.GetBars().AddRange(GetBars().GetBars());
                GetBars().GetBars().Clear();
                var compositeBounds = composite.GetBars().GetBounds();
                linear.GetBounds();
                var offsetX = NarrowWidth();
                var compositeHeight = compositeBounds.Height();
                for (int i = 0; i < composite.GetBars().GetBars().Count; i++) {
                    var element = composite.GetBars().GetBars()[i];
                    element.Left(element.Left() + offsetX);
                    composite.GetBars().GetBars()[i] = element;
                }
                GetBars().GetBars().AddRange(composite.GetBars().GetBars());
                for (int i = 0; i < linear.GetBars().Count; i++) {
                    var element = linear.GetBars()[i];
                    element.Top(element.Top() + (compositeHeight + NarrowWidth()));
                    linear.GetBars()[i] = element;
                }
                GetBars().GetBars().AddRange(linear.GetBars());
                // Fills the gap row at y = compositeHeight with one-module squares, scanning
                // topWidths from index 4 up to its length minus 4, starting at x = 5 narrow
                // widths. At indices up to 17 and above 32, every light module gets a square.
                // Between 18 and 32, only every other light module does, restarting after each
                // dark-to-light step; a light run of three after a dark module fills its first and
                // third modules.
                var x = 5d * NarrowWidth();
                for (int i = 4; i < topWidths.Length - 4; i++) {
                    if (i <= 17 && topWidths[i] == '0') {
                        GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                    }
                    else if (i > 17 && i <= 32) {
                        if (topWidths[i] == '0' && topWidths[i - 1] == '1') {
                            dark = true;
                        }
                        if (topWidths[i] == '0') {
                            if (dark) {
                                GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                            }
                        }
                        if (topWidths[i] == '0') {
                            dark = !dark;
                        }
                    }
                    else if (i > 32 && topWidths[i] == '0') {
                        GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                    }
                    x = x + NarrowWidth();
                }
            }
        }
    }
}
/// <summary>
/// Draws the content followed by one computed check digit, framed by start and stop patterns. Every
/// character is drawn through AppendChar, which puts a narrow gap after its pattern.
/// </summary>
internal sealed class Code11Barcode : BarcodeBase {
    /// <summary>
    /// Character-to-pattern map filled by InitPatterns; the digits, '-' and '*' are the only keys,
    /// so EncodeBody fails on any other character that gets past validation.
    /// </summary>
    private Dictionary<char, string> patterns;

    public Code11Barcode()
    {
        this.InitPatterns();
    }

    // Static fields
    private readonly static string elementWidths = ResourceStrings.GetString(1721517061);
    private readonly static string validPattern = ResourceStrings.GetString(1721529085);
    /// <summary>
    /// Content must match validPattern before base.Build and EncodeBody run, so invalid input
    /// throws before anything is drawn.
    /// </summary>
    internal override void Build()
    {
        if (Content() == null && Content().Length == 0) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }
        if (!BarcodeBase.IsMatch(Content(), validPattern)) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }
        base.Build();
        EncodeBody();
    }

    /// <summary>
    /// Returns the check digit, not caption text. Digit i gets weight i + 1, or i + 2 when the
    /// value has exactly six characters, and the result is the sum mod 11. "123" gives 1·1 + 2·2 +
    /// 3·3 = 14, and 14 % 11 = 3, so '3'. "111111" gives 2+3+4+5+6+7 = 27, so '5'. A remainder of
    /// 10 throws, and int.Parse throws on any non-digit such as '-'.
    /// </summary>
    public char Caption(string value)
    {
        if (value != null && value.Length > 0) {
            int sum = 0;
            int firstWeight = value.Length == 6 ? 2 : 1;
            for (int i = 0; i < value.Length; i++) {
                sum += int.Parse(value[i].ToString(), System.Globalization.CultureInfo.InvariantCulture) * (i + firstWeight);
            }
            int check = sum % 11;
            if (check == 10) {
                throw new System.Exception();
            }
            return check.ToString()[0];
        }
        throw new System.Exception(ResourceStrings.GetString(1721519804));
    }

    /// <summary>
    /// Draws '*' and '-', each content character, then the check digit, each followed by a narrow
    /// gap, and finally a bare '*' pattern with no gap. The check digit is always encoded, whatever
    /// ShowDigits says.
    /// </summary>
    protected void EncodeBody()
    {
        this.AppendChar('*');
        this.AppendChar('-');
        for (int i = 0; i < Content().Length; i++) {
            this.AppendChar(Content()[i]);
        }

        try {
            char checkDigit = this.Caption(Content());
            this.AppendChar(checkDigit);
            // The check digit is stored with Tag so the caption can show it. base.Caption is
            // called explicitly below because, inside this class, Caption(string) resolves to the
            // check-digit method.
            base.Tag(checkDigit);
        }
        catch (System.Exception ex) {
            throw ex;
        }
        AppendPattern(patterns['*'], elementWidths);
        // The caption is shown only when ShowGuard() is true. It is a prefix plus the content, and
        // the check digit is added only when ShowDigits() is also set.
        if (ShowGuard()) {
            if (ShowDigits()) {
                base.Caption(ResourceStrings.GetString(1721503175) + Content() + Tag().ToString());
                return;
            }
            base.Caption(ResourceStrings.GetString(1721503175) + Content());
        }
    }

    /// <summary>
    /// Every encoded character, including the check digit, is followed by a light bar one narrow
    /// width wide, which separates adjacent characters.
    /// </summary>
    private void AppendChar(char value)
    {
        AppendPattern(patterns[value], elementWidths);
        AppendBar(false, NarrowWidth());
    }

    /// <summary>
    /// Twelve entries: ten digits, '-' and '*'; a duplicate key would make Dictionary.Add throw.
    /// </summary>
    private void InitPatterns()
    {
        this.patterns = new Dictionary<char, string>();
        this.patterns.Add('0', ResourceStrings.GetString(1721517184));
        this.patterns.Add('1', ResourceStrings.GetString(1721517232));
        this.patterns.Add('2', ResourceStrings.GetString(1721517216));
        this.patterns.Add('3', ResourceStrings.GetString(1721523024));
        this.patterns.Add('4', ResourceStrings.GetString(1721523008));
        this.patterns.Add('5', ResourceStrings.GetString(1721523056));
        this.patterns.Add('6', ResourceStrings.GetString(1721523040));
        this.patterns.Add('7', ResourceStrings.GetString(1721522960));
        this.patterns.Add('8', ResourceStrings.GetString(1721522944));
        this.patterns.Add('9', ResourceStrings.GetString(1721522992));
        this.patterns.Add('-', ResourceStrings.GetString(1721522496));
        this.patterns.Add('*', ResourceStrings.GetString(1721522640));
    }
}
/// <summary>
/// Computes Reed–Solomon parity over a binary Galois field. The call order is InitField, then
/// BuildGeneratorPolynomial, then ComputeParity, since each later step reads the tables or
/// generator set by the earlier one.
/// </summary>
internal sealed class ReedSolomonEncoder {
    /// <summary>
    /// Number of nonzero field elements, 2^bits − 1; every exponent sum is reduced modulo this
    /// value.
    /// </summary>
    private int fieldMax;
    private int[] logTable;
    private int[] expTable;
    private int[] generator;
    private int degree;
    public ReedSolomonEncoder()
    {
    }

    /// <summary>
    /// Finds the highest set bit of polynomial and sets fieldMax to 2^(that bit position) − 1. For
    /// 19 (binary 10011), highBit ends at 16 with bits = 4, so fieldMax = 15. It then fills
    /// expTable with successive powers of 2, XOR-reducing by polynomial whenever the high bit
    /// appears, and records each power's exponent in logTable.
    /// </summary>
    internal void InitField(int polynomial)
    {
        int highBit = 1;
        int bits = 0;
        while (highBit <= polynomial) {
            bits = bits + 1;
            highBit <<= 1;
        }
        highBit >>= 1;
        bits = bits - 1;
        this.fieldMax = (1 << bits) - 1;
        this.logTable = new int[this.fieldMax + 1];
        this.expTable = new int[this.fieldMax];
        int value = 1;
        for (int i = 0; i < this.fieldMax; i++) {
            this.expTable[i] = value;
            // logTable is inverse to expTable only for nonzero values; logTable[0] stays 0, so
            // every caller tests for zero before taking a logarithm.
            this.logTable[value] = i;
            value <<= 1;
            if ((value & highBit) != 0) {
                value = value ^ polynomial;
            }
        }
    }

    /// <summary>
    /// Multiplies out the product of (x + α^r) for r = firstRoot up to firstRoot + parityCount − 1.
    /// Coefficient index equals the power of x, and generator[degree] is 1. With fieldMax 15 from
    /// polynomial 19, parityCount 2 and firstRoot 0, the result is x² + 3x + 2, that is (x + 1)(x +
    /// 2).
    /// </summary>
    internal void BuildGeneratorPolynomial(int parityCount, int firstRoot)
    {
        this.degree = parityCount;
        this.generator = new int[this.degree + 1];
        this.generator[0] = 1;
        for (int i = 1; i <= this.degree; i++) {
            this.generator[i] = 1;
            // Each pass multiplies the running polynomial by (x + α^r). It goes high to low so
            // that generator[j − 1] still holds its old value when it is XORed into generator[j].
            for (int j = i - 1; j > 0; j--) {
                if (this.generator[j] != 0) {
                    this.generator[j] = this.expTable[(this.logTable[this.generator[j]] + firstRoot) % this.fieldMax];
                }
                this.generator[j] = this.generator[j] ^ this.generator[j - 1];
            }
            this.generator[0] = this.expTable[(this.logTable[this.generator[0]] + firstRoot) % this.fieldMax];
            firstRoot = firstRoot + 1;
        }
    }

    /// <summary>
    /// Divides the data by the generator with a shift register. Data symbols must be field
    /// elements, since logTable is indexed by feedback. The parity is reversed so the highest-order
    /// symbol comes first, then written into data from dataLength on, so data needs at least
    /// dataLength + degree slots or Array.Copy throws.
    /// </summary>
    internal void ComputeParity(ref int[] data, int dataLength)
    {
        int[] parity = new int[this.degree];
        {
            int feedback;
            int i = 0;
            while (i < dataLength) {
                // Feedback combines the incoming symbol with the oldest register. When it is zero,
                // the registers just shift, because every generator term would be zero.
                feedback = parity[this.degree - 1] ^ data[i];
                for (int j = this.degree - 1; j > 0; j--) {
                    if (feedback != 0 && this.generator[j] != 0) {
                        parity[j] = parity[j - 1] ^ this.expTable[(this.logTable[feedback] + this.logTable[this.generator[j]]) % this.fieldMax];
                    }
                    else {
                        parity[j] = parity[j - 1];
                    }
                }
                if (feedback != 0 && this.generator[0] != 0) {
                    parity[0] = this.expTable[(this.logTable[feedback] + this.logTable[this.generator[0]]) % this.fieldMax];
                }
                else {
                    parity[0] = 0;
                }
                i = i + 1;
            }
        }
        System.Array.Reverse(parity);
        System.Array.Copy(parity, 0, data, dataLength, this.degree);
    }
}
/// <summary>
/// Draws the content with an optional one or two check characters between fixed start and end
/// patterns. The check characters come from Caption(); the caption text is set through the base
/// Caption(string) overload.
/// </summary>
internal sealed class Code11CheckedBarcode : BarcodeBase {
    private Dictionary<char, string> patterns;

    public Code11CheckedBarcode()
    {
        this.InitPatterns();
    }

    // Static fields
    private readonly static string elementWidths = ResourceStrings.GetString(1721519729);
    private readonly static string validPattern = ResourceStrings.GetString(1721519167);
    internal override void Build()
    {
        if (Content() == null && Content().Length == 0) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }
        if (!BarcodeBase.IsMatch(Content(), validPattern)) {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }
        base.Build();
        EncodeBody();
    }

    /// <summary>
    /// Computes the check characters as a string. The first is a weighted sum over the characters
    /// from the right, with weights 1 to 10 repeating and '-' counted as 10, taken mod 11. "12"
    /// gives 2·1 + 1·2 = 4, so "4". A result of 10 becomes a resource string. Content of ten
    /// characters or fewer returns only this first character.
    /// </summary>
    public string Caption()
    {
        if (Content() != null && Content().Length > 0) {
            int weight = 1;
            int sum = 0;
            for (int i = Content().Length - 1; i >= 0; i--) {
                int digit;
                if (Content()[i] != '-') {
                    var character = Content()[i];
                    digit = int.Parse(character.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
                else {
                    digit = 10;
                }
                sum += digit * weight;
                if ((weight = weight + 1) == 11) {
                    weight = 1;
                }
            }
            int first = sum % 11;
            var firstDigit = first == 10 ? ResourceStrings.GetString(1721519150) : first.ToString();
            if (Content().Length <= 10) {
                return firstDigit;
            }
            // The second sum starts from the first check value. It then weights the characters
            // from the right with 2 to 9, then 1 to 9 repeating, takes the sum mod 11, and is
            // appended to the first.
            sum = first;
            weight = 2;
            for (int i = Content().Length - 1; i >= 0; i--) {
                int digit = Content()[i] == '-' ? 10 : int.Parse(Content()[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                sum += digit * weight;
                if ((weight = weight + 1) == 10) {
                    weight = 1;
                }
            }
            int second = sum % 11;
            var secondDigit = second == 10 ? ResourceStrings.GetString(1721519150) : second.ToString();
            return firstDigit + secondDigit;
        }
        // Null or empty content throws, which fails EncodeBody when Inverted() is set.
        throw new System.Exception(ResourceStrings.GetString(1721519804));
    }

    /// <summary>
    /// Draws a fixed start pattern and each content pattern with a suffix. The check characters,
    /// when Inverted() holds, use a different width string, as does the fixed end pattern.
    /// </summary>
    protected void EncodeBody()
    {
        AppendPattern(ResourceStrings.GetString(1721519142), elementWidths);
        for (int i = 0; i < Content().Length; i++) {
            string charPattern = patterns[Content()[i]] + ResourceStrings.GetString(1721519660);
            AppendPattern(charPattern, elementWidths);
        }
        if (Inverted()) {
            try {
                var checkDigits = this.Caption();
                for (int i = 0; i < checkDigits.Length; i++) {
                    AppendPattern(patterns[checkDigits[i]], ResourceStrings.GetString(1721519317));
                }
                // The whole check string is stored with Tag so the caption below can show it.
                Tag(checkDigits);
            }
            catch (System.Exception ex) {
                throw ex;
            }
        }
        AppendPattern(ResourceStrings.GetString(1721519297), ResourceStrings.GetString(1721519317));
        // The check characters reach the caption only when both Inverted() and ShowDigits() hold;
        // otherwise the caption is the plain content.
        if (ShowGuard()) {
            if (Inverted() && ShowDigits()) {
                Caption(Content() + Tag().ToString());
                return;
            }
            Caption(Content());
        }
    }

    /// <summary>
    /// Eleven entries: ten digits and '-'; Dictionary.Add throws on a duplicate key.
    /// </summary>
    private void InitPatterns()
    {
        this.patterns = new Dictionary<char, string>();
        this.patterns.Add('0', ResourceStrings.GetString(1721519357));
        this.patterns.Add('1', ResourceStrings.GetString(1721519337));
        this.patterns.Add('2', ResourceStrings.GetString(1721519333));
        this.patterns.Add('3', ResourceStrings.GetString(1721519249));
        this.patterns.Add('4', ResourceStrings.GetString(1721519245));
        this.patterns.Add('5', ResourceStrings.GetString(1721519289));
        this.patterns.Add('6', ResourceStrings.GetString(1721519285));
        this.patterns.Add('7', ResourceStrings.GetString(1721519265));
        this.patterns.Add('8', ResourceStrings.GetString(1721516893));
        this.patterns.Add('9', ResourceStrings.GetString(1721516873));
        this.patterns.Add('-', ResourceStrings.GetString(1721516869));
    }
}
/// <summary>
/// Variant of the stacked symbol with three thin rows between top and bottom. From the top down are
/// the top row at y = 0, a top separator at Height(), an alternating middle row, a bottom
/// separator, and the bottom row at Height() + 3 separator heights. Both full rows are Height()
/// tall, and the composite step matches Ean13Barcode.
/// </summary>
internal sealed class Ean13ExtendedBarcode : DataBarBase {
    public Ean13ExtendedBarcode()
    {
    }

    protected override short CodeVersion
    {
        get { return 2; }
    }

    protected override void BuildSymbol()
    {
        hasComposite = this.compositeType > 0;
        string value;
        if (hasComposite) {
            value = ResourceStrings.GetString(1721519645) + Content().PadLeft(13, '0');
        }
        else {
            value = Content().PadLeft(13, '0');
        }
        long number = long.Parse(value);
        var encoded = EncodeValue(number);
        var length = encoded.Length / 2;
        var topRow = encoded.Substring(0, length) + ResourceStrings.GetString(1721527150);
        var bottomRow = ResourceStrings.GetString(1721527150) + encoded.Substring(length);
        var topPattern = BuildRowPattern(encoded.Substring(0, length) + ResourceStrings.GetString(1721527150), false);
        var bottomPattern = BuildRowPattern(ResourceStrings.GetString(1721527150) + encoded.Substring(length), true);
        var separator = new System.Text.StringBuilder();
        length = topPattern.Length;
        separator.Append('0');
        for (int i = 1; i < length; i++) {
            if (topPattern[i] == bottomPattern[i]) {
                separator.Append(topPattern[i] == '1' ? '0' : '1');
            }
            else {
                separator.Append(separator[i - 1] == '1' ? '0' : '1');
            }
        }
        for (int i = 0; i < 4; i++) {
            separator[i] = '0';
            separator[length - (i + 1)] = '0';
        }
        var separatorHeight = NarrowWidth();
        var topWidths = new System.Text.StringBuilder();
        bool dark = true;
        // The top row starts one narrow width in, skips its first width digit and records
        // topWidths module by module, as in Ean13Barcode.
        Cursor(NarrowWidth());
        for (int i = 1; i < topRow.Length; i++) {
            AppendBar(dark, NarrowWidth() * ((byte)topRow[i] - 48), Height(), 0d);
            topWidths.Append(dark ? ResourceStrings.GetString(1721519645).PadRight((byte)topRow[i] - 48, '1') : ResourceStrings.GetString(1721524079).PadRight((byte)topRow[i] - 48, '0'));
            dark = !dark;
        }
        // The top separator is derived from the top row alone by BuildSeparatorPattern. With a
        // nonzero Margin, only dark modules are added, and a module's width grows by Margin only
        // at the end of a dark run.
        var topSeparator = BuildSeparatorPattern(true, topPattern);
        Cursor(0d);
        for (int i = 0; i < length; i++) {
            if (Margin() == 0d) {
                AppendBar(topSeparator[i] == '1', NarrowWidth(), separatorHeight, Height());
            }
            else {
                if (topSeparator[i] == '1') {
                    if (i < length - 1 && topSeparator[i + 1] == '1') {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() - Margin(), NarrowWidth(), NarrowWidth() + Margin()));
                    }
                    else {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() - Margin(), NarrowWidth() + Margin(), NarrowWidth() + Margin()));
                    }
                }
                Cursor(Cursor() + NarrowWidth());
            }
        }
        // The middle row covers modules 4 to length − 5, starting four narrow widths in. It
        // alternates light and dark, starting light, because dark flips after each module is
        // drawn.
        Cursor(NarrowWidth() * 4d);
        dark = false;
        // middle records the alternating row between a prefix and a suffix string. It is read by
        // index in the bottom-separator pass when Margin is nonzero.
        var middle = new System.Text.StringBuilder(ResourceStrings.GetString(1721519685));
        for (int i = 4; i < length - 4; i++) {
            if (Margin() == 0d) {
                AppendBar(dark, NarrowWidth(), separatorHeight, Height() + separatorHeight);
            }
            else {
                // With a nonzero Margin, a dark middle module under a dark top-separator module
                // keeps its normal top. Under a light one it is raised and grown by Margin.
                if (dark) {
                    if (topSeparator[i] == '1') {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight, NarrowWidth() + Margin(), NarrowWidth()));
                    }
                    else {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight - Margin(), NarrowWidth() + Margin(), NarrowWidth() + Margin()));
                    }
                }
                Cursor(Cursor() + NarrowWidth());
            }
            dark = !dark;
            middle.Append(dark ? ResourceStrings.GetString(1721519645) : ResourceStrings.GetString(1721524079));
        }
        middle.Append(ResourceStrings.GetString(1721527295));
        // The bottom separator is derived from the bottom row and drawn at Height() + 2 separator
        // heights.
        var bottomSeparator = BuildSeparatorPattern(false, bottomPattern);
        Cursor(0d);
        for (int i = 0; i < length; i++) {
            if (Margin() == 0d) {
                AppendBar(bottomSeparator[i] == '1', NarrowWidth(), separatorHeight, Height() + separatorHeight * 2d);
            }
            else {
                // Geometry for a dark bottom-separator module depends on whether the middle module
                // above is dark and whether the next separator module is dark. When the middle is
                // dark, the next separator dark and the next middle light, two bounds are added:
                // the module, plus a strip |Margin| wide placed after it.
                if (bottomSeparator[i] == '1') {
                    if (middle[i] == '1') {
                        if (i < length - 1 && bottomSeparator[i + 1] == '1') {
                            if (middle[i + 1] == '1') {
                                bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight * 2d, NarrowWidth(), NarrowWidth()));
                            }
                            else {
                                bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight * 2d, NarrowWidth() + Margin(), NarrowWidth()));
                                bars.GetBars().Add(new ElementBounds(Cursor() + NarrowWidth() + Margin(), Height() + separatorHeight * 2d - Margin(), System.Math.Abs(Margin()), NarrowWidth() + Margin()));
                            }
                        }
                        else {
                            bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight * 2d, NarrowWidth() + Margin(), NarrowWidth()));
                        }
                    }
                    else if (i < length - 1 && bottomSeparator[i + 1] == '1') {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight * 2d - Margin(), NarrowWidth(), NarrowWidth() + Margin()));
                    }
                    else {
                        bars.GetBars().Add(new ElementBounds(Cursor(), Height() + separatorHeight * 2d - Margin(), NarrowWidth() + Margin(), NarrowWidth() + Margin()));
                    }
                }
                Cursor(Cursor() + NarrowWidth());
            }
        }
        Cursor(0d);
        dark = true;
        // The bottom row starts at x = 0 with every width digit and sits below the three
        // one-module rows.
        for (int i = 0; i < bottomRow.Length; i++) {
            AppendBar(dark, NarrowWidth() * ((byte)bottomRow[i] - 48), Height(), separatorHeight * 3d + Height());
            dark = !dark;
        }
        // The caption skips the composite prefix when the value has 14 characters, then adds the
        // GS1 check digit of the 13 digits.
        if (ShowGuard()) {
            int start = 0;
            if (value.Length == 14) {
                start = 1;
            }
            string digits = value.Substring(start, 13);
            Caption(ResourceStrings.GetString(1721526355) + digits + BarcodeBase.Gs1CheckDigit(digits).ToString());
        }
        // Type 1 falls back to type 2 by rewriting compositeType when SequenceGenerator.Build
        // throws; the composite is then placed above the linear rows with the same one-module gap
        // and fill squares as in Ean13Barcode.
        if (this.compositeType > 0) {
            BarcodeBase composite = null;
            if (this.compositeType == 1) {
                try {
                    composite = new SequenceGenerator();
                    ((SequenceGenerator)composite).CurrentStage = CodeVersion;
                    composite.Content(this.compositeData);
                    composite.NarrowWidth(NarrowWidth());
                    composite.WideRatio(WideRatio());
                    composite.Build();
                }
                catch {
                    this.compositeType = 2;
                }
            }
            if (this.compositeType == 2) {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).Columns = CodeVersion;
                composite.Content(this.compositeData);
                composite.NarrowWidth(NarrowWidth());
                composite.WideRatio(WideRatio());
                composite.Build();
            }
            if (composite.GetBars().GetBars().Count > 0) {
                var linear = new BarLayout();
                linear.GetBars().AddRange(GetBars().GetBars());
                GetBars().GetBars().Clear();
                var compositeBounds = composite.GetBars().GetBounds();
                linear.GetBounds();
                var offsetX = NarrowWidth();
                var compositeHeight = compositeBounds.Height();
                for (int i = 0; i < composite.GetBars().GetBars().Count; i++) {
                    var element = composite.GetBars().GetBars()[i];
                    element.Left(element.Left() + offsetX);
                    composite.GetBars().GetBars()[i] = element;
                }
                GetBars().GetBars().AddRange(composite.GetBars().GetBars());
                for (int i = 0; i < linear.GetBars().Count; i++) {
                    var element = linear.GetBars()[i];
                    element.Top(element.Top() + (compositeHeight + NarrowWidth()));
                    linear.GetBars()[i] = element;
                }
                GetBars().GetBars().AddRange(linear.GetBars());
                var x = 5d * NarrowWidth();
                for (int i = 4; i < topWidths.Length - 4; i++) {
                    if (i <= 17 && topWidths[i] == '0') {
                        GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                    }
                    else if (i > 17 && i <= 32) {
                        if (topWidths[i] == '0' && topWidths[i - 1] == '1') {
                            dark = true;
                        }
                        if (topWidths[i] == '0') {
                            if (dark) {
                                GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                            }
                        }
                        if (topWidths[i] == '0') {
                            dark = !dark;
                        }
                    }
                    else if (i > 32 && topWidths[i] == '0') {
                        GetBars().GetBars().Add(new ElementBounds(x, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                    }
                    x = x + NarrowWidth();
                }
            }
        }
    }

    /// <summary>
    /// Inverts rowPattern outside the modules rangeStart to rangeEnd (18–30 for the upper
    /// separator, 19–31 for the lower). Inside that span, dark row modules give '0' and reset the
    /// alternation, while light ones alternate starting with '1'. Inside the span, row "1000"
    /// becomes "0101". The first and last four modules are then forced to '0'.
    /// </summary>
    private string BuildSeparatorPattern(bool upper, string rowPattern)
    {
        int i;
        var result = new System.Text.StringBuilder();
        int j;
        int length = rowPattern.Length;
        int rangeStart = upper ? 18 : 19;
        int rangeEnd = upper ? 30 : 31;
        bool nextDark = true;
        for (i = 0; i < length; i++) {
            if (i < rangeStart || i > rangeEnd) {
                result.Append(rowPattern[i] == '1' ? '0' : '1');
            }
            else if (rowPattern[i] == '1') {
                result.Append('0');
                nextDark = true;
            }
            else {
                result.Append(nextDark ? '1' : '0');
                nextDark = !nextDark;
            }
        }
        for (j = 0; j < 4; j++) {
            result[j] = '0';
            result[length - (j + 1)] = '0';
        }
        return result.ToString();
    }
}
