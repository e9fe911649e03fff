// Codabar: part 001's CodabarBarcode (the class its engine builds for this symbology), ported onto this
// part's BarcodeBase under the name this part calls it by.
/// <summary>
/// Codabar symbol: start guard, data characters, optional modulo-16 check character, stop guard,
/// each character looked up in the patterns table.
/// </summary>
internal sealed class CodabarBarcode : BarcodeBase {
    /// <summary>
    /// Maps each allowed character (a boxed char key) to its pattern string. InitPatterns fills it
    /// in the constructor with 20 entries: the ten digits, six punctuation characters and the
    /// letters A to D, which also serve as the guards.
    /// </summary>
    private System.Collections.Hashtable patterns;
    /// <summary>
    /// The constructor sets the start guard to A and the stop guard to B; BuildGeometry and
    /// CalculateChecksum map each enum value to the letter key of the same name.
    /// </summary>
    private Neodynamic.Web.MVC.Barcode.CodabarStartStopChar startChar;
    private Neodynamic.Web.MVC.Barcode.CodabarStartStopChar stopChar;
    public CodabarBarcode() {
        InitPatterns();
        startChar = Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.A;
        stopChar = Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.B;
    }
    /// <summary>
    /// Mask passed with every pattern except the stop guard, which takes a separate mask from
    /// ResourceStrings.
    /// </summary>
    private static string barMask = ResourceStrings.GetString(-1988564143);
    /// <summary>
    /// Regular expression that BuildGeometry applies to the start name, the data and the stop name
    /// joined together, so the guards are checked along with the data.
    /// </summary>
    private static string validCharsPattern = ResourceStrings.GetString(-1988564210);
    public Neodynamic.Web.MVC.Barcode.CodabarStartStopChar GetStartChar() {
        return startChar;
    }
    public void SetStartChar(Neodynamic.Web.MVC.Barcode.CodabarStartStopChar value) {
        startChar = value;
    }
    public Neodynamic.Web.MVC.Barcode.CodabarStartStopChar GetStopChar() {
        return stopChar;
    }
    public void SetStopChar(Neodynamic.Web.MVC.Barcode.CodabarStartStopChar value) {
        stopChar = value;
    }
    /// <summary>
    /// Validates the input first, then adds the start guard, each data character, the optional
    /// check character and the stop guard, in that order, and finally sets the human-readable
    /// label.
    /// </summary>
    internal override void BuildGeometry() {
        if (GetData() == null || GetData().Length == 0) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
        }
        // Enum ToString gives the member name, so with start A, stop B and data 123 the string
        // tested is A123B.
        if (!BarcodeBase.MatchesPattern(startChar.ToString(System.Globalization.CultureInfo.InvariantCulture) + GetData() + stopChar.ToString(System.Globalization.CultureInfo.InvariantCulture), validCharsPattern)) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);
        }
        // The base geometry step runs before any pattern is added here.
        base.BuildGeometry();
        char symbol = 'A';
        Neodynamic.Web.MVC.Barcode.CodabarStartStopChar guard = startChar;
        switch (guard) {
        default:
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.A:
            symbol = 'A';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.B:
            symbol = 'B';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.C:
            symbol = 'C';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.D:
            symbol = 'D';
            break;
        }
        string label;
        int index;
        char checksum;
        // Every character except the stop guard gets the same ResourceStrings suffix appended to
        // its pattern before AddPattern.
        string startPattern = (string)patterns[symbol] + ResourceStrings.GetString(-1988564177);
        AddPattern(startPattern, barMask);
        for (index = 0; index < GetData().Length; index++) {
            string charPattern = (string)patterns[GetData()[index]] + ResourceStrings.GetString(-1988564177);
            AddPattern(charPattern, barMask);
        }
        // The check character is added only when GetIncludeChecksum() is true, and it sits between the
        // data and the stop guard.
        if (GetIncludeChecksum()) {
            // Any exception from the calculation or the pattern step is rethrown as error 13000,
            // with a resource separator and the inner message appended to the standard error text.
            try {
                checksum = CalculateChecksum();
                string checksumPattern = (string)patterns[checksum] + ResourceStrings.GetString(-1988564177);
                AddPattern(checksumPattern, barMask);
                // The check character is kept as the tag value so the label built below can append
                // it.
                SetTagValue(checksum);
            } catch (System.Exception ex) {
                throw new Neodynamic.Web.MVC.Barcode.BarcodeException(13000, Neodynamic.Web.MVC.Barcode.BarcodeException.Errors[13000] + ResourceStrings.GetString(-1988563893) + ex.Message);
            }
        }
        guard = stopChar;
        switch (guard) {
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.A:
            symbol = 'A';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.B:
            symbol = 'B';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.C:
            symbol = 'C';
            break;
        case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.D:
            symbol = 'D';
            break;
        }
        // The stop guard takes its own mask and carries no appended suffix.
        AddPattern((string)patterns[symbol], ResourceStrings.GetString(-1988564169));
        // For example, with guards A and B, data 123, printing on and the checksum flags off, the
        // label is A123B.
        if (GetIsValidated()) {
            label = GetData();
            if (GetIncludeChecksum() && GetIsChecksumRequired()) {
                label += GetTagValue().ToString();
            }
            if (GetIsPrintable()) {
                guard = GetStartChar();
                string startText = guard.ToString();
                string body = label;
                guard = GetStopChar();
                label = startText + body + guard.ToString();
            }
            SetEncodedText(label);
        }
    }
    /// <summary>
    /// Adds up the positions of the start letter, the stop letter and each data character in a
    /// ResourceStrings alphabet, then picks the character that brings the total up to a multiple of
    /// 16.
    /// </summary>
    public char CalculateChecksum() {
        char symbol;
        int sum, remainder, index;
        char checksum;
        if (GetData() != null && GetData().Length > 0) {
            sum = 0;
            symbol = 'A';
            switch (startChar) {
            default:
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.A:
                symbol = 'A';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.B:
                symbol = 'B';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.C:
                symbol = 'C';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.D:
                symbol = 'D';
                break;
            }
            sum += ResourceStrings.GetString(-1988564287).IndexOf(symbol);
            switch (stopChar) {
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.A:
                symbol = 'A';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.B:
                symbol = 'B';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.C:
                symbol = 'C';
                break;
            case Neodynamic.Web.MVC.Barcode.CodabarStartStopChar.D:
                symbol = 'D';
                break;
            }
            sum += ResourceStrings.GetString(-1988564287).IndexOf(symbol);
            for (index = 0; index < GetData().Length; index++) {
                sum += ResourceStrings.GetString(-1988564287).IndexOf(GetData()[index]);
            }
            // For example, a total of 37 gives 37 % 16 = 5 and so index 11, while a total of 32
            // gives remainder 0 and index 0; the index always falls between 0 and 15.
            remainder = sum % 16;
            if (remainder != 0) {
                remainder = 16 - remainder;
            }
            try {
                checksum = ResourceStrings.GetString(-1988564287)[remainder];
            } catch {
                throw new Neodynamic.Web.MVC.Barcode.BarcodeException(13000);
            }
        } else {
            // Null or empty data has no check character and raises error 13000.
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(13000);
        }
        return checksum;
    }
    /// <summary>
    /// Keys are char values, so lookups must index with a char; Hashtable.Add throws on a duplicate
    /// key, so each character can be listed only once.
    /// </summary>
    private void InitPatterns() {
        patterns = new System.Collections.Hashtable();
        patterns.Add('0', ResourceStrings.GetString(-1988564260));
        patterns.Add('1', ResourceStrings.GetString(-1988564242));
        patterns.Add('2', ResourceStrings.GetString(-1988564232));
        patterns.Add('3', ResourceStrings.GetString(-1988564342));
        patterns.Add('4', ResourceStrings.GetString(-1988564332));
        patterns.Add('5', ResourceStrings.GetString(-1988564314));
        patterns.Add('6', ResourceStrings.GetString(-1988564304));
        patterns.Add('7', ResourceStrings.GetString(-1988564414));
        patterns.Add('8', ResourceStrings.GetString(-1988564404));
        patterns.Add('9', ResourceStrings.GetString(-1988564386));
        patterns.Add('-', ResourceStrings.GetString(-1988564376));
        patterns.Add('$', ResourceStrings.GetString(-1988564358));
        patterns.Add(':', ResourceStrings.GetString(-1988564476));
        patterns.Add('/', ResourceStrings.GetString(-1988564458));
        patterns.Add('.', ResourceStrings.GetString(-1988564448));
        patterns.Add('+', ResourceStrings.GetString(-1988564430));
        patterns.Add('A', ResourceStrings.GetString(-1988564420));
        patterns.Add('B', ResourceStrings.GetString(-1988564530));
        patterns.Add('C', ResourceStrings.GetString(-1988564520));
        patterns.Add('D', ResourceStrings.GetString(-1988564502));
    }
}
