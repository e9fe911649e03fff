/// <summary>
/// Builds the bars and spaces of a Codabar symbol from the content and the chosen start and stop
/// characters. ResetShapes validates the content and clears shapes through the base class. It then
/// appends one table pattern for the start symbol, one for each content character, an optional
/// checksum from CalculateChecksum, and one for the stop symbol, and finally sets the label. The
/// patterns table must be filled before ResetShapes runs, which the constructor does. Start and
/// stop default to A and B and can be changed with the setters before rendering.
/// </summary>
internal sealed class CodabarBarcode : BarcodeBase {
    /// <summary>
    /// Maps each encodable char (the ten digits, six punctuation marks and A to D) to its pattern
    /// string; it is filled once by InitPatterns and only read afterwards.
    /// </summary>
    private System.Collections.Hashtable patterns;
    private Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar startChar;
    private Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar stopChar;
    public CodabarBarcode() {
        InitPatterns();
        startChar = Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.A;
        stopChar = Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.B;
    }
    /// <summary>
    /// Passed as the second argument to AddPattern for every symbol except the stop symbol, which
    /// uses a different resource string.
    /// </summary>
    private static string barMask = ResourceStrings.GetString(-1988564143);
    /// <summary>
    /// Checked by IsMatchPattern against the start name, the content and the stop name joined
    /// together, so the guards are validated along with the content.
    /// </summary>
    private static string validCharsPattern = ResourceStrings.GetString(-1988564210);
    public Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar GetStartChar() {
        return startChar;
    }
    public void SetStartChar(Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar value) {
        startChar = value;
    }
    public Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar GetStopChar() {
        return stopChar;
    }
    public void SetStopChar(Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar value) {
        stopChar = value;
    }
    internal override void ResetShapes() {
        // Null or empty content is rejected before base.ResetShapes runs.
        if (GetContent() == null || GetContent().Length == 0) {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // The enum values are turned into their names and wrapped around the content; for example,
        // start A, content 123 and stop B give A123B for the pattern test.
        if (!BarcodeBase.IsMatchPattern(startChar.ToString(System.Globalization.CultureInfo.InvariantCulture) + GetContent() + stopChar.ToString(System.Globalization.CultureInfo.InvariantCulture), validCharsPattern)) {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        // Defaults to 'A', so a start value outside A to D still maps to a key that exists in the
        // table.
        char symbol = 'A';
        Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar guard = startChar;
        switch (guard) {
        default:
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.A:
            symbol = 'A';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.B:
            symbol = 'B';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.C:
            symbol = 'C';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.D:
            symbol = 'D';
            break;
        }
        string label;
        int index;
        char checksum;
        // Every symbol but the stop symbol gets the same resource suffix appended to its table
        // pattern before it is added.
        string startPattern = (string)patterns[symbol] + ResourceStrings.GetString(-1988564177);
        AddPattern(startPattern, barMask);
        // Each content char is looked up directly in the table, in reading order, and added with
        // the same suffix and mask as the start symbol.
        for (index = 0; index < GetContent().Length; index++) {
            string charPattern = (string)patterns[GetContent()[index]] + ResourceStrings.GetString(-1988564177);
            AddPattern(charPattern, barMask);
        }
        // The checksum is added only when GetInverted is true, between the last content char and
        // the stop symbol; SetTag keeps the char so the label code below can show it.
        if (GetInverted()) {
            try {
                checksum = CalculateChecksum();
                string checksumPattern = (string)patterns[checksum] + ResourceStrings.GetString(-1988564177);
                AddPattern(checksumPattern, barMask);
                SetTag(checksum);
            } catch (System.Exception ex) {
                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(13000, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[13000] + ResourceStrings.GetString(-1988563893) + ex.Message);
            }
        }
        // This switch has no default, so a stop value outside A to D keeps the symbol left over
        // from the start switch.
        guard = stopChar;
        switch (guard) {
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.A:
            symbol = 'A';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.B:
            symbol = 'B';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.C:
            symbol = 'C';
            break;
        case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.D:
            symbol = 'D';
            break;
        }
        // The stop symbol is added without the suffix and with a different mask resource than the
        // other symbols.
        AddPattern((string)patterns[symbol], ResourceStrings.GetString(-1988564169));
        // SetLabel is called only when GetShowGuards is true.
        if (GetShowGuards()) {
            label = GetContent();
            if (GetInverted() && GetShowChecksum()) {
                label += GetTag().ToString();
            }
            // Wraps the label in the enum names; for example, start C, content 42, a shown
            // checksum and stop D give C, then 42, then the check char, then D.
            if (GetShowText()) {
                guard = GetStartChar();
                string startText = guard.ToString();
                string body = label;
                guard = GetStopChar();
                label = startText + body + guard.ToString();
            }
            SetLabel(label);
        }
    }
    /// <summary>
    /// Returns the modulo-16 check char. It sums the positions, within one resource string, of the
    /// start symbol, the stop symbol and each content char, then picks the char at the position
    /// that brings the total up to a multiple of 16. It reads startChar, stopChar and the content,
    /// so it reflects whatever they hold at call time. ResetShapes calls it and stores the result
    /// with SetTag.
    /// </summary>
    public char CalculateChecksum() {
        char symbol;
        int sum, remainder, index;
        char checksum;
        if (GetContent() != null && GetContent().Length > 0) {
            sum = 0;
            symbol = 'A';
            switch (startChar) {
            default:
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.A:
                symbol = 'A';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.B:
                symbol = 'B';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.C:
                symbol = 'C';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.D:
                symbol = 'D';
                break;
            }
            // IndexOf returns -1 for a char not found in the string, which lowers the sum instead
            // of failing.
            sum += ResourceStrings.GetString(-1988564287).IndexOf(symbol);
            switch (stopChar) {
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.A:
                symbol = 'A';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.B:
                symbol = 'B';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.C:
                symbol = 'C';
                break;
            case Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar.D:
                symbol = 'D';
                break;
            }
            sum += ResourceStrings.GetString(-1988564287).IndexOf(symbol);
            for (index = 0; index < GetContent().Length; index++) {
                sum += ResourceStrings.GetString(-1988564287).IndexOf(GetContent()[index]);
            }
            // Example: a sum of 37 gives 37 % 16 = 5, so the index is 16 - 5 = 11. A sum of 32
            // gives remainder 0 and index 0. A negative sum gives a negative C# remainder, so 16 -
            // remainder can go above 16.
            remainder = sum % 16;
            if (remainder != 0) {
                remainder = 16 - remainder;
            }
            // An index outside the string is caught here and reported as CHECKSUM_GEN_FAILED.
            try {
                checksum = ResourceStrings.GetString(-1988564287)[remainder];
            } catch {
                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CHECKSUM_GEN_FAILED);
            }
        } else {
            // Null or empty content cannot produce a checksum and fails with the same error code.
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CHECKSUM_GEN_FAILED);
        }
        return checksum;
    }
    /// <summary>
    /// Each key appears once; Hashtable.Add throws on a duplicate key, so any added key must not
    /// repeat an existing one.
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
